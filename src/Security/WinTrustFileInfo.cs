/*
 * Mirrors a native file-information structure in sequential layout, carrying the path of the file
 * whose signature is checked. The constructor copies the path into COM task memory, and the
 * finalizer frees that memory.
 */
using System;
using System.Runtime.InteropServices;

namespace AccountRight.UpdateServices.Security
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal class WinTrustFileInfo
    {
        /// <summary>
        /// Struct size in bytes, taken from the marshalled layout of this class.
        /// </summary>
        uint StructSize = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
        IntPtr pszFilePath;
        IntPtr hFile = IntPtr.Zero;

        IntPtr pgKnownSubject = IntPtr.Zero;

        public WinTrustFileInfo(string filePath)
        {
            pszFilePath = Marshal.StringToCoTaskMemAuto(filePath);
        }

        ~WinTrustFileInfo()
        {
            Marshal.FreeCoTaskMem(pszFilePath);
        }
    }
}
