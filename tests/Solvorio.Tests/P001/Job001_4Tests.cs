// 001.4: application update. UpdateAsync takes Updater.exe from the drive's update folder (VirtualDrive over the Dropbox
// folder), or from the last stored version when the drive's copy is already stored, into the program's folder, logs the
// update and starts updater.exe, a Windows program that this machine can't run: Process.Start is where it stops (README);
// UpdateOffline stores a folder's update files as a version first.
using System.ComponentModel;
using Dropbox.Api;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Messenger;
using Xunit;

namespace Solvorio.Tests.P001
{
    [Collection("Program")]
    public class Job001_4Tests
    {
        static readonly string Updater = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.exe");

        static string UploadUpdater(byte[] bytes)
        {
            Environment.SetEnvironmentVariable("DROPBOX_ROOT", Directory.CreateTempSubdirectory("j4drive").FullName);
            var path = "/" + VirtualDrive.GetProjectName() + "/update/Updater.exe";
            VirtualDrive.CreateUploadTask(bytes, path, "upload");
            return path;
        }

        [Fact]
        public async Task Job001_4()
        {
            var bytes = Guid.NewGuid().ToByteArray();
            UploadUpdater(bytes);

            await Assert.ThrowsAsync<Win32Exception>(() => VersionInfo.UpdateAsync().StartAsync());
            Assert.Equal(bytes, File.ReadAllBytes(Updater));
            var logs = await Log.GetListAsync("ACCESSCONTROL", null, -1, CalrenorDateTime.ShamsiToday(), null, "Application Update", null, null, 0, 0);
            Assert.NotEmpty(logs);
        }

        // An update from a folder: its program files are stored as the new version and its Updater.exe is taken into the
        // program's folder before the user is told and updater.exe is started (a file that is no program file stays out).
        [Fact]
        public void Job001_4_Offline()
        {
            var folder = Directory.CreateTempSubdirectory("j4offline").FullName;
            var updater = Guid.NewGuid().ToByteArray();
            File.WriteAllBytes(Path.Combine(folder, "Updater.exe"), updater);
            File.WriteAllText(Path.Combine(folder, "Solvorio.config"), "<configuration/>");
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "001.4");

            var alerts = new List<string>();
            EventHandler<UserMessageEventArgs> ui = (sender, e) => alerts.Add(e.Message);
            CMessengerMgr.Instance().UserMessage += ui;
            try
            {
                Assert.Throws<Win32Exception>(() => VersionInfo.UpdateOffline(folder));
            }
            finally
            {
                CMessengerMgr.Instance().UserMessage -= ui;
            }
            Assert.Equal(new[] { "Starting Updater..." }, alerts);
            Assert.Equal(updater, File.ReadAllBytes(Updater));
            var stored = AttachmentList.Load(VersionInfo.GetLastVersionID());
            Assert.Equal(new[] { "Solvorio.config", "Updater.exe" }, stored.Select(a => a.Name + a.FileExtension).OrderBy(n => n));
            Assert.Equal(updater, stored.Get("Updater").Data);
        }

        // The drive's Updater.exe is the one of the last stored version: that version's copy of it is taken from the database.
        [Fact]
        public async Task Job001_4_FromStoredVersion()
        {
            var path = UploadUpdater(Guid.NewGuid().ToByteArray());
            var stored = Guid.NewGuid().ToByteArray();
            var version = VersionInfo.New();
            version.Save();
            try
            {
                var list = AttachmentList.Load(version.ID);
                var other = list.NewAttachment();
                other.Name = "Solvorio";
                other.FileExtension = ".dll";
                other.LoadData(Guid.NewGuid().ToByteArray());
                var attachment = list.NewAttachment();
                attachment.Name = "Updater";
                attachment.FileExtension = ".exe";
                attachment.LoadData(stored);
                attachment.ContentHash = (await new DropboxClient("").Files.GetMetadataAsync(path)).ContentHash;
                list.Save();

                await Assert.ThrowsAsync<Win32Exception>(() => VersionInfo.UpdateAsync().StartAsync());
                Assert.Equal(stored, File.ReadAllBytes(Updater));
            }
            finally
            {
                AttachmentList.Delete(version.ID);
                version.Delete();
            }
        }
    }
}
