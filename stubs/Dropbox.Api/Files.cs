// Replacement for the Dropbox.Api package: upload, download and file metadata over the local drive folder.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Dropbox.Api.Files
{
    public enum WriteMode { Add, Overwrite }

    public class FilesUserRoutes
    {
        /// <summary>
        /// Writes the body to the path, making its folders; an existing file is replaced.
        /// </summary>
        public async Task<FileMetadata> UploadAsync(string path, WriteMode mode = WriteMode.Add, Stream body = null)
        {
            var local = DropboxClient.LocalPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            using (var f = File.Create(local))
                await body.CopyToAsync(f);
            return await GetMetadataAsync(path);
        }

        /// <summary>
        /// Throws FileNotFoundException when the path holds no file.
        /// </summary>
        public Task<IDownloadResponse<FileMetadata>> DownloadAsync(string path)
        {
            var data = File.ReadAllBytes(DropboxClient.LocalPath(path));
            return Task.FromResult<IDownloadResponse<FileMetadata>>(new DownloadResponse { Data = data });
        }

        public Task<FileMetadata> GetMetadataAsync(string path)
        {
            using (var sha = SHA256.Create())
                return Task.FromResult(new FileMetadata
                {
                    ContentHash = BitConverter.ToString(sha.ComputeHash(File.ReadAllBytes(DropboxClient.LocalPath(path)))).Replace("-", "").ToLower()
                });
        }

        class DownloadResponse : IDownloadResponse<FileMetadata>
        {
            public byte[] Data { get; set; }
            public Task<byte[]> GetContentAsByteArrayAsync() => Task.FromResult(Data);
            public void Dispose() { }
        }
    }

    public interface IDownloadResponse<T> : IDisposable
    {
        Task<byte[]> GetContentAsByteArrayAsync();
    }

    public class FileMetadata
    {
        /// <summary>
        /// Hex SHA-256 of the content.
        /// </summary>
        public string ContentHash { get; set; }
    }
}
