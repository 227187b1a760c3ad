/*
 * Cancellable save event arguments that also carry a message.
 */
namespace Solvorio.Common
{
    public class SavingEventArgs : System.ComponentModel.CancelEventArgs
    {
        public string Msg { get; set; }
        public SavingEventArgs() : base()
        {
        }
    }
}
