/*
 * Stores wage settings as string rows keyed by Key and Index, so one key can hold several indexed
 * values. Get overloads filter on Key plus Index or Value. GetParam reads a value, and SetParam
 * creates the row when missing or saves only when the value differs. SaveFromXml seeds rows from a
 * serialized WageParam array in one session, skipping key/index pairs already stored, and commits
 * at the end.
 */
using System.Linq;
using Solvorio.Common;
using static Solvorio.Common.CalrenorOther;
using static Solvorio.Common.Condition;

namespace Solvorio.Human
{
    [GetOrNew("Key,Index", "Value")]
    public class WageParam : CPersistable
    {
        public static void SaveFromXml(string fileName)
        {
            var items = (System.Collections.IList)Serializer.Deserialize(typeof(WageParam[]), System.IO.File.ReadAllText(fileName));
            var dbs = new DBSession(false, true);
            foreach (WageParam WP in items)
            {
                if (Get(dbs, WP.Key, WP.Index) == null)
                    dbs.Save(WP);
            }
            dbs.Commit();
        }

        public static System.Collections.Generic.IList<WageParam> GetParamList(ETaxParam ep)
        {
            return GetParamList(ep.ToString());
        }

        public static System.Collections.Generic.IList<WageParam> GetParamList(EWageParam ep)
        {
            return GetParamList(ep.ToString());
        }

        /// <summary>
        /// Every WageParam row is loaded and filtered in memory. InsuranceTypes is ordered by
        /// Index, and other keys by Value as text, so "10" sorts before "9".
        /// </summary>
        public static System.Collections.Generic.IList<WageParam> GetParamList(string xKey)
        {
            var w = GetList<WageParam>("").Where(x => x.Key == xKey);
            if (xKey == ETaxParam.InsuranceTypes.ToString())
                return w.OrderBy(x => x.Index).ToList();
            else
                return w.OrderBy(x => x.Value).ToList();
        }

        public static System.Collections.Generic.IList<int> GetParamIndexes(string xKey)
        {
            return GetParamList(xKey).Select(x => x.Index).OrderBy(x => x).ToList();
        }

        /// <summary>
        /// The row must exist: Get returns null otherwise, and reading Value then fails.
        /// </summary>
        public static string GetParam(EWageParam xKey, int xIndex)
        {
            return Get(xKey.ToString(), xIndex).Value;
        }

        public static string GetParam(string xKey, int xIndex)
        {
            return Get(xKey, xIndex).Value;
        }

        /// <summary>
        /// Returns the value with the lowest Index for the key, or null when the key has no rows.
        /// </summary>
        public static string GetParam(string xKey)
        {
            return Get<WageParam>(Make("{0}.Key", xKey) + " Order By {0}.Index")?.Value;
        }

        /// <summary>
        /// An empty or null key is ignored. When the stored Value is null, the comparison is false,
        /// so the row is saved again even if xValue is also null.
        /// </summary>
        public static void SetParam(string xKey, int xIndex, string xValue)
        {
            if (string.IsNullOrEmpty(xKey))
                return;
            var o = Get(xKey, xIndex);
            if (o == null)
                (new WageParam { Key = xKey, Value = xValue, Index = xIndex }).Save();
            else if (!(o.Value?.Equals(xValue) ?? false))
            {
                o.Value = xValue;
                o.Save();
            }
        }

        public static void SetParam(EWageParam xKey, int xIndex, string xValue)
        {
            SetParam(xKey.ToString(), xIndex, xValue);
        }

        /// <summary>
        /// Single-value keys live at index 0.
        /// </summary>
        public static void SetParam(EWageParam xKey, string xValue)
        {
            SetParam(xKey.ToString(), 0, xValue);
        }

        public static void SetParam(string xKey, string xValue)
        {
            SetParam(xKey, 0, xValue);
        }

        public static WageParam Get(int xID)
        {
            return Get<WageParam>(xID);
        }

        public static WageParam Get(string xKey, int xIndex)
        {
            return CalrenorOther.RunWithDBSession(dbs => Get(dbs, xKey, xIndex), true);
        }

        public static WageParam Get(DBSession dbs, string xKey, int xIndex)
        {
            return Get<WageParam>(dbs, Merge(Make("{0}.Key", xKey), MakeNumeric("{0}.Index", xIndex, false), true));
        }

        public static WageParam Get(string xKey, string xValue)
        {
            return Get<WageParam>(Merge(Make("{0}.Key", xKey), Make("{0}.Value", xValue), true));
        }

        public string Key { get; set; }
        public int Index { get; set; }
        public string Value { get; set; }
        public string IndexValue { get { return string.Format("{0} - {1}", Index, Value); } }
        /// <summary>
        /// Returns the first 20 characters of Value, using substr.
        /// </summary>
        public string BriefValue { get { return Value.substr(0, 20); } }
    }
}
