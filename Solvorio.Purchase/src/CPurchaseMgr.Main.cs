// The purchase module's manager itself (its instance, subsystem, type
// factories, titles and settings). The settings are Param rows; a flag is on when its value is above 0.
using System;
using System.Reflection;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Purchase
{
    public partial class CPurchaseMgr
    {
        private static CPurchaseMgr instance;
        private static IPurchaseGoodFactory goodFactory;

        public const string SUBSYSTEM = "PURCHASE";
        public const string GOOD_DB_ENTITY = "PURCHASEGOOD";

        /// <summary>
        /// The first instance makes the inventory's inbound requisitions purchase requisitions, and registers the
        /// purchase documents with the kernel (their new-document makers) and with the goods module (as references of
        /// goods documents, and their lines as goods document lines).
        /// </summary>
        public static CPurchaseMgr Instance()
        {
            if (instance != null)
                return instance;
            lock (CalrenorOther.CalrenorLockObject)
            {
                if (instance != null)
                    return instance;
                instance = new CPurchaseMgr();
                CInventoryMgr.InvDocTypeFactory = new CInvDocTypeFactory();
                PurchaseDocTypeFactory.RegisterDocInfos();
                PurchaseDocTypeFactory.RegisterGoodDocRefInfos();
            }
            return instance;
        }

        public static IPurchaseDocTypeFactory PurchaseDocTypeFactory { get; set; } = new CPurchaseDocTypeFactory();

        /// <summary>
        /// The purchase goods tree, loaded from the Solvorio.SibGood assembly (CPurchaseGoodFactory.Instance()).
        /// </summary>
        public static IPurchaseGoodFactory GoodFactory
        {
            get
            {
                if (goodFactory != null)
                    return goodFactory;
                var type = Assembly.Load("Solvorio.SibGood").GetType("Solvorio.SibGood.CPurchaseGoodFactory");
                return goodFactory = (IPurchaseGoodFactory)type.GetMethod("Instance").Invoke(null, null);
            }
            set => goodFactory = value;
        }

        #region Titles
        public static string PurchaseOrderTitle => "سفارش خريد".Translate();
        public static string PurchaseOrdersTitle => "فهرست {0}".Translate(PurchaseOrderTitle);
        public static string PurchaseInvoiceTitle => "فاكتور خريد".Translate();
        public static string PurchaseInvoicesTitle => "فهرست {0}".Translate(PurchaseInvoiceTitle);
        public static string PurchaseRejectInvoiceTitle => "فاكتور برگشت از خريد".Translate();
        public static string PurchaseRejectInvoicesTitle => "فهرست {0}".Translate(PurchaseRejectInvoiceTitle);
        public static string PurchaseInquiryTitle => "استعلام خريد".Translate();
        public static string PurchaseInquiriesTitle => "فهرست {0}".Translate(PurchaseInquiryTitle);
        #endregion

        #region Settings
        private static bool flag(string name) => Param.GetIntParam(name, true) > 0;
        private static void setFlag(string name, bool value) => Param.SetParam(name, value ? "1" : "0");

        public static bool UsePurchaseAgent { get => flag("UsePurchaseAgent"); set => setFlag("UsePurchaseAgent", value); }

        /// <summary>
        /// Purchase documents post no ledger lines while this is on.
        /// </summary>
        public static bool IgnorePurchaseDocGenld { get => flag("IgnorePurchaseDocGenld"); set => setFlag("IgnorePurchaseDocGenld", value); }
        public static bool HasPurchaseDocGenld => !IgnorePurchaseDocGenld;
        public static bool ShowPurchaseWeight { get => flag("ShowPurchaseWeight"); set => setFlag("ShowPurchaseWeight", value); }
        public static bool ShowFactorTotalQty { get => flag("ShowFactorTotalQty"); set => setFlag("ShowFactorTotalQty", value); }
        public static bool PurchaseDocAllowIdle { get => flag("PurchaseDocAllowIdle"); set => setFlag("PurchaseDocAllowIdle", value); }
        public static bool AllowPurchaseInvoiceWithRefDocAsInvRefDoc { get => flag("AllowPurchaseInvoiceWithRefDocAsInvRefDoc"); set => setFlag("AllowPurchaseInvoiceWithRefDocAsInvRefDoc", value); }

        /// <summary>
        /// A stored number that is no ESarfaslType member reads as Other (what old documents are given).
        /// </summary>
        public static ESarfaslType PurchaseDocDefaultSarfaslType
        {
            get
            {
                int res = Param.GetIntParam("PurchaseDocDefaultSarfaslType", true);
                return Enum.IsDefined(typeof(ESarfaslType), res) ? (ESarfaslType)res : ESarfaslType.Other;
            }
            set => Param.SetParam("PurchaseDocDefaultSarfaslType", Convert.ToString((int)value));
        }

        /// <summary>
        /// The font of a printed document's goods column, "family;size;style": the purchase setting, else the reports'
        /// header font, else the sale documents' default.
        /// </summary>
        public static string PurchaseDocPrintFont
        {
            get
            {
                var font = Param.GetParam("PurchaseDocPrintGoodFont", true);
                if (font.Empty())
                    font = Param.GetParam("DefaultReportHeaderFont", true);
                return font.Empty() ? "Badr; 10; Bold" : font;
            }
            set => Param.SetParam("PurchaseDocPrintGoodFont", value);
        }

        public static CAccount PurchaseDiscountAccount { get => Param.GetCachedParam<CAccount>("PurchaseDiscountAccountID"); set => Param.SetParam("PurchaseDiscountAccountID", (value?.ID ?? 0).ToString()); }
        public static CAccount ImportPayAccount { get => Param.GetCachedParam<CAccount>("ImportPayAccountID"); set => Param.SetParam("ImportPayAccountID", (value?.ID ?? 0).ToString()); }

        public bool PurchaseDocGenldWithVendorDocNo { get => flag("PurchaseDocGenldWithVendorDocNo"); set => setFlag("PurchaseDocGenldWithVendorDocNo", value); }
        public bool ShowPurchaseDocSubSb { get => flag("ShowPurchaseDocSubSb"); set => setFlag("ShowPurchaseDocSubSb", value); }
        public bool ShowPurchaseDocItemAccounts { get => flag("ShowPurchaseDocItemAccounts"); set => setFlag("ShowPurchaseDocItemAccounts", value); }

        /// <summary>
        /// The accounts a good's line posts to when neither the good nor its groups name one.
        /// </summary>
        public CAccount PurchaseAccount { get => Param.GetCachedParam<CAccount>("PurchaseAccountID"); set => Param.SetParam("PurchaseAccountID", (value?.ID ?? 0).ToString()); }
        public CAccount PurchaseRejectAccount { get => Param.GetCachedParam<CAccount>("PurchaseRejectAccountID"); set => Param.SetParam("PurchaseRejectAccountID", (value?.ID ?? 0).ToString()); }
        public CAccount ImportAccount { get => Param.GetCachedParam<CAccount>("ImportAccountID"); set => Param.SetParam("ImportAccountID", (value?.ID ?? 0).ToString()); }
        public CAccount ServiceExpenseAccount { get => Param.GetCachedParam<CAccount>("ServiceExpenseAccountID"); set => Param.SetParam("ServiceExpenseAccountID", (value?.ID ?? 0).ToString()); }
        public CAccount ServiceExpenseRejectAccount { get => Param.GetCachedParam<CAccount>("ServiceExpenseRejectAccountID"); set => Param.SetParam("ServiceExpenseRejectAccountID", (value?.ID ?? 0).ToString()); }
        #endregion
    }
}
