using System;
using System.Runtime.InteropServices;

namespace AccountRight.UpdateServices.Security
{
    /// <summary>
    /// The WINTRUST_DATA that WinVerifyTrust reads: no UI, whole-chain revocation checks, one file
    /// to verify for execution. Field order and sequential layout must match the native struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal class WinTrustData
    {
        uint StructSize = (uint)Marshal.SizeOf(typeof(WinTrustData));
        IntPtr PolicyCallbackData = IntPtr.Zero;
        IntPtr SIPClientData = IntPtr.Zero;
        WinTrustDataUIChoice UIChoice = WinTrustDataUIChoice.None;
        WinTrustDataRevocationChecks RevocationChecks = WinTrustDataRevocationChecks.WholeChain;
        WinTrustDataChoice UnionChoice = WinTrustDataChoice.File;
        IntPtr FileInfoPtr;
        WinTrustDataStateAction StateAction = WinTrustDataStateAction.Verify;
        IntPtr StateData = IntPtr.Zero;
        IntPtr URLReference = IntPtr.Zero;
        uint ProvFlags = 0;
        WinTrustDataUIContext UIContext = WinTrustDataUIContext.Execute;

        public WinTrustData(WinTrustFileInfo fileInfo)
        {
            // The file info keeps its own copy of the path, so it must outlive the call.
            FileInfoPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(WinTrustFileInfo)));
            Marshal.StructureToPtr(fileInfo, FileInfoPtr, false);
        }

        ~WinTrustData()
        {
            Marshal.FreeCoTaskMem(FileInfoPtr);
        }
    }
}
