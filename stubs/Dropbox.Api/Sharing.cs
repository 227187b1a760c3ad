// Replacement for the Dropbox.Api package: shared links, here the file:// address of the file in the local drive folder.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Dropbox.Api.Sharing
{
    public class SharingUserRoutes
    {
        /// <summary>
        /// Throws FileNotFoundException when the path holds no file.
        /// </summary>
        public Task<SharedLinkMetadata> CreateSharedLinkWithSettingsAsync(string path)
        {
            var local = DropboxClient.LocalPath(path);
            if (!File.Exists(local)) throw new FileNotFoundException(path);
            return Task.FromResult(new SharedLinkMetadata { Url = new Uri(local).AbsoluteUri });
        }
    }

    public class SharedLinkMetadata
    {
        public string Url { get; set; }
    }
}
