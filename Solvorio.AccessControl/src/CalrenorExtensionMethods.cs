/*
 * Merges the access manager's document-kind condition for a given alias into an existing condition
 * string.
 */
using Solvorio.Common;

namespace Solvorio.AccessControl
{
    public static class CalrenorExtensionMethods
    {
        public static string AddDocKindCondition(this string cnd, string alias)
        {
            // The condition comes from the shared AccessMgr instance, looked up by alias.
            var odKndCnd = AccessMgr.Instance().GetDocKindCondition(alias);

            return Condition.Merge(cnd, odKndCnd, true);
        }
    }
}
