/*
 * Declares the persistence contract for stored business objects: new and dirty state, save,
 * delete, reload, idle and validation, several of them with DBSession or NHibernate ISession
 * overloads, plus the Vald, Vals and Valb slots. The extensions add a DeleteAsync that falls back
 * to running Delete through Task.Run. They also add two SetValue helpers that convert form text
 * into a named property, and the second one splits "Property=Value" and forwards to the first.
 */
using System.Threading.Tasks;
using NHibernate;

namespace Solvorio.Common
{
    public interface IPersistable : IBizObject
    {
        bool IsNew { get; }
        int ObjVer { get; set; }
        bool HasAnyItem(bool deep = true);
        bool IsDirty(bool forceManual = false, bool deep = true);
        bool IsDirty(string propertyName, bool deep = true);
        void SetDirty(bool? manualDirty);
        int Delete();
        void Save();
        void Save(DBSession dbs);
        int Delete(DBSession dbs);
        int Delete(ISession s);
        void SetIdle(ISession s);
        void SetIdle(DBSession dbs);
        void SetIdle();
        object Reload();
        void OnGetX(ISession dbs);
        string Validate(bool asException = true);
        string Validate(DBSession dbs, bool asException = true);
        string Validate(ISession s, bool asException = true);
        decimal Vald0 { get; set; }
        decimal Vald1 { get; set; }
        decimal Vald2 { get; set; }
        decimal Vald3 { get; set; }
        decimal Vald4 { get; set; }
        decimal Vald5 { get; set; }

        string Vals0 { get; set; }
        string Vals1 { get; set; }
        string Vals2 { get; set; }
        string Vals3 { get; set; }
        string Vals4 { get; set; }
        string Vals5 { get; set; }

        bool Valb0 { get; set; }
        bool Valb1 { get; set; }
        bool Valb2 { get; set; }
        bool Valb3 { get; set; }
        bool Valb4 { get; set; }
        bool Valb5 { get; set; }
        bool Valb6 { get; set; }
    }

    public static class PersistableExtensions
    {
        /// <summary>
        /// Deletes an object known by one of its interfaces (a tree's node, a person, ...), as CPersistable.DeleteAsync does.
        /// </summary>
        public static Task DeleteAsync(this IPersistable x)
            => x is CPersistable p ? p.DeleteAsync() : Task.Run(() => x.Delete());

        /// <summary>
        /// Sets the named property from a value sent by a form (text, number or ID of a stored object).
        /// </summary>
        public static void SetValue(this IPersistable x, string property, object value)
        {
            // Reflection lookup by exact, case-sensitive public name; a missing or read-only
            // property makes the call a silent no-op.
            var prop = x.GetType().GetProperty(property);
            if (prop == null || !prop.CanWrite) return;
            var text = value?.ToString();
            // Unwraps Nullable<T>, so an int? property is parsed as int; the original PropertyType
            // is still checked when the result is null.
            var type = System.Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            // Order of tests: text for which CalrenorOther.Empty holds gives null; enums go
            // through Enum.Parse, which takes a name or a number and throws on an unknown name;
            // IPersistable types are loaded by CPersistable.Get from CalrenorOther.Val of the
            // text; everything else uses Convert.ChangeType with the invariant culture. So "2.5"
            // becomes 2.5m for a decimal property in any locale, and "abc" for an int throws
            // FormatException.
            object v = CalrenorOther.Empty(text) ? null
                : type.IsEnum ? System.Enum.Parse(type, text)
                : typeof(IPersistable).IsAssignableFrom(type) ? CPersistable.Get(type, CalrenorOther.Val(text))
                : System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
            // A null result becomes default(T) only for a non-nullable value type, so empty input
            // sets an int to 0 and a bool to false. An int? property, or any reference property,
            // including a stored object when Get yields null, is set to null.
            prop.SetValue(x, v ?? (type.IsValueType && prop.PropertyType == type ? System.Activator.CreateInstance(type) : null));
        }

        /// <summary>
        /// The same from an assignment "Property=Value".
        /// </summary>
        public static void SetValue(this IPersistable x, string assignment)
        {
            // A null assignment gives -1, and requiring i > 0 also skips text with no '=' or with
            // nothing before it, such as "=5".
            var i = assignment?.IndexOf('=') ?? -1;
            // Splits at the first '=' only, so "Note=a=b" sets Note from "a=b"; both parts are
            // trimmed and the value is passed on as a string.
            if (i > 0) x.SetValue(assignment.Substring(0, i).Trim(), assignment.Substring(i + 1).Trim());
        }
    }
}
