/*
 * Models a tax invoice as a financial document with seller, buyer, totals, payment, export and
 * contract fields plus item and payment rows. Access filtering and numbering ranges are keyed on
 * Tins. Validation has two steps: ValidateDocDate rejects future dates on new documents, and
 * ValidationExtra checks Ins, Inp, Tins, the buyer fields by Tob, and every item and payment row,
 * collecting messages as it goes. Save validates and saves, then moves linked documents forward;
 * Delete allows only unsent or failed documents and may return the linked sale document to draft
 * afterwards.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Resource;
using NHibernate;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Solvorio.TaxGov
{
    public class CTaxGovDoc : Kernel.CFinDoc
    {
        public override string GetUserCondition(string alias = "{0}", IUser usr = null)
        {
            return UserCondition(alias, usr);
        }

        /// <summary>
        /// Takes the sale agent user filter and renames its LoginName column to Tins, so
        /// '{0}.LoginName' becomes '{0}.Tins' and tax documents are matched on Tins; an empty
        /// filter is returned unchanged.
        /// </summary>
        public static string UserCondition(string alias = "{0}", IUser usr = null)
        {
            string result = CPersonMgr.GetFactory<ISaleAgent>().GetUserCondition(alias, usr, false, false);
            if (!result.Empty())
            {
                result = result.Replace(".LoginName", ".Tins");
            }

            return result;
        }

        /// <summary>
        /// The date argument is ignored: numbering ranges are separated by Tins only, not by date.
        /// </summary>
        public override string GetDocNoRangeCondition(string xDocDate)
        {
            return Condition.Merge(
                Condition.Make("{0}.Tins", this.Tins));
        }

        public ETaxGovDocInty? Inty { get; set; }
        public string IntyTitle
        {
            get => Inty.HasValue ? Inty.GetEnumDescription() : "-";
        }

        public string RcvTypeTitle
        {
            // Only Type1 documents show their own Setm description; any other Inty, including
            // none, shows the Paid description.
            get => Inty switch
            {
                ETaxGovDocInty.Type1 => Setm.GetEnumDescription(),
                _ => ETaxGovDocSetm.Paid.GetEnumDescription()
            };
        }

        public ETaxGovDocSendStatus SendStatus { get; set; }
        public string SendStatusTitle
        {
            get => SendStatus.GetEnumDescription();
        }

        public string SndUID { get; set; }
        public string SndRID { get; set; }
        public string ConRID { get; set; }
        public string InqData { get; set; }
        public int SndErrs { get; set; }
        public int SndWarns { get; set; }

        public string Taxid { get; set; }
        public string Crn { get; set; }
        public long Indatim { get; set; }
        public long Indati2m { get; set; }
        public string Inno { get; set; }
        public string Irtaxid { get; set; }
        public ETaxGovDocInp? Inp { get; set; }
        public ETaxGovDocIns Ins { get; set; }
        public string InsTitle
        {
            get => Ins.GetEnumDescription();
        }
        public string Tins { get; set; }
        // فروشنده

        public ETaxGovDocTob Tob { get; set; }
        public string Bid { get; set; }
        public string Tinb { get; set; }
        public string Bpc { get; set; }

        // خریدار
        public decimal? Tprdis { get; set; }
        public decimal? Tdis { get; set; }
        public decimal? Tadis { get; set; }
        public decimal? Tvam { get; set; }
        public decimal? Todam { get; set; }
        public decimal? Tbill { get; set; }

        // مالی
        public ETaxGovDocSetm Setm { get; set; }
        public decimal? Cap { get; set; }
        public decimal? Insp { get; set; }
        public decimal? Tvop { get; set; }

        // صادرات
        public string Sbc { get; set; }
        public string Bbc { get; set; }
        public decimal? Tonw { get; set; }
        public decimal? Torv { get; set; }
        public decimal? Tocv { get; set; }

        // قرارداد
        public string Scc { get; set; }
        public string Cdcn { get; set; }
        public int Cdcd { get; set; }

        public virtual ISet<CTaxGovDocItem> Items { get; set; }
        public virtual ISet<CTaxGovDocPayItem> PayItems { get; set; }

        public DateTime SentAt { get; set; }

        /// <summary>
        /// After loading, both row sets are wrapped with BindingSet.ConvertFrom, sorted ascending
        /// by RowNo and left sortable. The enumerator resets are skipped when a set is null.
        /// </summary>
        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);

            Items?.GetEnumerator().Reset();
            var sortedItems = BindingSet<CTaxGovDocItem>.ConvertFrom(this.Items);
            sortedItems.ApplySort("RowNo", ListSortDirection.Ascending);
            sortedItems.AllowSorting = true;

            PayItems?.GetEnumerator().Reset();
            var sortedPayItems = BindingSet<CTaxGovDocPayItem>.ConvertFrom(this.PayItems);
            sortedPayItems.ApplySort("RowNo", ListSortDirection.Ascending);
            sortedPayItems.AllowSorting = true;
        }

        /// <summary>
        /// Always returns true and the setter discards any value, so this override cannot be
        /// switched off.
        /// </summary>
        public override bool IgnoreCurrentYearValidation { get => true; set { } }

        /// <summary>
        /// Only new documents whose Ins is not InsIdle are checked for a future date.
        /// </summary>
        public override void ValidateDocDate(ISession s)
        {
            base.ValidateDocDate(s);
            if (this.IsNew)
            {
                if (this.Ins != ETaxGovDocIns.InsIdle)
                {
                    // Compares the date text with today's Shamsi date as strings; a null DocDate
                    // becomes an empty string, which sorts before any date and so passes.
                    if (String.Compare(this.DocDate ?? "", CalrenorDateTime.ShamsiToday()) > 0)
                    {
                        // تاريخ آتي مجاز نيست
                        AddValidationException("تاريخ آتي مجاز نيست".Translate());
                    }
                }
            }
        }

        /// <summary>
        /// Messages are added rather than thrown, so one call reports every problem it finds. Buyer
        /// checks apply only to Type1 InsOrigin documents; item and payment checks apply to every
        /// Ins except InsIdle.
        /// </summary>
        public override void ValidationExtra(ISession s)
        {
            if (!Enum.IsDefined(typeof(ETaxGovDocIns), this.Ins))
            {
                // موضوع صورتحساب معتبر نيست
                AddValidationException("موضوع صورتحساب معتبر نيست".Translate());
            }
            else if (this.Ins == ETaxGovDocIns.InsOrigin)
            {
                // Inp is required only for InsOrigin; for other defined Ins values it may be
                // empty.
                if (!this.Inp.HasValue || !Enum.IsDefined(typeof(ETaxGovDocInp), this.Inp))
                {
                    // الگو صورتحساب معتبر نيست
                    AddValidationException("الگو صورتحساب معتبر نيست".Translate());
                }
            }

            // Tins is checked for every document, whatever its type or subject.
            if (!CalrenorOther.ValidateEconomyCode(this.Tins))
            {
                // شماره اقتصادي فروشنده معتبر نيست
                AddValidationException("شماره اقتصادي فروشنده معتبر نيست".Translate());
            }

            if (this.Inty == ETaxGovDocInty.Type1 && this.Ins == ETaxGovDocIns.InsOrigin)
            { 
                if (this.Inp != ETaxGovDocInp.BuyAndSell) //in ETaxGovDocInp.BuyAndSell user enters it to the datamodel by himself
                {
                    // For Partnership, Tinb must pass ValidateEconomyCode, while Bid is optional
                    // and checked only when it is not blank.
                    if (this.Tob == ETaxGovDocTob.Partnership)
                    {
                        //اشخاص حقوقی
                        //شماره اقتصادی الزامی
                        //شماره ملی مورد ندارد

                        if (!CalrenorOther.ValidateEconomyCode(this.Tinb))
                        {
                            // شماره اقتصادي خريدار معتبر نيست
                            AddValidationException("شماره اقتصادي خريدار معتبر نيست".Translate());
                        }

                        if (!this.Bid.Empty(true))
                        {
                            if (!CalrenorOther.ValidateSSN(this.Bid, null, false, true))
                            {
                                // شناسه مشارکت مدنی خریدار معتبر نيست
                                AddValidationException("شناسه مشارکت مدنی خریدار معتبر نيست".Translate());
                            }
                        }
                    }
                    else if (this.Tob == ETaxGovDocTob.NonNative)
                    {
                        // اشخاص حقیقی غیر ایرانی
                        // شماره اقتصادی یا شماره ملی الزامی
                        // در صورت ارائه کد ملی معتبر، کد پستی هم الزامی می باشد

                        bool eco = CalrenorOther.ValidateEconomyCode(this.Tinb);
                        // Each value is checked once up front; the three flags drive both the
                        // per-field messages and the combined rule below.
                        bool ssn = CalrenorOther.ValidateSSN(this.Bid, false, true);
                        bool po = CalrenorOther.ValidatePostalCode(this.Bpc);

                        if (!this.Tinb.Empty() && !eco)
                        {
                            // شماره اقتصادي خريدار معتبر نيست
                            AddValidationException("شماره اقتصادي خريدار معتبر نيست".Translate());
                        }

                        if (!this.Bid.Empty() && !ssn)
                        {
                            // كد فراگير اتباع خريدار معتبر نيست
                            AddValidationException("كد فراگير اتباع خريدار معتبر نيست".Translate());
                        }

                        if (!this.Bpc.Empty() && !po)
                        {
                            // كد پستي خريدار معتبر نيست
                            AddValidationException("كد پستي خريدار معتبر نيست".Translate());
                        }

                        // A buyer passes with a valid Tinb alone, or with a valid Bid and a valid
                        // Bpc together; for example, a valid Bid with a Bpc that fails
                        // ValidatePostalCode still fails here unless Tinb is valid.
                        if (!eco && !(ssn && po))
                        {
                            // در صورت ارائه کد ملی معتبر، کد پستی هم الزامی می باشد
                            AddValidationException("خريدار از نوع اتباع غير ايراني بايد كد اقتصادي معتبر يا كد اتباع و كدپستي معتبر داشته باشد".Translate());
                        }
                    }
                    else if (this.Tob == ETaxGovDocTob.Legal)
                    {
                        // اشخاص حقوقی
                        // شماره اقتصادی الزامی
                        // شماره ملی الزامی

                        if (!CalrenorOther.ValidateEconomyCode(this.Tinb))
                        {
                            // شماره اقتصادي خريدار معتبر نيست
                            AddValidationException("شماره اقتصادي خريدار معتبر نيست".Translate());
                        }

                        // For Legal, Bid is mandatory as well as Tinb; an empty Bid adds the same
                        // message as an invalid one.
                        if (this.Bid.Empty() || !CalrenorOther.ValidateSSN(this.Bid, true))
                        {
                            AddValidationException("شناسه ملي خريدار معتبر نيست".Translate());
                        }
                    }
                    else
                    {
                        // اشخاص حقیقی ایرانی
                        // شماره اقتصادی یا شماره ملی الزامی
                        // در صورت ارائه کد ملی معتبر، کد پستی هم الزامی می باشد

                        bool eco = CalrenorOther.ValidateEconomyCode(this.Tinb);
                        // Same combined rule as for NonNative, but ValidateSSN is called here
                        // without the third argument used there.
                        bool ssn = CalrenorOther.ValidateSSN(this.Bid, false);
                        bool po = CalrenorOther.ValidatePostalCode(this.Bpc);

                        if (!this.Tinb.Empty() && !eco)
                        {
                            // شماره اقتصادي خريدار معتبر نيست
                            AddValidationException("شماره اقتصادي خريدار معتبر نيست".Translate());
                        }

                        if (!this.Bid.Empty() && !ssn)
                        {
                            // شماره ملي خريدار معتبر نيست
                            AddValidationException("شماره ملي خريدار معتبر نيست".Translate());
                        }

                        if (!this.Bpc.Empty() && !po)
                        {
                            // كد پستي خريدار معتبر نيست
                            AddValidationException("كد پستي خريدار معتبر نيست".Translate());
                        }

                        if (!eco && !(ssn && po))
                        {
                            AddValidationException("خريدار از نوع حقيقي بايد كد اقتصادي معتبر يا شماره ملي و كدپستي معتبر داشته باشد".Translate());
                        }
                    }
                }
            }

            if (this.Ins != ETaxGovDocIns.InsIdle)
            {
                if (this.Inp == ETaxGovDocInp.SpotSale && this.Crn.Empty())
                {
                    AddValidationException("براي الگوي قرارداد تعيين شناسه يكتا قرارداد الزامي است ميتوانيد در شناسه قرارداد علامت - استفاده كنيد و با الگوي فروش ارسال نماييد".Translate());
                }
                

                // A missing or empty item set adds one message; otherwise each row is checked and
                // its problems are joined into a single message for that row.
                if (this.Items == null || this.Items.Count == 0)
                {
                    // اقلام وارد نشده است
                    AddValidationException("اقلام وارد نشده است".Translate());
                }
                else
                {
                    // اقلام وارد شده
                    foreach (var item in this.Items)
                    {
                        string msg = "";

                        if (item.Ssid.Empty())
                        {
                            //ایران کد کالا تعیین نشده
                            msg += "ايران كد كالا تعيين نشده".Translate();
                        }

                        if (item.Sstt.Empty())
                        {
                            // شرح کالا تعیین نشده
                            msg += "شرح كالا تعيين نشده".Translate();
                        }

                        if (item.Am <= 0)
                        {
                            // مقدار معتبر نیست
                            msg += "مقدار معتبر نيست".Translate();
                        }

                        // Mu, Fee and Prdis are not required under the BuyAndSell pattern,
                        // matching the skipped buyer checks above; Ssid, Sstt and Am are required
                        // for every pattern.
                        if (item.Mu.Empty())
                        {
                            if(this.Inp != ETaxGovDocInp.BuyAndSell)
                            {
                                //ایران کد واحد کالا تعیین نشده
                                msg += "ايران كد واحد كالا تعيين نشده".Translate();
                            }
                        }

                        if (item.Fee <= 0)
                        {
                            if (this.Inp != ETaxGovDocInp.BuyAndSell)
                            {
                                // بهای واحد معتبر نیست
                                msg += "بهاي واحد معتبر نيست".Translate();
                            }
                        }

                        if (item.Prdis <= 0)
                        {
                            if (this.Inp != ETaxGovDocInp.BuyAndSell)
                            {
                                // مبلغ معتبر نیست
                                msg += "مبلغ معتبر نيست".Translate();
                            }
                        }

                        if (!msg.Empty())
                        {
                            // The row is labelled by RowNo, with Sstt appended when present; for
                            // example, row 3 with Sstt 'Bolt' gives '3 Bolt', followed by the
                            // joined messages.
                            AddValidationException("سطر {0} : {1}".Translate(item.Sstt.Empty() ? item.RowNo.ToString() : $"{item.RowNo} {item.Sstt}", msg));
                        }
                    }
                }

                // اطلاعات پرداخت
                foreach (var payItem in this.PayItems ?? Enumerable.Empty<CTaxGovDocPayItem>())
                {
                    string msg = "";

                    // A null PayItems is treated as no rows; only Pv is checked, and a value of 0
                    // or less adds a message.
                    if (payItem.Pv <= 0)
                    {
                        // مبلغ معتبر نیست
                        msg += " مبلغ معتبر نيست".Translate();
                    }

                    if (!msg.Empty())
                    {
                        // With more than one payment row the message names the row number; a
                        // single row gets a generic prefix instead.
                        if (this.PayItems.Count > 1)
                        {
                            AddValidationException("پرداختي سطر {0} : {1}".Translate(payItem.RowNo, msg));
                        }
                        else
                        {
                            AddValidationException("اطلاعات پرداختي : " + msg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The static forms of LogSystem, DocType and DocTypeTitle let code compare or display them
        /// without an instance, as Save does with DOC_TYPE.
        /// </summary>
        public static string LOG_SYSTEM
        {
            get => "TaxGov";
        }
        public override string LogSystem
        {
            get => LOG_SYSTEM;
        }
        public static string DOC_TYPE
        {
            get => "TaxGovDoc";
        }
        public override string DocType
        {
            get => DOC_TYPE;
        }

        public static string DOC_TYPE_TITLE
        {
            get => "ارسال به كارپوشه".Translate();
        }
        public override string DocTypeTitle
        {
            get => DOC_TYPE_TITLE;
        }

        public override string LogDescription
        {
            get
            {
                // A new document appends its referenced document's description to the base text;
                // once saved, only the base text is used.
                return this.IsNew
                    ? "{0} براي {1}".Translate(base.LogDescription, RefDoc.DocDescription)
                    : base.LogDescription;
            }
        }

        #region DocState
        /// <summary>
        /// The lock from GetLockForSave is held for the whole sequence, so validation, saving and
        /// the follow-up changes to linked documents run together under it, with validation first.
        /// Afterwards, an InsOrigin document confirms its referenced document's parent if that
        /// parent is still Idle. An existing InsIdle document with SendStatus Success instead
        /// follows its reference chain, described below, to set a sale document to Idle.
        /// </summary>
        public override void Save(ISession s)
        {
            lock (GetLockForSave(this))
            {
                Validate(s, true);

                base.Save(s);

                var refParentDoc = this.GenericDoc.RefDoc?.ParentDoc;
                if (this.Ins == ETaxGovDocIns.InsOrigin && refParentDoc != null && refParentDoc.DocStatus == EDocStatus.Idle)
                {
                    // تائيد پيش از بازگشت
                    refParentDoc.UpToConfirm(s, false);
                }
                else if (this.Ins == ETaxGovDocIns.InsIdle && !this.IsNew && this.SendStatus == ETaxGovDocSendStatus.Success)
                {
                    // Only the first entry GetRefDocs returns for this ID is considered, and only
                    // when its DocType equals DOC_TYPE.
                    var refGenericDoc = CKernelMgr.Instance().GetRefDocs(s, this.ID).FirstOrDefault();
                    if (refGenericDoc != null && refGenericDoc.DocType == CTaxGovDoc.DOC_TYPE)
                    {
                        refGenericDoc.LoadParentDoc(s, false);

                        // The chain continues only when that parent is an InsOrigin tax document
                        // with its own reference; that reference's parent, if it is an active
                        // IMarketSaleDoc, is set to Idle through both DocStatus and SetIdle, then
                        // saved when it is a CFinDoc.
                        if (refGenericDoc.ParentDoc is CTaxGovDoc parentDoc 
                            && parentDoc.Ins == ETaxGovDocIns.InsOrigin
                            && refGenericDoc.RefDoc != null)
                        {
                            refGenericDoc.RefDoc.LoadParentDoc(s, false, true);
                            if (refGenericDoc.RefDoc.ParentDoc is IMarketSaleDoc saleDocType1 && saleDocType1.IsActive)
                            {                                // تایید فروش سند وابسته تخلیه
                                saleDocType1.DocStatus = EDocStatus.Idle;
                                saleDocType1.SetIdle(s);

                                if (saleDocType1 is CFinDoc)
                                {
                                    (saleDocType1 as CFinDoc).Save(s);
                                }
                            }
                        }
                    }
                }
            }
        }


        public override int Delete(ISession s)
        {
            // Only OutBox and Failed documents may be deleted; any other status throws before
            // anything is removed.
            if (this.SendStatus != ETaxGovDocSendStatus.OutBox && this.SendStatus != ETaxGovDocSendStatus.Failed)
            {
                throw new Exception("{0} در وضعيت {1} است و غير قابل حذف.  حذف تنها در وضعيت ارسال نشده يا ناموفق  ممكن است.".Translate(this.DocDescriptionDate, this.SendStatusTitle));
            }

            var rd = this.GenericDoc.RefDoc;
            // When an InsOrigin document's reference is Confirmed and UseMarketAsVaset is on, an
            // action is queued to run after deletion: it reloads the referenced document by ID
            // and, if it is an IMarketSaleDoc that is still Confirmed at that point, calls
            // DownToDraft. Only the ID is captured, so the action works on the document as loaded
            // when it runs.
            if (this.Ins == ETaxGovDocIns.InsOrigin && rd != null && rd.DocStatus == EDocStatus.Confirmed && AccessControl.AccessMgr.UseMarketAsVaset)
            {
                int rfID = rd.ID;
                this.AddPersisableAcions("AfterDeleted." + nameof(CTaxGovDoc) + "#" + this.ID, ss =>
                {
                    var d = (CKernelMgr.Instance().LoadDoc(rfID, true)) as IMarketSaleDoc;
                    if (d != null && d.DocStatus == EDocStatus.Confirmed)
                    {
                        // رد قطعی سند وابسته فروش  چون حذف گويای تصدیق نشده
                        d.DownToDraft(false);
                    }
                });
            }

            return base.Delete(s);
        }


        #endregion DocState
    }

    public class TaxGovDocItemsType : BindingSetType<CTaxGovDocItem>
    {
        //for implicit configuration 
    }

    public class TaxGovDocPayItemsType : BindingSetType<CTaxGovDocPayItem>
    {
        //for implicit configuration     
    }
}
