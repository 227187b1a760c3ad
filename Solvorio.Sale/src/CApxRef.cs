/*
 * Defines reusable adjustment references that sale documents can point to, each with a type, a
 * fixed amount or percent, a sign flag and an account. Static helpers create a default reference
 * or load references by a condition or by account ID. Save runs Validate first, so a reference
 * that fails the checks is not saved. The log properties describe the reference for the logging
 * interface.
 */
using System;
using System.Collections;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate;

namespace Solvorio.Sale {

  /// <summary>
  /// مرجع تخفيف و مزاياي معامله
  /// </summary>
  [GetOrNew("Account", "Title,Type,Amount,Percent", EGetOrNewConflictOptions.AppendIfDbExists, EGetOrNewMatchOptions.Any)]
  public class CApxRef : CPersistable, ILoggable {

    /// <summary>
    /// New references start as Fixed, and all other fields keep their defaults.
    /// </summary>
    public static CApxRef NewApxRef() {
      return new CApxRef {
        Type = EApxType.Fixed 
      };
    }

    public static IList GetApxRefs(string cnd=null) {
      return GetList<CApxRef>(cnd, false);
    }

    /// <summary>
    /// Looks up the single reference whose account has the given ID within the supplied session;
    /// the overload below takes no session.
    /// </summary>
    public static CApxRef GetByAccountID(DBSession dbs, int accountID) {
      CApxRef Ref = Get<CApxRef>(dbs, "{0}.Account.ID=" + accountID);
      return Ref;
    }

    public static CApxRef GetByAccountID(int accountID) {
      CApxRef Ref = Get<CApxRef>("{0}.Account.ID=" + accountID);
      return Ref;
    }

    public EApxType Type { get; set; }
    /// <summary>
    /// Gives the resource text for the type, then a space, then a second resource text only when
    /// IsNegative is set. Unknown types fall to the default label.
    /// </summary>
    public string TypeText {
      get {
        switch (Type) {
          case EApxType.Fixed: return ResourceMgr.Instance().GetString("ثابت") + " " + (IsNegative ? ResourceMgr.Instance().GetString("كاهنده") : "");
          case EApxType.Variable: return ResourceMgr.Instance().GetString("ويرايشي") + " " + (IsNegative ? ResourceMgr.Instance().GetString("كاهنده") : "");
          case EApxType.Percental: return ResourceMgr.Instance().GetString("درصدي") + " " + (IsNegative ? ResourceMgr.Instance().GetString("كاهنده") : "");
          default: return ResourceMgr.Instance().GetString("نامشخص") + " " + (IsNegative ? ResourceMgr.Instance().GetString("كاهنده") : "");
        }
      }
    }
    public string Title { get; set; }
    public double Amount { get; set; }
    public double Percent { get; set; }
    public CAccount Account { get; set; }
    /// <summary>
    /// Reads 0 when no account is set. Writing looks the account up by code and replaces Account
    /// with the result.
    /// </summary>
    public long AccountCode {
      get { return Account == null ? 0 : Account.Code; }
      set { this.Account = CAccount.GetByCode(value, false); }
    }
    public string AccountName {
      get { return Account == null ? null : Account.Name; }
    }
    public bool IsNegative { get; set; }
    public bool Invisible { get; set; }

    /// <summary>
    /// Checks run in order, and the first failure throws an Exception with a localized message.
    /// Title must be non-empty, and a Percental Percent must lie in 0 to 100 inclusive. Account
    /// must be set and must be a leaf. Percent is not checked for other types.
    /// </summary>
    public void Validate() {
      if (this.Title == null || this.Title == "")
        throw new Exception(ResourceMgr.Instance().GetString("عنوان وارد نشده است"));
      if (this.Type == EApxType.Percental) {
        if (this.Percent < 0 || this.Percent > 100)
          throw new Exception(ResourceMgr.Instance().GetString("محدوده درصد صحيح نيست"));
      }
      if (this.Account == null)
        throw new Exception(ResourceMgr.Instance().GetString("حساب معين انتخاب نشده است"));
      if (!this.Account.IsLeaf)
        throw new Exception(this.Account.IsNotLeafErrorText(this.Title));
    }

    
    public override void Save() {
      Validate();
      base.Save();
    }

    #region ILoggable Members

    public virtual string LogSystem {
      get { return "SALE"; }
    }

    public virtual string LogDocTitle {
      get { return ResourceMgr.Instance().GetString("سطر ذيل فاكتور"); }
    }

    public string LogDocDate {
      get { return null; }
    }

    /// <summary>
    /// The record's own ID serves as the log document number, and LogDocDate is null.
    /// </summary>
    public virtual long LogDocNo {
      get { return this.ID; }
    }

    public override string LogDescription {
      get { return this.Title; }
    }
    #endregion

  }

}
