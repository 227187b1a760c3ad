// General helpers: empty and value tests, session runners, enum texts, number words, Iranian id checks.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using NHibernate;
using Solvorio.Resource;

namespace Solvorio.Common
{
    public static class CalrenorOther
    {
        /// <summary>
        /// The keys of the accounts', places', projects' and centers' trees, as the web part names them.
        /// </summary>
        public const string StAccount = "Account", StPlace = "Place", StProject = "Project", StCenter = "Center";

        /// <summary>
        /// Shared lock of the module managers' singletons.
        /// </summary>
        public static readonly object CalrenorLockObject = new object();

        public static readonly string newline = Environment.NewLine;

        /// <summary>
        /// Code of the signed-in user, set by the host; names the per-user option file of
        /// CalrenorXmlVar.
        /// </summary>
        public static string Currentusercode = "";

        /// <summary>
        /// Placeholder ids of a person whose id is unknown: all zeros at the length of a real
        /// person's national code and of a legal person's national id.
        /// </summary>
        public const string EMPTY_REAL_SSN = "0000000000";
        public const string EMPTY_LEGAL_SSN = "00000000000";
        /// <summary>
        /// Id that many persons may share (e.g. walk-in customers), so it is not checked for
        /// duplicates or validity.
        /// </summary>
        public const string RESERVED_SSN = "1111111111";

        public static readonly Regex _whiteSpace = new Regex(@"\s+");
        public static readonly Regex _regexpLongSpace = new Regex(@"\s{2,}");
        /// <summary>
        /// A tax authority invoice id: 22 letters and digits.
        /// </summary>
        public static readonly Regex _regexpTaxGovTaxID = new Regex("^[A-Za-z0-9]{22}$");

        #region Empty and values
        // The helpers that files call by bare name through "using static" are plain static
        // methods taking object, since that import does not bring in extension methods; their
        // receiver forms (s.Empty(), x.Val64()) are the extension overloads beside them.

        /// <summary>
        /// Null and blank text are empty; with asNumber, a text of zeros ("0", "000") is too.
        /// </summary>
        public static bool Empty(this string s, bool asNumber = false)
        {
            if (string.IsNullOrWhiteSpace(s))
                return true;
            return asNumber && s.ConvertDigitToLatin().Trim().All(c => c == '0');
        }

        /// <summary>
        /// Text that is not Empty.
        /// </summary>
        public static bool CalrenorNotEmpty(this string s) => !s.Empty();
        public static bool NotEmpty(this string s) => !s.Empty();

        /// <summary>
        /// Null, DBNull and a value whose text is blank are empty.
        /// </summary>
        public static bool Empty(object value)
        {
            return value == null || value is DBNull || Convert.ToString(value, CultureInfo.InvariantCulture).Empty();
        }

        /// <summary>
        /// s, or else the first alternative that is not empty; null when all are empty.
        /// </summary>
        public static string IfEmpty(this string s, params string[] alternatives)
        {
            if (!s.Empty())
                return s;
            return alternatives?.FirstOrDefault(x => !x.Empty());
        }

        public static string IfEmpty(object value, params string[] alternatives)
        {
            return IfEmpty(value as string ?? value?.ToString(), alternatives);
        }

        /// <summary>
        /// string.Format of a condition or text; an empty format is returned as it is.
        /// </summary>
        public static string Format(this string format, params object[] args)
        {
            return format.Empty() ? format : string.Format(format, args);
        }

        public static string Format(object format, params object[] args)
        {
            return Format(format as string ?? format?.ToString(), args);
        }

        public static string ToFormat(this string format, params object[] args)
        {
            return Format(format, args);
        }

        /// <summary>
        /// Condition.Merge in receiver form: cnd.Merge(other) joins two conditions with And, or
        /// with Or when useAnd is false.
        /// </summary>
        public static string Merge(this string condition, string other, bool useAnd = true)
        {
            return Condition.Merge(condition, other, useAnd);
        }

        /// <summary>
        /// Joins the condition and others with And.
        /// </summary>
        public static string Merge(this string condition, params object[] others)
        {
            return Condition.Merge(condition, others);
        }

        public static T IIf<T>(bool condition, T whenTrue, T whenFalse)
        {
            return condition ? whenTrue : whenFalse;
        }

        public static void swap<T>(ref T a, ref T b)
        {
            T t = a;
            a = b;
            b = t;
        }

        public static string Str(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
        }

