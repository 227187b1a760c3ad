/*
 * Extension methods used across the program. They cover rounding that goes through decimal or
 * carries a running rounding error, set updates that report whether anything changed, and syncing
 * a set of persistable objects by ID. String helpers handle trailing numbers, letter
 * normalization, fuzzy similarity and HTML stripping, and two LINQ full outer joins are included.
 * ReFill builds on RemoveAll and AddAll, CalrenorAddVal on CalrenorVal, and CalrenorEqual on
 * CalrenorPersianCharNormalization. Several string helpers read the AppConfig and HBFactory
 * singletons, so their results depend on that configuration at call time. The last members only
 * forward to CalrenorDateTime, Condition, CPersistable and the resource translator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Solvorio.Common
{
    public static class CalrenorExtensionMethods
    {
        /// <summary>
        /// The items as a list, or null for a null list.
        /// </summary>
        public static List<T> CalrenorToNullableList<T>(this IEnumerable<T> items)
            => items?.ToList();

        /// <summary>
        /// Rounds to places and, when roundErr is given, carries the leftover into the next call so
        /// a series of rounded values keeps close to the true total. Example with roundErrAdded:
        /// roundErr 0 and val 1.236 give 1.24 and roundErr -0.004. The next 1.236 becomes 1.232,
        /// which gives 1.23 and roundErr 0.002.
        /// </summary>
        public static double CalrenorRound(this double val, int places, ref double? roundErr, bool roundErrAdded = true)
        {
            // NaN and zero return 0 before roundErr is read, so the carried error is left
            // unchanged for them.
            if (double.IsNaN(val)) return 0;
            if (val == 0) return 0;
            if (roundErr == null)
            {
                // Math.Round without a MidpointRounding argument rounds halves to even.
                return Math.Round(val, places);
            }
            if (roundErrAdded) val += roundErr.Value;
            else val -= roundErr.Value;
            var newVal = Math.Round(val, places);
            // The sign of the stored error follows roundErrAdded, so the same flag must be passed
            // on every call of one series.
            if (roundErrAdded) roundErr = val - newVal;
            else roundErr = newVal - val;
            return newVal;
        }
        /// <summary>
        /// Scales in decimal rather than double. For example 1.1 with 2 places becomes exactly 110
        /// before the ceiling and returns 1.1, where the double product 110.00000000000001 would
        /// round up to 1.11. Values outside decimal's range make the cast throw OverflowException.
        /// </summary>
        public static double CalrenorCeiling(this double val, int places)
        {
            if (double.IsNaN(val)) return 0;
            if (val == 0) return 0;
            if (places == 0) return Math.Ceiling(val);
            var coef = (decimal)Math.Pow(10, places);
            return (double)(Math.Ceiling((decimal)val * coef) / coef);
        }
        /// <summary>
        /// Cuts toward zero at the given places, going through decimal as in CalrenorCeiling. For
        /// example -1.239 with 2 places gives -1.23.
        /// </summary>
        public static double CalrenorTruncate(this double val, int places)
        {
            if (double.IsNaN(val)) return 0;
            if (val == 0) return 0;
            if (places == 0) return Math.Truncate(val);
            var coef = (decimal)Math.Pow(10, places);
            return (double)(Math.Truncate((decimal)val * coef) / coef);
        }
        public static decimal CalrenorTruncate(this decimal val, int places)
        {
            if (val == decimal.Zero) return 0;
            if (places == 0) return decimal.Truncate(val);
            var coef = (decimal)Math.Pow(10, places);
            return decimal.Truncate(val * coef) / coef;
        }
        /// <summary>
        /// A null set is ignored. The sort is applied before AllowSorting is set.
        /// </summary>
        public static void ApplySort<T>(this ISet<T> xSet, string xPropertyName, ListSortDirection xDirection = ListSortDirection.Ascending, bool xAllowSorting = true)
        {
            if (xSet == null) return;
            var s = BindingSet<T>.ConvertFrom(xSet);
            s.ApplySort(xPropertyName, xDirection);
            s.AllowSorting = xAllowSorting;
        }
        /// <summary>
        /// The matches are copied with ToList before any removal, because removing from the set
        /// while the Where query still enumerates it would change the set during enumeration.
        /// </summary>
        public static bool RemoveAll<T>(this ISet<T> xSet, Func<T, bool> predicate)
        {
            return RemoveAll<T>(xSet, xSet.Where(predicate).ToList());
        }
        /// <summary>
        /// Returns true when at least one item was actually removed, not only when all were. A null
        /// or empty set or list returns false without touching anything.
        /// </summary>
        public static bool RemoveAll<T>(this ISet<T> xSet, IEnumerable<T> removeList)
        {
            if (xSet == null || !xSet.Any() || removeList == null || !removeList.Any())
                return false;
            bool allRemoved = false;
            foreach (var rem in removeList)
            {
                allRemoved |= xSet.Remove(rem);
            }
            return allRemoved;
        }
        /// <summary>
        /// Returns true when at least one item was newly added. Items the set already holds do not
        /// count, so re-adding only existing items returns false.
        /// </summary>
        public static bool AddAll<T>(this ISet<T> xSet, IEnumerable<T> addList)
        {
            if (xSet == null || addList == null || !addList.Any())
                return false;
            bool allAdded = false;
            foreach (var add in addList)
            {
                allAdded |= xSet.Add(add);
            }
            return allAdded;
        }
        /// <summary>
        /// Makes the set match refFillItems by ID while keeping the existing objects whose ID still
        /// appears. Null or empty input clears the set, returning true only if it held anything.
        /// </summary>
        public static bool ReFill<T>(this ISet<T> xSet, IEnumerable<T> refFillItems) where T : IPersistable
        {
            if (refFillItems == null || !refFillItems.Any())
            {
                if (xSet?.Any() == true)
                {
                    xSet.Clear();
                    return true;
                }
                return false;
            }
            // Removes every member whose ID is absent from the new items.
            var removed = xSet.RemoveAll((x) => refFillItems.All((y) => x.ID != y.ID));
            // The Where is evaluated lazily while AddAll adds, so a later input item whose ID was
            // already added in this same call is skipped. Example: existing IDs {1,2} and input
            // IDs {2,3,3} leave {2,3}, with 1 removed and one 3 added.
            var added = xSet.AddAll(refFillItems.Where((x) => xSet.All((y) => x.ID != y.ID)));
            return removed | added;
        }

        /// <summary>
        /// Reads the run of digits at the end of the string. For example "inv0042" gives 42 and
        /// "12ab" gives null, because scanning from the end stops at the first non-digit.
        /// </summary>
        public static double? CalrenorVal(this string str)
        {
            var sNums = "";
            foreach (char c in str.Reverse())
            {
                if (char.IsDigit(c))
                {
                    sNums = (c.ToString()) + sNums;
                    continue;
                }
                break;
            }
            // Null is returned when CalrenorOther.Empty reports no collected digits. Otherwise the
            // digits are parsed as a long and widened to double.
            return !CalrenorOther.Empty(sNums) ? Convert.ToInt64(sNums) : (double?)null;
        }

        /// <summary>
        /// Adds i to the trailing number and keeps the prefix. For example "item12" with 1 gives
        /// "item13", and a string without trailing digits is returned unchanged.
        /// </summary>
        public static string CalrenorAddVal(this string str, double i)
        {
            var val = str.CalrenorVal();
            if (val == null)
                return str;
            string s = str.Substring(0, str.Length - val.ToString().Length);
            return s + (val + i).ToString();
        }

        /// <summary>
        /// Groups both sequences by key with the same comparer and calls projection once per
        /// distinct key with both groups. A key missing on one side gets an empty group, because a
        /// lookup returns an empty sequence for an absent key.
        /// </summary>
        public static IEnumerable<TR> FullOuterGroupJoin<TA, TB, TK, TR>(this IEnumerable<TA> a, IEnumerable<TB> b,
            Func<TA, TK> selectKeyA, Func<TB, TK> selectKeyB,
            Func<IEnumerable<TA>, IEnumerable<TB>, TK, TR> projection,
            IEqualityComparer<TK> cmp = null)
        {

            cmp = cmp ?? EqualityComparer<TK>.Default;
            var alookup = a.ToLookup(selectKeyA, cmp);
            var blookup = b.ToLookup(selectKeyB, cmp);

            var keys = new HashSet<TK>(alookup.Select(p => p.Key), cmp);
            keys.UnionWith(blookup.Select(p => p.Key));

            // The lookups are built at once, but projection runs only when the result is
            // enumerated and again on each enumeration. Key order follows the HashSet, not the
            // inputs.
            var join = from key in keys
                       let xa = alookup[key]
                       let xb = blookup[key]
                       select projection(xa, xb, key);
            return join;
        }

        /// <summary>
        /// Flattens each key into every pairing of its items. A key with 2 items in a and 3 in b
        /// yields 6 results. A key present only in a yields one result per a item, paired with
        /// defaultB.
        /// </summary>
        public static IEnumerable<TR> FullOuterJoin<TA, TB, TK, TR>(this IEnumerable<TA> a, IEnumerable<TB> b,
            Func<TA, TK> selectKeyA, Func<TB, TK> selectKeyB,
            Func<TA, TB, TK, TR> projection,
            TA defaultA = default(TA), TB defaultB = default(TB),
            IEqualityComparer<TK> cmp = null)
        {

            cmp = cmp ?? EqualityComparer<TK>.Default;
            var alookup = a.ToLookup(selectKeyA, cmp);
            var blookup = b.ToLookup(selectKeyB, cmp);

            var keys = new HashSet<TK>(alookup.Select(p => p.Key), cmp);
            keys.UnionWith(blookup.Select(p => p.Key));

            var join = from key in keys
                       from xa in alookup[key].DefaultIfEmpty(defaultA)
                       from xb in blookup[key].DefaultIfEmpty(defaultB)
                       select projection(xa, xb, key);

            return join;
        }

        /// <summary>
        /// Returns null, empty or non-Persian-culture input unchanged. Otherwise it swaps two pairs
        /// of letter forms, in one direction or the other depending on UseStandardKeyboard.
        /// </summary>
        public static string CorrectPersianLetter(this string s)
        {
            if (string.IsNullOrEmpty(s) || !AppConfig.Instance(false).CultureIsFa)
                return s;
            s = HBFactory.Instance().UseStandardKeyboard ? s.Replace('ي', 'ی').Replace('ك', 'ک') : s.Replace('ی', 'ي').Replace('ک', 'ك');
            return s;
        }

        /// <summary>
        /// Each key is the canonical form and its array lists variants replaced by it. Within an
        /// array, a longer variant is listed before a shorter one it contains, so it is replaced
        /// whole rather than leaving trailing characters.
        /// </summary>
        private static readonly Dictionary<string, object[]> equalStrings =
            new Dictionary<string, object[]>
            {
                { " ", new object[]{ "-", "ـ","_","ّ","(",")","{","}","[","]",
                    "ؙ","ؚ","؛","َ","ُ","ِ","\u2000","\u2001","\u2002","\u2003","\u2004","\u2005","\u2006","\u2007","\u2008","\u2009","\u200A","\u200B","\u200C","\u200D","\u200E","\u200F",CalrenorOther._regexpLongSpace } },
                { "ي", new object[]{ "ی","ى" } },
                { "ك", new object[]{ "ک" } },
                { "اله", new object[]{ "ا...", "ا..", "الله" } },
                { "ا", new object[]{ "آ" } },
            };
        /// <summary>
        /// Null or empty input becomes "". The letter swap runs only when UseStandardKeyboard is
        /// false, and advance applies the equalStrings replacements.
        /// </summary>
        public static string CalrenorPersianCharNormalization(this string s, bool advance = false, bool removeSpace = false)
        {
            s = CalrenorOther.Empty(s) ? "" : s;
            s = HBFactory.Instance().UseStandardKeyboard ? s : s.Replace('ی', 'ي').Replace('ک', 'ك');
            if (advance)
                foreach (var kv in equalStrings)
                {
                    foreach (var a in kv.Value)
                    {
                        // Entries that are neither string nor Regex are skipped silently.
                        if (a is string str)
                            s = s.Replace(str, kv.Key);
                        else if (a is System.Text.RegularExpressions.Regex reg)
                            s = reg.Replace(s, kv.Key);
                    }
                }
            // Space removal comes after the advance step, so characters mapped to a space there
            // are removed as well.
            if (removeSpace) s = s.Replace(" ", "");
            return s.Trim();
        }
        /// <summary>
        /// For example "12-34/5.6" gives "123456", and null gives "".
        /// </summary>
        public static string RemoveSeperatorChars(this string s)
        {
            return (s ?? "").Replace(" ", "").Replace("-", "").Replace("_", "").Replace(".", "").Replace("/", "");
        }
        /// <summary>
        /// Null gives "". Strings no longer than length come back whole.
        /// </summary>
        public static string MaxLen(this string s, int length)
        {
            return (s ?? "").Length <= length ? s ?? "" : (s ?? "").Substring(0, length);
        }
        /// <summary>
        /// The product of the two comparisons is zero or negative only when s sorts between the
        /// bounds ordinally, inclusive, in either order of from and to. For example "b" between "a"
        /// and "c" compares positive times negative and returns true.
        /// </summary>
        public static bool Between(this string s, string from, string to)
        {
            return string.Compare(s ?? "", from ?? "", StringComparison.Ordinal)
                * string.Compare(s ?? "", to ?? "", StringComparison.Ordinal) <= 0;
        }
        /// <summary>
        /// char.IsDigit also accepts other Unicode decimal digits, and they are kept as they are.
        /// For example "Tel: 0021-5" gives "215", and an all-zero input gives "".
        /// </summary>
        public static string ToNumberStr(this string s, bool removeLeftZero = true)
        {
            var t = new string((s ?? "").Where(x => char.IsDigit(x)).ToArray());
            if (removeLeftZero)
                t = t.TrimStart(new[] { '0' });
            return t;
        }
        /// <summary>
        /// Compares only the digits, so "021-5" and "215" are equal by default.
        /// </summary>
        public static bool CalrenorEqualNumeric(this string s, string t, bool removeLeftZero = true)
        {
            return s.ToNumberStr(removeLeftZero).Equals(t.ToNumberStr(removeLeftZero));
        }
        /// <summary>
        /// Both sides are normalized with spaces removed, so spacing never affects the result.
        /// </summary>
        public static bool CalrenorEqual(this string s, string t, bool advance = true)
        {
            return s.CalrenorPersianCharNormalization(advance, true).Equals(t.CalrenorPersianCharNormalization(advance, true));
        }
        /// <summary>
        /// Returns a similarity percentage from 0 to 100 using the Levenshtein edit distance.
        /// Identical inputs return 100 before the ignore strings are removed.
        /// </summary>
        public static int CalrenorLike(this string s, string t, params string[] ignores)
        {
            s = (CalrenorOther.Empty(s) ? "" : s);
            t = (CalrenorOther.Empty(t) ? "" : t);
            if (s.Equals(t)) return 100;
            t = (CalrenorOther.Empty(t) ? "" : t);
            if (ignores?.Length > 0)
            {
                foreach (var ignoreStr in ignores)
                {
                    s = s.Replace(ignoreStr, "");
                    t = t.Replace(ignoreStr, "");
                }
            }

            int n = s.Length;
            int m = t.Length;
            int[,] d = new int[n + 1, m + 1];

            // Step 1
            if (n == 0 && m == 0)
                return 100;//Zero/Zero= 100% Related

            if (n == 0)
                return 0;//Zero= 0% Related

            if (m == 0)
                return 0;//Zero= 0% Related

            // Row and column zero hold the cost of building a prefix from nothing, one edit per
            // character.
            for (int i = 0; i <= n; d[i, 0] = i++)
            {
            }

            for (int j = 0; j <= m; d[0, j] = j++)
            {
            }

            // Step 2
            for (int i = 1; i <= n; i++)
            {
                //Step 3
                for (int j = 1; j <= m; j++)
                {
                    // Step 4
                    int cost = (t[j - 1] == s[i - 1]) ? 0 : 1;

                    // Step 5
                    d[i, j] = Math.Min(
                        Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1),
                        d[i - 1, j - 1] + cost);
                }
            }
            // Step 6
            return 100 - (100 * d[n, m] / Math.Max(m, n));
        }

        /// <summary>
        /// A null dictionary, a missing key or a null value all give default(T). Any other value is
        /// cast directly, so a boxed int read as long throws InvalidCastException.
        /// </summary>
        public static T CalrenorVal<T>(this Dictionary<string, object> dic, string key)
        {
            object o = null;
            dic?.TryGetValue(key, out o);
            return o == null ? default(T) : (T)o;
        }
        /// <summary>
        /// The steps run in a fixed order. Entities are decoded first, so encoded angle brackets
        /// turn into tags and are stripped too. Whitespace between tags is then collapsed before br
        /// tags become line breaks, so that whitespace does not stay in the text. Every remaining
        /// tag is removed last.
        /// </summary>
        public static string HtmlToPlainText(this string html)
        {
            const string tagWhiteSpace = @">(\s|\n|\r)+<";//matches one or more (white space or line breaks) between '>' and '<'
            const string stripFormatting = @"<[^>]*(>|$)";//match any character between '<' and '>', even when end tag is missing
            const string lineBreak = @"<(br|BR)\s{0,1}\/{0,1}>";//matches: <br>,<br/>,<br />,<BR>,<BR/>,<BR />
            var lineBreakRegex = new System.Text.RegularExpressions.Regex(lineBreak, System.Text.RegularExpressions.RegexOptions.Multiline);
            var stripFormattingRegex = new System.Text.RegularExpressions.Regex(stripFormatting, System.Text.RegularExpressions.RegexOptions.Multiline);
            var tagWhiteSpaceRegex = new System.Text.RegularExpressions.Regex(tagWhiteSpace, System.Text.RegularExpressions.RegexOptions.Multiline);

            string text = html;
            //Decode html specific characters
            text = System.Net.WebUtility.HtmlDecode(text);
            //Remove tag whitespace/line breaks
            text = tagWhiteSpaceRegex.Replace(text, "><");
            //Replace <br /> with line breaks
            text = lineBreakRegex.Replace(text, Environment.NewLine);
            //Strip formatting
            text = stripFormattingRegex.Replace(text, string.Empty);

            return text;
        }

        /// <summary>
        /// Returns default(TResult) without calling f when source is null.
        /// </summary>
        public static TResult IfNotNull<TSource, TResult>(this TSource source, Func<TSource, TResult> f)
        {
            return source == null ? default(TResult) : f(source);
        }

        /// <summary>
        /// "text".Translate() for files that import only this namespace; with format arguments the
        /// Solvorio.Resource overload is the one that applies.
        /// </summary>
        /// <summary>
        /// The text with its {0}, {1}, ... filled from args (string.Format).
        /// </summary>
        public static string Params(this string format, params object[] args) => string.Format(format, args);

        /// <summary>
        /// Forwards to the resource layer with no format arguments.
        /// </summary>
        public static string Translate(this string text)
        {
            return Resource.CalrenorExtensionMethods.Translate(text);
        }

        // Receiver forms of the CalrenorDateTime helpers, which files also call by bare name through "using static".
        public static bool ValidDate(this string date, bool? isShamsi = null) => CalrenorDateTime.ValidDate(date, isShamsi);
        public static string CorrectDate(this string date, bool? isShamsi = null) => CalrenorDateTime.CorrectDate(date, isShamsi);
        public static string AddDay(this string date, int days, bool? isShamsi = null) => CalrenorDateTime.AddDay(date, days, isShamsi);
        public static string AddMonth(this string date, int months, bool? isShamsi = null) => CalrenorDateTime.AddMonth(date, months, isShamsi);
        public static string AddYear(this string date, int years, bool? isShamsi = null) => CalrenorDateTime.AddYear(date, years, isShamsi);
        public static List<Tuple<string, string>> Range(this string dt1, string dt2, EDateDuration? dur = EDateDuration.Daily) => CalrenorDateTime.Range(dt1, dt2, dur);
        public static int ToYear(this string date) => CalrenorDateTime.ToYear(date);
        public static DateTime S2M(this string date) => CalrenorDateTime.S2M(date);
        public static string M2S(this DateTime date, bool? isShamsi = null) => CalrenorDateTime.M2S(date, isShamsi);
        public static int ToMonth(this string date) => CalrenorDateTime.ToMonth(date);
        public static string getLastDayOfMonth(this string date) => CalrenorDateTime.getLastDayOfMonth(date);

        // Receiver forms of the Condition builders on the name they compare.
        public static string Make(this string xName, string minValue, string maxValue) => Condition.Make(xName, minValue, maxValue);
        public static string MakeNumeric(this string xName, int? value, bool ignoreZero = true) => Condition.MakeNumeric(xName, value, ignoreZero);
        public static string MakeNumeric(this string xName, string minValue, string maxValue, bool ignoreZero = true) => Condition.MakeNumeric(xName, minValue, maxValue, ignoreZero);
        public static string MakeNumericGreaterThan(this string xName, double? value, bool ignoreZero = true) => Condition.MakeNumericGreaterThan(xName, value, ignoreZero);

        /// <summary>
        /// The object of type T whose ID is id (a row value of a query); null for a null or 0 id.
        /// </summary>
        public static T Get<T>(this object id) => CPersistable.Get<T>(Convert.ToInt32(id));
        /// <summary>
        /// The id goes through the same Convert.ToInt32 as Get, so a non-numeric string throws
        /// FormatException before any lookup.
        /// </summary>
        public static System.Threading.Tasks.Task<T> GetAsync<T>(this object id) => CPersistable.GetAsync<T>(Convert.ToInt32(id));

        /// <summary>
        /// CPersistable.ValidateObjectVersion in the receiver form: the stored version, the one read with the form.
        /// </summary>
        public static void ValidateObjectVersion(this int currentVersion, int readVersion, string description)
            => CPersistable.ValidateObjectVersion(currentVersion, readVersion, description);

        /// <summary>
        /// The rows of a query on a document type that a factory names ({0} the object of that type).
        /// </summary>
        public static System.Threading.Tasks.Task<IList<T>> GetListAsync<T>(this Type type, QueryParam qp, bool cache = false) => CPersistable.GetListAsync<T>(type, qp, cache);
    }

}
