/*
 * Sets up and configures the distribution (bijak) sales module as a single shared manager. The
 * constructor checks the good settings and stops if they don't fit. If they do, it swaps in the
 * distribution sale document factory and re-registers the invoice and reject-invoice factories. It
 * then registers CBijak with the kernel and the good manager, and registers the bijak report
 * footers. Module settings are read and written as named entries in Param, and GetParams lists
 * most of those keys with descriptions. PreUpdateSchema and UpdateSchema run schema migration and
 * define access actions, while CalcRcvPayAmounts and GetBijaks serve the document classes and the
 * good manager with queries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Good;
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.Treasury;
using Solvorio.SibGood;
using System.Data;
using NHibernate;

namespace Solvorio.Distrib
{
    public class CDistribMgr
    {
        /// <summary>
        /// Assigned by Instance() only after the protected constructor finishes without throwing.
        /// </summary>
        private static CDistribMgr instance;
        private Dictionary<string, object[]> cache = new Dictionary<string, object[]>();

        /// <summary>
        /// Runs once, before the first use of the type, so the icon mapping exists even before
        /// Instance() is called.
        /// </summary>
        static CDistribMgr()
        {
            ResourceMgr.Instance().SetIconName("Sale", "Distrib");
        }

        /// <summary>
        /// The two checks come before any registration, so a rejected configuration leaves the
        /// kernel and sale manager as they were and throws before Instance() can store the object.
        /// </summary>
        protected CDistribMgr()
        {
            if (CGoodMgr.Instance().UseSecondaryUnit)
                throw new Exception("استفاده از واحد فرعي کالا در اين سيستم مجاز نمي باشد");
            if (!CGoodMgr.Instance().UsePacking)
                throw new Exception("استفاده از بسته بندي در اين سيستم الزامي است");
            CSaleMgr.SaleDocTypeFactory = new CSaleDocTypeFactory();
            // Drops the existing "Invoice" registration and registers a factory that builds a
            // CDistribInvoice whose generic document is Approved.
            CKernelMgr.Instance().UnregisterDocInfo("Invoice");
            CKernelMgr.Instance().RegisterDocInfo(
                () => new CDistribInvoice()
                {
                    GenericDoc = new CGenericDoc() { DocKind = EDocKind.Approved }
                });
            CKernelMgr.Instance().UnregisterDocInfo("RejectInvoice");
            CKernelMgr.Instance().RegisterDocInfo(
                () => new CRejectInvoice()
                {
                    GenericDoc = new CGenericDoc() { DocKind = EDocKind.Approved }
                });
            // The Draft-kind variants are registered only when AccessMgr shows document kinds, so
            // otherwise only the Approved factories exist.
            if (AccessMgr.Instance().DocKindVisible)
            {
                CKernelMgr.Instance().UnregisterDocInfo("Invoice2");
                CKernelMgr.Instance().RegisterDocInfo(
                    () => new CDistribInvoice()
                    {
                        GenericDoc = new CGenericDoc() { DocKind = EDocKind.Draft }
                    });
                CKernelMgr.Instance().UnregisterDocInfo("RejectInvoice2");
                CKernelMgr.Instance().RegisterDocInfo(
                    () => new CRejectInvoice()
                    {
                        GenericDoc = new CGenericDoc() { DocKind = EDocKind.Draft }
                    });
            }
            CKernelMgr.Instance().RegisterDocInfo(new CBijak(), () => CBijak.New());
            // Lets the good manager list bijaks as a referencing document type through the
            // three-argument GetBijaks overload, which takes a date range and an optional extra
            // condition.
            CGoodMgr.Instance().RegisterDocInfo(
                new CGoodDocRefInfo(typeof(CBijak), "Bijak", "بيجک",
                    new CGoodDocRefInfo.GetDocListCallback(GetBijaks)));
            CKernelMgr.Instance().RegisterDocInfo(new CBijak());
            RegisterReportFooter();
        }

        /// <summary>
        /// Returns the stored object once it exists; otherwise it builds one while holding
        /// CalrenorOther.CalrenorLockObject. If the constructor throws, instance stays null and the
        /// next call tries again.
        /// </summary>
        public static CDistribMgr Instance()
        {
            if (instance != null)
                return instance;
            lock (CalrenorOther.CalrenorLockObject)
            {
                return instance = new CDistribMgr();
            }
        }

        /// <summary>
        /// Each entry names a Param key, optionally with a description, and the properties below
        /// read most of these keys. LandingDiscountExpenseAccountID is read by a property but has
        /// no entry here.
        /// </summary>
        public static ParamConfig[] GetParams()
        {
            return new ParamConfig[] {
                new ParamConfig("DistribStock1ID", "انبار محصولات جهت ارسال و بستن بيجك"),
                new ParamConfig("DistribStock2ID", "انبار ضايعات جهت ارسال و بستن بيجك"),
                new ParamConfig("VisitorRoot", "شناسه گروه ويزيتور"),
                new ParamConfig("DistributorRoot", "شناسه گروه توزيع کننده"),
                new ParamConfig("CoDistributorRoot", "شناسه گروه ويزيتور کمک توزيع کننده"),
                new ParamConfig("SellerRoot", "شناسه گروه فروشنده"),
               
                new ParamConfig("RoundAccountID"),
                new ParamConfig("PayablePercentAccountID"),
                new ParamConfig("PercentExpenseAccountID"),
                new ParamConfig("RcvCashMethodID"),
                new ParamConfig("RcvSubjectForInvoiceID"),
                new ParamConfig("RcvSubjectForExtraPayID"),
                new ParamConfig("DistribGoodIn1KindID"),
                new ParamConfig("DistribGoodIn2KindID"),
                new ParamConfig("DistribGoodOutKindID"),
                new ParamConfig("DistribBasketGoodOutKindID"),
                new ParamConfig("DistribBasketGoodInKindID"),
                new ParamConfig("DistributorCreditAccount"),
                new ParamConfig("DistributorDebitAccount"),   
                new ParamConfig("DistribCustomerNodeID", "سرگروه مشتريان"),
                new ParamConfig("DistributorCashPercentage",
                    "پورسانت نقد توزيع كننده"),
                new ParamConfig("DistributorChqPercentage",
                    "پورسانت چک توزيع كننده"),
                     
                new ParamConfig("DirstribVersion", "نسخه فروش مويرگي",
                    "نسخه پايه:0 بستن يك مرحله اي بيجك\r\n" + 
                    "                    نسخه استاندارد:1 بستن دو مرحله اي بيجك و فروشگاه سطح شهر"),
                new ParamConfig("IsCompulsoryVisitor", "اگر بازارياب اجباري باشد اين پارامتر ترو مي شود " +
                " و اگر اختياري باشد فالس مي شود"),


                new ParamConfig("ManualCloseBijak", "", "اگر فالس باشد بستن بيجک به صورت خودکار و روش اوليه که بود انجام ميشود\r\n" + 
                "                    در حالت ديگر که انبار دار حواله ارسال و رسيد برگشت سالم و ضايع را ميزند \r\n" + 
                "                    هنگام بسته شدن انها توسط كاربر انتخاب ميشوند\r\n" + 
                "                    و اعتبار سنجي ميشود كه ايا رسيد و حواله با محاسبات هم خواني دارد\r\n" + 
                "                    و در صورت خودكار هنگام ارسال حواله ايجاد و هنگام بستن \r\n" + 
                "                    حواله ارسال اصلاح مي شود و رسيد برگشت سالم و ضايع و سبد زده ميشود\r\n                "),
            };
        }

        /// <summary>
        /// Registers the four bijak print reports under the "SALE" module, each with a centered
        /// footer.
        /// </summary>
        public void RegisterReportFooter()
        {
            CReportFooter.Register("SALE", "rptPrintBijakBill", "صورت وضعيت", "--------", null, "", EReportFooterLocation.Center);
            CReportFooter.Register("SALE", "rptPrintBijakDeliverySheet", "برگه تحويل کالا", "--------", null, "", EReportFooterLocation.Center);
            CReportFooter.Register("SALE", "rptPrintBijak", "بيجک", "--------", null, "", EReportFooterLocation.Center);
            CReportFooter.Register("SALE", "rptPrintBijakCustomerList", "ليست پخش", "--------", null, "", EReportFooterLocation.Center);
        }

        /// <summary>
        /// Fills both nullable totals from a single aggregate query over CRcvPayDoc rows. For xID 0
        /// it returns before querying and leaves the caller's values as they were. Example: with
        /// side Pay, rows of cash 200, cash 50 and cheque 100 give cashAmount 250 and chqAmount
        /// 100.
        /// </summary>
        public static void CalcRcvPayAmounts(int xID, ERcvPayMethodSide side,
            ref double? cashAmount, ref double? chqAmount)
        {
            if (xID == 0)
                return;
            // The two conditions are joined with OR, so rows that refer to the document through a
            // subject item are matched as well as rows on the document itself.
            string refCondition = Condition.MergeOr(
                Condition.MakeNumeric("{0}.GenericDoc", xID),
                Condition.Exists<CRcvSbjItem>("{0}.GenericDoc",
                    Condition.MakeNumeric("{0}.SubjDocID", xID), "{0}.GenericDoc"));
            // The doubled braces in {{0}} come out of string.Format as {0}, which the query layer
            // later replaces with the entity alias. The single-brace slots take the numeric side
            // and method-type values.
            object[] vals = CPersistable.Get<object[], CRcvPayDoc>(new QueryParam()
            {
                Select = string.Format(
                    @"
                    sum(case when m.Side={0} and m.MethodType={1} then {{0}}.Amount end) cashAmt,
                    sum(case when m.Side={2} and m.MethodType={3} then {{0}}.Amount end) chqAmt
                    ",
                       (int)side, (int)ERcvPayMethodType.Cash,
                       (int)side, (int)ERcvPayMethodType.Chq),
                Join = "join {0}.Method m",
                Condition = refCondition
            });
            cashAmount = Convert.ToDouble(vals.ElementAtOrDefault(0));
            chqAmount = Convert.ToDouble(vals.ElementAtOrDefault(1));
        }

        /// <summary>
        /// Filters bijaks by document date between the two bounds and merges in exCnd when it is
        /// given.
        /// </summary>
        public static IList GetBijaks(string xStartDate, string xEndDate, string exCnd = "")
        {
            return CPersistable.GetList<CBijak>(Condition.Merge(Condition.Make(
                "{0}.GenericDoc.DocDate", xStartDate, xEndDate), exCnd));
        }
        /// <summary>
        /// Builds an HQL where clause step by step. The date range is always applied. A start or
        /// end number of 0 means no bound on that side. The status test is a bitwise AND, so any
        /// shared bit matches: xDocStatus 6 accepts a status of 2 or 4. Only bijaks with at least
        /// one general-ledger item are kept. The method returns the GenericDoc objects, newest date
        /// first, and closes its session before returning.
        /// </summary>
        public static IList GetBijaks(string xStartDate, string xEndDate, int xStartNo, int xEndNo, int xDocStatus)
        {
            string strWhere = "";
            strWhere = "";

            strWhere = Condition.Merge(strWhere, Condition.Make("j.GenericDoc.DocDate", xStartDate, xEndDate));
            if (xStartNo != 0)
                strWhere = Condition.Merge(strWhere, "j.GenericDoc.DocNo>=" + xStartNo.ToString());
            if (xEndNo != 0)
                strWhere = Condition.Merge(strWhere, "j.GenericDoc.DocNo<=" + xEndNo.ToString());
            strWhere = Condition.Merge(strWhere, "j.GenericDoc.DocStatus & " + xDocStatus.ToString() + "<>0");
            strWhere = Condition.Merge(strWhere, "size(j.GenericDoc.GenLdItems) >0");
            if (strWhere != "")
                strWhere = " Where " + strWhere;
            DBSession dbs = new DBSession(false, true);
            IList lst = dbs.GetList("Select j.GenericDoc from CBijak j " + strWhere + " Order By j.GenericDoc.DocDate Desc");
            dbs.Close();
            return lst;
        }

        public void CreateSchema()
        {
        }


        /// <summary>
        /// Migrates each legacy tree table (AgentTree, AreaTree) into a Path column on its base
        /// table. It runs only while the tree table still exists. The SQL template takes the table
        /// name as {0}. Roots (null parentid) get "id/". Then, while any child with a null path has
        /// a parent that has a path, those children get the parent's path plus "id/". Example: root
        /// 1 gives "1/", child 5 gives "1/5/", grandchild 9 gives "1/5/9/". Rows whose chain never
        /// reaches a root keep a null path, and the loop ends when no row is left to fill.
        /// </summary>
        public void PreUpdateSchema()
        {
            string s = @"declare
                @id int,
                @cnt int,
                @cpath nvarchar(255),
                @ppath nvarchar(255)
                begin
                set @id=0
                update {0} set [path]=convert(nvarchar, id)+'/' where parentid is null
                while(1=1)
                begin
                select @cnt=count(c.id) from {0} c inner join {0} p on c.parentid=p.id and c.[Path] is null and p.[Path] is not null
                if(@cnt <= 0 )
                break
           		update c set c.[Path]=p.[Path]+convert(varchar,c.id)+'/' from {0} c inner join {0} p on c.parentid=p.id and c.[Path] is null and p.[Path] is not null
                end
                end";
            if (DBOpr.TableExist(HBFactory.Instance().Database, "AgentTree"))
            {
                // Constraints are removed before the DROP so that keys on AgentTree don't block
                // it.
                DBOpr.DropConstraints(HBFactory.Instance().Database, "AgentTree");
                DBOpr.DoNonQuerySQL("Drop Table AgentTree");
                // The column is added only when absent, so an existing Path column is reused
                // before it is filled.
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Agent", "Path"))
                    DBOpr.AddColumn("Agent", "Path", "nvarchar(255)");
                DBOpr.DoNonQuerySQL(string.Format(s, "Agent"));
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "AreaTree"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "AreaTree");
                DBOpr.DoNonQuerySQL("Drop Table AreaTree");
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Area", "Path"))
                    DBOpr.AddColumn("Area", "Path", "nvarchar(255)");
                DBOpr.DoNonQuerySQL(string.Format(s, "Area"));
            }
        }

        /// <summary>
        /// Defines the access actions, retitles the rptPrintBijak footer, and copies each
        /// GenericDoc comment into InvDoc.QtyComments. The copy only covers inventory documents
        /// whose generic document refers to a bijak, and only where QtyComments is still null, so
        /// values already set are kept.
        /// </summary>
        public void UpdateSchema()
        {
            DefineActions();
            DBOpr.DoNonQuerySQL("Update ReportFooter Set Title=N'بيجک' Where ReportName='rptPrintBijak'");
            DBOpr.DoNonQuerySQL("Update ReportFooter Set FooterName=N'زيرنويش بيجک' Where ReportName='rptPrintBijak'");
            DBOpr.DoNonQuerySQL("Update i Set i.QtyComments=g.Comments From InvDoc i,GenericDoc g,Bijak b Where i.ID=g.ID And g.RefDocId=b.ID And i.QtyComments is null");
        }

        /// <summary>
        /// Builds the action tree under SALE: DISTRIB holds the module settings and report actions,
        /// and BIJAK holds the per-document operations and print actions. The CUSTOMER_LEGAL and
        /// PRINTSALEORDERS_BIJAK actions are deleted when present.
        /// </summary>
        private void DefineActions()
        {
            ResourceMgr.Instance().GetString("بيجک");
            AccessMgr ac = AccessMgr.Instance();
            CAction saleModule = CAction.GetByName("SALE"), customerLegalModule = CAction.GetByName("CUSTOMER_LEGAL");
            if (customerLegalModule != null)
                customerLegalModule.Delete();
            CAction distrib = ac.CreateAction("SALE", "DISTRIB", ResourceMgr.Instance().GetString("فروش مويرگي"), saleModule, false, "");
            ac.CreateAction("SALE", "DISTRIB_SETTINGS", ResourceMgr.Instance().GetString("تنظيمات اختصاصي فروش مويرگي"), distrib, true, "");
            ac.CreateAction("SALE", "DISTRIB_DEF_AREA", ResourceMgr.Instance().GetString("تعريف مسير"), distrib, true, "");
            ac.CreateAction("SALE", "DISTRIB_AGENT_REPORTS", ResourceMgr.Instance().GetString("گزارش عملکرد عوامل فروش"), distrib, true, "");
            ac.CreateAction("SALE", "DISTRIB_JOURNAL_BILL", ResourceMgr.Instance().GetString("نمايش صورتحساب اشخاص"), distrib, true, "");
            ac.CreateAction("SALE", "DISTRIB_GET_SALEORDERS", ResourceMgr.Instance().GetString("ثبت سفارشات مويرگي"), distrib, true, "");
            CAction bijakAction = ac.CreateAction("SALE", "BIJAK", ResourceMgr.Instance().GetString("بيجک"), distrib, false, "");
            ac.CreateAction("SALE", "NEW_BIJAK", ResourceMgr.Instance().GetString("جديد") + ResourceMgr.Instance().GetString(" جديد"), bijakAction);
            ac.CreateAction("SALE", "VIEW_BIJAK", ResourceMgr.Instance().GetString("مشاهده"), bijakAction);
            ac.CreateAction("SALE", "EDIT_BIJAK", ResourceMgr.Instance().GetString("ويرايش"), bijakAction);
            ac.CreateAction("SALE", "DELETE_BIJAK", ResourceMgr.Instance().GetString("حذف"), bijakAction);
            ac.CreateAction("SALE", "SEND_BIJAK", ResourceMgr.Instance().GetString("ارسال"), bijakAction);
            ac.CreateAction("SALE", "CLOSE_BIJAK", ResourceMgr.Instance().GetString("بستن"), bijakAction);
            ac.CreateAction("SALE", "OBSERVE_BIJAK", ResourceMgr.Instance().GetString("تغيير وضعيت به رسيدگي"), bijakAction);
            ac.CreateAction("SALE", "UNDO_BIJAK", ResourceMgr.Instance().GetString("برگشت عمليات"), bijakAction);
            CAction orderPrintAction = CAction.GetByName("PRINTSALEORDERS_BIJAK");
            if (orderPrintAction != null)
                orderPrintAction.Delete();
            ac.CreateAction("SALE", "PRINTFACTORS_BIJAK", ResourceMgr.Instance().GetString("چاپ فاکتورها"), bijakAction);
            ac.CreateAction("SALE", "PRINTDISTRIBLIST_BIJAK", ResourceMgr.Instance().GetString("چاپ ليست پخش"), bijakAction);
            ac.CreateAction("SALE", "PRINT_BIJAK", ResourceMgr.Instance().GetString("چاپ بيجک"), bijakAction);
        }

        /// <summary>
        /// The account settings store the account ID as text. Assigning null stores an empty
        /// string, and the getter resolves the stored integer through CPersistable.Get.
        /// </summary>
        public CAccount LandingDiscountExpenseAccount
        {
            get { return CPersistable.Get<CAccount>(Param.GetIntParam("LandingDiscountExpenseAccountID")); }
            set { Param.SetParam("LandingDiscountExpenseAccountID", value == null ? "" : value.ID.ToString()); }
        }
        public CAccount RoundAccount
        {
            get { return CPersistable.Get<CAccount>(Param.GetIntParam("RoundAccountID")); }
            set { Param.SetParam("RoundAccountID", value == null ? "" : value.ID.ToString()); }
        }
        public CAccount PayablePercentAccount
        {
            get { return CPersistable.Get<CAccount>(Param.GetIntParam("PayablePercentAccountID")); }
            set { Param.SetParam("PayablePercentAccountID", value == null ? "" : value.ID.ToString()); }
        }
        public CAccount PercentExpenseAccount
        {
            get { return CPersistable.Get<CAccount>(Param.GetIntParam("PercentExpenseAccountID")); }
            set { Param.SetParam("PercentExpenseAccountID", value == null ? "" : value.ID.ToString()); }
        }
        public CRcvPayMethod RcvCashMethod
        {
            // Reading delegates to CTreasuryMgr.CheckMethod with the same key, a Net-side cash
            // method type and the kernel cash account. Writing only stores the ID under that key.
            get { return CTreasuryMgr.Instance().CheckMethod("RcvCashMethodID", "دريافت نقدي", ERcvPayMethodSide.Net, ERcvPayMethodType.Cash, CKernelMgr.Instance().CashAccount); }
            set { Param.SetParam("RcvCashMethodID", value == null ? "" : value.ID.ToString()); }
        }
        /// <summary>
        /// The kind IDs are read-only here and are parsed through CalrenorOther.Val.
        /// </summary>
        public int DistribGoodIn1KindID
        {
            get { return CalrenorOther.Val(Param.GetParam("DistribGoodIn1KindID")); }
        }
        public int DistribGoodIn2KindID
        {
            get { return CalrenorOther.Val(Param.GetParam("DistribGoodIn2KindID")); }
        }
        /// <summary>
        /// Static, unlike the other settings, so it can be read without Instance().
        /// </summary>
        public static int DistribCustomerNodeID
        {
            get { return Param.GetIntParam("DistribCustomerNodeID"); }
            set { Param.SetParam("DistribCustomerNodeID", value.ToString()); }
        }

        public int DistribGoodOutKindID
        {
            get { return CalrenorOther.Val(Param.GetParam("DistribGoodOutKindID")); }
        }
        public int DistribBasketGoodOutKindID
        {
            get { return CalrenorOther.Val(Param.GetParam("DistribBasketGoodOutKindID")); }
        }

        public int DistribBasketGoodInKindID
        {
            get { return CalrenorOther.Val(Param.GetParam("DistribBasketGoodInKindID")); }
        }
        public CRcvSbj RcvSubjectForInvoice
        {
            get
            {
                // When the stored ID doesn't resolve, the getter falls back to the subject whose
                // PaySubjectClass is the full CInvoice type name and saves its ID, so later reads
                // load it directly.
                CRcvSbj subj = CPersistable.Get<CRcvSbj>(Param.GetIntParam("RcvSubjectForInvoiceID"));
                if (subj == null)
                {
                    subj = CPersistable.Get<CRcvSbj>("{0}.PaySubjectClass='" + typeof(CInvoice).FullName + "'");
                    Param.SetParam("RcvSubjectForInvoiceID", subj.ID.ToString());
                }
                return subj;
            }
        }

        public CRcvSbj RcvSubjectForExtraPay
        {
            get { return CPersistable.Get<CRcvSbj>(Param.GetIntParam("RcvSubjectForExtraPayID")); }
            set { Param.SetParam("RcvSubjectForExtraPayID", value == null ? "" : value.ID.ToString()); }
        }
        public int DistributorCreditAccountID
        {
            get { return Param.GetIntParam("DistributorCreditAccount"); }
            set { Param.SetParam("DistributorCreditAccount", value.ToString()); }
        }
        /// <summary>
        /// Throws when DistributorCreditAccountID doesn't resolve to an account. Assigning null
        /// stores 0. The Param key has no "ID" suffix.
        /// </summary>
        public CAccount DistributorCreditAccount
        {
            get
            {
                CAccount acc = CPersistable.Get<CAccount>(DistributorCreditAccountID);
                if (acc == null)
                    throw new Exception("در تنظيمات حساب معين بستانكاري توزيع كننده را مشخص نماييد.".R());
                return acc;
            }
            set { DistributorCreditAccountID = value == null ? 0 : value.ID; }
        }
        public int DistributorDebitAccountID
        {
            get { return Param.GetIntParam("DistributorDebitAccount"); }
            set { Param.SetParam("DistributorDebitAccount", value.ToString()); }
        }
        /// <summary>
        /// Same pattern as DistributorCreditAccount, backed by the "DistributorDebitAccount" key.
        /// </summary>
        public CAccount DistributorDebitAccount
        {
            get
            {
                CAccount acc = CPersistable.Get<CAccount>(DistributorDebitAccountID);
                if (acc == null)
                    throw new Exception("در تنظيمات حساب معين پورسانت توزيع كننده را مشخص نماييد.".R());
                return acc;
            }
            set { DistributorDebitAccountID = value == null ? 0 : value.ID; }
        }
        /// <summary>
        /// Stored with double.ToString and parsed back with CalrenorOther.ValDouble.
        /// </summary>
        public double DistributorCashPercentage
        {
            get { return CalrenorOther.ValDouble(Param.GetParam("DistributorCashPercentage")); }
            set { Param.SetParam("DistributorCashPercentage", value.ToString()); }
        }
        public double DistributorChqPercentage
        {
            get { return CalrenorOther.ValDouble(Param.GetParam("DistributorChqPercentage")); }
            set { Param.SetParam("DistributorChqPercentage", value.ToString()); }
        }

        /// <summary>
        /// An empty setting reads as 0. The setter writes "1" only for 1 and "0" for every other
        /// value, so assigning 2 reads back as 0.
        /// </summary>
        public int DirstribVersion
        {
            get
            {
                string s = Param.GetParam("DirstribVersion");
                if (string.IsNullOrEmpty(s))
                    s = "0";
                return Convert.ToInt16(s);
            }

            set
            {
                Param.SetParam("DirstribVersion", value == 1 ? "1" : "0");
            }
        }

        /// <summary>
        /// A stored value is parsed as "True"/"False". An empty one goes through CalrenorOther.Val, so
        /// an unset value is read as false in the usual case.
        /// </summary>
        public bool IsCompulsoryVisitor
        {
            get
            {
                if (!CalrenorOther.Empty(Param.GetParam("IsCompulsoryVisitor")))
                    return Convert.ToBoolean(Param.GetParam("IsCompulsoryVisitor"));
                else
                    return Convert.ToBoolean(CalrenorOther.Val(Param.GetParam("IsCompulsoryVisitor")));
            }
            set { Param.SetParam("IsCompulsoryVisitor", value.ToString()); }
        }

        /// <summary>
        /// Read the same way as IsCompulsoryVisitor. The setter writes bool.ToString ("True" or
        /// "False"), which Convert.ToBoolean parses back.
        /// </summary>
        public bool ManualCloseBijak
        {
            get
            {
                if (!CalrenorOther.Empty(Param.GetParam("ManualCloseBijak")))
                    return Convert.ToBoolean(Param.GetParam("ManualCloseBijak"));
                else
                    return Convert.ToBoolean(CalrenorOther.Val(Param.GetParam("ManualCloseBijak")));
            }
            set { Param.SetParam("ManualCloseBijak", value.ToString()); }
        }
    }
}
