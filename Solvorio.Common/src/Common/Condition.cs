/*
 * Builds SQL-style filter fragments as plain strings from a field name and a filter value. An
 * empty string, or null in some helpers, means no filter, so callers can merge results without
 * checking them first. The object-typed Make and MakeNumeric look at the runtime shape of the
 * value and pick an equality, range or in-list builder. Text values are quoted by
 * CorrectStringForQuery. Merge and MergeOr join fragments and move any trailing "order by" parts
 * to the end, and many helpers keep a "{0}" alias placeholder for the caller to fill in later.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using NHibernate.Mapping;
using System.Text.RegularExpressions;
using Solvorio.Resource;

namespace Solvorio.Common
{
    public class Condition
  {
    /// <summary>
    /// Matches "order by" in any letter case, with any whitespace between the two words. Merge uses
    /// it to split a condition into its filter part and its ordering part.
    /// </summary>
    private static readonly Regex OrderByRegexp = new Regex(@"order\s+by", RegexOptions.IgnoreCase);

    /// <summary>
    /// A null value stays null and an empty value becomes ''. Any text that is not already a
    /// well-formed quoted literal is wrapped in quotes with its inner quotes doubled, so O'Neil
    /// becomes 'O''Neil'. Text that IsQuotedLiteral accepts is returned unchanged.
    /// </summary>
    private static string CorrectStringForQuery(string str)
    {
      if (str == null)
        return null;
      if (string.IsNullOrEmpty(str))
        return "''";
      if (!IsQuotedLiteral(str))
        str = "'" + str.Replace("'", "''") + "'";
      return str;
    }

    /// <summary>
    /// Returns true when the trimmed text starts and ends with a quote and each inner quote belongs
    /// to a doubled pair. For example, 'O''Neil' passes, but 'a'b' fails because a lone quote is
    /// left after "''" is removed. A lone "'" fails the length check.
    /// </summary>
    private static bool IsQuotedLiteral(string str)
    {
      var trimmed = str.Trim();
      if (trimmed.Length < 2 || !trimmed.StartsWith("'") || !trimmed.EndsWith("'"))
        return false;
      var inner = trimmed.Substring(1, trimmed.Length - 2);
      return !inner.Replace("''", "").Contains("'");
    }

    public static string Make(string xName, object value, bool ignoreEmpty = true)
    {
      // Null is mapped to "" so it reaches the string case, which then produces no filter.
      switch (value ?? "")
      {
        case string v:
          // ignoreEmpty is not passed on, because this calls the two-argument string overload.
          return Make(xName, v);
        case object[] items:
          {
            // Cast throws InvalidCastException if any element is not a string, while null elements
            // pass through.
            var strings = items.Cast<string>().ToArray();
            switch (strings.Length)
            {
              case 1:
                // The string plus bool arguments resolve back to the object overload, which then
                // lands in the string case.
                return Make(xName, strings[0], ignoreEmpty);
              case 2:
                // Two elements are read as a minimum and maximum for the text range builder.
                return Make(xName, strings[0], strings[1]);
              default:
                return MakeIn(xName, strings, true);
            }
          }
        default:
          throw new ArgumentException("Condition.Make method dose not supported value of type: " + value.GetType().Name, nameof(value));
      }
    }
    /// <summary>
    /// Number types go to the matching nullable overloads, and an IBizObject is filtered by its ID.
    /// Arrays are dispatched by what their elements contain, checking business objects first, then
    /// ints, then doubles, then strings.
    /// </summary>
    public static string MakeNumeric(string xName, object value, bool ignoreEmpty = true)
    {
      switch (value)
      {
        case null:
          return "";
        case double v:
          return MakeNumeric(xName, v, ignoreEmpty);
        case long v:
          return MakeNumeric(xName, v, ignoreEmpty);
        case int v:
          return MakeNumeric(xName, v, ignoreEmpty);
        case IBizObject bizObject:
          return MakeNumeric(xName, bizObject.ID, ignoreEmpty);
        case object[] items:
          {
            // An empty array also ends here, because All is true for an empty sequence.
            if (items.All(x => x == null)) return "";
            // If any element is an IBizObject, OfType drops every other element.
            if (items.Any(x => x is IBizObject))
              return MakeInNumeric(xName, items.OfType<IBizObject>());
            if (items.Any(x => x is int))
            {
              // All elements are converted, not only the ints. A null element becomes 0, and one
              // that cannot be converted throws.
              var ints = items.Select(x => Convert.ToInt32(x)).ToArray();
              switch (ints.Length)
              {
                case 1:
                  return MakeNumeric(xName, ints[0], ignoreEmpty);
                case 2:
                  // A pair becomes a range with zero always ignored. For example, [0, 5] resolves
                  // to the double? range overload, the 0 becomes an open end, and the result is
                  // "(x <= 5)".
                  return MakeNumeric(xName, ints[0], ints[1], true);
                default:
                  // The int[] binds to the params overload, which drops zeros and duplicates
                  // before building the list.
                  return MakeInNumeric(xName, ints);
              }
            }
            else if (items.Any(x => x is double))
            {
              var doubles = items.Select(x => Convert.ToDouble(x)).ToArray();
              // More than two doubles become an in-list.
              switch (doubles.Length)
              {
                case 1:
                  return MakeNumeric(xName, doubles[0], ignoreEmpty);
                case 2:
                  return MakeNumeric(xName, doubles[0], doubles[1], true);
                default:
                  // Zeros are kept here, unlike the int path, and the list is joined directly
                  // without quoting.
                  return MakeIn(xName, string.Join(",", doubles.Distinct()));
              }
            }
            // This is reached only when no element was a business object, int or double. Any
            // element that is not a string throws.
            var strings = items.Cast<string>().ToArray();
            switch (strings.Length)
            {
              case 1:
                return MakeNumeric(xName, strings[0], ignoreEmpty);
              case 2:
                return MakeNumeric(xName, strings[0], strings[1], true);
              default:
                // Text that is not an integer makes Convert.ToInt32 throw a FormatException.
                return MakeInNumeric(xName, strings.Select(x => Convert.ToInt32(x)));
            }
          }
        default:
          throw new ArgumentException("Condition.MakeNumeric method dose not supported of value type: " + value.GetType().Name, nameof(value));
      }
    }

    /// <summary>
    /// Produces "(x = 'v')". The Empty extension decides when there is no filter.
    /// </summary>
    public static string Make(string xName, string value)
    {
      if (!value.Empty())
        return "(" + xName + " = " + CorrectStringForQuery(value) + ")";
      return "";
    }
    /// <summary>
    /// The comparison builders below follow the same pattern as Make and differ only in the
    /// operator.
    /// </summary>
    public static string NotEqual(string xName, string value)
    {
      if (!value.Empty())
        return "(" + xName + " <> " + CorrectStringForQuery(value) + ")";
      return "";
    }
    public static string MakeLessThan(string xName, string value)
    {
      if (!value.Empty())
        return "(" + xName + " < " + CorrectStringForQuery(value) + ")";
      return "";
    }
    public static string MakeLessThanOrEqual(string xName, string value)
    {
      if (!value.Empty())
        return "(" + xName + " <= " + CorrectStringForQuery(value) + ")";
      return "";
    }
    public static string MakeGreaterThan(string xName, string value)
    {
      if (!value.Empty())
        return "(" + xName + " > " + CorrectStringForQuery(value) + ")";
      return "";
    }
    public static string MakeGreaterThanOrEqual(string xName, string value)
    {
      if (!value.Empty())
        return "(" + xName + " >= " + CorrectStringForQuery(value) + ")";
      return "";
    }

    /// <summary>
    /// Zero ids and duplicates are removed first. A null array passes null on, which yields "".
    /// </summary>
    public static string MakeInNumeric(string xName, params int[] values) =>
        MakeInNumeric(xName, values?.Distinct().Where(id => id != 0));

    /// <summary>
    /// After duplicates are removed, one value gives an equality and several give an
    /// unparenthesized in-list. For example, {3,3} gives "(x = 3)" and {3,7} gives "x in (3,7)".
    /// </summary>
    public static string MakeInNumeric(string xName, IEnumerable<int> values)
    {
      if (values == null || !values.Any()) return "";
      var s = string.Join(",", values.Distinct());
      if (s.Empty(false))
        return "";
      else if (!s.Contains(","))
        return MakeNumeric(xName, s);
      else
        return MakeIn(xName, s);
    }
    public static string MakeNotInNumeric(string xName, params int[] values) =>
        MakeNotInNumeric(xName, values?.Distinct().Where(id => id != 0));
    /// <summary>
    /// Puts "not " in front of whatever MakeInNumeric returns, so {3,7} gives "not x in (3,7)".
    /// </summary>
    public static string MakeNotInNumeric(string xName, IEnumerable<int> values)
    {
      var s = MakeInNumeric(xName, values);
      if (!s.Empty())
        return "not " + s;
      return "";
    }
    /// <summary>
    /// Always produces an in-list, even for a single id, so {3} gives "x in (3)". Aggregate builds
    /// ",3", and the leading comma is removed before the list is passed on.
    /// </summary>
    public static string MakeInNumeric(string xName, IEnumerable<long> values)
    {
      var s = values?.Distinct().Aggregate("", (c, n) => $"{c},{n}");
      if (s.Empty(false))
        return "";
      else
        return MakeIn(xName, s.Substring(1));
    }
    public static string MakeInNumeric(string xName, IEnumerable<IBizObject> values)
    {
      return MakeInNumeric(xName, values?.Select(x => x.ID));
    }
    /// <summary>
    /// Every struct value is widened with Convert.ToInt64 and goes through the long overload, so
    /// enum members become their numeric values.
    /// </summary>
    public static string MakeInNumeric<T>(string xName, IEnumerable<T> values) where T : struct
    {
      return MakeInNumeric(xName, values?.Select(x => Convert.ToInt64(x)));
    }

    /// <summary>
    /// The values are inserted exactly as given. Callers must supply text that is already formatted
    /// or quoted.
    /// </summary>
    public static string MakeIn(string xName, string values)
    {
      if (!values.Empty(false))
        return xName + " in (" + values + ")";
      else
        return "";
    }
    /// <summary>
    /// When ignoreEmpty is set, empty entries are dropped. The rest are deduplicated and each is
    /// quoted. For example, {"a","","a","b"} gives "x in ('a','b')".
    /// </summary>
    public static string MakeIn(string xName, IEnumerable<string> values, bool ignoreEmpty = true)
    {
      if (values != null && values.Any())
      {
        if (ignoreEmpty)
          values = values.Where(x => !x.Empty(false));
        var s = values?.Distinct().Select(x => CorrectStringForQuery(x)).Aggregate("", (c, n) => c + "," + n);
        if (s != null && !s.Empty(false))
          return MakeIn(xName, s.Substring(1));
        else
          return "";
      }
      else
        return "";
    }
    /// <summary>
    /// Puts "not " in front of the in-list from MakeIn, and returns "" when that list is empty.
    /// </summary>
    public static string MakeNotIn(string xName, string values)
    {
      var s = MakeIn(xName, values);
      if (!s.Empty())
        return "not " + s;
      return "";
    }
    /// <summary>
    /// Trims the value and puts % on both sides before quoting, so "ab" gives "(x like '%ab%')".
    /// </summary>
    public static string MakeLike(string xName, string value, bool valueAsNumber = false)
    {
      if (!value.Empty(valueAsNumber))
        return "(" + xName + " like " + CorrectStringForQuery("%" + value.Trim() + "%") + ")";
      return "";
    }
    public static string MakeNotLike(string xName, string value, bool valueAsNumber = false)
    {
      // isnull maps a null column to empty text. That makes the LIKE test false rather than
      // unknown, so the negated condition keeps rows where the column is null.
      return MakeNot(MakeLike("isnull(" + xName + ",'')", value, valueAsNumber), addNot: true);
    }
    /// <summary>
    /// Builds a prefix pattern, so "ab" gives "(x like 'ab%')".
    /// </summary>
    public static string MakeStartsWith(string xName, string value, bool valueAsNumber = false)
    {
      if (!value.Empty(valueAsNumber))
        return "(" + xName + " like " + CorrectStringForQuery(value.Trim() + "%") + ")";
      return "";
    }
    /// <summary>
    /// Builds a suffix pattern, so "ab" gives "(x like '%ab')".
    /// </summary>
    public static string MakeEndsWith(string xName, string value, bool valueAsNumber = false)
    {
      if (!value.Empty(valueAsNumber))
        return "(" + xName + " like " + CorrectStringForQuery("%" + value.Trim()) + ")";
      return "";
    }

    /// <summary>
    /// One token gives an equality. Several tokens, split on spaces or commas, give an in-list. For
    /// example, "3, 0, 7" splits into "3", "", "0", "", "7", the blanks and the zero are dropped,
    /// and the result is "x in (3, 7)". Any exception yields "".
    /// </summary>
    public static string MakeNumeric(string xName, string value, bool ignoreZero = true)
    {
      try
      {
        if (value.Empty(false))
          return "";
        var splits = value.Split(' ', ',');

        if (splits.Length <= 1)
          return MakeNumeric(xName, value.ValDouble(true), ignoreZero);

        {
          // Empty parts from consecutive separators are skipped. If every
          // value is filtered out, Aggregate throws and the catch below returns "".
          var s = splits.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.ValDouble(true)).Where(x => !ignoreZero || x != 0).Select(x => x.ToString()).Aggregate((str, v) => str + ", " + v);
          return MakeIn(xName, s);
        }
      }
      catch (Exception) { }
      return "";
    }
    /// <summary>
    /// Mirrors the string MakeNumeric with negated forms. One token gives "&lt;&gt;" and several
    /// give "not x in (...)".
    /// </summary>
    public static string NotEqualNumeric(string xName, string value, bool ignoreZero = true)
    {
      try
      {
        if (value.Empty(false))
          return "";
        var splits = value.Split(' ', ',');

        if (splits.Length <= 1)
          return MakeNumericNotEqual(xName, value.ValDouble(true), ignoreZero);

        {
          var s = splits.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.ValDouble(true)).Where(x => !ignoreZero || x != 0).Select(x => x.ToString()).Aggregate((str, v) => str + ", " + v);
          return MakeNotIn(xName, s);
        }
      }
      catch (Exception) { }
      return "";
    }
    /// <summary>
    /// The string comparison wrappers parse with ValDouble(false). Zero handling is left to the
    /// double? overloads.
    /// </summary>
    public static string MakeNumericLessThan(string xName, string value, bool ignoreZero = true)
    {
      return MakeNumericLessThan(xName, value.ValDouble(false), ignoreZero);
    }
    public static string MakeNumericLessThanOrEqual(string xName, string value, bool ignoreZero = true)
    {
      return MakeNumericLessThanOrEqual(xName, value.ValDouble(false), ignoreZero);
    }
    public static string MakeNumericGreaterThan(string xName, string value, bool ignoreZero = true)
    {
      return MakeNumericGreaterThan(xName, value.ValDouble(false), ignoreZero);
    }
    public static string MakeNumericGreaterThanOrEqual(string xName, string value, bool ignoreZero = true)
    {
      return MakeNumericGreaterThanOrEqual(xName, value.ValDouble(false), ignoreZero);
    }
    public static string MakeNumericNotEqual(string xName, string value, bool ignoreZero = true)
    {
      return MakeNumericNotEqual(xName, value.ValDouble(false), ignoreZero);
    }

    /// <summary>
    /// Returns null when the NHibernate mapping has no such property, when xCnd is empty, or on any
    /// exception. Otherwise xCnd is filled through the Format extension with "alia.property".
    /// </summary>
    public static string MakeIfPropertyExists(PersistentClass persistentClass, string xPropertyName, string xCnd, string alia = "{0}")
    {
      try
      {
        if (xCnd.Empty() || persistentClass.GetProperty(xPropertyName) == null)
          return null;
        return xCnd.Format(alia + "." + xPropertyName);
      }
      catch { }
      return null;
    }

    /// <summary>
    /// Null means the property is missing or a lookup failed. An empty string means the property
    /// exists but the value imposes no filter, so callers must tell the two apart.
    /// </summary>
    public static string MakeNumericIfPropertyExists(PersistentClass persistentClass, string xPropertyName, int? value, bool ignoreZero = true, string alia = "{0}")
    {
      try
      {
        if (persistentClass.GetProperty(xPropertyName) == null)
          return null;
        return MakeNumeric(alia + "." + xPropertyName, value, ignoreZero);
      }
      catch { }
      return null;
    }
    /// <summary>
    /// A null value is treated as 0. With ignoreZero set to false, null therefore gives "(x = 0)".
    /// </summary>
    public static string MakeNumeric(string xName, int? value, bool ignoreZero = true)
    {
      var val = value ?? 0;
      if (!ignoreZero || val != 0)
        return "(" + xName + " = " + val + ")";
      return "";
    }

    public static string MakeNumeric(string xName, long? value, bool ignoreZero = true)
    {
      var val = value ?? 0;
      if (!ignoreZero || val != 0)
        return "(" + xName + " = " + val + ")";
      return "";
    }

    /// <summary>
    /// The custom format never uses exponent notation and drops trailing zeros. For example, 1E-07
    /// gives "0.0000001" and 2.50 gives "2.5". The decimal separator follows the current culture.
    /// </summary>
    public static string MakeNumeric(string xName, double? value, bool ignoreZero = true)
    {
      var val = value ?? 0;
      if (!ignoreZero || val != 0)
        return "(" + xName + " = " + val.ToString("0.############################################################") + ")";
      return "";
    }
    /// <summary>
    /// Appends the type name without its first character, so PropType IFoo with x gives "x.Foo".
    /// </summary>
    public static string MakeNumeric<PropType>(string xName, double? value, bool ignoreZero = true)
        where PropType : IPersistable
    {
      return MakeNumeric(xName + "." + typeof(PropType).Name.Substring(1), value, ignoreZero);
    }

    /// <summary>
    /// When ignoreZero is set, zero and null both mean no filter. The comparison builders that
    /// follow share this rule.
    /// </summary>
    public static string MakeNumericNotEqual(string xName, double? value, bool ignoreZero = true)
    {
      if (ignoreZero && value == 0)
        value = null;
      if (ignoreZero && value == null)
        return "";
      return "(" + xName + " <> " + (value) + ")";
    }
    public static string MakeNumericLessThan(string xName, double? value, bool ignoreZero = true)
    {
      if (ignoreZero && value == 0)
        value = null;
      if (ignoreZero && value == null)
        return "";
      return "(" + xName + " < " + (value) + ")";
    }
    public static string MakeNumericLessThanOrEqual(string xName, double? value, bool ignoreZero = true)
    {
      if (ignoreZero && value == 0)
        value = null;
      if (ignoreZero && value == null)
        return "";
      return "(" + xName + " <= " + (value) + ")";
    }
    public static string MakeNumericGreaterThan(string xName, double? value, bool ignoreZero = true)
    {
      if (ignoreZero && value == 0)
        value = null;
      if (ignoreZero && value == null)
        return "";
      return "(" + xName + " > " + (value) + ")";
    }
    public static string MakeNumericGreaterThanOrEqual(string xName, double? value, bool ignoreZero = true)
    {
      if (ignoreZero && value == 0)
        value = null;
      if (ignoreZero && value == null)
        return "";
      return "(" + xName + " >= " + (value) + ")";
    }

    public static string MakeNotBitMask(string xName, int? value)
    {
      return MakeNot(MakeBitMask(xName, value));
    }
    /// <summary>
    /// Null, 0 and -1 give no filter. Otherwise the result is a bitwise test such as "(x &amp; 6
    /// &lt;&gt; 0)".
    /// </summary>
    public static string MakeBitMask(string xName, int? value)
    {
      if (value == null || value == 0 || value == -1)
        return "";
      return "(" + xName + " & " + (value) + " <> 0)";
    }
    public static string MakeNotBitMask<TEnum>(string xName, params TEnum[] vals)
    {
      return MakeNotBitMask<TEnum>(xName, CalrenorOther.GetEnumOrValue(vals));
    }
    public static string MakeNotBitMask<TEnum>(string xName, int? value, bool allIfEmpty = true)
    {
      return MakeNot(MakeBitMask<TEnum>(xName, value, allIfEmpty));
    }
    public static string MakeBitMask<TEnum>(string xName, params TEnum[] vals)
    {
      return MakeBitMask<TEnum>(xName, CalrenorOther.GetEnumOrValue(vals));
    }
    /// <summary>
    /// Returns null rather than "" when there is no filter. For an enum type, the mask is expanded
    /// by CalrenorOther.GetEnums into separate values and matched by equality or an in-list. Other
    /// types get an unparenthesized bitwise test.
    /// </summary>
    public static string MakeBitMask<TEnum>(string xName, int? value, bool allIfEmpty = true)
    {
      if (value == null || value == 0 || value == -1)
        return null;
      if (typeof(TEnum) is Type T && T.IsEnum)
      {
        var list = CalrenorOther.GetEnums<TEnum>(value.Value, out bool all);
        // Because && binds tighter than ||, this reads as (all && allIfEmpty) || list is null ||
        // list is empty.
        if (all && allIfEmpty || list == null || list.Count == 0)
          return null;
        return MakeInNumeric(xName, list.Cast<int>());
      }
      else
        return string.Format("{0} & {1} <> 0", xName, value);
    }

    /// <summary>
    /// Null gives no filter, 2 gives "(x = 2)", and every other value gives "x in (1,4)".
    /// </summary>
    public static string MakeDocKind(string xName, int? value)
    {
      if (value == null)
        return "";
      if (value == 2)
        return MakeNumeric(xName, 2);
      return MakeInNumeric(xName, 1, 4);
    }

    /// <summary>
    /// xStatusAlias must contain a dot, and the text before the first dot is taken as the entity
    /// alias, so "s.Status" gives "s". The mask and otherCnd are ANDed, and the active check is
    /// added only when that result is not empty. With isIdle, inactive rows are then ORed in, so an
    /// empty mask with isIdle leaves just the inactive test.
    /// </summary>
    public static string MakeBitMaskOrIdle<TEnum>(string xStatusAlias, int maskValue, bool isIdle, string otherCnd = "")
    {
      string xAlias = xStatusAlias.Substring(0, xStatusAlias.IndexOf("."));
      var result = Merge(MakeBitMask<TEnum>(xStatusAlias, maskValue, false), otherCnd);
      if (!result.Empty())
        result = Merge(GetActiveCondition(xAlias), result);
      if (isIdle)
        result = MergeOr(result, GetInActiveCondition(xAlias));
      return result;
    }

    /// <summary>
    /// Both ends empty gives no filter, equal ends give an equality, and one empty end gives an
    /// open range. Otherwise the quoted ends are compared with string.CompareTo and swapped if
    /// needed, so a minimum of "b" and a maximum of "a" give "Between 'a' And 'b'".
    /// </summary>
    public static string Make(string xName, string minValue, string maxValue)
    {
      if (minValue.Empty() && maxValue.Empty())
        return "";
      else if (!minValue.Empty() && minValue.Equals(maxValue))
        return Make(xName, minValue);
      else if (minValue.Empty() && !maxValue.Empty())
        return MakeLessThanOrEqual(xName, maxValue);
      else if (!minValue.Empty() && maxValue.Empty())
        return MakeGreaterThanOrEqual(xName, minValue);

      minValue = CorrectStringForQuery(minValue?.Trim());
      maxValue = CorrectStringForQuery(maxValue?.Trim());
      if (minValue.CompareTo(maxValue) > 0)
        return "(" + xName + " Between " + maxValue + " And " + minValue + ")";
      else
        return "(" + xName + " Between " + minValue + " And " + maxValue + ")";
    }
    public static string MakeNumeric(string xName, string minValue, string maxValue, bool ignoreZero = true)
    {
      return MakeNumeric(xName, minValue.ValDouble(false), maxValue.ValDouble(false), ignoreZero);
    }
    /// <summary>
    /// When ignoreZero is set, a zero end becomes open. For example, (0, 10) gives "(x &lt;= 10)",
    /// (10, 2) gives "(x Between 2 And 10)" and (5, 5) gives "(x = 5)".
    /// </summary>
    public static string MakeNumeric(string xName, double? minValue, double? maxValue, bool ignoreZero = true)
    {
      if (ignoreZero && minValue == 0)
        minValue = null;
      if (ignoreZero && maxValue == 0)
        maxValue = null;

      if (minValue == null && maxValue == null)
        return "";
      else if (minValue != null && minValue == maxValue)
        return "(" + xName + " = " + maxValue + ")";
      else if (minValue == null)
        return "(" + xName + " <= " + maxValue + ")";
      else if (maxValue == null)
        return "(" + xName + " >= " + minValue + ")";

      else if (minValue > maxValue)
        return "(" + xName + " Between " + maxValue + " And " + minValue + ")";
      else
        return "(" + xName + " Between " + minValue + " And " + maxValue + ")";
    }

    /// <summary>
    /// Turns any merge input into a condition string. A non-empty string is used as it is, an int
    /// becomes an ID equality on "{0}.ID", and a QueryParam gives its Condition. Everything else,
    /// including null, gives "".
    /// </summary>
    public static string ToStrCnd(object o)
    {
      switch (o)
      {
        case string v when !CalrenorOther.Empty(v):
          return v;
        case int v:
          // An id of 0 gives "", because ignoreZero defaults to true.
          return MakeNumeric("{0}.ID", v);
        case QueryParam v:
          return v.Condition;
        default:
          return "";
      }
    }
    public static string Merge(object cnd1, params object[] otherCnds)
    {
      // Folds from the left, so Merge(a, b, c) gives "((a And b) And c)". Empty parts are skipped
      // without adding parentheses.
      return otherCnds.Aggregate(ToStrCnd(cnd1), (res, o) => Merge(res, ToStrCnd(o)));
    }
    public static string MergeOr(object cnd1, params object[] otherCnds)
    {
      return otherCnds.Aggregate(ToStrCnd(cnd1), (res, o) => Merge(res, ToStrCnd(o), false));
    }
    /// <summary>
    /// The ordering text found after "order by" in each side is removed and kept, c1's first, then
    /// c2's after a comma. It is added once after the joined filter, so "a=1 order by x" and "b=2
    /// order by y" give "(a=1 And b=2) Order By x,y".
    /// </summary>
    public static string Merge(string c1, string c2, bool withAnd = true)
    {
      // Passing through ToStrCnd turns null into "", so the steps below always work on non-null
      // strings.
      c1 = ToStrCnd(c1);
      c2 = ToStrCnd(c2);
      string orderByClauseEtc = null;
      if (!c1.Empty())
      {
        var m = OrderByRegexp.Match(c1);
        if (m.Success)
        {
          orderByClauseEtc = c1.Substring(m.Index + m.Length).Trim();
          c1 = c1.Substring(0, m.Index).Trim();
        }
      }
      if (!c2.Empty())
      {
        var m = OrderByRegexp.Match(c2);
        if (m.Success)
        {
          if (!orderByClauseEtc.Empty())
            orderByClauseEtc += ",";
          orderByClauseEtc += c2.Substring(m.Index + m.Length).Trim();
          c2 = c2.Substring(0, m.Index).Trim();
        }
      }
      // The clause is still null only when neither side contained "order by".
      if (orderByClauseEtc != null)
        orderByClauseEtc = " Order By " + orderByClauseEtc;
      else
        orderByClauseEtc = "";

      if (!c1.Empty() && !c2.Empty())
        return "(" + c1 + (withAnd ? " And " : " OR ") + c2 + ")" + orderByClauseEtc;
      else if (!c2.Empty())
        return c2 + orderByClauseEtc;
      else
        return c1 + orderByClauseEtc;
    }
    /// <summary>
    /// The containment check is a plain substring test. If c2 already appears anywhere inside c1,
    /// c1 is returned unchanged.
    /// </summary>
    public static string MergeIfNotContains(string c1, string c2)
    {
      if (string.IsNullOrEmpty(c2))
        return c1;
      if (string.IsNullOrEmpty(c1))
        return c2;
      if (c1.Contains(c2))
        return c1;
      return Merge(c1, c2);
    }

    /// <summary>
    /// Builds a display title, not a query. The range words are passed through Translate, and both
    /// values are trimmed before they are compared.
    /// </summary>
    public static string MakeTitle(string xName, string MinValue, string MaxValue)
    {
      MinValue = MinValue?.Trim();
      MaxValue = MaxValue?.Trim();
      if (MinValue.Empty() && MaxValue.Empty())
        return "";
      else if (MinValue == MaxValue)
        return xName + " : " + MaxValue;
      else if (MinValue.Empty() && !MaxValue.Empty())
        return xName + " تا ".Translate() + MaxValue;
      else if (!MinValue.Empty() && MaxValue.Empty())
        return xName + " از ".Translate() + MinValue;
      else
        return xName + " از ".Translate() + MinValue + " تا ".Translate() + MaxValue;
    }

    /// <summary>
    /// A null IsIdle counts as active, just like 0.
    /// </summary>
    public static string GetActiveCondition(string alias = "{0}")
    {
      return "IsNull(" + alias + ".IsIdle,0)=0";
    }
    public static string GetInActiveCondition(string alias = "{0}")
    {
      return "IsNull(" + alias + ".IsIdle,0) <> 0";
    }

    /// <summary>
    /// Builds a correlated EXISTS subquery. It picks a random alias from "als100" to "als999" that
    /// does not appear in itemToMaster or itemCnd, then fills "{0}" in itemToMaster, xJoin and
    /// itemCnd with that alias. outerMasterAlias is inserted as given, and the type is written out
    /// by its ToString.
    /// </summary>
    public static string Exists(Type itemType, string itemToMaster, string itemCnd, string outerMasterAlias = "{0}", string xJoin = "")
    {
      if (itemCnd.Empty())
        return null;
      var rnd = new Random();
      var itemAlias = "als" + rnd.Next(100, 1000);
      // Because && binds tighter than ||, this retries whenever either of the two strings already
      // contains the chosen alias.
      while (!itemToMaster.Empty() && itemToMaster.Contains(itemAlias) || !itemCnd.Empty() && itemCnd.Contains(itemAlias))
        itemAlias = "als" + rnd.Next(100, 1000);
      itemToMaster = itemToMaster.Format(itemAlias);
      xJoin = xJoin.Format(itemAlias);
      itemCnd = itemCnd.Format(itemAlias);
      return $"Exists(Select {itemAlias}.ID From {itemType} {itemAlias} {xJoin} Where {itemToMaster} = {outerMasterAlias} and {itemCnd})";
    }

    public static string Exists<ItemType>(string itemToMaster, string itemCnd, string outerMasterAlias = "{0}", string xJoin = "")
    {
      return Exists(typeof(ItemType), itemToMaster, itemCnd, outerMasterAlias, xJoin);
    }

    public static string NotExists<ItemType>(string itemToMaster, string itemCnd, string outerMasterAlias = "{0}", string xJoin = "")
    {
      return MakeNot(Exists<ItemType>(itemToMaster, itemCnd, outerMasterAlias, xJoin));
    }

    /// <summary>
    /// Adds "Not " without extra parentheses, so the fragment passed in should already be
    /// parenthesized when that matters.
    /// </summary>
    public static string MakeNot(string cnd, bool addNot = true)
    {
      if (addNot && !cnd.Empty())
        return "Not " + cnd;
      return cnd;
    }

    public static string ColumnNotNull(string colName)
    {
      if (!colName.Empty())
        return "(" + colName + " IS NOT NULL)";
      else return "";
    }

    /// <summary>
    /// Null and empty names are skipped and duplicates removed. Each remaining name is made into an
    /// IS NOT NULL test, and the tests are ANDed inside one pair of parentheses.
    /// </summary>
    public static string ColumnsNotNull(IEnumerable<string> colNames)
    {
      if (colNames == null || colNames.Count() == 0)
        return "";
      return "("
        + string.Join(" AND ", colNames.Where(col => !string.IsNullOrEmpty(col)).Distinct().Select(col => Condition.ColumnNotNull(col)))
        + ")";
    }
  }
}
