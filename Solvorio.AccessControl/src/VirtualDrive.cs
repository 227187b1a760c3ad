// VirtualDrive: the program's cloud drive (Dropbox) for update files, help pages, bank settings and ticket attachments.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Dropbox.Api;
using Dropbox.Api.Files;
using Solvorio.Common;

namespace Solvorio.AccessControl
{
    public static class VirtualDrive
    {
        static DropboxClient client;
        static DropboxClient Client => client ?? (client = new DropboxClient("<DROPBOX_ACCESS_TOKEN>"));

        /// <summary>
        /// The project's folder on the drive; its updates lie in "/project/update/".
        /// </summary>
        public static string GetProjectName() => "solvorio";

        /// <summary>
        /// A file of the application that an update brings (programs, libraries, settings).
        /// </summary>
        public static bool IsUpdateFile(string file)
            => new[] { ".exe", ".dll", ".config" }.Contains(Path.GetExtension(file).ToLower());

        public static bool IsUpdaterFile(string file) => Path.GetFileName(file).Equals("Updater.exe", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Uploads at once, so callers that drop the task still store the file; the task only reports it done.
        /// </summary>
        public static AsyncTask CreateUploadTask(byte[] data, string path, string title)
        {
            using (var body = new MemoryStream(data))
                CalrenorOther.RunSync(() => Client.Files.UploadAsync(path, WriteMode.Overwrite, body));
            return new DriveTask(title, t => { });
        }

        public static AsyncTask CreateUploadTask(string text, string path, string title)
            => CreateUploadTask(Encoding.UTF8.GetBytes(text), path, title);

        /// <summary>
        /// Downloads folder + fileName to localFile when the task runs.
        /// </summary>
        public static AsyncTask DownloadFile(string localFile, string fileName, string folder, string title)
            => new DriveTask(title, t => File.WriteAllBytes(localFile, download(folder + fileName)));

        /// <summary>
        /// When the task runs, each named file of the update folder that exists(name, contentHash) does not already
        /// hold is downloaded to a temp file and added to files as (temp file, content hash).
        /// </summary>
        public static AsyncTask CreateDownloadTask(List<Tuple<string, string>> files, string title, Func<string, string, bool> exists, List<string> names)
            => new DriveTask(title, t =>
            {
                foreach (var name in names)
                {
                    var path = "/" + GetProjectName() + "/update/" + name;
                    var hash = CalrenorOther.RunSync(() => Client.Files.GetMetadataAsync(path)).ContentHash;
                    if (exists(name, hash)) continue;
                    var local = Path.GetTempFileName();
                    File.WriteAllBytes(local, download(path));
                    files.Add(Tuple.Create(local, hash));
                }
            });

        public static string CreateSharedLink(string path)
            => CalrenorOther.RunSync(() => Client.Sharing.CreateSharedLinkWithSettingsAsync(path)).Url;

        static byte[] download(string path)
        {
            using (var response = CalrenorOther.RunSync(() => Client.Files.DownloadAsync(path)))
                return CalrenorOther.RunSync(() => response.GetContentAsByteArrayAsync());
        }

        class DriveTask : AsyncTask
        {
            readonly string title;
            readonly AsyncTaskDelegate work;
            public DriveTask(string title, AsyncTaskDelegate work)
            {
                this.title = title;
                this.work = work;
            }
            public override string Description => title;
            public override EProgressType MessageType => EProgressType.Info;
            public override Image Image => null;
            public override string ToolTipText => title;
            public override AsyncTaskDelegate TaskDelegate => work;
        }
    }
}
