// Replacement for the Dropbox.Api package: a client whose drive is the local folder named by the DROPBOX_ROOT setting.
using System;
using System.IO;
using Dropbox.Api.Files;
using Dropbox.Api.Sharing;

namespace Dropbox.Api
{
    public class DropboxClient : IDisposable
    {
        /// <summary>
        /// The drive's folder: the DROPBOX_ROOT environment setting, else "dropbox" in the temp folder.
        /// </summary>
        public static string Root => Environment.GetEnvironmentVariable("DROPBOX_ROOT") ?? Path.Combine(Path.GetTempPath(), "dropbox");

        public DropboxClient(string oauth2AccessToken)
        {
            Files = new FilesUserRoutes();
            Sharing = new SharingUserRoutes();
        }

        public FilesUserRoutes Files { get; }
        public SharingUserRoutes Sharing { get; }

        /// <summary>
        /// The local file of a drive path such as "/a/b.txt".
        /// </summary>
        internal static string LocalPath(string path) => Path.Combine(Root, path.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));

        public void Dispose() { }
    }
}
