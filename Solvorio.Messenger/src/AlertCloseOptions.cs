namespace Solvorio.Messenger
{
    /// <summary>
    /// WaitForClose is the zero value, so an unset field defaults to it.
    /// </summary>
    public enum AlertCloseOptions
    {
        WaitForClose,
        Error,
        Warning,
        Closable,
        AutoClose,
        AlertOnly = AutoClose,
        ClickOrDelay = AutoClose,
        CloseOk = Closable,
        Quick = AutoClose,
        FadeOutSlow = AutoClose,
        NoCloseLater = WaitForClose,
        // Names the treasury part uses
        CloseBoth = Closable,
        Close = Closable,
        // Names the sale part uses
        OkAfter5Sec = AutoClose, ClickOrTimeoutOrNewAlert = AutoClose, NoCloseButton = WaitForClose, None = Closable,
        // The name the web part's messenger relay uses: the zero value
        Default = WaitForClose
    }
}
