using Solvorio.Common; using Solvorio.AccessControl; using Solvorio.Tree; using Solvorio.Kernel; using Solvorio.Report; using Solvorio.Resource; using Solvorio.Messenger;
using System;using System.Collections;using System.Collections.Generic;using System.Linq;using System.Text; using System.Threading.Tasks;
namespace Solvorio.Kernel
{
    [GetOrNew("GenericDoc")]public class CFinDoc : CPersistable, IFinDoc
    {
        public override string ToString()
        {
            return DocDescription + ConstStr.id(" شناسه {0}", ID);
        }

        protected double? rndErr = 0;

        public CFinDoc()
        {
            GenericDoc = new CGenericDoc ((IFinDoc)this);
        }

        public override void OnGetX(NHibernate.ISession dbs)
        {
            base.OnGetX(dbs);
            GenericDoc?.OnGetX(dbs);
        }

        private CSubSb subSb;
        /// <summary>
        ///  شعبه تفصیلی گردش مالی
        /// </summary>
        [Loggable(false)]public virtual CSubSb SubSb 
        { 
            get {
                // A local subSb wins and is pushed into GenericDoc. When no local value is set,
                // the value is read back from GenericDoc.
                var xSubSb = subSb;
                if (GenericDoc!=null){
                    if (xSubSb==null){
                       xSubSb=GenericDoc.SubSb;
                    }else{
                       GenericDoc.SubSb = xSubSb;
                    }
                }
                return xSubSb;
            } 
            set {
                subSb = value;
                if (GenericDoc!=null){GenericDoc.SubSb = subSb;}
            } 
        }
        /// <summary>
        /// کلید شعبه تفصیلی گردش مالی
        /// </summary>
        public int SubSbID   { get { return SubSb?.ID ?? 0; } set { SubSb = CPersistable.Get<CSubSb>(value); } }
        /// <summary>
        /// نام شعبه تفصیلی گردش مالی
        /// </summary>
        public string SubSbName   { get { return SubSb?.Name ?? "-"; } }
        
        /// <summary>
        /// شناسه نمایشی شعبه تفصیلی گردش مالی
        /// </summary>
        public string SubSbCodeName   { get { return SubSb?.CodeName ?? "-"; } }

        /// <summary>
        /// شناسه نمایشی شعبه تفصیلی گردش مالی
        /// </summary>
        public long SubSbCode  { get { return SubSb?.Code ?? 0; } set { SubSb = CTree<CSubSb>.GetByCode(value); } }

        /// <summary>
        /// شناسه نمایشی شعبه تفصیلی گردش مالی
        /// </summary>
        public string SubSbCodeText { get { return SubSb?.Code.ToString() ?? ""; } set { SubSb = CTree<CSubSb>.GetByCode(value.Val64(),false); } }
        /// <summary>
        /// می توان در حین ثبت وضعیت سند تغییری داد
        /// </summary>
        public virtual bool ModifyableStat
        {
            // Statuses below Observed can still be changed, but only for saved, non-system
            // documents that the user may confirm.
            get {  return !IsSystemObj && DocStatus < EDocStatus.Observed && !IsNew && UserAllowConfirm(); }
        }
        /// <summary>
        /// سطرهای پیوست را میتوان ویرایش کرد؟
        /// </summary>
        public virtual bool ModifiableAttachments
        {
            get
            {
                return !IsNew && (((int)DocStatus <= (int)EDocStatus.Confirmed && AccessMgr.Instance().AllowModifyConfirmedAttachments())
                    || ((int)DocStatus <= (int)EDocStatus.Observed && AccessMgr.Instance().AllowModifyObservedAttachments()));
            }
        }
        /// <summary>
        ///  اضافه کردن سطرهای اپسیلون
        /// </summary>
        public virtual bool AddEpsilonItems { get; set; }

        /// <summary>
        ///   جمع ستون بدهکار
        /// </summary>
        [Loggable(false)]public virtual double DebitAmount
        {
            get { return GenericDoc.DebitAmount; }
        }
        /// <summary>
        /// جمع ستون بستانکار
        /// </summary>
        [Loggable(false)]public virtual double CreditAmount
        {
            get { return GenericDoc.CreditAmount; }
        }

        /// <summary>
        /// مبلغ سند
        /// </summary>
        [Loggable(false)]public virtual double DocAmount
        {
            get { return GenericDoc.DocAmount; }
            set { GenericDoc.DocAmount = value; }
        }

        /// <summary>
        ///  تراز در زمان ثبت یا ویرایش که در دیتابیس ذخیره نمی شود
        /// </summary>
        [Loggable(false)]public virtual double BalanceAmount
        {
            // A positive value means credit exceeds debit, and the result is rounded to the
            // configured decimal places.
            get  { return Math.Round(CreditAmount - DebitAmount, CKernelMgr.Instance().DecimalDigits);}
        }
        /// <summary>
        /// سند موازنه است
        /// </summary>
        [Loggable(false)]public virtual bool Balanced
        {
            get {return CKernelMgr.IsEqual(BalanceAmount, 0); }
        }
        /// <summary>
        /// اطلاعات تراز سند
        /// </summary>
        /// <param name="xBalanceAmount"></param>
        /// <param name="xDebitAmount"></param>
        /// <param name="xCrediAmount"></param>
        /// <returns></returns>
        public virtual int BalanceInfo(out double xBalanceAmount, out double xDebitAmount, out double xCrediAmount)
        {
            xBalanceAmount = BalanceAmount;
            int balanceSgn = CKernelMgr.IsPosetive(xBalanceAmount)?1: (CKernelMgr.IsNegetive(xBalanceAmount)?-1:0);
            xDebitAmount = Math.Round(DebitAmount, CKernelMgr.Instance().DecimalDigits);
            // When the document is balanced, credit is reported as the rounded debit, so the two
            // totals show as exactly equal.
            xCrediAmount = (balanceSgn == 0 ? xDebitAmount : Math.Round(CreditAmount, CKernelMgr.Instance().DecimalDigits));
            return balanceSgn;
        }
        /// <summary>
        /// موازنه گر روش . بر حسب سند
        /// </summary>
        /// <param name="xItem">روش موازنه گر</param>
        public virtual void BalanceBy(ICurrencyable xItem)
        {
            if (xItem == null) return;
            double xBalanceAmount, xDebitAmount, xCrediAmount;
            // An already balanced document returns before the item's amounts are cleared.
            if (BalanceInfo(out xBalanceAmount, out xDebitAmount, out xCrediAmount) == 0) return;
            // The item's own amounts are zeroed before the balance is measured again, so its
            // previous contribution is not counted twice.
            xItem.CreditCurrencyAmount = 0;
            xItem.DebitCurrencyAmount = 0;
            if (BalanceInfo(out xBalanceAmount, out xDebitAmount, out xCrediAmount) == 0) return;
            // The base-currency imbalance is divided by the item's rate so the balancing amount is
            // stated in the item's currency. For example, a balance of -500 at rate 50 gives
            // CreditCurrencyAmount 10.
            xBalanceAmount = xBalanceAmount / xItem.CurrentCurrencyRate;
            if (xBalanceAmount < 0)
            {
                xItem.CreditCurrencyAmount = Math.Round(-xBalanceAmount, CKernelMgr.Instance().CurrencyDecimalDigits);
            }
            else if (xBalanceAmount > 0)
            {
                xItem.DebitCurrencyAmount = Math.Round(xBalanceAmount, CKernelMgr.Instance().CurrencyDecimalDigits);
            }
        }
        /// <summary>
        ///  جمع روشهای دریافت
        /// </summary>
        [Loggable(false)]public double SumRcvDocAmount
        {
            get
            {
                var rcvItems = GenericDoc.DocItems.Where(i => i.IsRcv);
                return rcvItems.Sum(i=>i.AmountAsBaseCurrency);
            }
        }

        /// <summary>
        ///  جمع روشهای پرداخت
        /// </summary>
        [Loggable(false)]public double SumPayDocAmount
        {
            get
            {
                var payItems = GenericDoc.DocItems.Where(i => i.IsPay);
                return payItems.Sum(i=>i.AmountAsBaseCurrency);
            }
        }
        /// <summary>
        ///  سند به حالت  بدهکار می باشد
        /// </summary>
        public virtual bool IsDebited
        {
            // A balanced document, with a balance of zero, counts as debited.
            get { return BalanceAmount <= 0; }
        }
        /// <summary>
        /// عنوان نوع گردش مالی
        /// </summary>
        public virtual string DocType { get { return "GenericType"; } }
        /// <summary>
        /// نوع مبنا
        /// </summary>
        public EDocKind DocKind 
        { 
            get { return GenericDoc?.DocKind ?? EDocKind.User; } 
            set { GenericDoc.DocKind = value; } 
        }

        /// <summary>
        /// کلید سند
        /// </summary>
        /// <returns>
        /// شماره سند به صورت رشته</returns>
        public virtual string DocKey()
        {
            return Convert.ToString(DocNo);
        }
        /// <summary>
        /// اقلام معین تراز سند را تولید می کند
        /// </summary>
        public void GenerateGenLdItems()
        {
            CalrenorOther.DoWithDBSession(dbs => GenerateGenLdItems(dbs.Session));
        }
        /// <summary>
        /// اقلام معین تراز سند را تولید می کند
        /// </summary>
        public void GenerateGenLdItems(DBSession dbs)
        {
            GenerateGenLdItems(dbs.Session);
        }
        /// <summary>
        /// معین های تراز سند را تولید می کند
        /// </summary>
        public virtual void GenerateGenLdItems(NHibernate.ISession s)
        {
            // Ledger lines already present past the Confirmed status are kept and not generated
            // again.
            if (GenLdItems.Count > 0 && (int)this.DocStatus > (int)EDocStatus.Confirmed) return;
            GenerateGenLdItemsFor(s, this);
        }
        public virtual void GenerateGenLdItemsFor(NHibernate.ISession s, CFinDoc doc)
        {
            GenerateDocItemsGenLdItemsFor(s, doc);
        }

        /// <summary>
        /// اقلام معین روش های دریافت یابرداخت را به سند مبدا اضاف می کند
        /// </summary>
        /// <param name="s">جلسه کاری</param>
        /// <param name="doc">سندهدف</param>
        /// <param name="reverseAccount">معین قرینه</param>
        /// <param name="reverseSubSb">شعبه تفصیلی قرینه</param>
        public virtual void GenerateDocItemsGenLdItemsFor(NHibernate.ISession s, CFinDoc doc, CAccount reverseAccount = null, CSubSb reverseSubSb = null)
        {
            if (GenericDoc?.DocItems == null) return;
            var docItems = GenericDoc?.DocItems?.ToList();
            // When a project is required, the item list is replaced by the customization hook's
            // result. A result that is not a List of CRcvPayDoc becomes null and stops generation.
            if (CKernelMgr.Instance().ProjectIsRequired)
                docItems = CKernelMgr.HandleBizCustomization.Handle(doc, "AllocateProjectToMethodList", doc, s) as List<CRcvPayDoc>;
            if (docItems == null) return;
            foreach (var docHead in docItems)
            {
                var genLdItems = (docHead.AddGenLdItems(s, doc))?.Where(x=> x!=null).ToList();
                //اضافه کردن ارتیکل قرینه در سند مبدا
                if (reverseAccount != null && genLdItems != null && genLdItems.Count() > 0)
                {
                    foreach (var gln in genLdItems)
                    {
                        doc.AddGenLdItem(s, reverseAccount, gln?.Place, gln?.Center, gln?.Project, reverseSubSb,
                            gln?.Credit ?? 0, gln?.Debit ?? 0, gln?.Dsc, null, gln.SubjectID);
                    }
                }
            }
        }

        private bool _ignoreCurrentYearValidation;
        public virtual bool IgnoreCurrentYearValidation
        {
            get { return _ignoreCurrentYearValidation || CKernelMgr.Instance().IgnoreCurrentYearValidation; }
            set { _ignoreCurrentYearValidation = value; }
        }

        /// <summary>
        ///  نادیده گرفتن رعایت توالی شماره اسناد
        /// </summary>
        public bool IgnoreDocNoOrder { get; set; }

        /// <summary>
        /// نادیده گرفتن فیلتر نوع مبنا در گزارشات
        /// </summary>
        public virtual bool IgnoreDocKindForDocTypeCondition { get; set; }
        public virtual string GetDocTypeCondition(string alias = "{0}")
        {
            if (IgnoreDocKindForDocTypeCondition) return "";
            // Both User and Test kinds share one numbering filter; any other kind filters on its
            // own bits.
            return Condition.MakeBitMask<EDocKind>(alias + ".GenericDoc.DocKind", (((int)DocKind & (int)(EDocKind.User | EDocKind.Test)) > 0) ? 
                (int)(EDocKind.User | EDocKind.Test) : (int)DocKind);
        }

        /// <summary>
        /// ایجاد کننده سند همان کاربر جاری باشد
        /// </summary>
        /// <param name="alias">نام جدول</param>
        /// <param name="usr"> کاربر جاری</param>
        /// <returns>عبارت شرطی شکل گرفته</returns>
        public virtual string GetUserCondition(string alias = "{0}", IUser usr = null)
        {
            return null;
        }
        
        /// <summary>
        ///  شرط رنج  با توجه به شماره شروع سال مالی  
        /// </summary>
        /// <returns>شرط تشخیص سال مالی</returns>
        public virtual string GetDocNoRangeCondition(string xDocDate)
        {
            var year = CFYear.Get(xDocDate);
            if (year == null)
            {
                // Only the message differs with the system level; both paths throw when no fiscal
                // year covers the date.
                if ((int)AppConfig.Instance().SystemLevel <= 20)
                    throw new Exception(ConstStr.id("{0} در محدوده سال مالي جاري نيست", DocDescriptionDate));
                throw new Exception(ConstStr.id("سال مالي براي {0} وجود ندارد", DocDescriptionDate));
            }
            return Condition.Merge(Condition.Make("{0}.GenericDoc.DocDate", year.StartDate, year.EndDate),GetDocTypeCondition());
        }

        public string DocNoRangeCondition {
            get { return GetDocNoRangeCondition(DocDate); }
        }

        /// <summary>
        /// شماره جدید سند نوع جاری را به دست می آورد
        /// </summary>
        /// <returns>شماره جدید سند نوع جاری را به دست می آورد</returns>
        public int GetNewDocNo()
        {
            return CalrenorOther.RunSync(() => GetNewDocNoAsync());
        }
        /// <summary>
        /// شماره جدید سند نوع جاری را به دست می آورد
        /// </summary>
        /// <returns>شماره جدید سند نوع جاری را به دست می آورد</returns>
        public async Task<int> GetNewDocNoAsync()
        {
            return await CalrenorOther.RunAsyncWithDBISession(s => GetNewDocNoAsync(s));
        }

        /// <summary>
        /// شماره جدید سند نوع جاری را به دست می آورد
        /// </summary>
        /// <param name="dbs">نشست جاری گردش های مالی</param>
        /// <returns>شماره جدید سند نوع جاری را به دست می آورد</returns>
        public virtual int GetNewDocNo(DBSession dbs)
        {
            return CalrenorOther.RunSync(() => GetNewDocNoAsync(dbs.Session));
        }

        /// <summary>
        /// شماره جدید سند نوع جاری را به دست می آورد
        /// </summary>
        /// <param name="s">واسطه پایگاه داده نشست جاری نگارش</param>
        /// <returns>شماره جدید سند نوع جاری را به دست می آورد</returns>
        public virtual int GetNewDocNo(NHibernate.ISession s)
        {
            return CalrenorOther.RunSync(() => GetNewDocNoAsync(s));
        }
        /// <summary>
        /// شماره جدید سند نوع جاری را به دست می آورد
        /// </summary>
        /// <param name="dbs">نشست جاری گردش های مالی</param>
        /// <returns>شماره جدید سند نوع جاری را به دست می آورد</returns>
        public virtual async Task<int> GetNewDocNoAsync(DBSession dbs)
        {
            return await GetNewDocNoAsync(dbs.Session);
        }

        /// <summary>
        /// شماره جدید سند نوع جاری را به دست می آورد
        /// </summary>
        /// <param name="s">واسطه پایگاه داده نشست جاری نگارش</param>
        /// <returns>شماره جدید سند نوع جاری را به دست می آورد</returns>
        public virtual async Task<int> GetNewDocNoAsync(NHibernate.ISession s)
        {
            // The next number is one more than the largest in the same class within the fiscal
            // year and kind filter. When the query returns nothing, the result is 1.
            var str = "Select Max(OBJECT_ALIAS.GenericDoc.DocNo) From " + ClassName + " OBJECT_ALIAS";
            var docNoRangeCondition = DocNoRangeCondition.Format("OBJECT_ALIAS");
            if (!docNoRangeCondition.Empty())
                str += " where " + docNoRangeCondition;
            return Convert.ToInt32(await DBSession.GetFirstResultAsync(s, str)) + 1; 
        }
        /// <summary>
        /// نوع مبنای سند را تعیین کرده متناسب با شماره سند جاری را مشخص میکند
        /// </summary>
        /// <param name="docKind">نوع مبنا</param>
        public void SetDocKind(EDocKind docKind)
        {
            CalrenorOther.RunWithDBSession(dbs => SetDocKind(dbs, docKind), true);
        }

        public virtual void SetDocKind(DBSession dbs, EDocKind docKind)
        {
            // A new document simply takes the kind and a fresh number.
            if (IsNew)
            {
                DocKind = docKind; DocNo = GetNewDocNo(dbs);
                return;
            }
            // The stored kind and number are read from the database so an unchanged kind keeps its
            // existing number.
            var dt = (Array)dbs.GetFirstResult(string.Format("Select g.DocKind, g.DocNo From CGenericDoc g Where g.ID={0}",ID));
            int docNo = Convert.ToInt32(dt.GetValue(1));
            var xDocKind = (EDocKind)Convert.ToInt32(dt.GetValue(0));
            if (xDocKind != docKind)
            {    //نوع مبنا مغایر تغییر کرده است
                // When the kind changes, a new number is drawn unless the kind filter is ignored,
                // in which case the stored number is kept.
                DocKind = docKind;DocNo = IgnoreDocKindForDocTypeCondition?docNo:GetNewDocNo(dbs);
            }else
            {
                DocKind = xDocKind; DocNo = docNo;
            }
        }
        /// <summary>
        /// اعتبار سنجی شماره سند فعلی رمان ثبت
        /// </summary>
        public void ValidateDocNo()
        {
            CalrenorOther.RunWithDBSession(dbs => ValidateDocNo(dbs), true);
        }

        /// <summary>
        /// اعتبار سنجی شماره سند فعلی رمان ثبت
        /// </summary>
        /// <param name="dbs"> نشست پایگاه داده</param>
        public virtual void ValidateDocNo(DBSession dbs)
        {
            ValidateDocNo(dbs.Session);
        }

        /// <summary>
        /// اعتبار سنجی شماره سند فعلی زمان ثبت 
        /// </summary>
        /// <param name="s">واسطه پایگاه داده</param>
        public virtual void ValidateDocNo(NHibernate.ISession s)
        {
            if (DocNo == 0) throw new InvalidDocNoException(ConstStr.id("شماره وارد نشده است"));
            string errorMessage = "";
            if (ExistDocNo(s, ref errorMessage)) throw new DocNoExistException(errorMessage);
        }

        /// <summary>
        /// اعتبار سنجی تاریخ سند فعلی زمان ثبت
        /// </summary>
        public void ValidateDocDate()
        {
            CalrenorOther.RunWithDBSession(dbs => ValidateDocDate(dbs), true);
        }

        /// <summary>
        /// اعتبار سنجی تاریخ سند فعلی زمان ثبت
        /// </summary>
        /// <param name="dbs"> نشست پایگاه داده</param>
        public virtual void ValidateDocDate(DBSession dbs)
        {
            ValidateDocDate(dbs.Session);
        }

        /// <summary>
        /// اعتبار سنجی تاریخ سند فعلی زمان ثبت 
        /// </summary>
        /// <param name="s">واسطه پایگاه داده</param>
        public virtual void ValidateDocDate(NHibernate.ISession s)
        {
            if (DocDate.Empty()) throw new InvalidDocDateException(ConstStr.id("تاريخ وارد نشده است"));
            if (!DocDate.ValidDate()) throw new InvalidDocDateException(ConstStr.id("تاريخ نامعتبر است"));
            if (!IgnoreCurrentYearValidation) {
                // Out-of-year dates only raise an alert once; the flag is then set so later checks
                // skip it.
                if (CKernelMgr.Instance().CurrentYear?.Include(DocDate) == false)
                {
                    CMessengerMgr.Instance().ShowAlert(ConstStr.id("تاريخ در محدوده سال مالي جاري نيست"));
                    IgnoreCurrentYearValidation = true;
                }
            }
        }
        /// <summary>
        /// اعتبار سنجی ارز
        /// </summary>
        public virtual bool ValidateCurrency()
        {
            if (HasMultiCurrency == false) return true;

            string xMsg = "";
            if (CurrentCurrencyRate == 0) 
                xMsg += Environment.NewLine + ConstStr.id("نرخ ارز {0} را مشخص كنيد",
                    CurrencyUtility.CurrencyTitle(CurrentCurrency));

            foreach (CRcvPayDoc item in GenericDoc.DocItems)
            {
                if (item.CurrentCurrencyRate == 0)
                {
                    string xTempMsg = ConstStr.id("نرخ ارز {0} را مشخص كنيد",
                        CurrencyUtility.CurrencyTitle(item.CurrentCurrency));
                    // Each missing-rate message is added once, even when several rows use the same
                    // currency.
                    if (!xMsg.Contains(xTempMsg)) 
                        xMsg += Environment.NewLine + xTempMsg;
                }
            }
            if (xMsg.Empty()==false) throw new DocCurrencyException(xMsg);
            return true;
        }
        /// <summary>
        /// اعتبار سنجی نوع مبنای سند
        /// </summary>
        public virtual bool ValidateDocKind(DBSession dbs)
        {
            return ValidateDocKind(dbs.Session);
        }

        /// <summary>
        /// اعتبار سنجی نوع مبنای سند
        /// </summary>
        public virtual bool ValidateDocKind(NHibernate.ISession s)
        {
            // The kind match is checked only when kinds above User are in use.
            if (AccessMgr.Instance().UsedDocKind <= (int)EDocKind.User) return true;
            string xMsg = "";
            if (SubSb != null)
            {
                if (!CKernelMgr.IsMatchDocKind(DocKind,SubSb.DocKind))
                    xMsg += Environment.NewLine + ConstStr.id("شعبه تفصيلي {0} مطابقت ندارد !",SubSb.CodeName);
            }
            foreach (CRcvPayDoc item in GenericDoc.DocItems)
            {
                 if (item.SubSb != null)
                 {
                     if (!CKernelMgr.IsMatchDocKind(DocKind, item.SubSb.DocKind))
                         xMsg += Environment.NewLine + ConstStr.id("شعبه تفصيلي {0} در سطر {1} مطابقت ندارد",item.SubSb.CodeName,item.ItemNo);
                 }
            }
            if (xMsg.Empty()==false) throw new DocKindException(xMsg);
            return true;
        }

        /// <summary>
        /// اعتبار سنجی روش های دریافت پرداخت
        /// </summary>
        /// <param name="s">جلسه کاری</param>
        public virtual void ValidateDocItems(NHibernate.ISession s)
        {
            foreach (CRcvPayDoc item in GenericDoc.DocItems)
            {
                var str = item.Validate(s);
                if (!str.Empty()) AddValidationException(ConstStr.id("روشها سطر {0} : {1}", item.ItemNo, str));
            }
        }

        public virtual void ValidationExtra(NHibernate.ISession s)
        {
        }

        public override void OnValidate(NHibernate.ISession s)
        {
            // Each check runs in its own try so every validation failure is collected, not just
            // the first. Exceptions other than ValidationException still escape.
            try { ValidateDocDate(s); } catch (ValidationException ve) { AddValidationException(ve); }
            try { ValidateDocNo(s); } catch (ValidationException ve) { AddValidationException(ve); }
            try { ValidateCurrency(); } catch (ValidationException ve) { AddValidationException(ve); }
            try { ValidateDocKind(s); } catch (ValidationException ve) { AddValidationException(ve); }
            ValidateDocItems(s);
            try { ValidationExtra(s); } catch (ValidationException ve) { AddValidationException(ve); }
        }

        #region GenericDoc
        private CGenericDoc genericDoc;
        [Loggable(true,true)] public CGenericDoc GenericDoc 
        { 
            get { return genericDoc; } 
            set 
            { 
                genericDoc = value;
                // Keeps the back reference from the generic document to this document in sync.
                if (genericDoc!=null) genericDoc.ParentDoc=this;
            } 
        }

        public virtual int DocNo { get { return GenericDoc.DocNo; } set {  GenericDoc.DocNo = value; }  }

        public virtual string DocDate { get { return GenericDoc.DocDate; }  set {GenericDoc.DocDate=value; } }

        /// <summary>
        /// تاریخ تایید سند. این تاریخ در زمان تغییر وضعیت سند به تاییدی بصورت خودکار مشخص می شود
        /// </summary>
        public virtual string ConfirmDate { get { return GenericDoc.ConfirmDate; } set { GenericDoc.ConfirmDate = value; } }

        public string DocDateNo => GenericDoc.DocDateNo;

        public string DocNoKind => GenericDoc.DocNoKind;

        public EDocStatus DocStatus { get { return GenericDoc.DocStatus; } set { GenericDoc.DocStatus = value; } }

        public virtual string Comments { get { return GenericDoc.Comments; } set { GenericDoc.Comments = value; } }

        public ISet<CGenLdItem> GenLdItems { get { return GenericDoc.GenLdItems; } set { GenericDoc.GenLdItems = value; } }

        public bool HasGenldItems => GenericDoc?.HasGenldItems == true;

        /// <summary>
        /// سطرها
        /// </summary>
        public ISet<CTTMSBase> TTMSItems { get { return GenericDoc.TTMSItems; } set { GenericDoc.TTMSItems = value; } }

        /// <summary>
        /// عنوان وضعیت سند
        /// </summary>
        public virtual string DocStatusTitle { get { return GenericDoc.DocStatusTitle; } }

        /// <summary>
        /// سند مرجع
        /// </summary>
        public virtual CGenericDoc RefDoc { get { return GenericDoc.RefDoc; } set { GenericDoc.RefDoc = value; } }

        /// <summary>
        /// شناسه سند مرجع
        /// </summary>
        public int RefDocID { get { return RefDoc?.ID ?? 0; } set { RefDoc = value > 0 ? CPersistable.Get<CGenericDoc>(value) : null; } }

        /// <summary>
        /// شماره سند مرجع
        /// </summary>
        public int RefDocNo { get { return RefDoc?.DocNo ?? 0; } }

        /// <summary>
        /// تاریخ سند مرجع
        /// </summary>
        public string RefDocDate { get { return RefDoc?.DocDate ?? ""; } }

        /// <summary>
        /// ایجاد کننده سند
        /// </summary>
        public CAppUser Creator { get => GenericDoc.Creator; set => GenericDoc.Creator = value; }
        /// <summary>
        /// اصلاح کننده سند
        /// </summary>
        public CAppUser Editor { get => GenericDoc.Editor; set => GenericDoc.Editor = value; }
        /// <summary>
        /// تایید کننده سند
        /// </summary>
        public CAppUser Confirmer { get => GenericDoc.Confirmer; set => GenericDoc.Confirmer = value; }
        /// <summary>
        /// تائید کننده نهایی سند
        /// </summary>
        public CAppUser Observer { get => GenericDoc.Observer; set => GenericDoc.Observer = value; }

        /// <summary>
        /// نام ایجاد کننده سند
        /// </summary>
        public string CreatorName => GenericDoc.CreatorName;
        /// <summary>
        /// نام اصلاح کننده سند
        /// </summary>
        public string EditorName => GenericDoc.EditorName;
        /// <summary>
        /// نام تایید کننده سند
        /// </summary>

        public string ConfirmerName => GenericDoc.ConfirmerName;
        /// <summary>
        /// نام تائید کننده نهایی سند
        /// </summary>
        public string ObserverName => GenericDoc.ObserverName;


        public virtual string DocTypeTitle { get { return ConstStr.id("رويداد ژنريك"); } }
        /// <summary>
        /// عنوان نوع مبنا
        /// </summary>
        public string DocKindTitle => GenericDoc?.DocKindTitle;

        public string DocKindNum => GenericDoc?.DocKindNum;

        public virtual string DocTypeKindTitle => DocTypeTitle + (" " + DocKindTitle).TrimEnd();

        /// <summary>
        ///  توضیحات نمایشی سند
        /// </summary>
        public virtual string DocDescription
        {
            get { return DocTypeTitle + ((DocNo > 0) ? " " + DocNo.ToString() : "") + (" " + DocKindTitle).TrimEnd(); }
        }
        /// <summary>
        ///  روز وماه وسال/نوع سند/شماره سند 
        /// </summary>
        public virtual string DocDescriptionDate
        {
            get { return DocDescription + (!DocDate.Empty() ? " - '" + DocDate + "'" : ""); }
        }
        /// <summary>
        /// تعداد پیوست
        /// </summary>
        public int AttachmentCount { get; set; }
        /// <summary>
        /// تعداد پیوست
        /// </summary>
        public string AttachmentCountTitle => ConstStr.id("پيوستها {0}", AttachmentCount == 0?"...":" " + AttachmentCount.ToString());

        /// <summary>
        /// اضافه کردن سطر به ترازنامه سند فعلی
        /// </summary>
        /// <param name="xGenLdItem"> سطر جدید</param>
        /// <returns>سطر جدید ایجاد شده</returns>
        public CGenLdItem AddGenLdItem(DBSession dbs, CGenLdItem xGenLdItem,
            bool IgnoreCheckGenAccounts = false)
        {
            return GenericDoc.AddGenLdItem(dbs.Session, xGenLdItem, IgnoreCheckGenAccounts);
        }
        public CGenLdItem AddGenLdItem(NHibernate.ISession s, CGenLdItem xGenLdItem,
            bool IgnoreCheckGenAccounts = false)
        {
            return GenericDoc.AddGenLdItem(s, xGenLdItem, IgnoreCheckGenAccounts);
        }
        #endregion

        #region CanEdit CanDelete
        public override bool CanEdit
        {
            // An explicit override wins. Otherwise the generic document decides, and system
            // objects can never be edited.
            get { return _canEdit ?? ((GenericDoc?.CanEdit ?? base.CanEdit) && !IsSystemObj); }
            set { if (GenericDoc != null) GenericDoc.CanEdit = value; base.CanEdit = value; }
        }
        public override bool CanIdle
        {
            get { return _canIdle ?? (!IsNew && !IsIdle && CanEdit); }
            set { base.CanIdle = value; }
        }

        public override bool CanDelete
        {
            get { return _canDelete ?? ((GenericDoc?.CanDelete ?? base.CanDelete) && !IsSystemObj); }
            set { if (GenericDoc != null) GenericDoc.CanDelete = value; base.CanDelete = value; }
        }

        public virtual bool UserAllowInsert()
        {
            return true;
        }

        public virtual bool UserAllowConfirm()
        {
            return true;
        }

        public virtual bool UserAllowSomeEditOnConfirm()
        {
            return false;
        }

        public virtual bool AllowAutoGenerateGenLdItems()
        {
            return true;
        }
        #endregion
        #region UpTo DownTo
        public void UpToConfirm(bool generateGenldItems = false)
        {
            CalrenorOther.RunSync(() => UpToConfirmAsync(generateGenldItems));
        }

        public void UpToConfirm(DBSession dbs, bool generateGenldItems = false)
        {
            CalrenorOther.RunSync(() => UpToConfirmAsync(dbs, generateGenldItems));
        }
        public void UpToConfirm(NHibernate.ISession s, bool generateGenldItems = false)
        {
            CalrenorOther.RunSync(() => UpToConfirmAsync(s, generateGenldItems));
        }

        public async Task UpToConfirmAsync(bool generateGenldItems = false)
        {
            await CalrenorOther.DoAsyncWithDBSession(async dbs => await UpToConfirmAsync(dbs, generateGenldItems));
        }

        public async Task UpToConfirmAsync(DBSession dbs, bool generateGenldItems = false)
        {
            await UpToConfirmAsync(dbs.Session, generateGenldItems);
        }
        public async Task UpToConfirmAsync(NHibernate.ISession s, bool generateGenldItems = false)
        {
            await CKernelMgr.Instance().UpToConfirmAsync(s, (IFinDoc)this, generateGenldItems);
        }

        public void UpToObserved()
        {
            CalrenorOther.RunSync(() => UpToObservedAsync());
        }

        public void UpToObserved(DBSession dbs)
        {
            CalrenorOther.RunSync(() => UpToObservedAsync(dbs));
        }
        public void UpToObserved(NHibernate.ISession s)
        {
            CalrenorOther.RunSync(() => UpToObservedAsync(s));
        }

        public async Task UpToObservedAsync()
        {
            await CalrenorOther.DoAsyncWithDBSession(async dbs => await UpToObservedAsync(dbs));
        }

        public async Task UpToObservedAsync(DBSession dbs, CAppUser xCurrentUser = null)
        {
            await UpToObservedAsync(dbs.Session, xCurrentUser);
        }
        public async Task UpToObservedAsync(NHibernate.ISession s, CAppUser xCurrentUser = null)
        {
            await CKernelMgr.Instance().UpToObservedAsync(s, this, xCurrentUser);
        }

        public void DownToDraft(bool generateGenldItems = false)
        {
            CalrenorOther.RunSync(() => DownToDraftAsync(generateGenldItems));
        }

        public void DownToDraft(DBSession dbs, bool generateGenldItems = false)
        {
            CalrenorOther.RunSync(() => DownToDraftAsync(dbs, generateGenldItems));
        }
        public void DownToDraft(NHibernate.ISession s, bool generateGenldItems = false)
        {
            CalrenorOther.RunSync(() => DownToDraftAsync(s, generateGenldItems));
        }

        public async Task DownToDraftAsync(bool generateGenldItems = false)
        {
            await CalrenorOther.DoAsyncWithDBSession(async dbs => await DownToDraftAsync(dbs, generateGenldItems));
        }

        public async Task DownToDraftAsync(DBSession dbs, bool generateGenldItems = false)
        {
            await DownToDraftAsync(dbs.Session, generateGenldItems);
        }
        public async Task DownToDraftAsync(NHibernate.ISession s, bool generateGenldItems = false)
        {
            await CKernelMgr.Instance().DownToDraftAsync(s, (IFinDoc)this, generateGenldItems);
        }

        public void DownToConfirm()
        {
            CalrenorOther.RunSync(() => DownToConfirmAsync());
        }
        public void DownToConfirm(DBSession dbs)
        {
            CalrenorOther.RunSync(() => DownToConfirmAsync(dbs));
        }
        public void DownToConfirm(NHibernate.ISession s)
        {
            CalrenorOther.RunSync(() => DownToConfirmAsync(s));
        }

        public async Task DownToConfirmAsync()
        {
            await CalrenorOther.DoAsyncWithDBSession(async dbs => await DownToConfirmAsync(dbs));
        }

        public async Task DownToConfirmAsync(DBSession dbs)
        {
            await DownToConfirmAsync(dbs.Session);
        }
        public async Task DownToConfirmAsync(NHibernate.ISession s)
        {
            await CKernelMgr.Instance().DownToConfirmAsync(s, (IFinDoc)this);
        }

        #endregion UpTo DownTo
        /// <summary>
        ///  آنچه قبل از ویرایش سند باید انجام شود
        /// </summary>
        /// <param name="s">نشست فعلی کاری نگارش</param>
        /// <param name="usr">کاربر جاری</param>
        public virtual void PreSave(NHibernate.ISession s, CAppUser usr)
        {
            if (usr == null && !AppConfig.Instance().UseDBConfig)
                throw new CException(ConstStr.id("كاربر جاري نامشخص است"));
            // Saving is refused when the generated ledger lines are not balanced.
            if (!ChkGenldItems(s)) throw new CException(ConstStr.id("سند توليد شده موازنه نيست"));
            // A zero document amount defaults to the total debit.
            if (DocAmount == 0) DocAmount = DebitAmount;
            GenericDoc.SubSb = SubSb;
            if (Creator==null) Creator = usr;
            // The editor is recorded only for new or changed documents, including changes in child
            // items.
            if (IsNew || IsDirty(checkChildItems: true))
                Editor = usr;
        }

        /// <summary>
        /// ذخیره کردن سند جاری در پایگاه داده
        /// </summary>
        /// <param name="s">واسطه پایگاه داده</param>
        public override async Task SaveAsync(NHibernate.ISession s, object xCurrentUser = null)
        {
            if (xCurrentUser == null)
                xCurrentUser = AccessMgr.Instance().CurrentUser;
            PreSave(s, xCurrentUser as CAppUser);
            await base.SaveAsync(s, xCurrentUser);
            // After saving, the referenced document's parent is told about this derived document.
            if (RefDoc != null) await RefDoc?.LoadParentDocAsync(s);
            RefDoc?.ParentDoc?.DrivedDocSave(GenericDoc, s);
            if (!IgnoreDocNoOrder)
            {
                IList<int> checkOrderedDocNoList = checkOrderDocNo(s);
                if (checkOrderedDocNoList != null && checkOrderedDocNoList.Count > 0)
                    CMessengerMgr.Instance().ShowAlert(ConstStr.id("توالي شماره {0} ماقبل {1} رعايت نشده است",
                        DocTypeTitle, string.Join(",", checkOrderedDocNoList)));
            }
        }

        private IList<int> checkOrderDocNo(NHibernate.ISession s)
        {
            string qry = ""; string qryNotExist;
            IList<int> checkOrderedDocNoList;
            if (DocNo > 0 && !IgnoreDocNoOrder && CKernelMgr.Instance().IsCheckOrderDocNo)
            {
                try
                {
                    // Finds numbers greater than 1 in the same range whose predecessor is missing,
                    // which marks gaps in the sequence. Query errors are swallowed and produce no
                    // alert.
                    qryNotExist = "Select c2.GenericDoc.DocNo From " + ClassName + " c2 where" + Condition.Merge(string.Format(DocNoRangeCondition, "c2"), "c2.GenericDoc.DocNo=c1.GenericDoc.DocNo-1");
                    qry = "Select c1.GenericDoc.DocNo From " + ClassName + " c1 where " + Condition.Merge("c1.GenericDoc.DocNo > 1 ", string.Format(DocNoRangeCondition, "c1"), " not Exists("+qryNotExist+" )");
                    checkOrderedDocNoList = s.CreateQuery(qry).List<int>();
                }
                catch (System.Exception)
                {
                    checkOrderedDocNoList = null;
                }
            }
            else return null;
            return checkOrderedDocNoList;
        }
        /// <summary>
        /// حذف کردن سند جاری از پایگاه داده
        /// </summary>
        /// <returns>پاسخ عملیات حذف</returns>
        public override async Task DeleteAsync()
        {
            try
            {
                await base.DeleteAsync();
            }
            catch (Exception e)
            {
                // When deletion fails and another document references this one, a clearer message
                // is thrown; otherwise the original error is rethrown.
                if (DBOpr.GetSqlScaler("Select ID From GenericDoc Where RefDocID=" + ID.ToString()) != null)
                    throw new Exception(ConstStr.id("اين رويداد مرجع مستند(ات) ديگر مي باشد. جهت حذف اين رويداد همراه با مستندات وابسته از كليدهاي تركيبي Ctl+Shift+Del استفاده كنيد"));
                else throw e;
            }
        }
        public virtual void DrivedDocSave(CGenericDoc xDoc,NHibernate.ISession s)
        {
        }
        public virtual void DrivedDocDelete(CGenericDoc xDoc, NHibernate.ISession s)
        {
        }
        public virtual bool CanApproved {
            get { return DocStatus >= EDocStatus.Observed; }
        }
        /// <summary>
        /// ایجاد شماره سند و تاریخ
        /// </summary>
        public void SetDocNoDocDate()
        {
            CalrenorOther.RunWithDBISession(s => SetDocNoDocDate(s), true);
        }

        /// <summary>
        /// ایجاد شماره سند و تاریخ
        /// </summary>
        /// <param name="dbs"></param>
        public void SetDocNoDocDate(DBSession dbs)
        {
            SetDocNoDocDate(dbs.Session);
        }

        /// <summary>
        /// ایجاد شماره سند و تاریخ
        /// </summary>
        /// <param name="s"></param>
        public void SetDocNoDocDate(NHibernate.ISession s)
        {
            int docNo = 0; string docDate = "";
            CKernelMgr.Instance().GetDocNoDocDate(s, this, ref docNo, ref docDate);
            DocNo = docNo;
            // An existing date is kept, and only an empty date takes the suggested one.
            DocDate =  DocDate.Empty() ? docDate : DocDate;
        }
        /// <summary>
        /// گرفتن نرخ برابری ارز معین شده 
        /// </summary>
        /// <param name="xCurrency">نوع ارز</param>
        /// <returns>نرخ ارز</returns>
        public double GetCurrencyRate(ECurrency xCurrency)
        {
            return CurrencyUtility.GetCurrencyRate(CurrencyAgreementRate, xCurrency, DocDate);
        }
        /// <summary>
        /// گرفتن نرخ برابری ارز معین شده 
        /// </summary>
        /// <param name="xCurrency">نوع ارز</param>
        /// <returns>نرخ ارز</returns>
        public double GetCurrencyRate(NHibernate.ISession s, ECurrency xCurrency)
        {
            return CurrencyUtility.GetCurrencyRate(CurrencyAgreementRate, xCurrency, DocDate, s);
        }

        /// <summary>
        /// تنظیم میزان نرخ ارز معین شده 
        /// </summary>
        /// <param name="xCurrency">نوع ارز</param>
        /// <param name="rate">نرخ جدید</param>
        public void SetCurrencyRate(ECurrency xCurrency, double rate)
        {
            CurrencyAgreementRate = CurrencyUtility.SetCurrencyRate(CurrencyAgreementRate, xCurrency, rate);
        }
        /// <summary>
        /// اضافه کردن سطر به ترازنامه سند فعلی
        /// </summary>
        /// <param name="dbs">نشست کاری جاری</param>
        /// <param name="xAccount"> معین حساب</param>
        /// <param name="xPlace"> محل تفصیلی گردش مالی</param>
        /// <param name="xCenter">مرکز تفصیلی گردش مالی</param>
        /// <param name="xProject"> پروژه تفصیلی گردش مالی</param>
        /// <param name="xSubSb">شعبه تفصیلی گردش مالی</param>
        /// <param name="xDebit"> میزان بدهکار</param>
        /// <param name="xCredit">میزان بستانکار</param>
        /// <param name="xDsc">توضیحات سطر</param>
        /// <param name="xDocRefNo">شماره سند مرجع در ترازنامه</param>
        /// <returns>سطر جدید ایجاد شده</returns>
        public CGenLdItem AddGenLdItem(DBSession dbs, CAccount xAccount, CPlace xPlace, CCenter xCenter, 
            CProject xProject, CSubSb xSubSb, double xDebit, double xCredit, string xDsc, string xDocRefNo = null, 
            int xSubjectID=0, ECurrency xCurrency = ECurrency.None, bool xIgnoreCheckGenAccounts = false,
            IDoc xDocForCurrencyExchange=null)
        {
            return AddGenLdItem(dbs.Session, xAccount, xPlace, xCenter, xProject, xSubSb, 
                xDebit, xCredit, xDsc, xDocRefNo, xSubjectID, xCurrency, xIgnoreCheckGenAccounts, 
                xDocForCurrencyExchange);
        }

        /// <summary>
        /// اضافه کردن سطر به ترازنامه سند فعلی
        /// </summary>
        /// <param name="s">نشست کاری جاری</param>
        /// <param name="xAccount"> معین حساب</param>
        /// <param name="xPlace"> محل تفصیلی گردش مالی</param>
        /// <param name="xCenter">مرکز تفصیلی گردش مالی</param>
        /// <param name="xProject"> پروژه تفصیلی گردش مالی</param>
        /// <param name="xSubSb">شعبه تفصیلی گردش مالی</param>
        /// <param name="xDebit"> میزان بدهکار</param>
        /// <param name="xCredit">میزان بستانکار</param>
        /// <param name="xDsc">توضیحات سطر</param>
        /// <param name="xDocRefNo">شماره سند مرجع در ترازنامه</param>
        /// <returns>سطر جدید ایجاد شده</returns>
        public CGenLdItem AddGenLdItem(NHibernate.ISession s, CAccount xAccount, CPlace xPlace, CCenter xCenter, 
            CProject xProject, CSubSb xSubSb, double xDebit, double xCredit, string xDsc, string xDocRefNo = null, 
            int xSubjectID=0, ECurrency xCurrency = ECurrency.None, bool xIgnoreCheckGenAccounts = false,
            IDoc xDocForCurrencyExchange = null)
        {
            // The rounding carry restarts with the first ledger line of a document, so leftover
            // from earlier documents is never pushed into this one.
            if (GenLdItems.Count == 0) rndErr = 0;
            double rate = 1, lastRate=1;
            if (CKernelMgr.Instance().UseMultiCurrency)
            {
                // A currency other than None and the base currency needs both the document and the
                // account to allow multiple currencies. Otherwise it throws before any line is
                // built.
                bool anotherCurrency = xCurrency != ECurrency.None && xCurrency != CurrencyUtility.GetBaseCurrency();
                if (anotherCurrency && HasMultiCurrency == false)
                    throw new Exception(ConstStr.id("خطا نوع ارز ارتيكل: در {0} براي ارتيكل ارزي {1} معتبر نمي باشد!", DocDescription,xCurrency));
                if (anotherCurrency && xAccount.HasMultiCurrency == false)
                    throw new Exception(ConstStr.id("خطا نوع ارز ارتيكل: در {0} براي ارتيكل با معين {1} ارز {2} معتبر نمي باشد!", 
                        DocDescription, xAccount.CodeName, xCurrency));
                if (!anotherCurrency)
                {
                    // A line with no currency takes the document's currency first and then the
                    // base currency, so the rate lookup always gets a concrete currency.
                    if (xCurrency == ECurrency.None) xCurrency = CurrentCurrency;
                    if (xCurrency == ECurrency.None) xCurrency = CurrencyUtility.GetBaseCurrency();
                }
                // Both rates start equal, so without a source document for the exchange no
                // rate-change line is ever produced.
                rate = lastRate=GetCurrencyRate(s, xCurrency);
                if (xDocForCurrencyExchange != null 
                    && xDocForCurrencyExchange.CurrentCurrency != ECurrency.None 
                    && xDocForCurrencyExchange.CurrentCurrency != CKernelMgr.Instance().BaseCurrencyType)
                {
                    // Prefer the last exchange rate between the source document's date and this
                    // document's date. A result of zero means none was found, so fall back to the
                    // source document's own agreed rate.
                    lastRate = CurrencyUtility.GetLastExchangeRate(xDocForCurrencyExchange.DocDate, DocDate,xDocForCurrencyExchange.CurrentCurrency, s);
                    if (lastRate==0)
                    {
                        lastRate = CurrencyUtility.GetCurrencyRate(xDocForCurrencyExchange.CurrencyAgreementRate, xDocForCurrencyExchange.CurrentCurrency, xDocForCurrencyExchange.DocDate, s);
                    }
                }
            }
            var xGenLdItem = new CGenLdItem()
            {
                Account = xAccount,
                Place = xPlace,
                Center = xCenter,
                Project = xProject,
                SubSb = xSubSb,
                Debit = (HasMultiCurrency ? (xDebit * rate) : xDebit).CalrenorRound(CKernelMgr.Instance().DecimalDigits, ref rndErr, true),
                Credit = (HasMultiCurrency ? (xCredit * rate) : xCredit).CalrenorRound(CKernelMgr.Instance().DecimalDigits, ref rndErr, false),
                CurrentCurrency = (HasMultiCurrency && !xAccount.HasMultiCurrency) ? CurrencyUtility.GetBaseCurrency(): xCurrency,
                DebitCurrencyAmount = Math.Round((HasMultiCurrency && !xAccount.HasMultiCurrency) ? (xDebit * rate) : xDebit, CKernelMgr.Instance().CurrencyDecimalDigits),
                CreditCurrencyAmount = Math.Round((HasMultiCurrency && !xAccount.HasMultiCurrency) ? (xCredit * rate) : xCredit, CKernelMgr.Instance().CurrencyDecimalDigits),
                Dsc = xDsc.MaxLen(1000),
                ItemDate = DocDate,
                DocRefNo = xDocRefNo,
                SubjectID=xSubjectID
            };
            xGenLdItem.CorrectDebitCredit();
            // A line with neither a positive debit nor a positive credit after correction is
            // dropped, and the method returns null. Callers must allow for a null result.
            if (!CKernelMgr.IsPosetive(xGenLdItem.Debit) && !CKernelMgr.IsPosetive(xGenLdItem.Credit))
            {
                return null;
            }
            AddGenLdItem(s, xGenLdItem, xIgnoreCheckGenAccounts);
            // An adjustment is needed only when the rate of the source document differs from this
            // document's rate for the currency.
            if (rate != lastRate)
            {
                // The rounded base amount differs from the currency amount valued at the source
                // document's rate; the difference is taken out of Debit so the line matches that
                // rate. For example, Debit 1050 with currency amount 10 at rate 100 gives a remain
                // of 50 and a Debit of 1000.
                var remain = Math.Round(xGenLdItem.Debit - xGenLdItem.Credit - Math.Round((xGenLdItem.DebitCurrencyAmount - xGenLdItem.CreditCurrencyAmount)*lastRate, CKernelMgr.Instance().DecimalDigits), CKernelMgr.Instance().DecimalDigits);
                xGenLdItem.Debit = Math.Round(xGenLdItem.Debit - remain, CKernelMgr.Instance().DecimalDigits);
                xGenLdItem.CorrectDebitCredit();
                // The remain is booked as a separate line on the rate-change account so the
                // document stays balanced. CorrectDebitCredit moves a negative remain to the
                // credit side. This call goes through AddGenLdItem, which returns null when the
                // amount rounds to zero, so the chained call is skipped for a zero remain.
                AddGenLdItem(s, CKernelMgr.Instance().CurrencyRateChangeAccount, null, null, null, null, 
                    remain, 0, ConstStr.id("تسعير") + " : " + xDsc, xDocRefNo, xSubjectID, CurrencyUtility.GetBaseCurrency())
                    ?.CorrectDebitCredit();
            }
            return xGenLdItem;
        }

        /// <summary>
        /// اعتبار سنجی تراز سند: مطابقت بدهکار و بستانکار سند جاری چک می شود
        /// </summary>
        /// <param name="s">سشن جاری</param>
        /// <returns>وضعیت اعتبار سنجی</returns>
        public bool ChkGenldItems(NHibernate.ISession s)
        {
            return GenericDoc.ChkGenldItems(s);
        }

        /// <summary>
        /// اقلام سند جاری را بر اساس فیلدهای طرف حساب و شعبه تفصیلی بررسی و تجمیع می کند
        /// </summary>
        /// <param name="s"></param>
        public void BrfGenLdItems(NHibernate.ISession s)
        {
            GenericDoc.BrfGenLdItems(s);
        }

        /// <summary>
        /// اقلام سند جاری را بر اساس فیلدهای طرف حساب و شعبه تفصیلی بررسی و تجمیع می کند
        /// </summary>
        /// <param name="dbs"></param>
        public void BrfGenLdItems(DBSession dbs)
        {
            GenericDoc.BrfGenLdItems(dbs?.Session);
        }

        /// <summary>
        /// رخدادهای صدور سند در پرونده لاگ ثبت می شود
        /// </summary>
        public virtual void ChangeStatusLog(NHibernate.ISession s)
        {
            Log.AddLog(LogSystem, LogDocTitle, LogDocDate, LogDocNo,
                ConstStr.id("وضعيت: ") + DocStatusTitle, ELogAction.UpdateRec, ID, GetLogState(true), s);
        }
        protected void ChangeStatusLog()
        {
            // Logging is suspended while the status entry is written in a separate session, and it
            // is always resumed afterwards.
            SuspendLogging();
            try
            {
                var dbs = new DBSession();
                ChangeStatusLog(dbs.Session);
                dbs.Commit();
            }
            finally
            {
                ResumeLogging();
            }
        }

        /// <summary>
        /// کیف محتوایی از اقلام ژنرال لجر مرتب شده
        /// </summary>
        public System.Collections.Generic.IList<IGenLdItem> GenLdItemsSorted()
        {
            var list = new List<IGenLdItem>(GenLdItems);
            list.Sort(new GenLdItemComparer());
            return list;
        }
        /// <summary>
        /// گرفتن سند جاری بر اساس شناسه سند مرجع
        /// </summary>
        /// <param name="xParentDocType">نوع سند</param>
        /// <param name="xRefDocID">شناسه سند مرجع</param>
        /// <returns>در صورتی که یافت شود سند مربوطه </returns>
        public static CFinDoc GetByRefDoc(Type xParentDocType, int xRefDocID)
        {
            DBSession dbs = new DBSession();
            var doc = dbs.GetFirstResult("select d from " + xParentDocType + " d where d.GenericDoc.RefDoc.ID = " + xRefDocID.ToString()) as CFinDoc;
            dbs.Close();
            return doc;
        }
        /// <summary>
        /// بررسی تکراری بودن شماره سند جاری
        /// </summary>
        /// <returns></returns>
        public bool ExistDocNo()
        {
            var dbs = new DBSession();
            try
            {
                return ExistDocNo(dbs);
            }
            finally
            {
                dbs.Close();
            }
        }
        /// <summary>
        /// بررسی تکراری بودن شماره سند جاری
        /// </summary>
        /// <param name="dbs"></param>
        /// <returns></returns>
        public bool ExistDocNo(DBSession dbs)
        {
            return ExistDocNo(dbs.Session);
        }

        /// <summary>
        /// اعتبارسنجی شماره سند بر اساس واسط
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public bool ExistDocNo(NHibernate.ISession s)
        {
            string msg = "";
            return ExistDocNo(s, this, DocNo, ref msg);
        }
        /// <summary>
        /// اعتبارسنجی شماره سند مالی خاص: اگر شماره سند درست نیست متن آن را باز می گرداند
        /// </summary>
        /// <param name="msg">متن در صورت بروز خطا</param>
        /// <returns></returns>
        public bool ExistDocNo(ref string msg)
        {
            var dbs = new DBSession();
            try
            {
                return ExistDocNo(dbs, ref msg);
            }
            finally
            {
                dbs.Close();
            }
        }
        /// <summary>
        /// اعتبارسنجی شماره سند مالی خاص: اگر شماره سند درست نیست متن آن را باز می گرداند
        /// </summary>
        /// <param name="dbs"></param>
        /// <param name="msg">متن در صورت بروز خطا</param>
        /// <returns></returns>
        public bool ExistDocNo(DBSession dbs,ref string msg)
        {
            return ExistDocNo(dbs, this, DocNo, ref msg);
        }
        /// <summary>
        /// اعتبارسنجی شماره سند مالی خاص: اگر شماره سند درست نیست متن آن را باز می گرداند
        /// </summary>
        /// <param name="s"></param>
        /// <param name="msg">متن در صورت بروز خطا</param>
        /// <returns></returns>
        public bool ExistDocNo(NHibernate.ISession s, ref string msg)
        {
            return ExistDocNo(s, this, DocNo, ref msg);
        }
        /// <summary>
        /// اعتبارسنجی شماره سند مالی خاص
        /// </summary>
        /// <param name="doc">نوع سند</param>
        /// <param name="docno">شماره سند</param>
        /// <param name="msg">متن در صورت بروز خطا</param>
        /// <returns>
        /// اگر سند با شماره خواسته شده وجود داشت برگردان) درست
        /// اگر وجود نداشت) نادرست</returns>
        public static bool ExistDocNo(IFinDoc doc, int docno, ref string msg)
        {
            var dbs = new DBSession();
            try
            { 
                return ExistDocNo(dbs, doc, docno, ref msg);
            }
            finally
            {
                dbs.Close();
            }
        }
        /// <summary>
        /// اعتبارسنجی شماره سند مالی خاص
        /// </summary>
        /// <param name="dbs">جلسه کاری واسطه پایگاه داده</param>
        /// <param name="doc">نوع سند</param>
        /// <param name="docno">شماره سند</param>
        /// <param name="msg">متن در صورت بروز خطا</param>
        /// <returns>
        /// اگر سند با شماره خواسته شده وجود داشت برگردان) درست
        /// اگر وجود نداشت) نادرست</returns>
        public static bool ExistDocNo(DBSession dbs, IFinDoc doc, int docno, ref string msg)
        {
            return ExistDocNo(dbs.Session, doc, docno, ref msg);
        }
        /// <summary>
        /// اعتبارسنجی شماره سند مالی خاص
        /// </summary>
        /// <param name="s">جلسه کاری واسطه پایگاه داده</param>
        /// <param name="doc">نوع سند</param>
        /// <param name="docno">شماره سند</param>
        /// <param name="msg">متن در صورت بروز خطا</param>
        /// <returns>
        /// اگر سند با شماره خواسته شده وجود داشت برگردان) درست
        /// اگر وجود نداشت) نادرست</returns>
        public static bool ExistDocNo(NHibernate.ISession s, IFinDoc doc, int docno, ref string msg)
        {
            // The search excludes this document's own ID, so saving a document again does not
            // report its own number as a duplicate.
            if (GetDocIDByDocNo(s, doc, docno) > 0)
            {
                msg = ConstStr.id("شماره {0} تكراري است", docno);
                return true;
            }
            return false;
        }
        /// <summary>
        /// شماره سند
        /// </summary>
        /// <param name="doc">سند</param>
        /// <param name="docno">شماره سند</param>
        /// <returns>کد سند</returns>
        public static int GetDocIDByDocNo(IFinDoc doc, int docno)
        {
            var dbs = new DBSession();
            try
            {
                return GetDocIDByDocNo(dbs, doc, docno);
            }
            finally
            {
                dbs.Close();
            }
        }
        /// <summary>
        /// گرفتن سند جاری بر اساس شماره سند
        /// </summary>
        /// <param name="dbs">جلسه کاری</param>
        /// <param name="doc">نوع سند</param>
        /// <param name="docno">شماره سند</param>
        /// <returns>شناسه سند</returns>
        public static int GetDocIDByDocNo(DBSession dbs, IFinDoc doc, int docno)
        {
            return GetDocIDByDocNo(dbs.Session, doc, docno);
        }
        /// <summary>
        /// گرفتن سند جاری بر اساس شماره سند
        /// </summary>
        /// <param name="s">جلسه کاری</param>
        /// <param name="doc">نوع سند</param>
        /// <param name="docno">شماره سند</param>
        /// <returns>شناسه سند</returns>
        public static int GetDocIDByDocNo(NHibernate.ISession s, IFinDoc doc, int docno)
        {
            // A null document or a zero number is never treated as existing.
            if (doc == null || docno == 0) return 0;
            var cnd = Condition.Merge(
                Condition.MakeNumericNotEqual("OBJECT_ALIAS", doc.ID),
                Condition.MakeNumeric("GD_ALIAS.DocNo", docno),
                string.Format(doc.DocNoRangeCondition, "OBJECT_ALIAS").Replace("OBJECT_ALIAS.GenericDoc", "GD_ALIAS")
                );
            return Convert.ToInt32(DBSession.GetFirstResult(s,
                "Select GD_ALIAS.ID From " + doc.ClassName + " OBJECT_ALIAS \r\n                left join OBJECT_ALIAS.GenericDoc GD_ALIAS \r\n                Where " + cnd));
        }

        public virtual bool OnChangeStatusControlRefDoc 
        {
            get { return true; }
        }

        public virtual void OnChangeStatus(NHibernate.ISession s, EDocStatus fromStatus, EDocStatus toStatus, 
            bool generateGenldItems = false)
        {
        }

        /// <summary>
        /// ابطال سند و پاک کردن اقلام آن
        /// </summary>
        /// <param name="s"></param>
        public override void SetIdle(NHibernate.ISession s)
        {
            // Voiding needs a document that is not already void and that CanIdle allows. A new
            // document is saved first so the void is persisted against a real record.
            if (IsIdle)
                throw new Exception(ConstStr.id("{0} قبلا باطل شده است.", DocDescription));
            if (!CanIdle) throw new Exception(
                ConstStr.id("ابطال {0} ممكن نيست زيرا در وضعيت {1} مي باشد و ابطال تنها در وضعيت پيش نويس ممكن مي باشد.", DocDescription, DocStatusTitle));
            if (IsNew) Save(s);
            // Items, ledger lines and row items are cleared before the base marks the document
            // void.
            if (GenericDoc?.DocItems != null) GenericDoc.DocItems.Clear();
            GenLdItems?.Clear();
            TTMSItems?.Clear();
            base.SetIdle(s);
        }
        public static int GetPrevDocID(IDoc doc, string xCnd) { return GetPrevOrNextDocID(doc, xCnd); }
        public static int GetPrevDocID(DBSession dbs, IDoc doc, string xCnd) { return GetPrevOrNextDocID(dbs,doc, xCnd); }
        public static int GetNextDocID(IDoc doc, string xCnd) { return GetPrevOrNextDocID(doc, xCnd,false); }
        public static int GetNextDocID(DBSession dbs, IDoc doc, string xCnd) { return GetPrevOrNextDocID(dbs, doc, xCnd, false); }

        public int GetPrevDocID(string cnd)
        {
            return GetPrevDocID(this, cnd);
        }
        public int GetPrevDocID(DBSession dbs, string cnd)
        {
            return GetPrevDocID(dbs, this, cnd);
        }

        public int GetNextDocID(string cnd)
        {
            return GetNextDocID(this, cnd);
        }

        public int GetNextDocID(DBSession dbs, string cnd)
        {
            return GetNextDocID(dbs, this, cnd);
        }
        private static int GetPrevOrNextDocID(IDoc doc, string xCnd, bool prev = true)
        {
            DBSession dbs = new DBSession();
            try
            {
                return GetPrevOrNextDocID(dbs, doc, xCnd, prev);
            }
            finally
            {
                dbs.Close();
            }
        }

        private static int GetPrevOrNextDocID(DBSession dbs, IDoc doc, string xCnd, bool prev = true)
        {
            // A saved document's number is read from the database, so navigation uses the stored
            // value, not unsaved edits.
            int DocNo = doc.IsNew ? doc.GenericDoc.DocNo : CPersistable.Get<int, CGenericDoc>(dbs, 
                new QueryParam() { Select = "{0}.DocNo", Condition = "{0}=" + doc.ID.ToString() });
            // Previous and next mean the nearest lower or higher number within the same fiscal
            // year and kind, ordered in the matching direction.
            string condition = Condition.Merge(xCnd, doc.DocNoRangeCondition, doc.GetUserCondition(),
                prev ? Condition.MakeNumericLessThan("{0}.GenericDoc.DocNo", DocNo) : Condition.MakeNumericGreaterThan("{0}.GenericDoc.DocNo", DocNo))
                + " order by {0}.GenericDoc.DocNo " + (prev ? "Desc" : "Asc");
            return CPersistable.Get<int>(dbs, doc.GetType(), new QueryParam() { Select = "{0}.ID", Condition = condition });
        }

        #region ILoggable
        public virtual string LogSystem => "BOOK";
        public virtual string LogDocTitle => DocTypeTitle;
        public string LogDocDate => DocDate;
        public virtual long LogDocNo => DocNo;
        public override string LogDescription => GenericDoc?.LogDescription;
        public override string FullLogDescription => GenericDoc?.FullLogDescription;
        #endregion

        #region MultiCurrency

        public virtual bool HasMultiCurrency
        {
            get { return hasMultiCurrency; }
            // Multi-currency can be turned on only when the system enables it.
            set { hasMultiCurrency = value && CKernelMgr.Instance().UseMultiCurrency; }
        }
        public string CurrencyType { get; set; }
        /// <summary>
        ///   نوع ارز مبنا
        /// </summary>
        public virtual ECurrency CurrentCurrency
        {
            get { return GenericDoc.CurrentCurrency; }
            set { GenericDoc.CurrentCurrency = value; }
        }

        /// <summary>
        /// توافق نرخ حسب دوره ای مورد توافق طرفین و نوع آن
        /// </summary>
        public string CurrencyAgreementRate
        {
            get { return GenericDoc.CurrencyAgreementRate; }
            set { GenericDoc.CurrencyAgreementRate = value; }
        }

        public bool hasMultiCurrency;
        public string currentCurrencySymbol;

        public string CurrentCurrencySymbol
        {
            get { return CurrencyUtility.GetSymbolCurrency(CurrentCurrency); }
            set
            {
                currentCurrencySymbol = value;
                if (!currentCurrencySymbol.Empty())
                    CurrentCurrency = CurrencyUtility.GetCurrencyBySymbol(currentCurrencySymbol, false);
            }
        }

        public string CurrentCurrencyTitle => CurrencyUtility.CurrencyTitle(CurrentCurrency);
        public double CurrentCurrencyRate => GenericDoc.CurrentCurrencyRate;
        public double DebitCurrencyAmount { get; set; }
        public double CreditCurrencyAmount { get; set; }
        #endregion
        public List<ECurrency> CurrencyTypeList
        {
            get
            {
                return CurrencyUtility.GetCurrenciesList(CurrencyType);
            }
        }
        #region بخش اشتراک دو متد ذیل که قفل برای ذخیره سند می باشد 
        static readonly Dictionary<string, object> _LockForSaveDic = new Dictionary<string, object>();
        static readonly List<string> _LockForSaveKeys = new List<string>();
        /// <summary>
        /// قفل بدست آوردن دسترسی به ذخیره سازی سند
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static object GetLockForSave(IFinDoc doc)
        {
            // All access to the dictionary and the key list goes through this lock, because
            // neither collection is thread-safe.
            lock (_LockForSaveDic)
            {
                // The lock key combines the document type with its fiscal-year range condition, so
                // documents numbered in the same sequence share one lock object.
                var key = doc.DocType + "///where///" + doc.DocNoRangeCondition;
                object o;
                if (_LockForSaveDic.TryGetValue(key, out o))
                    return o;
                else
                {
                    // The cache is limited to about 10000 keys. The oldest key is evicted in
                    // insertion order, and a later request for that key gets a fresh object.
                    if (_LockForSaveDic.Count > 10000)
                    {
                        var removeKey = _LockForSaveKeys.First();
                        _LockForSaveKeys.RemoveAt(0);
                        _LockForSaveDic.Remove(removeKey);

                    }
                    o = new object();
                    _LockForSaveKeys.Add(key);
                    _LockForSaveDic.Add(key, o);
                    return o;
                }
            }
        }
        #endregion
    }
}
