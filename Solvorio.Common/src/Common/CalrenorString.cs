// String helpers: zero padding, safe substrings, Persian digits, joined texts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Solvorio.Resource;

namespace Solvorio.Common
{
    public static class CalrenorString
    {
        /// <summary>
        /// The value left-padded with zeros to length, e.g. StrZero(7, 3) gives "007". A longer
        /// value is kept whole; fractions of floating values are rounded away, and an enum is written as its number.
        /// </summary>
        public static string StrZero(this object value, int length)
        {
            string s = value is double || value is float || value is decimal
                ? ((IFormattable)value).ToString("0", CultureInfo.InvariantCulture)
                : Convert.ToString(value is Enum ? Convert.ToInt64(value) : value, CultureInfo.InvariantCulture).Trim();
            return s.PadLeft(length, '0');
        }

        /// <summary>
        /// The value right-padded with zeros to length, e.g. StrZeroR(12, 4) gives "1200", so codes of different
        /// lengths compare digit by digit.
        /// </summary>
        public static string StrZeroR(this object value, int length)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture).Trim().PadRight(length, '0');
        }

        /// <summary>
        /// Only the digits of the text, e.g. "A-12/3" gives "123".
        /// </summary>
        public static string NumericStr(this string value)
        {
            return new string(value.Where(char.IsDigit).ToArray());
        }

        /// <summary>
        /// The number format with the given decimal digits, e.g. 2 gives "#,##0.00"; neg, when given, is the sign
        /// written before negative amounts, e.g. "-".
        /// </summary>
        public static string DecimalFormat(this int digits, string neg = null)
        {
            var format = "#,##0" + (digits > 0 ? "." + new string('0', digits) : "");
            return neg.Empty() ? format : format + ";" + neg + format;
        }

        /// <summary>
        /// Joins the values that are not empty, e.g. ConcatNonEmpty(", ", "a", "", "b") gives "a, b".
        /// </summary>
        public static string ConcatNonEmpty(string separator, params string[] values)
        {
            return ConcatNonEmpty(separator, (IEnumerable<string>)values);
        }

        public static string ConcatNonEmpty(string separator, IEnumerable<string> values)
        {
            return string.Join(separator, (values ?? new string[0]).Where(x => !x.Empty()));
        }

        public static string ConcatNonEmpty(this IEnumerable<string> values, string separator)
        {
            return ConcatNonEmpty(separator, values);
        }

        /// <summary>
        /// A range title such as "تاريخ از 1402/01/01 تا 1402/12/29". An empty bound (or 0) drops
        /// its part, and with both empty the result is "".
        /// </summary>
        public static string FromToStr(this string title, object from, object to)
        {
            string f = Convert.ToString(from), t = Convert.ToString(to);
            bool hasFrom = !f.Empty(true), hasTo = !t.Empty(true);
            if (!hasFrom && !hasTo)
                return "";
            return title + (hasFrom ? " " + "از".Translate() + " " + f : "") + (hasTo ? " " + "تا".Translate() + " " + t : "");
        }

        /// <summary>
        /// The first length characters; shorter and null strings give what they have.
        /// </summary>
        public static string Left(this string s, int length)
        {
            return substr(s, 0, length);
        }

        /// <summary>
        /// The last length characters; shorter and null strings give what they have.
        /// </summary>
        public static string Right(this string s, int length)
        {
            s = s ?? "";
            return length >= s.Length ? s : substr(s, s.Length - length, length);
        }

        /// <summary>
        /// A substring that never throws: the range is cut to the string. start counts from 0, or
        /// from 1 when oneBased is set.
        /// </summary>
        public static string substr(this string s, int start, int length, bool oneBased = false)
        {
            s = s ?? "";
            if (oneBased)
                start--;
            if (start < 0)
            {
                length += start;
                start = 0;
            }
            if (start >= s.Length || length <= 0)
                return "";
            return s.Substring(start, Math.Min(length, s.Length - start));
        }

        /// <summary>
        /// Persian and Arabic-Indic digits become 0-9, e.g. "۱۴۰۲" gives "1402".
        /// </summary>
        public static string ConvertDigitToLatin(this string s)
        {
            if (s == null)
                return null;
            var chars = s.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] >= '\u06F0' && chars[i] <= '\u06F9')
                    chars[i] = (char)('0' + chars[i] - '\u06F0');
                else if (chars[i] >= '\u0660' && chars[i] <= '\u0669')
                    chars[i] = (char)('0' + chars[i] - '\u0660');
            }
            return new string(chars);
        }

        /// <summary>
        /// True when the text reads as a number, e.g. "12", "-3.5" or "۱۲"; empty text is not one.
        /// </summary>
        public static bool IsNumber(this string s)
        {
            return !s.Empty() && double.TryParse(s.ConvertDigitToLatin().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        }

        public static string Repeat(this string s, int count)
        {
            return count <= 0 ? "" : string.Concat(Enumerable.Repeat(s, count));
        }

        /// <summary>
        /// How many times sub occurs in s, without overlaps.
        /// </summary>
        public static int GetCount(string s, string sub)
        {
            if (string.IsNullOrEmpty(s) || string.IsNullOrEmpty(sub))
                return 0;
            int count = 0;
            for (int i = s.IndexOf(sub, StringComparison.Ordinal); i >= 0; i = s.IndexOf(sub, i + sub.Length, StringComparison.Ordinal))
                count++;
            return count;
        }
    }
}
