/*
 * Declares popup and common event delegates, and LocalizedException, whose message constructor
 * passes the given text through Res.Get before storing it as the message.
 */
using System;
using System.Windows.Forms;
using Solvorio.Common.Properties;

namespace Solvorio.Common
{
    public delegate void ClosedDelegate(object popup);

    public delegate object GetPopupViewDelegate();

    public delegate void CommonEventHandler(object sender, CommonEventArgs e);

    public class LocalizedException : Exception
    {
        public LocalizedException() { }
        public LocalizedException(string message) : base(Res.Get(message)) { }
    }
}
