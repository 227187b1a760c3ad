// ZENROTORCustomPrintForm: stand-in for registering a custom paper size with a printer, which only the Windows print spooler can do.
namespace Solvorio.Common
{
    /// <summary>
    /// Registers nothing: the printer's paper list stays as it is, so CPrinter.GetPrinterPaper
    /// reports a size the printer lacks as not definable.
    /// </summary>
    public static class ZENROTORCustomPrintForm
    {
        public static void AddCustomPaperSize(string printerName, string paperName, float widthMM, float heightMM)
        {
        }
    }
}
