/*
 * Stores a bank's column-index settings and exchanges them as a small JSON file on the virtual
 * drive. The file key is the bank name with spaces removed, normalized, and written as
 * space-separated hex of its UTF-16 bytes. Both transfer methods build the key the same way, so an
 * uploaded file can later be downloaded. DownloadBankFile copies the six Index_ values from the
 * fetched file into this instance once the task completes, and UploadBankFile, open only to admin
 * users, writes them out. Each returns its task with a Complete handler that reports progress 100.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Resource;
using Newtonsoft.Json;
using NHibernate;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Solvorio.Kernel
{
    [GetOrNew("Name", EGetOrNewMatchOptions.Optimize)]
    public class CBank : CPersistable
    {
        // Bank Name
        public string Name { get; set; }
        // Xml Value Columns
        public string XmlValue { get; set; }
        
        // Indexes
        public int RowNo { get; set; } = 0;
        public int Index_DocNo { get; set; }
        public int Index_DocDate { get; set; }
        
        public int Index_Comment { get; set; }
        public int Index_Comment2 { get; set; }

        public int Index_Debit { get; set; }
        public int Index_Credit { get; set; }

        // Validates
        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);
            AddValidationException(ValidateExistByField(s, this, "نام".Translate(), "Name", true, true));
        }

        /// <summary>
        /// DownloadBankFile with setting columns
        /// </summary>
        /// <returns></returns>
        public AsyncTask DownloadBankFile()
        {
            string fetchedFileName = Name.Replace(" ", string.Empty).CalrenorPersianCharNormalization();

            // Fetching values...
            string hexStr = BitConverter.ToString(Encoding.Unicode.GetBytes(fetchedFileName)).Replace("-", " ");
            string pathToDownload = AppDomain.CurrentDomain.BaseDirectory + fetchedFileName;
            // File.Delete does not fail for a missing file but does fail for a missing directory,
            // so the check guards only the folder.
            if (Directory.Exists(Path.GetDirectoryName(pathToDownload)))
            {
                File.Delete(pathToDownload);
            }

            var atask = VirtualDrive.DownloadFile(pathToDownload, hexStr, @"/solvorio/Upload/BankColumnSettings/", @"دانلود فايل بانك".Translate());
            atask.Complete += (s, e) => 
            {
                // Only the index columns are taken from the file; Name, XmlValue and RowNo keep
                // their current values.
                CBank cBank = JsonConvert.DeserializeObject<CBank>(File.ReadAllText(pathToDownload));
                Index_DocDate = cBank.Index_DocDate;
                Index_DocNo = cBank.Index_DocNo;
                Index_Comment = cBank.Index_Comment;
                Index_Comment2 = cBank.Index_Comment2;
                Index_Credit = cBank.Index_Credit;
                Index_Debit = cBank.Index_Debit;

                atask.ReportProgress(100);
            };

            return atask;
        }

        public AsyncTask UploadBankFile()
        {
            // Non-admin users get an exception before any key or content is built.
            if(!AccessMgr.Instance().CurrentUser.IsAdmin)
            {
                throw new Exception(@"دسترسي مربوطه وجود ندارد".Translate());
            }
            string hexStr = BitConverter.ToString(Encoding.Unicode.GetBytes(Name.Replace(" ", string.Empty).CalrenorPersianCharNormalization())).Replace("-", " ");
            // The JSON is assembled by hand with the index values quoted, using the same property
            // names that the download reads back.
            string contain = @"{""Name"": """ + Name + @"""," +
                string.Format("{0} \"Index_DocNo\": \"{1}\",", Environment.NewLine, Index_DocNo) +
                string.Format("{0} \"Index_DocDate\": \"{1}\",", Environment.NewLine, Index_DocDate) +
                string.Format("{0} \"Index_Comment\": \"{1}\",", Environment.NewLine, Index_Comment) +
                string.Format("{0} \"Index_Comment2\": \"{1}\",", Environment.NewLine, Index_Comment2) +
                string.Format("{0} \"Index_Debit\": \"{1}\",", Environment.NewLine, Index_Debit) +
                string.Format("{0} \"Index_Credit\": \"{1}\"}}", Environment.NewLine, Index_Credit);

            AsyncTask atask = VirtualDrive.CreateUploadTask(contain, @"/solvorio/Upload/BankColumnSettings/" + hexStr, "آپلود فايل بانك");
            atask.Complete += (s, e) =>
            {
                atask.ReportProgress(100);
            };

            return atask;
        }
    }
}
