/*
 * Base for a background job: a subclass supplies the work as TaskDelegate, plus display text, an
 * image and a message type. StartAsync runs the delegate through Task.Run and raises Complete on
 * that pool thread once the delegate returns. The delegate may call ReportProgress to raise
 * Progress. Color maps a message type to one of the shared ARGB colours.
 */
using Solvorio.Common;
using System;
using System.Drawing;
using System.Threading.Tasks;

namespace Solvorio.Common
{
    public enum EProgressType { Log, Info, Confirm, Warning, Error, Information = Info, Store = Log }

    public delegate void AsyncTaskDelegate(AsyncTask atask);

    public abstract class AsyncTask
    {
        public AsyncWorker Worker { get; set; }

        public static readonly ARGB ColorTaskError = new ARGB(255, 51, 51);
        public static readonly ARGB ColorTaskWarning = new ARGB(255, 183, 0);
        public static readonly ARGB ColorTaskConfirm = new ARGB(0, 153, 204);
        public static readonly ARGB ColorTaskInfo = new ARGB(161, 204, 119);
        public static readonly ARGB ColorTaskLog = new ARGB(161, 204, 119);

        public abstract string Description { get; }
        public abstract EProgressType MessageType { get; }
        public abstract Image Image { get; }
        /// <summary>
        /// Reads Worker, so Worker must be set before the tooltip title is asked for.
        /// </summary>
        public virtual string ToolTipTitle { get { return Worker.Title; } }
        public abstract string ToolTipText { get; }
        public abstract AsyncTaskDelegate TaskDelegate { get; }

        public event EventHandler Complete;
        /// <summary>
        /// ReportProgress raises this on the calling thread. Its Complete flag is true for any
        /// percent of 100 or more, such as 120, since nothing clamps the value.
        /// </summary>
        public event ProgressEventHandler Progress;

        /// <summary>
        /// Runs TaskDelegate on a worker thread and raises Complete once it returns.
        /// </summary>
        public Task StartAsync() => Task.Run(() =>
        {
            // A null TaskDelegate still lets Complete fire. If the delegate throws, Complete is
            // skipped and the exception faults the returned Task.
            TaskDelegate?.Invoke(this);
            Complete?.Invoke(this, EventArgs.Empty);
        });

        /// <summary>
        /// Tells the Progress listeners how far the task is (0-100); 100 marks it complete.
        /// </summary>
        public void ReportProgress(int percent, Notification note = null) =>
            Progress?.Invoke(this, new ProgressEventArgs { ProgressValue = percent, Notification = note, Message = note?.Message, Complete = percent >= 100 });


        public static ARGB Color(EProgressType e)
        {
            switch (e)
            {
                case EProgressType.Error: return ColorTaskError;
                case EProgressType.Warning: return ColorTaskWarning;
                case EProgressType.Confirm: return ColorTaskConfirm;
                case EProgressType.Info: return ColorTaskInfo;
                case EProgressType.Log: return ColorTaskLog;

            }
            // Reached only for a value with no named member, such as (EProgressType)99; Store and
            // Information share Log's and Info's values and hit those cases.
            return null;
        }
        

        
    }
}
