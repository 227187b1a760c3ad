// FactoryReportParam: what a factory's list report prints (IFactory.Report).
namespace Solvorio.Common
{
    /// <summary>
    /// Condition and OrderBy are HQL fragments with {0} as the alias; Columns are the extra
    /// columns printed after the standard ones.
    /// </summary>
    public class FactoryReportParam
    {
        public string Title { get; set; }
        public string Condition { get; set; }
        public string ConditionTitle { get; set; }
        public string OrderBy { get; set; }
        public EFactoryReportStyle Style { get; set; }
        public ViewColumnCollection Columns { get; set; }
    }
}
