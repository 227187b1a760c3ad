/*
 * Holds a reusable contract add-on template with a title, a type, an amount or percent, a negative
 * flag and an account. Static helpers create a new template, list all of them, or find one by
 * account ID, either in a given DBSession or without one. Save calls Validate before the base
 * save, so a template that fails a check throws and is not saved. The log members name the system
 * and title, and use the title as the description.
 */
using System;
using System.Collections;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Kernel;
using Solvorio.Sale;

namespace Solvorio.Contract {
  /// <summary>
  /// Reusable add-on template. Save always validates first.
  /// </summary>
  [GetOrNew("Account", "Title,Type,Amount,Percent", EGetOrNewConflictOptions.GetConflictEntity, EGetOrNewMatchOptions.None)]
  public class CContractApxRef : CPersistable, ILoggable {
    public static CContractApxRef NewApxRef() {
      // A new template starts as Fixed, and every other field keeps its default value.
      return new CContractApxRef {
        Type = EApxType.Fixed
      };
    }
    public static IList GetApxRefs() {
      return GetList<CContractApxRef>((string)null, false);
    }
    /// <summary>
    /// The account ID is appended to a "{0}.Account.ID=" filter. This overload runs the lookup in
    /// the given session, and the one below it takes no session.
    /// </summary>
    public static CContractApxRef GetByAccountID(DBSession dbs,int accountID) {
      return Get<CContractApxRef>(dbs, "{0}.Account.ID=" + accountID.ToString());
    }
    public static CContractApxRef GetByAccountID(int accountID) {
      return Get<CContractApxRef>("{0}.Account.ID=" + accountID.ToString());
    }
    public EApxType Type { get; set; }
    public string TypeText {
      get {
        // Every branch adds the negative label only when IsNegative is set, so a template that is
        // not negative ends with a trailing space. A type outside the three listed cases gets the
        // unspecified label.
        switch (Type) {
          case EApxType.Fixed:
            return ResourceMgr.Instance().GetString("ثابت") + " " +
              (IsNegative? ResourceMgr.Instance().GetString("کاهنده") :"");
          case EApxType.Traveling:
            return ResourceMgr.Instance().GetString("ويرايشي") + " " +
              (IsNegative ? ResourceMgr.Instance().GetString("کاهنده") : "");
          case EApxType.Percentage:
            return ResourceMgr.Instance().GetString("درصدي") + " " +
              (IsNegative ? ResourceMgr.Instance().GetString("کاهنده") : "");
          default:
            return ResourceMgr.Instance().GetString("نامشخص") + " " +
              (IsNegative ? ResourceMgr.Instance().GetString("کاهنده") : "");
        }
      }
    }
    public string Title { get; set; }
    public double Amount { get; set; }
    public double Percent { get; set; }
    public CAccount Account { get; set; }
    public long AccountCode {
      get {
        // With no account this gives 0.
        if (Account == null)
          return 0;
        else
          return Account.Code;
      }
      // Looks the account up by its code, so an unknown code may leave Account empty.
      set {
        Account = CAccount.GetByCode(value, false);
      }
    }
    public string AccountName {
      get {
        if (Account == null)
          return null;
        else
          return Account.Name;
      }
    }
    public bool IsNegative { get; set; }
    public bool Invisible { get; set; }

    /// <summary>
    /// Needs a title, a percent from 0 to 100 for the Percentage type, and a leaf account. The
    /// percent range is not checked for other types.
    /// </summary>
    public void Validate() {
      if (Title == null || Title == "")
        throw new Exception(ResourceMgr.Instance().GetString("عنوان وارد نشده است"));
      if (Type == EApxType.Percentage) {
        if (Percent < 0 || Percent > 100)
          throw new Exception(ResourceMgr.Instance().GetString("محدوده درصد صحيح نيست"));
      }
      // The null check must come before the leaf check, because the leaf check reads
      // Account.IsLeaf. The error for a non-leaf account is built by the account from the
      // template's Title.
      if (Account == null)
        throw new Exception(ResourceMgr.Instance().GetString("حساب معين انتخاب نشده است"));
      if (!Account.IsLeaf)
        throw new Exception(Account.IsNotLeafErrorText(Title));
    }

    public override void Save() {
      Validate();
      base.Save();
    }
    public virtual string LogSystem {
      get { return "Contract"; }
    }
    public virtual string LogDocTitle {
      get {
        return ResourceMgr.Instance().GetString("سطر ذيل قرارداد");
      }
    }
    public string LogDocDate {
      get { return null; }
    }
    /// <summary>
    /// The record's ID stands in for the log document number.
    /// </summary>
    public virtual long LogDocNo {
      get { return ID; }
    }
    public override string LogDescription {
      get {
        return Title;
      }
    }
  }
}
