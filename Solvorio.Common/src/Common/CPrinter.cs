/*
 * Looks up installed printers by name and finds a paper size with given millimetre dimensions on
 * one, asking for a custom size to be added when none matches. GetPrinterPaper first checks the
 * printer with PrinterExist and then scans its paper sizes. On a miss it calls AddPrinterPaper,
 * which names the size with GetPaperName, and scans once more before throwing.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Drawing.Printing;
using Solvorio.Resource;

namespace Solvorio.Common
{
    public class CPrinter
    {

        /// <summary>
        /// وجود نام چاپگر را چک می کند
        /// </summary>
        public static bool PrinterExist(string xPrinterName)
        {
            // Any exception is swallowed and reported as false, including the one a null name
            // raises at the first comparison.
            try
            {
                foreach (string fPrinter in PrinterSettings.InstalledPrinters)
                {
                    // The comparison ignores case by lowering both sides.
                    if (fPrinter.ToLower() == xPrinterName.ToLower())
                    {
                        return true;
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// گرفتن و کردن استفاده کردن از کاغذها در چاپگر (اختیاری )
        /// </summary>
        public static PaperSize GetPrinterPaper(string xPrinterName, float xWidthMM, float xHeightMM)//xWidthMM, float xHeightMM در واحد میلی متر
        {
            if (!PrinterExist(xPrinterName))
                throw new CException(ResourceMgr.Instance().GetString("چاپگر ") + xPrinterName + ResourceMgr.Instance().GetString(" يافت نشد"));

            PaperSize result = null;
            // Multiplying by 3.937 (100 / 25.4) gives hundredths of an inch, the unit of
            // PaperSize.Width and Height; for example, 80 mm becomes 314.96, which is rounded to
            // 315 below.
            float widthInch = xWidthMM * 3.937f;
            float heightInch = xHeightMM * 3.937f;
            PrintDocument document = new PrintDocument { PrinterSettings = { PrinterName = xPrinterName } };
            if (document.PrinterSettings.IsValid)
            {
                foreach (PaperSize size in document.PrinterSettings.PaperSizes)
                {
                    // The first size whose rounded dimensions match exactly wins; a rotated size,
                    // with width and height swapped, does not match.
                    if (size.Width == Math.Round(widthInch) && size.Height == Math.Round(heightInch))
                    {
                        result = size;
                        break;
                    }
                }
            }

            if (result == null)
            {
                AddPrinterPaper(xPrinterName, xWidthMM, xHeightMM);
                // The same search runs again on the same document after the add attempt; if it
                // still finds nothing, the error names the sizes truncated to whole millimetres.
                foreach (PaperSize size in document.PrinterSettings.PaperSizes)
                {
                    if (size.Width == Math.Round(widthInch) && size.Height == Math.Round(heightInch))
                    {
                        result = size;
                        break;
                    }
                }
                if (result == null) throw new CException(ResourceMgr.Instance().GetString("كاغذ با ابعاد ") + ((int)xWidthMM).ToString() + " * " + ((int)xHeightMM).ToString() + ResourceMgr.Instance().GetString(" قابل تعريف در چاپگر ") + xPrinterName + ResourceMgr.Instance().GetString(" نيست"));
            }

            return result;
        }

        /// <summary>
        /// اضافه نمودن کاغذ در چاپگر (در کامپ نباید استفاده شود)
        /// </summary>
        public static void AddPrinterPaper(string xPrinterName, float xWidthMM, float xHeightMM)
        {
            // Passes the printer, the generated name and the millimetre sizes to
            // ZENROTORCustomPrintForm.AddCustomPaperSize.
            string paperName = GetPaperName(xWidthMM, xHeightMM);
            ZENROTORCustomPrintForm.AddCustomPaperSize(xPrinterName, paperName, xWidthMM, xHeightMM);
        }

        /// <summary>
        /// ساختن نام کاغذ
        /// </summary>
        public static string GetPaperName(float xWidthMM, float xHeightMM)
        {
            // Fractions are truncated, so 80.7 by 297 gives "W80H297", and sizes that differ by
            // less than a millimetre share a name.
            return "W" + ((int)xWidthMM).ToString() + "H" + ((int)xHeightMM).ToString();
        }

    }
}
