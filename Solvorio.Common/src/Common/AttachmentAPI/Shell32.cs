// Shell32: the SHGetFileInfo structure and flags that AssociatedIcon passes to the Windows shell.
using System;
using System.Runtime.InteropServices;

namespace Solvorio.Common.AttachmentAPI
{
    public class Shell32
    {
        public const int SHGFI_ICON = 0x100;
        public const int SHGFI_SYSICONINDEX = 0x4000;
        public const int SHGFI_LARGEICON = 0x0;
        public const int SHGFI_SMALLICON = 0x1;
        public const int SHGFI_OPENICON = 0x2;
        public const int SHGFI_USEFILEATTRIBUTES = 0x10;
        public const int FILE_ATTRIBUTE_DIRECTORY = 0x10;
        public const int FILE_ATTRIBUTE_NORMAL = 0x80;

        /// <summary>
        /// Laid out as the shell's ANSI SHFILEINFO, matching the SHGetFileInfo import in
        /// AssociatedIcon.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }
    }
}
