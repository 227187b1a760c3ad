// Plain stand-in for the Stimulsoft report engine: the number formats a text cell keeps.
namespace Stimulsoft.Report.Components.TextFormats
{
    public abstract class StiFormatService
    {
    }

    /// <summary>
    /// A .NET format string such as "#,#.##;-#,#.##;0".
    /// </summary>
    public class StiCustomFormatService : StiFormatService
    {
        public string StringFormat { get; set; }
    }

    public class StiNumberFormatService : StiFormatService
    {
        public string GroupSeparator { get; set; }
        public string DecimalSeparator { get; set; }
        public bool UseLocalSetting { get; set; } = true;
        public int DecimalDigits { get; set; }
        public bool UseGroupSeparator { get; set; }
        public int NegativePattern { get; set; }
        public string NullDisplay { get; set; }
    }
}
