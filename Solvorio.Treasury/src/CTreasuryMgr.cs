/*
 * Wires the treasury module into the kernel and supplies the lookups the kernel calls back into.
 * The static constructor maps cheque, promissory-note and bank-order payment methods to their
 * receive and pay document types. It then builds the single manager, whose constructor registers
 * document factories, the bank-change hook, bank and cash list providers, reference and derived
 * document lookups, and report footers. After that, the static constructor stores the subject tree
 * factories and chains the treasury business handler. Cheque event documents are built from the
 * cheque's last event, and the module's configuration keys are listed with their defaults.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Report;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using CalrenorExtensionMethods = Solvorio.Resource.CalrenorExtensionMethods;
// ReSharper disable InconsistentNaming
// ReSharper disable ConvertToAutoPropertyWhenPossible

namespace Solvorio.Treasury
{
    public partial class CTreasuryMgr
    {
        /// <summary>
        /// Cached manager, set on the first Instance() call; the static constructor makes that call
        /// itself.
        /// </summary>
        private static CTreasuryMgr instance;

        /// <summary>
        /// Returns the cached manager if one exists; otherwise builds one inside the lock on
        /// CalrenorLockObject and caches it.
        /// </summary>
        public static CTreasuryMgr Instance()
        {
            if (instance != null)
                return instance;
            lock (CalrenorOther.CalrenorLockObject)
            {
                return instance = new CTreasuryMgr();
            }
        }

        static CTreasuryMgr()
        {
            // Both lists are created before Instance() runs the constructor, which may register a
            // starred pay subject.
            StaredRcvSubjects = new List<CStaredSbjInfo>();
            StaredPaySubjects = new List<CStaredSbjInfo>();
            // Each call maps a payment method to its receive-side type and then its pay-side type;
            // cheques use different types per side.
            CKernelMgr.Instance().RegisterRcvPayDocBizMethod(ERcvPayMethodType.ChqNote, typeof(CChq), typeof(CPayChq));
            CKernelMgr.Instance().RegisterRcvPayDocBizMethod(ERcvPayMethodType.PromissoryNote, typeof(CPromissoryNote), typeof(CPromissoryNote));
            CKernelMgr.Instance().RegisterRcvPayDocBizMethod(ERcvPayMethodType.BankRcvOrder, typeof(CBankNote), typeof(CBankNote));
            // Runs the constructor through Instance() first, then stores the tree factories that
            // DefaultRcvSbj and DefaultPaySbj read.
            Instance().RegisterFactories(CRcvSubjectFactory.Instance(), CPaySubjectFactory.Instance());
            CKernelMgr.SetNextBizCustomizeHandler(new TreasuryBizHandler());
        }

        protected CTreasuryMgr()
        {
            // The pay-permit item is offered as a starred pay subject only while UsePayPermit is
            // set.
            if (UsePayPermit)
            {
                RegisterStaredPaySubject(CalrenorExtensionMethods.Translate("مجوز پرداخت"), typeof (CPayPermitItem));
            }
            CKernelMgr.Instance().RegisterDocInfo(typeof (CRcv), () => NewRcv(""));
            CKernelMgr.Instance().RegisterDocInfo(typeof (CPay), () => NewPay(""));
            CKernelMgr.Instance().RegisterDocInfo(typeof (CPayPermit), () => NewPayPermit(""));
            // The cheque event document types are registered with the kernel only when UseChq is
            // set.
            if (UseChq)
            {
                CKernelMgr.Instance().RegisterDocInfo(new CChqTransfer(), () => new CChqTransfer());
                CKernelMgr.Instance().RegisterDocInfo(new CChqCollect(), () => new CChqCollect());
                CKernelMgr.Instance().RegisterDocInfo(new CChqCashCollect(), () => new CChqCashCollect());
                CKernelMgr.Instance().RegisterDocInfo(new CChqRefund(), () => new CChqRefund());
                CKernelMgr.Instance().RegisterDocInfo(new CChqReturn(), () => new CChqReturn());
                CKernelMgr.Instance().RegisterDocInfo(new CChqReject(), () => new CChqReject());
                CKernelMgr.Instance().RegisterDocInfo(new CPayChqDraw(), () => new CPayChqDraw());
                CKernelMgr.Instance().RegisterDocInfo(new CPayChqCancel(), () => new CPayChqCancel());
                CKernelMgr.Instance().RegisterDocInfo(new CBankNoteCancel(), () => new CBankNoteCancel());
                CKernelMgr.Instance().RegisterDocInfo(new CRcvBondCancel(), () => new CRcvBondCancel());
            }

            // Hook run when bank data changes; it unlinks bank receipts and payments for the given
            // id from their transactions.
            CKernelMgr.Instance().BankInfoChanged = (s, id) =>
            {
                var oldFlushMode = s.FlushMode;
                try
                {
                    // Stops NHibernate from auto-flushing pending session changes while the clear
                    // runs; the finally block restores the caller's mode even if the clear throws.
                    s.FlushMode = FlushMode.Never;
                    CBankRcvPay.ClearRelationToTransaction(s, id);
                }
                finally
                {
                    s.FlushMode = oldFlushMode;
                }

            };

            CKernelMgr.Instance().GetBankAccounts = _getBankAccounts;
            CKernelMgr.Instance().GetCashes = _getCashes;
            // Lets the kernel find documents linked through starred receive or pay subject items,
            // in both directions.
            CKernelMgr.Instance().RegisterRefDocFunc(GetRefDocByStarRcvPaySbjAsync);
            CKernelMgr.Instance().RegisterDerivedDocFunc(GetDerivedDocByStarRcvPaySbjAsync);
            RegisterReportFooter();
            RegisterReportViews();
        }

        /// <summary>
        /// Registers print footers under the RCVPAY group, one per report key, with preparer and
        /// approver captions carrying the {Cr} and {Cf} placeholders.
        /// </summary>
        public void RegisterReportFooter()
        {
            CReportFooter.Register("RCVPAY","PayPermit",  CalrenorExtensionMethods.Translate("مجوز پرداخت"),
                CalrenorExtensionMethods.Translate("تهيه كننده") +" {Cr}  "+CalrenorExtensionMethods.Translate("تاييد كننده")+" {Cf}",
                CReportFooter.GeneralFooterItems("PayPermit.GenericDoc"));

            CReportFooter.Register("RCVPAY", "Pay", CalrenorExtensionMethods.Translate("رسيد پرداخت"),
                CalrenorExtensionMethods.Translate("تهيه كننده") + " {Cr}  " + CalrenorExtensionMethods.Translate("تاييد كننده") + " {Cf}",
                CReportFooter.GeneralFooterItems("RcvPay.GenericDoc"));

            CReportFooter.Register("RCVPAY", "Rcv", CalrenorExtensionMethods.Translate("رسيد دريافت"),
                CalrenorExtensionMethods.Translate("تهيه كننده") + " {Cr}  " + CalrenorExtensionMethods.Translate("تاييد كننده") + " {Cf}",
                CReportFooter.GeneralFooterItems("RcvPay.GenericDoc"));

            CReportFooter.Register("RCVPAY", "RptRcvConfirmation", CalrenorExtensionMethods.Translate("تاييديه دريافت"),
                CalrenorExtensionMethods.Translate("تهيه كننده") + " {Cr}  " + CalrenorExtensionMethods.Translate("تاييد كننده") + " {Cf}",
                CReportFooter.GeneralFooterItems("RcvPay.GenericDoc"));

            // These two footers omit the general footer items that the document footers above
            // include.
            CReportFooter.Register("RCVPAY", "RcvPayBaseInfo", CalrenorExtensionMethods.Translate("اطلاعات پايه دريافت و پرداخت"),
                CalrenorExtensionMethods.Translate("تهيه كننده"));

            CReportFooter.Register("RCVPAY", "RcvPayRpts", CalrenorExtensionMethods.Translate("گزارشات دريافت و پرداخت"),
                CalrenorExtensionMethods.Translate("تهيه كننده") + CalrenorExtensionMethods.Translate("تاييد كننده"));
        }

        /// <summary>
        /// Accepts a single value or an object array. Each element is sorted by type, and a later
        /// element of the same type replaces an earlier one. For example, new object[]{someType,
        /// true} filters to active accounts of that account type.
        /// </summary>
        private IList<CBankAccount> _getBankAccounts(object param)
        {
            var condition = "";
            EBankAccountType? etype=null;
            // A lone bool param is picked up here as well as in the loop.
            bool? isActive = param as bool?;
            foreach (var p in param as object[] ?? new[] {param})
            {
                if (p is EBankAccountType)
                    etype = (EBankAccountType)p;
                if (p is bool)
                    isActive = (bool?) p;
                if (p is string)
                    condition = (string) p;
            }
            if (isActive != null && isActive.Value)
                condition = Condition.Merge(condition, Condition.GetActiveCondition(), true);
            if (etype != null) condition = Condition.Merge(condition, "{0}.AccountType=" + (int)etype, true);
            // In this mode, the list is limited to accounts owned by the current person's
            // economical code.
            if (Solvorio.AccessControl.AccessMgr.UseMarketAsVasetUserIsTaxPayer)
                condition = Condition.Merge(condition, Condition.Make("{0}.BankAccountOwner", CBasePerson.GetCurrent().EconomicalCode), true);
            // The left join keeps accounts that have no bank type. The order puts accounts with
            // IsIdle null or 0 first, then sorts by bank name, branch and account number.
            return CPersistable.GetList<CBankAccount>("left join {0}.BankType bt",
                   condition + "order by isnull({0}.IsIdle,0), isnull(bt.Name,''), {0}.Branch, {0}.AccountNo");

        }
        /// <summary>
        /// Ignores param and returns the cash list sorted by name.
        /// </summary>
        private IList<CCash> _getCashes(object param)
        {
            return CPersistable.GetList<CCash>("order by {0}.Name", true);

        }

        public void RegisterFactories(ITreeFactory<CRcvSbj> rcvSbjFac,ITreeFactory<CPaySbj> paySbjFac)
        {
            RcvSbjFactory = rcvSbjFac;
            PaySbjFactory = paySbjFac;
        }

        public static ITreeFactory<CRcvSbj> RcvSbjFactory { get; private set; }
        public static ITreeFactory<CPaySbj> PaySbjFactory { get; private set; }
        public CRcvSbj DefaultRcvSbj
        {
            get
            {
                // A missing or non-positive default id yields null instead of a lookup.
                var defId = CalrenorOther.Val(RcvSbjFactory.GetUserDefaultID());
                return defId <= 0 ? null : CPersistable.Get<CRcvSbj>(defId);
            }
        }
        public CPaySbj DefaultPaySbj
        {
            get
            {
                var defId = CalrenorOther.Val(PaySbjFactory.GetUserDefaultID());
                return defId <= 0 ? null : CPersistable.Get<CPaySbj>(defId);
            }
        }

        /// <summary>
        /// Opens its own session for the overload below and closes it in the finally block, even if
        /// building the document throws.
        /// </summary>
        public CRcvChqEvent RcvChqEventFactory(ERcvPayDocDueableStatus xEventType, CChq chq, string docdate = "")
        {
            var dbs = new DBSession(false);
            try
            {
                return RcvChqEventFactory(dbs, xEventType, chq, docdate);
            }
            finally
            {
                dbs.Close();
            }
        }
        /// <summary>
        /// Builds an unsaved cheque event document of the requested status, seeded from the
        /// cheque's last receive event. It returns null when the cheque has no prior event.
        /// </summary>
        public CRcvChqEvent RcvChqEventFactory(DBSession dbs, ERcvPayDocDueableStatus xEventType, CChq chq, string docdate = "")
        {
            var last = CKernelMgr.Instance().GetLastRcvEventDoc(chq, dbs);
            if (last == null)//isNew
                return null;
            CRcvChqEvent newDoc;
            switch (xEventType)
            {
                case ERcvPayDocDueableStatus.Transferred:
                    newDoc = new CChqTransfer();
                    break;
                case ERcvPayDocDueableStatus.Collected:
                    // Collect, reject and refund take the sub-subject of the last event, or 0 when
                    // that event has none.
                    newDoc = new CChqCollect{SubSbID = last.SubSb?.ID ?? 0 };
                    break;
                case ERcvPayDocDueableStatus.CollectedInCash:
                    // A cash collection is dated on the cheque's due date.
                    newDoc = new CChqCashCollect { DocDate = chq.DueDate };
                    break;
                case ERcvPayDocDueableStatus.Rejected:
                    newDoc = new CChqReject { SubSbID = last.SubSb?.ID ?? 0 };
                    break;
                case ERcvPayDocDueableStatus.Returned:
                    // Return and refund are dated today in the Shamsi calendar; return takes the
                    // cheque's own sub-subject.
                    newDoc = new CChqReturn { SubSbID = chq.SubSbID, DocDate = CalrenorDateTime.ShamsiToday() };
                    break;
                case ERcvPayDocDueableStatus.Refund:
                    newDoc = new CChqRefund { SubSbID = last.SubSb?.ID ?? 0, DocDate = CalrenorDateTime.ShamsiToday() };
                    break;
                default:
                    // Any other status, such as an unlisted enum value, throws.
                    throw new Exception("Invalid Type");
            }
            // Reloads the cheque through dbs, so the new document refers to the instance tracked
            // by this session.
            chq = CPersistable.GetX<CChq>(dbs, chq.ID);
            newDoc.Chq = chq;
            newDoc.DocStatus = EDocStatus.Register;
            // Chains the new event to the last event's document and keeps its document kind.
            newDoc.RefDoc = last.GenericDoc;
            newDoc.DocKind = last.DocKind;
            // A non-empty docdate overrides any date set in the switch, including the due date and
            // today's date.
            if (!Solvorio.Common.CalrenorOther.Empty(docdate))
                newDoc.DocDate = docdate;
            // Numbering and dating run last, after the kind and date are final.
            newDoc.SetDocNoDocDate(dbs);
            return newDoc;
        }

        /// <summary>
        /// Finds documents that the subject items of receipt or payment docId point at. With
        /// docType equal to the pay type, only the first query runs. With the pay-permit type, only
        /// the second runs. An empty docType runs both.
        /// </summary>
        public async Task<IList<CGenericDoc>> GetRefDocByStarRcvPaySbjAsync(ISession s, int docId, string refRole, string docRole,string docType=null)
        {
            // Matches generic documents whose ID appears as SubjDocID on a receive or pay item of
            // docId.
            var res = (Solvorio.Common.CalrenorOther.Empty(docType) || docType.Equals(CRcv.DOC_TYPE) || docType.Equals(CPay.DOC_TYPE)) ? await CPersistable.GetListAsync<CGenericDoc>(s, new QueryParam
            {
                Condition = Condition.Merge(Condition.Make("{0}.DocType", docType)
                        , Condition.MergeOr(Condition.Exists<CRcvSbjItem>("{0}.SubjDocID", "{0}.RcvPay=" + docId.ToString(), "{0}.ID"),
                                            Condition.Exists<CPaySbjItem>("{0}.SubjDocID", "{0}.RcvPay=" + docId.ToString(), "{0}.ID"))
                        , true)
            },false) : null;

            // Pay items of docId may point at pay-permit items; this selects each such item's
            // permit document.
            var c = (Solvorio.Common.CalrenorOther.Empty(docType) || docType.Equals(CPayPermit.DOC_TYPE)) ?
                (UsePayPermit ? await CPersistable.GetListAsync<CGenericDoc, CPayPermitItem>(s, new QueryParam()
                {
                    Select = "{0}.PayPermit.GenericDoc",//field
                    Condition = Condition.Exists<CPaySbjItem>("{0}.SubjDocID", "{0}.RcvPay=" + docId.ToString(), "{0}.ID")
                }, false) : null) : null;
            // Merges the two results: permit documents are appended when both are non-empty,
            // returned alone when only they exist, and otherwise res is returned, which may be
            // null.
            return (c != null && c.Any()) ? ((res != null && res.Any()) ? res.Concat(c).ToList() : c) : res;
        }

        /// <summary>
        /// The reverse of the method above. It finds receipts and payments whose items name docId
        /// as their subject document, or, when UsePayPermit is set, name an item of permit docId.
        /// Other document types get null.
        /// </summary>
        public async Task<IList<CGenericDoc>> GetDerivedDocByStarRcvPaySbjAsync(ISession s, int docId, string refRole, string docRole, string docType = null)
        {
             return (Solvorio.Common.CalrenorOther.Empty(docType) || docType.Equals(CRcv.DOC_TYPE) || docType.Equals(CPay.DOC_TYPE)) ?
                    await CPersistable.GetListAsync<CGenericDoc,CRcvPay>(s, new QueryParam
                        {
                            Select = "{0}.GenericDoc", //field
                            Condition = Condition.MergeOr(Condition.Exists<CRcvSbjItem>("{0}.RcvPay", "{0}.SubjDocID=" + docId.ToString() + "", "{0}"),
                                       Condition.Exists<CPaySbjItem>("{0}.RcvPay", "{0}.SubjDocID=" + docId.ToString() + "", "{0}"), UsePayPermit ? Condition.Exists<CPaySbjItem>("{0}.RcvPay", "{0}.SubjDocID in (select ppi.ID from CPayPermitItem ppi where ppi.PayPermit=" + docId.ToString() + ")", "{0}"):"")
                        },false) : null ;
        }

        /// <summary>
        /// Declares the treasury configuration keys with their descriptions. Only NTF_VIEW_CHQ_DAYS
        /// (10), UsePayPermit and UseCreditDoc (0), PayChqCtrl (1) and ChqPrintAmountClosingChar
        /// (#) set explicit defaults.
        /// </summary>
        public static ParamConfig[] GetParams()
        {
            return new[]
            {
                new ParamConfig("UsePayPermit", "ايا مجوز پرداخت فعال است","","0" ),
                new ParamConfig("UseCreditDoc", "ايا مستند اعطاي اعتبار فعال است","","0" ),
                new ParamConfig("NTF_VIEW_CHQ_DAYS", "تعداد روزهاي اخطار چك هاي دريافتي و پرداختي","","10" ),

                new ParamConfig("ShowDeliveryOfChq", "اين پارامتر براي نمايش تحويل چك به كار مي روود" ),
                new ParamConfig("BankAccount", "معين بانك" ),
                new ParamConfig("CashAccount", "معين صندوق" ),
                new ParamConfig("CollectingAccount", "معين اسناد در جريان وصول" ),
                new ParamConfig("PrePayAccountID", "معين پيش پرداخت" ),
                new ParamConfig("AccPayAbleID", "معين حساب هاي پرداختني" ),
                new ParamConfig("PayableDocAccountID", "معين اسناد پرداختني" ),
                new ParamConfig("PreRcvAccountID", "معين پيش دريافت" ),
                new ParamConfig("AccResiveAbleID", "معين حساب هاي دريافتني" ),
                new ParamConfig("AccDocResiveAbleID", "معين اسناد دريافتني" ),
                new ParamConfig("CanceledChqAccount", "معين چك\u200Cهاي ابطالي" ),
                new ParamConfig("BankSbj_ID", "موضوع تامين موجودي بانك" ),
                new ParamConfig("CashSbj_ID", "موضوع تامين موجودي صندوق" ),
                new ParamConfig("RcvPayDocNoCtrl", "كنترل شماره مدرك تكراري" ),
                new ParamConfig("PayChqCtrl", "كنترل موجودي حساب چكهاي پرداختي 1 كنترل نشود 2 اخطار 4 خطا","","1"),
                new ParamConfig("ControlChqNo", "كنترل شماره چك", "اینکه شماره برگه چک در محدوده شماره های دسته چک باشد و تکراری استفاده نشود و موقع ثبت شماره بعدی تولید شود" ),
                new ParamConfig("NewRowCopySbj", "موقع سطر جديد موضوع دريافت يا پرداخت موضوع سطر قبل تكرار شود يا نشود" ),
                new ParamConfig("RcvChqDsc", "شرح  چك دريافتي", "براي ست كردن شرح  چك دريافتي كه اگر موردي نباشد چك و شماره آن را مي نويسد اگر\r\n                    Date را داشته باشد سررسيد چك را ميزند اگر\r\n                    AccInfo  مشخصات حساب اگر \r\n                    SubSbوRcvPay.SubSb!=NULL  پرداخت كننده قرار مي كيرد \r\n                    " ),
                 new ParamConfig("PayChqDsc", "شرح چك پرداختي", "براي ست كردن شرح چك پرداختي كه اگر موردي نباشد چك و شماره آن را مي نويسد  اگر \r\n                    RcvPay.SubSb!=NULL  در وجه دريافت كننده قرار مي كيرد اگر \r\n                    Date را داشته باشد\r\n                    سررسيد چك را ميزند اگر AccInfo  مشخصات حساب" ),
                 new ParamConfig("ChqPrinter", "نام چاپگر چك پيش فرض سيستم" ),
                 new ParamConfig("ChqPrintHorizental", "طراحي نود درجه به راست چرخانده شود سپس به چاپكر ارسال شود", "اين حالت براي چاپ با چاپگر سوزني كه برگه چك را از پهنا ( براي سرعت) در چاپگر كاربرد دارد" ),
                 new ParamConfig("ChqPrintAmountClosingChar", "كاراكتر ابتدا و انتهاي مبالغ در چاپ چك","براي جلوگيري از تقلب معمولا ابتدا و انتهاي مبالغ كاراكتري قرار داده  مي شود", "#" ),
                 new ParamConfig("IgnorePrintRcvNo", ""),
                 new ParamConfig("IgnorePrintPayNo", ""),
                 new ParamConfig("PrintPayDscSubSb", "نمايش شرح تفصيلي روش پرداخت در چاپ رسيد پرداخت"),
                 new ParamConfig("PrintRcvDscSubSb", "نمايش شرح تفصيلي روش دريافت در چاپ  رسيد دريافت"),
                 new ParamConfig("ChqPrintNewVersion", ""),
                 new ParamConfig("ControlPayPermitIBNO", "کنترل شماره شباي تفصيلي در ثبت و تاييد مجوز پرداخت"),
                 };
        }


    }
}
