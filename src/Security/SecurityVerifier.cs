using System;
using System.Runtime.InteropServices;

namespace AccountRight.UpdateServices.Security
{
    /// <summary>
    /// Verifies a file's embedded Authenticode signature through Windows' WinVerifyTrust.
    /// </summary>
    public class SecurityVerifier : ISecurityVerifier
    {
        // WINTRUST_ACTION_GENERIC_VERIFY_V2
        private static readonly Guid GenericVerifyV2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");

        [DllImport("wintrust.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid actionId, WinTrustData data);

        public bool VerifyEmbeddedSignature(string fileName)
        {
            var file_info = new WinTrustFileInfo(fileName);
            var result = WinVerifyTrust(IntPtr.Zero, GenericVerifyV2, new WinTrustData(file_info));
            GC.KeepAlive(file_info);
            // Zero means trusted; any other value is a TRUST_E_ or other error code.
            return result == 0;
        }
    }
}
