/*
 * Extends IView with condition builders whose first parameter is an ETreePart, each in a plain
 * form and a Sql form.
 */
namespace Solvorio.Common
{
    public interface ITreeView : IView
    {
        string GetCondition(ETreePart treePart, string alias = "{0}", bool biz = false);
        string GetSqlCondition(ETreePart treePart, string alias = "{0}", bool biz = false);
    }
}
