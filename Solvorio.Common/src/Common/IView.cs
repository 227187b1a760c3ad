/*
 * Adds a factory reference, a manager flag and condition builders to IConditionView. The alias
 * parameters default to the literal "{0}", biz to false, and GetConditionTitle's empty title to an
 * empty string.
 */
namespace Solvorio.Common
{
    public partial interface IView : IConditionView
    {
        IFactory Factory { get; set; }
        bool IsManager { get; }
        string GetCondition(string alias = "{0}", bool biz = false, bool notEmpty = false);
        string GetSqlCondition(string alias = "{0}", bool biz = false);
        string GetConditionTitle(string bizTitle = null, string emptyTitle = "");
    }
}
