// Plain stand-in for the Stimulsoft report engine: units, events, printer and export settings that a report keeps.
namespace Stimulsoft.Report.Units
{
    public abstract class StiUnit
    {
    }

    public class StiMillimetersUnit : StiUnit
    {
    }
}

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Script text run before a band prints; the stand-in keeps it and runs nothing.
    /// </summary>
    public class StiBeforePrintEvent
    {
        public string Script { get; set; }

        public StiBeforePrintEvent(string script)
        {
            Script = script;
        }
    }
}

namespace Stimulsoft.Report.Print
{
    public class StiPrinterSettings
    {
        public string PrinterName { get; set; }
    }
}

namespace Stimulsoft.Report.Export
{
    public class StiExportSettings
    {
    }

    public class StiPdfExportSettings : StiExportSettings
    {
        public int ImageResolution { get; set; }
    }
}
