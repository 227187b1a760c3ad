/*
 * Provides view-model classes that carry a record ID and an idle flag, plus classes that satisfy
 * IPersistable without touching any database. BViewModel holds ID and IsIdle, with IsActive as the
 * inverse of IsIdle. Its static SetCustomProps assigns either of these by property name.
 * CViewModel extends it with IPersistable members whose dirty checks, validation, saving, deletion
 * and idling do nothing and give fixed results, and it adds numbered value slots. PersistableProxy
 * repeats the same fixed IPersistable behaviour and slots on its own, with a plain ID and IsIdle.
 */
using NHibernate;
using NHibernate.Transform;
using Solvorio.Resource;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Linq;
using System.Linq.Expressions;
using NHibernate.Criterion;
using System.Resources;
using NHibernate.Util;
using NHibernate.Event;
using NHibernate.Persister.Entity;
using NHibernate.Mapping.ByCode;

namespace Solvorio.Common
{
    /// <summary>
    /// داده اي که در مدل نماييش استفاده ميشود
    /// </summary>
    public class BViewModel : ViewModel, IBizObject
    {
        /// <summary>
        /// شماره رکورد
        /// </summary>
        public virtual int ID { get; set; }

        /// <summary>
        /// قيد ايده آل بودن
        /// </summary>
        public virtual bool IsIdle { get; set; }

        /// <summary>
        /// IsActive is the bit fliped IsIdle 
        /// </summary>
        public bool IsActive { get { return !IsIdle; } set { IsIdle = !value; } }

        /// <summary>
        /// Assigns a property by its name, so a caller holding only an alias string and a boxed
        /// value can fill ID or IsIdle; any other alias returns false and leaves vm unchanged.
        /// </summary>
        public static bool SetCustomProps(BViewModel vm, string alias, object value)
        {
            switch (alias)
            {
                case nameof(ID):
                    // Unboxing needs an exact int, so a boxed long or a null value throws here
                    // instead of converting.
                    vm.ID = (int)value;
                    return true;
                case nameof(IsIdle):
                    // The same holds for bool: value must be a boxed bool, and null throws.
                    vm.IsIdle = (bool)value;
                    return true;
                default:
                    return false;
            }
        }
    }



    //---------------- CViewModel ---------
    public class CViewModel : BViewModel, IPersistable
    {
        #region Dirty generation

        /// <summary>
        /// Always false, so an instance never reports itself as new.
        /// </summary>
        public bool IsNew { get { return false; } }

        /// <summary>
        /// The version is fixed at 1, and assignments are discarded.
        /// </summary>
        public int ObjVer { get { return 1; } set { } }

        /// <summary>
        /// for CustomProps, solve the property add problem like "AdmissionIsActive"
        /// </summary>
        public static new bool SetCustomProps(CViewModel vm, string alias, object value)
        {
            // Only forwards, so CViewModel recognises the same two aliases as BViewModel: ID and
            // IsIdle.
            return BViewModel.SetCustomProps(vm, alias, value);
        }

        /// <summary>
        /// Dirty state is never tracked: both IsDirty overloads report clean, and SetDirty ignores
        /// its argument.
        /// </summary>
        public bool IsDirty(bool forceManual = false, bool deep = true) { return false; }
        public bool IsDirty(string propName, bool deep = true) { return false; }
        public void SetDirty(bool? manualDirty) { }

        #endregion

        #region Validation

        /// <summary>
        /// Every Validate overload returns null without inspecting the object and never throws,
        /// even when asException is true.
        /// </summary>
        public string Validate(bool asException = true) { return null; }
        public string Validate(DBSession dbs, bool asException = true) { return null; }
        public string Validate(NHibernate.ISession s, bool asException = true) { return null; }
        #endregion

        #region CRUD

        /// <summary>
        /// Save and OnGetX do nothing.
        /// </summary>
        public void Save() { }
        public void Save(DBSession dbs) { }

        public void OnGetX(NHibernate.ISession dbs) { }

        /// <summary>
        /// Nothing is deleted or reloaded either: Delete reports 0 rows and Reload gives the same
        /// object.
        /// </summary>
        public int Delete() { return 0; }
        public int Delete(DBSession dbs) { return 0; }
        public int Delete(NHibernate.ISession s) { return 0; }
        public object Reload() { return this; }
        /// <summary>
        /// Reports no items whatever the value of deep.
        /// </summary>
        public bool HasAnyItem(bool deep = true) { return false; }
        #endregion

        #region Value slots

