/*
 * Declares the shell file-information call, the struct it fills, and DestroyIcon, which frees an
 * icon handle such as the hIcon that SHGetFileInfo can return.
 */
using System;
using System.Runtime.InteropServices;

namespace Zapusk
{
    /// <summary>
    /// Win32 calls used by Launcher.GetFileIcon.
    /// </summary>
    internal static class NativeMethods
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            /// <summary>
            /// Both strings are fixed inline character buffers of 260 and 80 characters, matching
            /// the native struct's layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, int cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        public static extern bool DestroyIcon(IntPtr hIcon);
    }
}
