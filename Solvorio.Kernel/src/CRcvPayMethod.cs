/*
 * Defines a receive or pay method: its side, type, ledger account and optional SubSb, with ID and
 * code setters that look up the related records. Every static getter ends in
 * GetRcvPayMethodsAsync, which builds one query condition from the side, the active flag and an
 * extra condition. The synchronous versions block on that call.
 */
using Solvorio.Tree;
using System;
using System.Collections.Generic;
using NHibernate;
using Solvorio.Common;
using System.Threading.Tasks;
using Solvorio.Resource;


namespace Solvorio.Kernel
{
    [GetOrNew("Account,SubSb,MethodType,Dsc", EGetOrNewMatchOptions.MatchAll)]
    public class CRcvPayMethod : CPersistable, ILoggable
    {
        public ERcvPayMethodSide Side { get; set; }
        public bool IsRcv => Side == ERcvPayMethodSide.Rcv;
        /// <summary>
        /// Any side other than Rcv counts as pay.
        /// </summary>
        public bool IsPay => !IsRcv;
        public virtual String SideTitle { get { return this.Side.GetEnumDescription(); } }
        public ERcvPayMethodType MethodType { get; set; }
        public virtual String MethodTypeTitle { get { return this.MethodType.GetEnumDescription(); } }

        public string MethodTypeSideTitle => MethodTypeTitle + " " + SideTitle;

        /// <summary>
        /// Cheque notes, promissory notes and bank notes count as notes.
        /// </summary>
        public bool IsNote => MethodType == ERcvPayMethodType.ChqNote || MethodType == ERcvPayMethodType.PromissoryNote || MethodType == ERcvPayMethodType.BankNote;

        public string Dsc { get; set; }

        public CAccount Account { get; set; }
        public CSubSb SubSb { get; set; }

        public string AccountDsc => this.Account?.CodeName ?? "";
        public string SubSbDsc => this.SubSb?.CodeName ?? "";

        /// <summary>
        /// Setting an ID or a code replaces the related object with the one loaded for it.
        /// </summary>
        public global::System.Int32 AccountID
        {
            get => this.Account?.ID ?? 0;
            set => Account = CPersistable.Get<CAccount>(value);
        }

        public global::System.Int32 SubSbID
        {
            get => this.SubSb?.ID ?? 0;
            set => SubSb = CPersistable.Get<CSubSb>(value);
        }

        public long SubSbCode
        {
            get => this.SubSb?.Code ?? 0;
            set => SubSb = CTree<CSubSb>.GetByCode(value);
        }

        public long AccountCode
        {
            get => this.Account?.Code ?? 0;
            set => Account = CTree<CAccount>.GetByCode(value);
        }

        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);
            // The description is checked for duplicates among methods whose Side matches this
            // one's by bit mask.
            this.AddValidationException(ValidateExistByField(s, this, "عنوان".Translate(), "Dsc", true, true, true, Condition.MakeBitMask("{0}.Side", this.Side)));
            if (this.Account == null)
            {
                AddValidationException("حساب معين وارد نشده".Translate());
                // Returns here because the SubSb check needs an account. A missing SubSb is
                // allowed.
                return;
            }

            if (this.SubSb is not null)
            {
                AddValidationException(CAccount.CheckSubSb(this.Account, this.SubSb));
            }
        }

        public virtual String LogSystem { get { return "Kernel"; } }
        public virtual String LogDocTitle { get { return this.MethodTypeTitle; } }
        public String LogDocDate { get { return null; } }
        public virtual long LogDocNo { get { return ID; } }
        public override String LogDescription { get { return this.SideTitle + " : " + Dsc; } }

        //-------------------- Static
        public static IList<CRcvPayMethod> GetRcvMethods(string xCnd = null, bool activeOnly = true, bool cache = true) => GetRcvPayMethods(ERcvPayMethodSide.Rcv, xCnd, activeOnly, cache);

        public static Task<IList<CRcvPayMethod>> GetRcvMethodsAsync(string xCnd = null, bool activeOnly = true, bool cache = true) => GetRcvPayMethodsAsync(ERcvPayMethodSide.Rcv, xCnd, activeOnly, cache);

        public static IList<CRcvPayMethod> GetPayMethods(string xCnd = null, bool activeOnly = true, bool cache = true) => GetRcvPayMethods(ERcvPayMethodSide.Pay, xCnd, activeOnly, cache);

        public static Task<IList<CRcvPayMethod>> GetPayMethodsAsync(string xCnd = null, bool activeOnly = true, bool cache = true) => GetRcvPayMethodsAsync(ERcvPayMethodSide.Pay, xCnd, activeOnly, cache);

        /// <summary>
        /// Runs the async query synchronously.
        /// </summary>
        public static IList<CRcvPayMethod> GetRcvPayMethods(ERcvPayMethodSide? xSide = null, string xCnd = null, bool activeOnly = true, bool cache = true) => CalrenorOther.RunSync(() => GetRcvPayMethodsAsync(xSide, xCnd, activeOnly, cache));

        /// <summary>
        /// Merges the side bit-mask filter, the active-record filter when activeOnly is set, and
        /// xCnd. Rows with IsIdle set come first (null counts as 0), then rows are sorted by
        /// description. cache is passed through to the list query.
        /// </summary>
        public static Task<IList<CRcvPayMethod>> GetRcvPayMethodsAsync(ERcvPayMethodSide? xSide = null, string xCnd = null, bool activeOnly = true, bool cache = true) => GetListAsync<CRcvPayMethod>(Condition.Merge(Condition.MakeBitMask("{0}.Side", xSide), activeOnly ? Condition.GetActiveCondition("{0}") : "", xCnd) + " order by isnull({0}.IsIdle,0) desc, {0}.Dsc", cache);
    }
}
