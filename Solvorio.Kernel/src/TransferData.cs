/*
 * Describes one data transfer job, with its file names, date and document filters, payload and
 * cloud state, and reports progress to a text log and to Progress subscribers. Properties marked
 * JsonIgnore hold runtime state such as the log, file status and progress and are left out of
 * JSON. Subclasses report through OnProgress, whose result tells them whether a handler asked to
 * cancel.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using Solvorio.Common;
using Solvorio.Resource;
using Newtonsoft.Json;

namespace Solvorio.Kernel
{
    public class TransferData : CPersistable
    {
        private int progressValue;

        public string FileName { get; set; }

        public string LogFileName { get; set; }

        public string ConflictsFileName { get; set; }

        public virtual bool IsImport { get; set; }

        public virtual bool IgnoreRefDocLoad { get; set; }

        [JsonIgnore]
        public StringBuilder Log { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public int DocStatus { get; set; }

        public int DocKind { get; set; }

        public string SynchFolder { get; set; }

        public string SynchFile { get; set; }

        public string[] DocTypes { get; set; }

        public DateTime ExportTime { get; set; }

        [JsonIgnore]
        public string ExportShamsiDate => CalrenorDateTime.M2S(ExportTime);

        [JsonIgnore]
        public string ExportShamsiTime => CalrenorDateTime.M2SDateTime(ExportTime);

        public IList PreviewData { get; set; }

        public object Data { get; set; }

        [JsonIgnore]
        public ETransferDataFileStatus FileStatus { get; set; }

        public string FileStatusTitle => FileStatus.GetEnumDescription<ETransferDataFileStatus>();

        [JsonIgnore]
        public bool ExistOnCloud { get; set; }

        public string ExistOnCloudTitle => ExistOnCloud ? "موجود".Translate() : "ناموجود".Translate();

        public string Version { get; set; } = "آزمايشي";

        public event ProgressEventHandler Progress;

        [JsonIgnore]
        public int ProgressValue => progressValue;

        [JsonIgnore]
        public ETransferDataProgressStatus ProgressStatus { get; set; }

        public string ProgressStatusTitle => ProgressStatus.GetEnumDescription<ETransferDataProgressStatus>();

        [JsonIgnore]
        public bool Succeed => ProgressStatus == ETransferDataProgressStatus.Done;

        /// <summary>
        /// Events with ShowMessage set go to handlers only; others are logged as one line of time,
        /// type, status, message and a percentage when it is above 0. Returns false once a handler
        /// sets Cancel.
        /// </summary>
        protected virtual bool OnProgress(ProgressEventArgs e)
        {
            e.StatusTitle = ProgressStatusTitle;
            if (Log != null && !e.ShowMessage)
            {
                Log.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " +
                    e.TypeTitle + " ");
                Log.Append(e.StatusTitle + " " + e.Message + " ");
                Log.AppendLine(progressValue > 0 ? progressValue + "%" : "");
            }
            Progress?.Invoke(this, e);
            return !e.Cancel;
        }

        /// <summary>
        /// Maps value out of lastValue onto the band from base100FromValue to base100ToValue, so
        /// one phase can fill part of the bar: 30 of 60 in the band 20 to 80 gives 20 + 30 = 50.
        /// </summary>
        protected virtual bool OnProgress(int value, string message = null, int lastValue = 100,
            int base100FromValue = 0, int base100ToValue = 100)
        {
            progressValue = base100FromValue + (int)Math.Round((float)value / lastValue * (base100ToValue - base100FromValue));
            return OnProgress(new ProgressEventArgs {Message = message, ProgressValue = progressValue});
        }

        /// <summary>
        /// Public entry that discards the cancel result.
        /// </summary>
        public void SetProgress(int value,string message=null,int lastValue=100,
            int base100FromValue = 0, int base100ToValue = 100)
        {
            OnProgress(value,message, lastValue, base100FromValue, base100ToValue);
        }

    }

}
