/*
 * Imports Win32 DestroyIcon so AssociatedIcon can free icon handles it has copied.
 */
using System;
using System.Runtime.InteropServices;


namespace Solvorio.Common.AttachmentAPI
{
    public class User32
    {
        [DllImport("User32.dll")]

        public static extern int DestroyIcon(IntPtr hIcon);
    }
}
