// AssociatedIcon: the Windows shell's file icons. Off Windows, GetFileIcon is a plain stand-in that answers a blank icon.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Solvorio.Common.AttachmentAPI
{
    /// <summary>
    /// Static helpers that ask the Windows shell for file and folder icons, through SHGetFileInfo
    /// and the shell's system image list, and hand back managed Icon copies whose native handles
    /// are freed before returning.
    /// </summary>
    public class AssociatedIcon
    {

        // ================================================================================
        // Private Interface - IImalgeList
        // ================================================================================
        [ComImport(), Guid("46EB5926-582E-4017-9FDF-E8998DAA0950"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IImageList
        {
            /// <summary>
            /// The methods must keep this exact order, because an interface declared
            /// InterfaceIsIUnknown is called by vtable slot. PreserveSig makes each method return
            /// its HRESULT instead of throwing.
            /// </summary>
            [PreserveSig()]
            int Add(IntPtr hbmImage, IntPtr hbmMask, ref int pi);

            [PreserveSig()]
            int ReplaceIcon(int i, IntPtr hicon, ref int pi);

            [PreserveSig()]
            int SetOverlayImage(int iImage, int iOverlay);

            [PreserveSig()]
            int Replace(int i, IntPtr hbmImage, IntPtr hbmMask);

            [PreserveSig()]
            int AddMasked(IntPtr hbmImage, int crMask, ref int pi);

            [PreserveSig()]
            int Draw(ref IMAGELISTDRAWPARAMS pimldp);

            [PreserveSig()]
            int Remove(int i);

            [PreserveSig()]
            int GetIcon(int i, int flags, ref IntPtr picon);

            [PreserveSig()]
            int GetImageInfo(int i, ref IMAGEINFO pImageInfo);

            [PreserveSig()]
            int Copy(int iDst, IImageList punkSrc, int iSrc, int uFlags);

            [PreserveSig()]
            int Merge(int i1, IImageList punk2, int i2, int dx, int dy, ref Guid riid, ref IntPtr ppv);

            [PreserveSig()]
            int Clone(ref Guid riid, ref IntPtr ppv);

            [PreserveSig()]
            int GetImageRect(int i, ref Rectangle prc);

            [PreserveSig()]
            int GetIconSize(ref int cx, ref int cy);

            [PreserveSig()]
            int SetIconSize(int cx, int cy);

            [PreserveSig()]
            int GetImageCount(ref int pi);

            [PreserveSig()]
            int SetImageCount(int uNewCount);

            [PreserveSig()]
            int SetBkColor(int clrBk, ref int pclr);

            [PreserveSig()]
            int GetBkColor(ref int pclr);

            [PreserveSig()]
            int BeginDrag(int iTrack, int dxHotspot, int dyHotspot);

            [PreserveSig()]
            int EndDrag();

            [PreserveSig()]
            int DragEnter(IntPtr hwndLock, int x, int y);

            [PreserveSig()]
            int DragLeave(IntPtr hwndLock);

            [PreserveSig()]
            int DragMove(int x, int y);

            [PreserveSig()]
            int SetDragCursorImage(ref IImageList punk, int iDrag, int dxHotspot, int dyHotspot);

            [PreserveSig()]
            int DragShowNolock(int fShow);

            [PreserveSig()]
            int GetDragImage(ref POINT ppt, ref POINT pptHotspot, ref Guid riid, ref IntPtr ppv);

            [PreserveSig()]
            int GetItemFlags(int i, ref int dwFlags);

            [PreserveSig()]
            int GetOverlayImage(int iOverlay, ref int piIndex);
        }

        /// <summary>
        /// Mirrors the native draw-parameters structure field for field, so the fields must not be
        /// reordered or retyped.
        /// </summary>
        private struct IMAGELISTDRAWPARAMS
        {
            public int cbSize;
            public IntPtr himl;
            public int i;
            public IntPtr hdcDst;
            public int x;
            public int y;
            public int cx;
            public int cy;
            public int xBitmap;
            // x offest from the upperleft of bitmap
            public int yBitmap;
            // y offset from the upperleft of bitmap
            public int rgbBk;
            public int rgbFg;
            public int fStyle;
            public int dwRop;
            public int fState;
            public int Frame;
            public int crEffect;
        }


        /// <summary>
        /// Native layout for IImageList.GetImageInfo; the two Unused fields keep rcImage at its
        /// native offset.
        /// </summary>
        private struct IMAGEINFO
        {
            public IntPtr hbmImage;
            public IntPtr hbmMask;
            public int Unused1;
            public int Unused2;
            public Rectangle rcImage;
        }

        /// <summary>
        /// Two private ints give the native POINT layout that GetDragImage fills.
        /// </summary>
        private struct POINT
        {
            private int x;
            private int y;
        }

        /// <summary>
        /// Fills psfi for the given path and flags. cbFileInfo must be the marshaled size of
        /// SHFILEINFO, and a zero return means the call failed.
        /// </summary>
        [DllImport("Shell32.dll", EntryPoint = "SHGetFileInfo")]
        public static extern IntPtr SHGetFileInfo(
            string pszPath,
            uint dwFileAttributes,
            ref Shell32.SHFILEINFO psfi,
            uint cbFileInfo,
            uint uFlags
            );


        /// <summary>
        /// GetFolderIcon adds SHGFI_OPENICON only for Open.
        /// </summary>
        public enum FolderType : int
        {
            Open = 0,
            Closed = 1
        }


        /// <summary>
        /// Large's 2 is passed straight to SHGetImageList as the image-list index in GetFileIcon,
        /// while Small reuses the SHGFI_SMALLICON value. The flag-building code compares against
        /// the enum instead of adding it.
        /// </summary>
        public enum IconSize : int
        {
            Large = 2,
            Small = Shell32.SHGFI_SMALLICON
        }

        /// <summary>
        /// IconIndex ORs one of these into its SHGetFileInfo flags; for example,
        /// ShellIconStateSelected adds 0x10000. ShellIconStateOpen reuses SHGFI_OPENICON's value.
        /// </summary>
        public enum ShellIconStateConstants : int
        {
            ShellIconStateNormal = 0,
            ShellIconStateLinkOverlay = 0x8000,
            ShellIconStateSelected = 0x10000,
            ShellIconStateOpen = Shell32.SHGFI_OPENICON,
            ShellIconAddOverlays = 0x20
        }

        /// <summary>
        /// Ordinal 727 is imported under two names with different last parameters. This one
        /// marshals the result as an IImageList object; the next one returns a raw handle that
        /// comctl32's ImageList functions accept.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "#727")]
        private static extern int SHGetImageList(
            int iImageList,
            ref Guid riid,
            ref IImageList ppv
        );

        [DllImport("shell32.dll", EntryPoint = "#727")]
        private static extern int SHGetImageListHandle(
            int iImageList,
            ref Guid riid,
            ref IntPtr handle);

        [DllImport("comctl32.dll")]
        private static extern int ImageList_DrawIndirect(
            ref IMAGELISTDRAWPARAMS pimldp);


        [DllImport("comctl32.dll")]
        private static extern int ImageList_GetIconSize(
            System.IntPtr himl,
            ref int cx,
            ref int cy);


        /// <summary>
        /// Draw flags; GetFileIcon passes only ILD_TRANSPARENT (1) when extracting an icon.
        /// </summary>
        [Flags()]
        public enum ImageListDrawItemConstants : int
        {
            ILD_NORMAL = 0x0,
            ILD_TRANSPARENT = 0x1,
            ILD_BLEND25 = 0x2,
            ILD_SELECTED = 0x4,
            ILD_MASK = 0x10,
            ILD_IMAGE = 0x20,
            ILD_ROP = 0x40,
            ILD_PRESERVEALPHA = 0x1000,
            ILD_SCALE = 0x2000,
            ILD_DPISCALE = 0x4000

        }

        /// <summary>
        /// Returns a new HICON for entry i, which the caller owns and must free with DestroyIcon.
        /// </summary>
        [DllImport("comctl32.dll")]
        private static extern IntPtr ImageList_GetIcon(
            IntPtr himl,
            int i,
            int flags
            );


        /// <summary>
        /// Returns the file's index in the system image list, read from info.iIcon. A failed lookup
        /// yields 0, so callers then get the image at index 0.
        /// </summary>
        public static int IconIndex(
            string fileName,
            bool forceLoadFromDisk,
            ShellIconStateConstants iconState)

        {
            uint flags;
            uint fileAttributes;

            // With SHGFI_SYSICONINDEX the shell reports an index instead of creating an icon, so
            // there is no handle to free here.
            flags = Shell32.SHGFI_SYSICONINDEX;

            // SHGFI_USEFILEATTRIBUTES with FILE_ATTRIBUTE_NORMAL lets the shell judge by the name
            // alone, so the file need not exist. When forceLoadFromDisk is true, the real file is
            // examined instead.
            if (!forceLoadFromDisk)
            {
                flags |= Shell32.SHGFI_USEFILEATTRIBUTES;
                fileAttributes = Shell32.FILE_ATTRIBUTE_NORMAL;
            }
            else
            {
                fileAttributes = 0;
            }

            var info = new Shell32.SHFILEINFO();
            // The struct size must be passed so the native side knows how much of SHFILEINFO it
            // may write.
            var cbFileInfo = (uint)Marshal.SizeOf(info.GetType());
            var ret = SHGetFileInfo(fileName,
                fileAttributes, ref info, cbFileInfo, flags | (uint)iconState);
            if (ret.Equals(IntPtr.Zero))
            {
                return 0;
            }
            else
            {
                return info.iIcon;
            }
        }

        private static bool isXpOrAbove()
        {
            return Environment.Version.Major >= 2;
        }

        /// <summary>
        /// Returns a copied shell icon for the named file. When the platform is not Win32NT, it
        /// instead returns an icon made from an empty 32×32 bitmap.
        /// </summary>
        public static Icon GetFileIcon(string name)
        {
            // Stand-in: no shell off Windows.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                using (var blank = new Bitmap(32, 32))
                    return Icon.FromHandle(blank.GetHicon());
            // Both locals are fixed here, so the flag code below takes the large-icon branch and
            // never adds the link-overlay bit.
            var size = IconSize.Large;
            var minimizeMemoryUsage = false;

            var info = new Shell32.SHFILEINFO();
            uint flags;
            if (isXpOrAbove())
            {
                Guid iidImageList = new Guid("46EB5926-582E-4017-9FDF-E8998DAA0950"); // Win Xp and Above

                IImageList iml = null;
                var hres = 0;
                var hTestIcon = new IntPtr();
                // Fetches the same image list twice, once as an IImageList object and once as a
                // raw handle. The handle is used only when the object comes back null.
                hres = SHGetImageList((int)size, ref iidImageList, ref iml);
                hres = SHGetImageListHandle((int)size, ref iidImageList, ref hTestIcon);

                Icon bimlCachedIcon = null;
                var hIcon = IntPtr.Zero;
                // forceLoadFromDisk is true, so name is looked up as a real path.
                var iIcon = IconIndex(name, true, ShellIconStateConstants.ShellIconStateNormal);
                // Either branch yields an HICON owned by this method, or zero when the entry has
                // no icon.
                if (iml == null)
                {
                    hIcon = ImageList_GetIcon(hTestIcon, iIcon, (int)ImageListDrawItemConstants.ILD_TRANSPARENT);
                }
                else
                {
                    iml.GetIcon(iIcon, (int)ImageListDrawItemConstants.ILD_TRANSPARENT, ref hIcon);
                }

                // A zero handle leaves the result null, so this branch can return null to the
                // caller.
                if (hIcon != IntPtr.Zero)
                {
                    // Icon.FromHandle does not take ownership, so a copy is returned and hIcon
                    // is destroyed here.
                    bimlCachedIcon = (Icon)Icon.FromHandle(hIcon).Clone();
                    User32.DestroyIcon(hIcon);
                }

                return bimlCachedIcon;
            }

            //Win 98/Me, 2000
            flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;
            if (minimizeMemoryUsage) flags += (uint)ShellIconStateConstants.ShellIconStateLinkOverlay;
            // Because size is Large here, SHGFI_LARGEICON is added. The flags are distinct bits,
            // so += acts like |=.
            if (IconSize.Small == size)
                flags += Shell32.SHGFI_SMALLICON;
            else
                flags += Shell32.SHGFI_LARGEICON;

            // SHGFI_ICON makes the shell create info.hIcon itself, which is why it is destroyed
            // after the copy below.
            SHGetFileInfo(name, Shell32.FILE_ATTRIBUTE_NORMAL,
                ref info,
                (uint)Marshal.SizeOf(info),
                flags);

            var retIcon = (Icon)Icon.FromHandle(info.hIcon).Clone(); // Get a copy that doesn't use the original handle
            User32.DestroyIcon(info.hIcon); // Cleanup original icon

            return retIcon;
        }


        /// <summary>
        /// Returns a copy of the shell's generic folder icon at the requested size, open or closed.
        /// </summary>
        public static Icon GetFolderIcon(
            IconSize size,
            FolderType folderType)
        {
            uint flags;
            flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;
            if (folderType == FolderType.Open)
            {
                flags += Shell32.SHGFI_OPENICON;
            }

            if (IconSize.Small == size)
                flags += Shell32.SHGFI_SMALLICON;
            else
                flags += Shell32.SHGFI_LARGEICON;

            var info = new Shell32.SHFILEINFO();
            // A null path with FILE_ATTRIBUTE_DIRECTORY and SHGFI_USEFILEATTRIBUTES asks for the
            // generic folder icon without touching the disk.
            SHGetFileInfo(null, Shell32.FILE_ATTRIBUTE_DIRECTORY,
                ref info,
                (uint)Marshal.SizeOf(info),
                flags);

            var ico = Icon.FromHandle(info.hIcon);
            var retIcon = (Icon)Icon.FromHandle(info.hIcon).Clone(); // Get a copy that doesn't use the original handle
            User32.DestroyIcon(info.hIcon); // Cleanup original icon

            return retIcon;
        }

    }
}
