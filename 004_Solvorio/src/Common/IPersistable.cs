using NHibernate;

namespace Solvorio.Common
{
    /// <summary>
    /// A business object that can be saved, deleted, validated and reloaded. Each operation has
    /// overloads taking no session, a DBSession or an NHibernate ISession.
    /// </summary>
    public interface IPersistable : IBizObject
    {
        bool IsNew { get; }
        int ObjVer { get; set; }
        bool HasAnyItem(bool deep = true);
        /// <summary>
        /// Both flags have defaults. A plain IsDirty() means forceManual false and deep true.
        /// </summary>
        bool IsDirty(bool forceManual = false, bool deep = true);
        bool IsDirty(string propertyName, bool deep = true);
        /// <summary>
        /// Takes a nullable bool, so callers can pass null as well as true or false.
        /// </summary>
        void SetDirty(bool? manualDirty);
        /// <summary>
        /// Delete returns an int, while Save returns nothing.
        /// </summary>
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
        /// <summary>
        /// Returns a string. With the default asException true, the caller may also get an
        /// exception.
        /// </summary>
        string Validate(bool asException = true);
        string Validate(DBSession dbs, bool asException = true);
        string Validate(ISession s, bool asException = true);
        /// <summary>
        /// Six decimal, six string and seven bool slots, numbered from 0.
        /// </summary>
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
}
