/*
 * Stores application updates as a VersionInfo row with attached files and starts the external
 * updater. UpdateAsync handles online updates: it downloads into the static downloadedFiles list
 * and, on completion, refreshes Updater.exe and launches it. UpdateOffline collects files from a
 * folder and stores them as the only version through saveToDb. CheckExistsUpdateFile fills
 * existsFileWithSameHash with stored attachments whose name and hash match, and saveToDb moves
 * those onto the new version. Both static lists are cleared at the start of each update, and two
 * updates running together would share them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SqlCommand = SqlServer.SqlCommand;
using SqlConnection = SqlServer.SqlConnection;
using SqlDataReader = MySqlConnector.MySqlDataReader;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Solvorio.Common;
using Solvorio.Messenger;
using Solvorio.Resource;

// ReSharper disable once CheckNamespace
namespace Solvorio.AccessControl
{
    public class VersionInfo : CPersistable, ILoggable
    {
        /// <summary>
        /// Pairs of local file path and content hash for the files to store; offline updates use a
        /// fixed text in place of the hash.
        /// </summary>
        static List<Tuple<string, string>> downloadedFiles = new List<Tuple<string, string>>();

        /// <summary>
        /// Stored attachments that CheckExistsUpdateFile matched to a wanted file; saveToDb
        /// re-links them to the new version instead of storing them again.
        /// </summary>
        static List<Attachment> existsFileWithSameHash = new List<Attachment>();

        /// <summary>
        /// Passed to VirtualDrive.CreateDownloadTask as a callback. An empty name or hash gives
        /// false. The cache is checked first with a case-sensitive name comparison; otherwise every
        /// version's attachment list is scanned case-insensitively and the first hit is cached. For
        /// example, "app.dll" matches an attachment whose Name plus FileExtension reads "app.dll"
        /// and whose ContentHash is equal.
        /// </summary>
        static bool CheckExistsUpdateFile(string fileName, string contentHash)
        {
            if (CalrenorOther.Empty(fileName) || CalrenorOther.Empty(contentHash)) return false;
            if (existsFileWithSameHash.Any(att => (att.Name + att.FileExtension).Equals(fileName) && (att.ContentHash?.Equals(contentHash) ?? false))) return true;
            foreach (VersionInfo info in VersionInfo.GetList<VersionInfo>())
            {
                Attachment existing = AttachmentList.Load(info.ID)?.FirstOrDefault(
                    att => (att.Name + att.FileExtension).Equals(fileName, StringComparison.InvariantCultureIgnoreCase) && (att.ContentHash?.Equals(contentHash) ?? false));
                if (existing != null)
                {
                    existsFileWithSameHash.Add(existing);
                    return true;
                }
            }
            return false;
        }
        public static void UpdateOffline(string folderName)
        {
            downloadedFiles.Clear();
            existsFileWithSameHash.Clear();
            // Every file in the folder and its subfolders is tested; update files are queued for
            // saveToDb, and the updater file is copied over Updater.exe in the application folder
            // straight away.
            foreach (string file in Directory.GetFiles(folderName, "*.*", SearchOption.AllDirectories))
            {
                if (VirtualDrive.IsUpdateFile(file)) downloadedFiles.Add(Tuple.Create(file, "no hash - offilne update"));
                if (VirtualDrive.IsUpdaterFile(file)) forcedCopy(file, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.exe"));
            }
            // Throws before anything is saved when no update files are found, though an updater
            // file may already have been copied.
            if (downloadedFiles.Count == 0) throw new Exception("update files not found in target folder");
            saveToDb();
            CMessengerMgr.Instance().ShowAlert("Starting Updater...", AlertCloseOptions.AlertOnly);
            // The updater is launched with -from-db so that it reads the files saveToDb just
            // stored.
            Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "updater.exe"), "-from-db -db-update -launch=sib.exe");
        }

        private static void clearAtt(string dst)
        {
            // Clearing the read-only flag lets File.Copy and FileMode.Create overwrite the
            // destination.
            if (File.Exists(dst) && ((File.GetAttributes(dst)) & FileAttributes.ReadOnly) != 0) { File.SetAttributes(dst, File.GetAttributes(dst) & ~FileAttributes.ReadOnly); }
        }
        private static void forcedCopy(string file, string dst)
        {
            clearAtt(dst);

            File.Copy(file, dst, true);

        }
        private static void forcedCopy(byte[] bytes, string dst)
        {
            clearAtt(dst);

            FileStream fcout = null;
            try
            {
                fcout = new FileStream(dst, FileMode.Create);
                fcout.Write(bytes, 0, bytes.Length);
                fcout.Flush();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (fcout != null)
                    fcout.Close();
            }
        }

        /// <summary>
        /// Reads the Updater.exe attachment stored under versionId and writes it into the
        /// application folder; nothing is written when no such row exists. The returned list is the
        /// empty one created here.
        /// </summary>
        static List<string> updateUpdaterFromDb(int versionId)
        {
            SqlConnection cnn = null;
            SqlDataReader reader = null;
            List<string> info = new List<string>();
            try
            {
                cnn = AttDatabase.Cnn;
                cnn.Open();
                SqlCommand cmd = cnn.CreateCommand();
                cmd.CommandTimeout = 1000;
                // Name and fileExtension are joined in SQL so they can be compared with
                // 'Updater.exe' as one string.
                cmd.CommandText = "select data from attachment where listid=@listId and name+fileExtension = 'Updater.exe'";
                cmd.Parameters.AddWithValue("@listId", versionId);
                byte[] data = (byte[])cmd.ExecuteScalar();
                if (data != null)
                {
                    forcedCopy(data, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.exe"));
                }
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                    reader.Close();
                if (cnn != null && (cnn.State == ConnectionState.Open))
                    cnn.Close();
            }
            return info;
        }
        public static int GetLastVersionID()
        {                                                                                                                
            DBSession Sess = new DBSession(false, true);
            // Picks the latest version by Time; the cast turns a null result into 0 when no
            // version exists.
            int VersionId = (int?)Sess.GetFirstResult("Select i.ID From VersionInfo i Order By i.Time Desc") ?? 0;
            Sess.Close();
            return VersionId;
        }

        public static AsyncTask UpdateAsync()
        {
            downloadedFiles.Clear();
            existsFileWithSameHash.Clear();
            // The download task receives the shared list to fill, the hash check as a callback and
            // a list naming Updater.exe.
            AsyncTask atask = VirtualDrive.CreateDownloadTask(downloadedFiles, "Downloading...", CheckExistsUpdateFile, new List<string> { "Updater.exe" });
            atask.Complete += (s, e) =>
            {
                if (downloadedFiles.Count > 0)
                {
                    // Each downloaded file is copied onto the same Updater.exe path and then
                    // deleted, so with several files the last one copied remains; failed deletions
                    // are ignored.
                    foreach (var tuple in downloadedFiles)
                    {
                        forcedCopy(tuple.Item1, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.exe"));
                        try { File.Delete(tuple.Item1); } catch { }
                    }
                }
                else
                {
                    // When nothing was downloaded, the updater is taken from the newest stored
                    // version instead.
                    updateUpdaterFromDb(GetLastVersionID());
                }
                var note = new Notification() { Title = "Download Complete", Message = "Starting Updater..." };
                atask.ReportProgress(100, note);
                // Logged under the same system and title that this class's ILoggable members
                // report.
                Log.AddLog("ACCESSCONTROL", "Application Update", CalrenorDateTime.ShamsiToday());
                Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "updater.exe"),
                    "-project=" + VirtualDrive.GetProjectName() + " -from-cloud -db-update -launch=sib.exe");
            };
            return atask;
        }

        /// <summary>
        /// Replaces all stored versions with one new version holding the queued files. The previous
        /// newest ID is read before the new row exists, because afterwards GetLastVersionID would
        /// return the new one.
        /// </summary>
        static void saveToDb()
        {
            if (downloadedFiles.Count == 0) throw new Exception("update not found");

            int oldVersionId = GetLastVersionID();
            var dbs = new DBSession(false, true);
            VersionInfo vInfo = New();
            vInfo.Save(dbs);
            AttachmentList list = AttachmentList.Load(vInfo.ID);
            foreach (Tuple<string, string> item in downloadedFiles)
            {
                // Each file becomes a new attachment that carries the hash paired with it in
                // downloadedFiles.
                var att = list.NewAttachment();
                att.LoadFromFile(item.Item1);
                att.ContentHash = item.Item2;
                list.Add(att);
            }
            foreach (Attachment att in existsFileWithSameHash)
            {
                // Reused attachments are moved onto the new list rather than stored again.
                att.List = list;
                list.Add(att);
            }
            list.Save();
            // Every other version and its attachment list is deleted through the same session, and
            // Commit then applies the new version and the deletions.
            List<VersionInfo> info = GetList<VersionInfo>(dbs, Condition.MakeNumericNotEqual("{0}.ID", vInfo.ID));
            foreach (VersionInfo vi in info)
            {
                AttachmentList.Delete(vi.ID);
                vi.Delete(dbs);
            }
            dbs.Commit();
            // Rows still filed under the previous newest version ID are deleted directly; an ID of
            // 0 means there was no previous version.
            if (oldVersionId > 0)
            {
                SqlConnection cnn = null;
                SqlDataReader reader = null;
                try
                {
                    cnn = AttDatabase.Cnn;
                    cnn.Open();
                    SqlCommand cmd = cnn.CreateCommand();
                    cmd.CommandTimeout = 1000;
                    cmd.CommandText = "delete attachment where listid = @listId";
                    cmd.Parameters.AddWithValue("@listId", oldVersionId);
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    if (reader != null && !reader.IsClosed)
                        reader.Close();
                    if (cnn != null && (cnn.State == ConnectionState.Open))
                        cnn.Close();
                }
            }
        }

        public static VersionInfo New()
        {
            // Stamping Time makes this row the one GetLastVersionID picks.
            return new VersionInfo() { Time = HBFactory.Instance().GetSQLDateTime() };
        }

        public string Name { get; set; }

        public DateTime Time { get; set; }

        #region ILoggable Members

        string ILoggable.LogSystem
        {
            // The same system name that UpdateAsync passes to Log.AddLog.
            get { return "ACCESSCONTROL"; }
        }

        public string LogDocTitle
        {
            get { return "Application Update"; }
        }

        public string LogDocDate
        {
            get { return Time.ToString(); }
        }

        public long LogDocNo
        {
            get { return ID; }
        }

        string ILoggable.LogDescription
        {
            // Shows the version name in brackets after the translated prefix.
            get { return ResourceMgr.Instance().GetString("version ") + "[" + Name + "]"; }
        }

        #endregion
    }
}
