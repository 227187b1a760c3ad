// Plain stand-in for the Stimulsoft report engine: the report object; rendering, printing and showing draw nothing.
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report
{
    public enum StiNumberOfPass { SinglePass, DoublePass }

    public enum StiReportLanguageType { CSharp }

    public enum StiExportFormat { Pdf, Excel, HtmlSpan }

    /// <summary>
    /// A named look (border and font) that conditions refer to by name.
    /// </summary>
    public class StiStyle
    {
        public string Name { get; set; }
        public Stimulsoft.Base.Drawing.StiBorder Border { get; set; }
        public System.Drawing.Font Font { get; set; }

        public StiStyle(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// A report: pages of bands and cells, its data dictionary and settings. A new report has one
    /// empty page.
    /// </summary>
    public class StiReport : IDisposable
    {
        string template = "";

        public StiCollection<StiPage> Pages { get; } = new StiCollection<StiPage>();
        public StiDictionary Dictionary { get; } = new StiDictionary();
        public StiCollection<StiDataSource> DataSources => Dictionary.DataSources;
        public StiCollection<StiStyle> Styles { get; } = new StiCollection<StiStyle>();
        public StiUnit Unit { get; set; }
        public StiReportLanguageType ScriptLanguage { get; set; }
        public StiNumberOfPass NumberOfPass { get; set; }
        public string[] ReferencedAssemblies { get; set; }
        public StiPrinterSettings PrinterSettings { get; set; }

        /// <summary>
        /// Set once the report has been rendered (nothing is drawn).
        /// </summary>
        public bool IsRendered { get; private set; }

        public StiReport()
        {
            Pages.Add(new StiPage { Name = "Page1" });
        }

        /// <summary>
        /// Registers a DataSet or DataTable under a name; Dictionary.Synchronize makes data sources of its tables.
        /// </summary>
        public void RegData(string name, object data)
        {
            Dictionary.RegData(name, data);
        }

        /// <summary>
        /// The first component of that name on any page, or null.
        /// </summary>
        public StiComponent GetComponentByName(string name)
        {
            foreach (StiPage page in Pages)
            {
                var found = find(page, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        static StiComponent find(StiComponent comp, string name)
        {
            if (comp.Name == name)
                return comp;
            if (comp is StiContainer container)
            {
                foreach (StiComponent child in container.Components)
                {
                    var found = find(child, name);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        public void Render()
        {
            Render(true);
        }

        public void Render(bool showProgress)
        {
            IsRendered = true;
        }

        /// <summary>
        /// There is no designer: nothing is shown.
        /// </summary>
        public void Design()
        {
        }

        /// <summary>
        /// The reports sent to a printer, with the printer's name, in the order they were sent.
        /// </summary>
        public static readonly List<(string PrinterName, StiReport Report)> Printed = new List<(string, StiReport)>();

        /// <summary>
        /// There is no printer driver: the report is rendered and kept in Printed; nothing is printed.
        /// </summary>
        public void Print(bool showPrintDialog, PrinterSettings printerSettings)
        {
            Render(false);
            lock (Printed)
                Printed.Add((printerSettings?.PrinterName, this));
        }

        /// <summary>
        /// Writes a plain-text placeholder, not the format asked for: a title line and then the
        /// text of each text cell, page by page.
        /// </summary>
        public void ExportDocument(StiExportFormat format, Stream stream, StiExportSettings settings = null)
        {
            if (!IsRendered)
                Render(false);
            var text = new StringBuilder();
            text.AppendLine("Report (" + format + ", report engine stand-in)");
            foreach (StiPage page in Pages)
                appendTexts(page, text);
            byte[] bytes = Encoding.UTF8.GetBytes(text.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        static void appendTexts(StiContainer container, StringBuilder text)
        {
            foreach (StiComponent comp in container.Components)
            {
                if (comp is StiText cell && !string.IsNullOrEmpty(cell.Text?.Value))
                    text.AppendLine(cell.Text.Value);
                else if (comp is StiContainer child)
                    appendTexts(child, text);
            }
        }

        /// <summary>
        /// Returns the template text last loaded, or an empty string for a report built in code.
        /// </summary>
        public string SaveToString()
        {
            return template;
        }

        public void LoadFromString(string text)
        {
            template = text ?? "";
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Converts a report template of the older report tool. The stand-in cannot read it and
    /// returns an empty report, whose SaveToString is empty.
    /// </summary>
    public class StiReportSharpShooterHelper
    {
        public StiReport Convert(string template, bool flag = false)
        {
            return new StiReport();
        }
    }

    /// <summary>
    /// Settings the program sets; the stand-in has no viewer that reads them.
    /// </summary>
    public static class StiOptions
    {
        public static class Viewer
        {
            public static class DotMatrix
            {
                public static bool AutoRefresh { get; set; }
            }
        }
    }
}