        /// <summary>
        /// Numbered slots with no fixed meaning: six decimals, six strings and seven bools, each a
        /// plain auto-property.
        /// </summary>
        public decimal Vald0 { get; set; }
        public decimal Vald1 { get; set; }
        public decimal Vald2 { get; set; }
        public decimal Vald3 { get; set; }
        public decimal Vald4 { get; set; }
        public decimal Vald5 { get; set; }
        public string Vals0 { get; set; }
        public string Vals1 { get; set; }
        public string Vals2 { get; set; }
        public string Vals3 { get; set; }
        public string Vals4 { get; set; }
        public string Vals5 { get; set; }
        public bool Valb0 { get; set; }
        public bool Valb1 { get; set; }
        public bool Valb2 { get; set; }
        public bool Valb3 { get; set; }
        public bool Valb4 { get; set; }
        public bool Valb5 { get; set; }
        public bool Valb6 { get; set; }
        #endregion


        #region save or remove Logs from data

        /// <summary>
        /// All SetIdle overloads are empty and do not change IsIdle.
        /// </summary>
        public void SetIdle(NHibernate.ISession s) { }
        public void SetIdle(DBSession dbs) { }
        public void SetIdle() { }

        #endregion
    }


    //------ PersistableProxy ---------
    public class PersistableProxy : IPersistable
    {
        /// <summary>
        /// The text form is just the ID; for example, ID 42 gives "42".
        /// </summary>
        public override string ToString() { return ID.ToString(); }
        public int ID { get; set; }

        #region Dirty generation

        /// <summary>
        /// Gives the same fixed answers as CViewModel: never new, version 1, never dirty.
        /// </summary>
        public bool IsNew { get { return false; } }

        public int ObjVer { get { return 1; } set { } }

        public bool IsDirty(bool forceManual = false, bool deep = true) { return false; }
        public bool IsDirty(string propName, bool deep = true) { return false; }
        public void SetDirty(bool? manualDirty) { }

        #endregion

        #region Validation

        /// <summary>
        /// The validation, saving and loading hooks are empty here too.
        /// </summary>
        public string Validate(bool asException = true) { return null; }
        public string Validate(DBSession dbs, bool asException = true) { return null; }
        public string Validate(NHibernate.ISession s, bool asException = true) { return null; }
        #endregion

        #region CRUD

        public void Save() { }
        public void Save(DBSession dbs) { }

        public void OnGetX(NHibernate.ISession dbs) { }

        /// <summary>
        /// Nothing is deleted or reloaded either: Delete reports 0 rows and Reload gives the same
        /// object.
        /// </summary>
        public int Delete() { return 0; }
        public int Delete(DBSession dbs) { return 0; }
        public int Delete(NHibernate.ISession s) { return 0; }
        public object Reload() { return this; }
        public bool HasAnyItem(bool deep = true) { return false; }
        #endregion

        #region Value slots

        /// <summary>
        /// Same slot layout as CViewModel.
        /// </summary>
        public virtual decimal Vald0 { get; set; }
        public virtual decimal Vald1 { get; set; }
        public decimal Vald2 { get; set; }
        public decimal Vald3 { get; set; }
        public decimal Vald4 { get; set; }
        public decimal Vald5 { get; set; }
        public virtual string Vals0 { get; set; }
        public virtual string Vals1 { get; set; }
        public string Vals2 { get; set; }
        public string Vals3 { get; set; }
        public string Vals4 { get; set; }
        public string Vals5 { get; set; }
        public bool Valb0 { get; set; }
        public bool Valb1 { get; set; }
        public bool Valb2 { get; set; }
        public bool Valb3 { get; set; }
        public bool Valb4 { get; set; }
        public bool Valb5 { get; set; }
        public bool Valb6 { get; set; }
        #endregion


        #region save or remove Logs from data

        /// <summary>
        /// These SetIdle overloads also leave IsIdle untouched; only setting IsIdle or IsActive
        /// changes it.
        /// </summary>
        public void SetIdle(NHibernate.ISession s) { }
        public void SetIdle(DBSession dbs) { }
        public void SetIdle() { }

        #endregion

        /// <summary>
        /// PersistableProxy does not derive from BViewModel, so it keeps its own ID and IsIdle as
        /// independent auto-properties.
        /// </summary>
        public bool IsIdle { get; set; }

        /// <summary>
        /// IsActive is the bit fliped IsIdle 
        /// </summary>
        public bool IsActive { get { return !IsIdle; } set { IsIdle = !value; } }
    }
}
