/*
 * Static wrappers that call exported functions of the native TWAIN32d.DLL directly, each bound by
 * its exact export name.
 */
using System.Runtime.InteropServices;

namespace Solvorio.Common.AttachmentAPI
{
    public class Twain32
    {
        [DllImport("TWAIN32d.DLL", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern int TWAIN_SelectImageSource(int hwndApp);
        [DllImport("TWAIN32d.DLL", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern short TWAIN_AcquireToFilename(int hwndApp, string bmpFileName);
        [DllImport("TWAIN32d.DLL", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern int TWAIN_IsAvailable();
    }
}