        /// <summary>
        /// Inclusive, in either order of the bounds: Between(5, 10, 1) is true.
        /// </summary>
        public static bool Between<T>(this T value, T from, T to) where T : IComparable<T>
        {
            return Math.Sign(Comparer<T>.Default.Compare(value, from)) * Math.Sign(Comparer<T>.Default.Compare(value, to)) <= 0;
        }

        public static bool Between(string value, string from, string to)
        {
            return value.Between(from, to);
        }

        /// <summary>
        /// True when both value1 and value2 lie between from and to.
        /// </summary>
        public static bool Between(string value1, string value2, string from, string to)
        {
            return value1.Between(from, to) && value2.Between(from, to);
        }

        /// <summary>
        /// The number in a value: numbers as they are, text parsed (Persian digits allowed), null
        /// and DBNull as 0. Text that is not a number gives 0, or throws when throwError is set.
        /// </summary>
        public static decimal ValDecimal(object value, bool throwError = false)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return 0;
                case string text:
                    text = text.ConvertDigitToLatin().Trim();
                    if (text.Length == 0)
                        return 0;
                    if (decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal parsed))
                        return parsed;
                    if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double big) && Math.Abs(big) < 7.9e28)
                        return (decimal)big;
                    if (throwError)
                        throw new FormatException("'{0}' عدد نيست".Translate(text));
                    return 0;
                case double d:
                    return Math.Abs(d) < 7.9e28 ? (decimal)d : 0;
                case float f:
                    return Math.Abs(f) < 7.9e28 ? (decimal)f : 0;
                case IConvertible c:
                    return c.ToDecimal(CultureInfo.InvariantCulture);
            }
            return ValDecimal(value.ToString(), throwError);
        }

        public static double ValDouble(object value, bool throwError = false)
        {
            if (value is double d)
                return d;
            // Text is read as double first, so values beyond decimal's range still parse.
            if (value is string s && double.TryParse(s.ConvertDigitToLatin().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double parsed))
                return parsed;
            return (double)ValDecimal(value, throwError);
        }

        public static long Val64(object value, bool throwError = false)
        {
            return (long)decimal.Truncate(ValDecimal(value, throwError));
        }

        public static int Val32(object value, bool throwError = false)
        {
            return (int)decimal.Truncate(ValDecimal(value, throwError));
        }

        public static int Val(object value, bool throwError = false)
        {
            return Val32(value, throwError);
        }

        /// <summary>
        /// The trimmed text of a value; null and DBNull give null.
        /// </summary>
        public static string ValStr(object value)
        {
            return value == null || value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
        }

        public static decimal ValDecimal<T>(this T value, bool throwError = false) => ValDecimal((object)value, throwError);
        public static double ValDouble<T>(this T value, bool throwError = false) => ValDouble((object)value, throwError);
        public static int ToInt(this string value) => Val32((object)value);
        public static long Val64<T>(this T value, bool throwError = false) => Val64((object)value, throwError);
        public static int Val32<T>(this T value, bool throwError = false) => Val32((object)value, throwError);
        public static int Val<T>(this T value, bool throwError = false) => Val((object)value, throwError);
        public static string ValStr<T>(this T value) => ValStr((object)value);

        public static int IntValue(object value) => Val32(value);
        public static double NbValue(object value) => ValDouble(value);
        public static string StrValue(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);

        /// <summary>
        /// The item at index of a query row (an array, also when typed as object) as a number or
        /// text; 0 or "" when the row is missing or shorter.
        /// </summary>
        public static int GetIntArrayValue(object values, int index) => Val32(arrayValue(values, index));
        public static long GetLongArrayValue(object values, int index) => Val64(arrayValue(values, index));
        public static double GetDoubleArrayValue(object values, int index) => ValDouble(arrayValue(values, index));
        public static decimal GetDecimalArrayValue(object values, int index) => ValDecimal(arrayValue(values, index));
        public static string GetStringArrayValue(object values, int index) => Convert.ToString(arrayValue(values, index), CultureInfo.InvariantCulture);

        public static int GetIntArrayValue(this Array values, int index) => GetIntArrayValue((object)values, index);
        public static long GetLongArrayValue(this Array values, int index) => GetLongArrayValue((object)values, index);
        public static double GetDoubleArrayValue(this Array values, int index) => GetDoubleArrayValue((object)values, index);
        public static decimal GetDecimalArrayValue(this Array values, int index) => GetDecimalArrayValue((object)values, index);
        public static string GetStringArrayValue(this Array values, int index) => GetStringArrayValue((object)values, index);

        private static object arrayValue(object values, int index)
        {
            return values is Array a && index >= 0 && index < a.Length ? a.GetValue(index) : null;
        }

        /// <summary>
        /// A number with thousands separators, e.g. 1234.5 gives "1,234.5". digits rounds to that
        /// many decimals; -1 shows the decimals the value has.
        /// </summary>
        public static string fnts(this double value, int digits = -1)
        {
            if (digits < 0)
                return value.ToString("#,##0.##########", CultureInfo.InvariantCulture);
            return Math.Round(value, digits).ToString(digits == 0 ? "#,##0" : "#,##0." + new string('#', digits), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The number in Persian words, e.g. 1402 gives "يك هزار و چهارصد و دو". Fractions are
        /// rounded away.
        /// </summary>
        public static string Number2Alpha(this double number)
        {
            long n = (long)Math.Round(number);
            if (n == 0)
                return "صفر";
            if (n < 0)
                return "منفي " + Number2Alpha(-(double)n);
            var groups = new List<string>();
            for (int scale = 0; n > 0; scale++, n /= 1000)
            {
                int g = (int)(n % 1000);
                if (g > 0)
                    groups.Insert(0, threeDigitWords(g) + (scale > 0 ? " " + scales[scale] : ""));
            }
            return string.Join(" و ", groups);
        }

        private static readonly string[] ones = { "", "يك", "دو", "سه", "چهار", "پنج", "شش", "هفت", "هشت", "نه",
            "ده", "يازده", "دوازده", "سيزده", "چهارده", "پانزده", "شانزده", "هفده", "هجده", "نوزده" };
        private static readonly string[] tens = { "", "", "بيست", "سي", "چهل", "پنجاه", "شصت", "هفتاد", "هشتاد", "نود" };
        private static readonly string[] hundreds = { "", "يكصد", "دويست", "سيصد", "چهارصد", "پانصد", "ششصد", "هفتصد", "هشتصد", "نهصد" };
        private static readonly string[] scales = { "", "هزار", "ميليون", "ميليارد", "تريليون", "تريليارد", "كوادريليون" };

        private static string threeDigitWords(int n)
        {
            var parts = new List<string>();
            if (n >= 100)
                parts.Add(hundreds[n / 100]);
            n %= 100;
            if (n >= 20)
            {
                parts.Add(tens[n / 10]);
                n %= 10;
            }
            if (n > 0)
                parts.Add(ones[n]);
            return string.Join(" و ", parts);
        }
        #endregion

        #region Running work
        /// <summary>
        /// Waits for async work on a pool thread, so a caller's synchronization context cannot
        /// deadlock it; the work's own exception is thrown.
        /// </summary>
        public static T RunSync<T>(Func<Task<T>> func)
        {
            return Task.Run(func).GetAwaiter().GetResult();
        }

        public static void RunSync(Func<Task> func)
        {
            Task.Run(func).GetAwaiter().GetResult();
        }

        public static Task RunAsync(Action action)
        {
            return Task.Run(action);
        }

        /// <summary>
        /// Runs func on a pool thread; without func the task gives default(T).
        /// </summary>
        public static Task<T> RunAsync<T>(Func<T> func = null)
        {
            return func == null ? Task.FromResult(default(T)) : Task.Run(func);
        }

        /// <summary>
        /// Runs work in a new session and closes it. withTransaction commits the session after the
        /// work, unless the work already committed it; otherwise what the work did not commit is
        /// rolled back.
        /// </summary>
        public static T RunWithDBSession<T>(Func<DBSession, T> func, bool withTransaction = false)
        {
            var dbs = new DBSession();
            try
            {
                var result = func(dbs);
                if (withTransaction && dbs.Session?.IsOpen == true)
                    dbs.Commit();
                return result;
            }
            finally
            {
                dbs.Close();
            }
        }

        public static void RunWithDBSession(Action<DBSession> action, bool withTransaction = false)
        {
            RunWithDBSession(dbs => { action(dbs); return true; }, withTransaction);
        }

        public static T RunWithDBISession<T>(Func<ISession, T> func, bool withTransaction = false)
        {
            return RunWithDBSession(dbs => func(dbs.Session), withTransaction);
        }

        public static void RunWithDBISession(Action<ISession> action, bool withTransaction = false)
        {
            RunWithDBSession(dbs => action(dbs.Session), withTransaction);
        }

        public static async Task<T> RunAsyncWithDBSession<T>(Func<DBSession, Task<T>> func, bool withTransaction = false)
        {
            var dbs = new DBSession();
            try
            {
                var result = await func(dbs);
                if (withTransaction && dbs.Session?.IsOpen == true)
                    await dbs.CommitAsync();
                return result;
            }
            finally
            {
                await dbs.CloseAsync();
            }
        }

        public static Task<T> RunAsyncWithDBISession<T>(Func<ISession, Task<T>> func, bool withTransaction = false)
        {
            return RunAsyncWithDBSession(dbs => func(dbs.Session), withTransaction);
        }

        /// <summary>
        /// Does work in a new session and commits it, like RunWithDBSession with withTransaction.
        /// </summary>
        public static void DoWithDBSession(Action<DBSession> action, bool withTransaction = true)
        {
            RunWithDBSession(action, withTransaction);
        }

        public static T DoWithDBSession<T>(Func<DBSession, T> func, bool withTransaction = true)
        {
            return RunWithDBSession(func, withTransaction);
        }

        public static void DoWithDBISession(Action<ISession> action, bool withTransaction = true)
        {
            RunWithDBSession(dbs => action(dbs.Session), withTransaction);
        }

        public static Task DoAsyncWithDBSession(Func<DBSession, Task> func, bool withTransaction = true)
        {
            return RunAsyncWithDBSession(async dbs => { await func(dbs); return true; }, withTransaction);
        }

        public static Task DoAsyncWithDBISession(Func<ISession, Task> func, bool withTransaction = true)
        {
            return DoAsyncWithDBSession(dbs => func(dbs.Session), withTransaction);
        }
        #endregion

        #region Enums
        /// <summary>
        /// The Description of an enum member, else its name. A flags value that is no member gives
        /// the descriptions of its flags; null and DBNull give "".
        /// </summary>
        public static string GetEnumDescription(Type enumType, object value)
        {
            if (value == null || value is DBNull)
                return "";
            object e = value is string s ? Enum.Parse(enumType, s) : Enum.ToObject(enumType, Convert.ToInt64(value));
            var field = enumField(enumType, e);
            if (field != null)
                return field.GetCustomAttribute<DescriptionAttribute>()?.Description ?? field.Name;
            var flags = flagDescriptions(enumType, Convert.ToInt64(e));
            return flags.Count > 0 ? string.Join(", ", flags) : e.ToString();
        }

        public static string GetEnumDescription(this Enum value)
        {
            return value == null ? "" : GetEnumDescription(value.GetType(), value);
        }

        /// <summary>
        /// The text of the member's [Symbol], or its name when it has none.
        /// </summary>
        public static string GetEnumSymbol<TEnum>(this object value)
        {
            var field = enumField(typeof(TEnum), Enum.ToObject(typeof(TEnum), value));
            return field?.GetCustomAttribute<SymbolAttribute>()?.SymbolText ?? field?.Name;
        }

        public static string GetEnumName(this Enum value) => enumField(value.GetType(), value)?.Name;

        /// <summary>
        /// The first declared member of the value, not an alias declared after it.
        /// </summary>
        private static FieldInfo enumField(Type enumType, object value) =>
            enumType.GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => f.GetValue(null).Equals(value));

        /// <summary>
        /// The value, or ifNull when the value is null or a database null.
        /// </summary>
        public static object IsNull(this object value, object ifNull) => value == null || value is DBNull ? ifNull : value;
        public static bool IsNull(this object value) => value == null || value is DBNull;

        /// <summary>
        /// The stored object of the given ID.
        /// </summary>
        public static T GetX<T>(this int id) => CPersistable.GetX<T>(id);

        /// <summary>
        /// The stored object of the type that the condition or ID names.
        /// </summary>
        public static object GetX(this Type type, object param) => CPersistable.GetX(type, param);

        public static string GetEnumDescription<TEnum>(this object value)
        {
            return GetEnumDescription(typeof(TEnum), value);
        }

        public static string GetEnumDescription<TEnum>(Enum value)
        {
            return GetEnumDescription(typeof(TEnum), value);
        }

        /// <summary>
        /// The descriptions of the members set in a bit mask, e.g. "تاييد, قطعي".
        /// </summary>
        public static string GetEnumDescriptions<TEnum>(object value)
        {
            return value == null || value is DBNull ? "" : string.Join(", ", flagDescriptions(typeof(TEnum), Convert.ToInt64(value)));
        }

        private static List<string> flagDescriptions(Type enumType, long mask)
        {
            return enumType.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => Convert.ToInt64(f.GetValue(null)) is long v && v != 0 && (mask & v) == v)
                .GroupBy(f => Convert.ToInt64(f.GetValue(null))).Select(g => g.First())
                .Select(f => f.GetCustomAttribute<DescriptionAttribute>()?.Description ?? f.Name)
                .ToList();
        }

        /// <summary>
        /// Members of TEnum in declaration order that pass filter (all when filter is null),
        /// sorted by order when it is given.
        /// </summary>
        public static IEnumerable<TEnum> EnumSelectItems<TEnum>(this Func<TEnum, bool> filter, Func<TEnum, int> order = null) where TEnum : struct
        {
            var items = typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(f => (TEnum)f.GetValue(null)).Distinct()
                .Where(x => filter == null || filter(x));
            return order == null ? items.ToList() : items.OrderBy(order).ToList();
        }

        /// <summary>
        /// Description and member of each member of TEnum that passes filter.
        /// </summary>
        public static List<TextValue> EnumToTextValue<TEnum>(Func<TEnum, bool> filter) where TEnum : struct
        {
            return EnumSelectItems(filter).Select(x => new TextValue(GetEnumDescription(typeof(TEnum), x), x)).ToList();
        }

        /// <summary>
        /// Description and member of each member of TEnum, leaving out the values in except, e.g.
        /// EnumToTextValue&lt;EBankTransactionType&gt;(0) drops the unspecified member 0.
        /// </summary>
        public static List<TextValue> EnumToTextValue<TEnum>(params int[] except) where TEnum : struct
        {
            return EnumToTextValue<TEnum>(x => !except.Contains(Convert.ToInt32(x)));
        }

        /// <summary>
        /// As EnumToTextValue&lt;TEnum&gt;, with each value converted to TValue (e.g. int).
        /// </summary>
        public static List<TextValue> EnumToTextValue<TEnum, TValue>(params int[] except) where TEnum : struct
        {
            return EnumToTextValue<TEnum>(except).Select(tv => new TextValue(tv.Text, Convert.ChangeType(tv.Value, typeof(TValue)))).ToList();
        }

        /// <summary>
        /// True when value has any bit of flag.
        /// </summary>
        public static bool HasEnum<TEnum>(this TEnum flag, int value) where TEnum : struct
        {
            return (value & Convert.ToInt32(flag)) != 0;
        }

        /// <summary>
        /// The bit mask of the given members; 0 for none.
        /// </summary>
        public static int GetEnumOrValue<TEnum>(this IEnumerable<TEnum> values)
        {
            return values == null ? 0 : values.Aggregate(0, (mask, x) => mask | Convert.ToInt32(x));
        }

        /// <summary>
        /// The bit mask of all members of TEnum.
        /// </summary>
        public static int GetEnumOrValue<TEnum>()
        {
            return Enum.GetValues(typeof(TEnum)).Cast<TEnum>().GetEnumOrValue();
        }

        public static int GetOrValue(this IEnumerable<int> values)
        {
            return values == null ? 0 : values.Aggregate(0, (mask, x) => mask | x);
        }

        /// <summary>
        /// The non-zero members of TEnum whose bits are all in mask; all tells whether every such
        /// member is there.
        /// </summary>
        public static List<TEnum> GetEnums<TEnum>(int mask, out bool all)
        {
            var members = Enum.GetValues(typeof(TEnum)).Cast<TEnum>().Where(x => Convert.ToInt32(x) != 0).ToList();
            var list = members.Where(x => (mask & Convert.ToInt32(x)) == Convert.ToInt32(x)).ToList();
            all = list.Count == members.Count;
            return list;
        }
        #endregion

        #region Objects
        /// <summary>
        /// The value at a dotted property path such as "Employee.EmployeeGroup.ID"; null when a
        /// step is null or missing. View model rows are read through their property descriptors.
        /// </summary>
        public static object GetPropertyValue(object obj, string path)
        {
            foreach (var name in (path ?? "").Split('.'))
            {
                if (obj == null)
                    return null;
                obj = TypeDescriptor.GetProperties(obj)[name]?.GetValue(obj);
            }
            return obj;
        }

        /// <summary>
        /// Copies each readable property of source onto the writable property of the same name and
        /// a fitting type of destination.
        /// </summary>
        public static void CopyObject(object source, object destination)
        {
            foreach (var sp in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var dp = destination.GetType().GetProperty(sp.Name, BindingFlags.Public | BindingFlags.Instance);
                if (dp != null && dp.CanWrite && dp.GetIndexParameters().Length == 0 && dp.PropertyType.IsAssignableFrom(sp.PropertyType))
                    dp.SetValue(destination, sp.GetValue(source));
            }
        }

        /// <summary>
        /// A shallow copy of obj (its MemberwiseClone).
        /// </summary>
        public static object Clone(object obj)
        {
            return obj == null ? null : typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, null);
        }
        #endregion

        #region Machine and files
        /// <summary>
        /// The first IPv4 address of an active network interface of this machine, else 127.0.0.1.
        /// </summary>
        public static string GetLocalIP()
        {
            var address = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
            return address?.Address.ToString() ?? "127.0.0.1";
        }

        /// <summary>
        /// The encoding of a text file: from its byte order mark, else UTF-8 when its bytes are
        /// valid UTF-8, else the system's ANSI code page (Arabic 1256 on a Persian Windows).
        /// </summary>
        public static Encoding GetFileEncoding(string path)
        {
            var bytes = File.ReadAllBytes(path);
            foreach (var e in new Encoding[] { Encoding.UTF8, Encoding.Unicode, Encoding.BigEndianUnicode, Encoding.UTF32 })
            {
                var bom = e.GetPreamble();
                if (bytes.Length >= bom.Length && bytes.Take(bom.Length).SequenceEqual(bom))
                    return e;
            }
            try
            {
                new UTF8Encoding(false, true).GetString(bytes);
                return new UTF8Encoding(false);
            }
            catch (DecoderFallbackException)
            {
                return Encoding.Default;
            }
        }

        /// <summary>
        /// Persian and Arabic digits in text become 0-9, so names that differ only in digit script
        /// compare equal.
        /// </summary>
        public static string NormalizePersianNumberInString(string s)
        {
            return s.ConvertDigitToLatin();
        }
        #endregion

        #region Iranian ids
        /// <summary>
        /// Title of a person's id: national code (real), national id (legal), foreign nationals'
        /// code (foreign) or civil partnership id (joint venture).
        /// </summary>
        public static string SSNTitle(bool isLegal, bool isForeign, bool isJointVenture)
        {
            return (isJointVenture ? "شناسه مشاركت مدني" : isForeign && !isLegal ? "كد فراگير اتباع" : isLegal ? "شناسه ملي" : "كد ملي").Translate();
        }

        public static string SSNTitleBrf(bool isLegal, bool isForeign, bool isJointVenture)
        {
            return (isJointVenture ? "شناسه مشاركت" : isForeign && !isLegal ? "كد اتباع" : isLegal ? "شناسه" : "كد ملي").Translate();
        }

        /// <summary>
        /// Digits of a person's id: 10 for a national code, 11 for a legal or partnership id, 12
        /// for a foreign nationals' code.
        /// </summary>
        public static int SSNLen(bool isLegal, bool isForeign, bool isJointVenture)
        {
            return isJointVenture || isLegal ? 11 : isForeign ? 12 : 10;
        }

        /// <summary>
        /// Checks a person's id by its kind: a real person's national code (10 digits with its
        /// check digit), a legal person's national id (11 digits with its check digit), a foreign
        /// nationals' code (12 digits) or a civil partnership id (11 digits). With isLegal null
        /// either a national code or a national id passes.
        /// </summary>
        public static bool ValidateSSN(this string ssn, bool? isLegal = null, bool isForeign = false, bool isJointVenture = false)
        {
            string s = (ssn ?? "").ConvertDigitToLatin().Trim();
            if (!s.All(char.IsDigit))
                return false;
            if (isJointVenture)
                return s.Length == 11;
            if (isForeign && isLegal != true)
                return s.Length == 12;
            if (isLegal == true)
                return validLegalId(s);
            if (isLegal == false)
                return validNationalCode(s);
            return validNationalCode(s) || validLegalId(s);
        }

        /// <summary>
        /// 10 digits, not all the same; the last is the check digit of the first nine weighted
        /// 10 down to 2, modulo 11 (a remainder r &gt;= 2 gives 11 - r).
        /// </summary>
        private static bool validNationalCode(string s)
        {
            if (s.Length != 10 || s.Distinct().Count() == 1)
                return false;
            int sum = 0;
            for (int i = 0; i < 9; i++)
                sum += (s[i] - '0') * (10 - i);
            int r = sum % 11, check = s[9] - '0';
            return r < 2 ? check == r : check == 11 - r;
        }

        /// <summary>
        /// 11 digits; the last is the sum of (digit + the tenth digit + 2) times 29, 27, 23, 19, 17
        /// (twice over) for the first ten, modulo 11, with 10 read as 0.
        /// </summary>
        private static bool validLegalId(string s)
        {
            if (s.Length != 11)
                return false;
            int[] weights = { 29, 27, 23, 19, 17, 29, 27, 23, 19, 17 };
            int c = s[9] - '0' + 2, sum = 0;
            for (int i = 0; i < 10; i++)
                sum += (s[i] - '0' + c) * weights[i];
            int r = sum % 11;
            return (r == 10 ? 0 : r) == s[10] - '0';
        }

        /// <summary>
        /// An economic code: a real person's 14-digit economic number, or the person's id as
        /// ValidateSSN checks it.
        /// </summary>
        public static bool ValidateEconomyCode(string code, bool? isLegal = null, bool isForeign = false, bool isJointVenture = false)
        {
            string s = (code ?? "").ConvertDigitToLatin().Trim();
            if (s.Length == 14 && isLegal != true && !isJointVenture)
                return s.All(char.IsDigit);
            return s.ValidateSSN(isLegal, isForeign, isJointVenture);
        }

        /// <summary>
        /// 10 digits not starting with 0.
        /// </summary>
        public static bool ValidatePostalCode(string code)
        {
            return Regex.IsMatch((code ?? "").ConvertDigitToLatin().Trim(), "^[1-9][0-9]{9}$");
        }

        /// <summary>
        /// An Iranian mobile number: 09 and 9 more digits, also written with 98 or +98 in front of
        /// the 9; spaces and dashes are ignored.
        /// </summary>
        public static bool ValidateMobileNo(string mobile)
        {
            var s = Regex.Replace((mobile ?? "").ConvertDigitToLatin(), @"[\s-]", "");
            return Regex.IsMatch(s, @"^(\+98|0098|98|0)9[0-9]{9}$");
        }

        /// <summary>
        /// An e-mail address such as a@b.ir. Empty passes only with allowEmpty; with allowMultiple
        /// several addresses may be separated by ',' or ';'.
        /// </summary>
        public static bool ValidateEmail(this string email, bool allowEmpty = false, bool allowMultiple = false)
        {
            if (email.Empty())
                return allowEmpty;
            var addresses = allowMultiple ? email.Split(',', ';').Where(x => !x.Empty()) : new[] { email };
            return addresses.All(x => Regex.IsMatch(x.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$"));
        }

        /// <summary>
        /// A 16-digit bank card number that passes the Luhn check; spaces and dashes are ignored.
        /// </summary>
        public static bool ValidBankDebitCardNo(string cardNo)
        {
            var s = Regex.Replace((cardNo ?? "").ConvertDigitToLatin(), @"[\s-]", "");
            if (!Regex.IsMatch(s, "^[0-9]{16}$"))
                return false;
            int sum = 0;
            for (int i = 0; i < 16; i++)
            {
                int d = (s[i] - '0') * (i % 2 == 0 ? 2 : 1);
                sum += d > 9 ? d - 9 : d;
            }
            return sum % 10 == 0;
        }

        /// <summary>
        /// An Iranian IBAN (sheba): IR and 24 digits, the IR optional; its check digits must give
        /// remainder 1 modulo 97.
        /// </summary>
        public static bool ValidInternationalBankNo(string iban)
        {
            var s = Regex.Replace((iban ?? "").ConvertDigitToLatin(), @"[\s-]", "").ToUpperInvariant();
            if (Regex.IsMatch(s, "^[0-9]{24}$"))
                s = "IR" + s;
            if (!Regex.IsMatch(s, "^IR[0-9]{24}$"))
                return false;
            // The country letters move behind the number as I=18 and R=27.
            string digits = s.Substring(4) + "1827" + s.Substring(2, 2);
            int r = 0;
            foreach (char c in digits)
                r = (r * 10 + (c - '0')) % 97;
            return r == 1;
        }
        #endregion
    }
}
