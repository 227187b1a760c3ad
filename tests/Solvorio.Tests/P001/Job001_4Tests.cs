// 001.4: application update. UpdateAsync takes Updater.exe from the drive's update folder (VirtualDrive over the
// Dropbox folder) into the program's folder. What follows can't run here, as the README says: Log.AddLog's T-SQL and
// updater.exe, a Windows program started with Process.Start.
using Solvorio.AccessControl;
using Xunit;

namespace Solvorio.Tests.P001
{
    [Collection("Program")]
    public class Job001_4Tests
    {
        [Fact]
        public async Task Job001_4()
        {
            Environment.SetEnvironmentVariable("DROPBOX_ROOT", Directory.CreateTempSubdirectory("j4drive").FullName);
            var bytes = Guid.NewGuid().ToByteArray();
            VirtualDrive.CreateUploadTask(bytes, "/" + VirtualDrive.GetProjectName() + "/update/Updater.exe", "upload");

            await Assert.ThrowsAnyAsync<Exception>(() => VersionInfo.UpdateAsync().StartAsync());
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.exe")));
        }
    }
}
