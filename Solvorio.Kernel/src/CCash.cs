/*
 * Defines a cash box sub-ledger item and a cheque print configuration. CCash follows the bank
 * account pattern: New creates a leaf in the kernel's cash group, the first save registers it as a
 * sub-ledger item of the kernel's cash account, and a bulk update picks a single default.
 * CChqConfig holds page size, template text and layout flags for cheque printing and can copy
 * those settings into a new object.
 */
namespace Solvorio.Kernel
{
    using Solvorio.Common;
    using Solvorio.Resource;

    public class CCash : CSubSb
    {
        public CCash()
            => IsLeaf = true;

        public bool IsDefault { get; set; }

        public override string Title => Resource.CalrenorExtensionMethods.Translate("صندوق");

        /// <summary>
        /// The cash account is fetched and IsNew captured before base.Save. After saving, a new
        /// cash box is added to that account, which is saved only when AddSubSb returns true.
        /// </summary>
        public override void Save(DBSession xDbs)
        {
            CAccount lCashAcc = CKernelMgr.Instance().CashAccount;
            var lIsNew = IsNew;

            base.Save(xDbs);

            if (lIsNew && lCashAcc.AddSubSb(xDbs, this))
                lCashAcc.Save(xDbs);
        }

        /// <summary>
        /// Same toggle as for bank accounts: this ID becomes 1 only if it was 0 and all others
        /// become 0, so calling it on the current default leaves none.
        /// </summary>
        public void SetDefault()
        {
            DBSession xDbs = new DBSession(false, true);
            xDbs.Session.CreateQuery($@"update CCash set IsDefault=case when ID={ID} and IsDefault=0 then 1 else 0 end").ExecuteUpdate(); // The first one select default
            xDbs.Commit();
        }

        public override string LogSystem => "TREASURY";

        public static CCash New()
        {
            CCash result = new CCash();
            result.Init(CKernelMgr.Instance().CashSubSbGroup, true);
            result.Accounts = new BindingSet<CAccount>();
            return result;
        }
    }

    [GetOrNewAttribute("NameChqCfg", EGetOrNewMatchOptions.Exact)]
    public class CChqConfig : CPersistable, ILoggable
    {
        public double PageWidth { get; set; }

        public double PageHeight { get; set; }

        private string _nameChqCfg;
        /// <summary>
        /// Never returns null; an unset name reads as "".
        /// </summary>
        public string NameChqCfg { get => _nameChqCfg ?? ""; set => _nameChqCfg = value; }

        public string XmlValue { get; set; }

        public string Template2 { get; set; }

        public bool DstSeprate { get; set; }

        public bool DstExist { get; set; }

        public bool RcvNameExist { get; set; }

        #region ILoggable Members

        public virtual string LogSystem => "Kernel";

        public virtual string LogDocTitle => ResourceMgr.Instance().GetString("پيکربندي دسته چک");

        public string LogDocDate => null;

        public virtual long LogDocNo => ID;

        public override string LogDescription => NameChqCfg;

        #endregion ILoggable Members

        /// <summary>
        /// Copies only the print settings into a fresh object; ID and other persisted state keep
        /// their defaults.
        /// </summary>
        public CChqConfig Copy()
        {
            return new CChqConfig
            {
                NameChqCfg = NameChqCfg,
                PageWidth = PageWidth,
                PageHeight = PageHeight,
                XmlValue = XmlValue,
                Template2 = Template2,
                DstSeprate = DstSeprate,
                DstExist = DstExist,
                RcvNameExist = RcvNameExist
            };
        }
    }
}
