// A template of the charges and discounts under a purchase invoice (an add-on's
// account, title, fixed amount or percent and sign), as the sale side's CApxRef is for sale invoices.
using System;
using System.Collections;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;

namespace Solvorio.Purchase
{
    public class CPurchaseApxRef : CPersistable, ILoggable
    {
        public static string DOC_NAME => "PURCHASEAPXREF";

        public static CPurchaseApxRef NewApxRef() => new CPurchaseApxRef { Type = EPurchaseApxType.Fixed };

        public static IList GetApxRefs(string cnd = null) => GetList<CPurchaseApxRef>(cnd, false);

        public EPurchaseApxType Type { get; set; }
        public string TypeText => CalrenorOther.GetEnumDescription<EPurchaseApxType>(Type) + (IsNegative ? " " + "كاهنده".Translate() : "");
        public string Title { get; set; }
        public double Amount { get; set; }
        public double Percent { get; set; }
        public CAccount Account { get; set; }
        public string AccountName => Account?.Name;
        public bool IsNegative { get; set; }
        public bool Invisible { get; set; }

        /// <summary>
        /// A title, a percent within 0 to 100 for a percent add-on, and a leaf account.
        /// </summary>
        public void Validate()
        {
            if (Title.Empty())
                throw new Exception("عنوان وارد نشده است".Translate());
            if (Type == EPurchaseApxType.Percental && (Percent < 0 || Percent > 100))
                throw new Exception("محدوده درصد صحيح نيست".Translate());
            if (Account == null)
                throw new Exception("حساب معين انتخاب نشده است".Translate());
            if (!Account.IsLeaf)
                throw new Exception(Account.IsNotLeafErrorText(Title));
        }

        public override void Save()
        {
            Validate();
            base.Save();
        }

        public virtual string LogSystem => CPurchaseMgr.SUBSYSTEM;
        public virtual string LogDocTitle => "سطر ذيل فاكتور خريد".Translate();
        public string LogDocDate => null;
        public virtual long LogDocNo => ID;
        public override string LogDescription => Title;
    }
}
