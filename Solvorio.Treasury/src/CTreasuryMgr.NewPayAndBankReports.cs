/*
 * Creates new draft treasury documents, builds payments or receipts from selected subject
 * documents, looks up payment items for a document, and produces two bank reports. NewPayPermit
 * and both NewPay overloads ask the kernel for the next number and default date. They then fill in
 * the date and, for payments, items copied from the unpaid part of permit items. CreatePayFor sums
 * the selected documents and uses that sign to choose between a payment and a receipt, with
 * GetDocKindFromlist choosing its kind. RptBankTurning totals ledger items per bank through a
 * built query. RptBankBillDiff lays statement transactions beside ledger bank items in a
 * two-column reconciliation report.
 */
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Common;
using Solvorio.Messenger;
using Solvorio.Resource;
using static Solvorio.Messenger.CMessengerMgr;
using System.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Solvorio.Treasury
{
    public partial class CTreasuryMgr
    {

        #region General
        public CPayPermit NewPayPermit(NHibernate.ISession s, string docDate = "")
        {
            int aDocNo = 0;
            string currdate = "";
            var result = new CPayPermit { DocStatus = EDocStatus.Draft, DocDate = docDate };
            // GetDocNoDocDate fills aDocNo and currdate through its ref arguments; the last
            // argument is passed as false here and in NewPay.
            CKernelMgr.Instance().GetDocNoDocDate(s, (IFinDoc)result, ref aDocNo, ref currdate, false);
            result.GenericDoc.DocNo = aDocNo;
            // A caller-supplied date wins; an empty one falls back to the date returned by the
            // kernel.
            result.GenericDoc.DocDate = (docDate.Empty()) ? currdate : docDate;
            return result;
        }

        #endregion



        #region Payment
        public CPay NewPay(string docDate = "", int[] payPermitItemIds = null, bool setUserDefaults = false)
        {
            // Opens a database session through RunWithDBISession and delegates to the
            // session-taking overload, returning its result.
            return CalrenorOther.RunWithDBISession<CPay>((s) => { return this.NewPay(s, docDate, payPermitItemIds, setUserDefaults); });
        }

        public CPay NewPay(NHibernate.ISession s, string docDate = "", int[] payPermitItemIds = null, bool setUserDefaults = false)
        {
            int aDocNo = 0;
            string currdate = "";
            var result = new CPay { DocStatus = EDocStatus.Draft, DocDate = docDate };
            CKernelMgr.Instance().GetDocNoDocDate(s, (IFinDoc)result, ref aDocNo, ref currdate, false);
            result.GenericDoc.DocNo = aDocNo;
            // With no date given, users denied the DENY_NONTODAY_ permission for this document
            // type get today's Shamsi date, and other users get the kernel's date; a given date is
            // used unchanged.
            result.GenericDoc.DocDate = (docDate.Empty()) ? (AccessMgr.Instance().IsDenied("DENY_NONTODAY_" + result.DocType)) ? CalrenorDateTime.ShamsiToday() : currdate : docDate; 
            if (setUserDefaults)
            {
                result.SubSb = CKernelMgr.Instance().DefaultSubSb;
            }
            int itemNo = 1;
            if (payPermitItemIds != null && payPermitItemIds.Any())
            {
                // Duplicate IDs are removed first, so the loop below cannot add the same permit
                // item twice.
                payPermitItemIds = payPermitItemIds.Distinct().ToArray();
                IList<CPayPermitItem> payItems = CPersistable.GetList<CPayPermitItem>(Condition.MakeInNumeric("{0}.ID", payPermitItemIds));
                if (payItems == null || payItems.Count == 0)
                {
                    // The message lists every requested ID, because none of them was found.
                    throw new Exception("مجوز پرداختي با شناسه {0} وجود ندارد!".Translate(string.Join(", ", payPermitItemIds)));

                }
                // The subsidiary is chosen in order of preference: the one shared by all items, or
                // else the parent permit's when all items belong to one permit. Otherwise the
                // default set above, or none, stays. Items with no SubSb count as a distinct null
                // value, so a mix of null and one ID does not count as shared.
                bool singlePermit = payItems.Select((c) => c.PayPermit.ID).Distinct().Count() == 1;
                if (payItems.Select((c) => c.SubSb?.ID).Distinct().Count() == 1)
                {
                    result.SubSb = payItems[0].SubSb;
                }
                else if (singlePermit)
                {
                    result.SubSb = payItems[0].PayPermit.SubSb;
                }
                // Iterates the requested IDs, not the loaded list, so item numbers follow the
                // caller's order and any ID the query did not return raises an error.
                foreach (int id in payPermitItemIds)
                {
                    CPayPermitItem payItem = payItems.SingleOrDefault((c) => c.ID == id);
                    if (payItem == null)
                    {
                        throw new Exception("مجوزي با شناسه {0} وجود ندارد!".Translate(id));
                    }
                    if (!payItem.Sbj.HasSubject)
                    {
                        throw new Exception("موضوع پرداخت {0} جزييات مجوز پرداخت ندارد و امكان صدور رسيد پرداخت وجود ندارد!".Translate(payItem.SbjName));
                    }
                    if (payItem.PayPermit.DocStatus == EDocStatus.Draft)
                    {
                        throw new Exception("{0} پيش نويس است و امكان صدور رسيد پرداخت وجود ندارد!".Translate(payItem.PayPermit.DocDescriptionDate));
                    }
                    // Only the unpaid balance is carried over: Amount 1000 with PaidAmount 400
                    // gives a payment item of 600. Fully paid items are skipped silently and do
                    // not use up an item number.
                    if (payItem.PaidAmount < payItem.Amount)
                    {
                        CPaySbjItem newpayitem = result.NewPaySbjItem(payItem.Sbj, payItem.SubSb, payItem.Place, payItem.Center,
                            payItem.Project, payItem.CurrentCurrency);
                        newpayitem.ItemNo = itemNo++;
                        newpayitem.SubjDoc = payItem;
                        newpayitem.Amount = payItem.Amount - payItem.PaidAmount;
                        newpayitem.Comments = payItem.SbjComments;
                        result.PaySbjItems.Add(newpayitem);
                    }
                }
            }
            // The document takes the currency of its first item; with no items it keeps its own
            // currency.
            result.CurrentCurrency = result.PaySbjItems.FirstOrDefault()?.CurrentCurrency ?? result.CurrentCurrency;
            return result;
        }
        #endregion Payment

        #region Create Payment/Receipt
        public CRcvPay CreatePayFor(IList<IBizObject> docs)
        {
            // The permission check runs before the empty-list check, so an unpermitted caller gets
            // an error even for an empty list.
            if (!AccessMgr.Instance().IsPermitted("CREATE_PAY"))
            {
                throw new Exception("شما اجازه ايجاد رسيد پرداخت نداريد!".Translate());
            }

            if (!docs.Any())
            {
                return null;
            }

            // Financial documents, and objects that are not subject documents, are reloaded
            // through LoadDoc; other subject documents are used as given. Documents that are null,
            // inactive or zero-amount are dropped. When document status is in use, financial
            // documents below Post are dropped too.
            var subjectDocs = docs.Select((biz) => biz is IFinDoc || !(biz is ISubjectDoc) ? CKernelMgr.Instance().LoadDoc(biz.ID) as ISubjectDoc : (ISubjectDoc)biz)
                .Where((doc) => doc != null && doc.SbjAmount != 0 && doc.IsActive && (!(doc is IFinDoc) || !CKernelMgr.Instance().UseDocStatus || (doc as IFinDoc).DocStatus >= EDocStatus.Post)).ToList();
            var totalAmount = subjectDocs.Sum((x) => x.SbjAmount);
            // A zero total also covers an empty filtered list; the message depends on whether
            // draft status could be the cause.
            if (totalAmount == 0)
            {
                if (CKernelMgr.Instance().UseDocStatus)
                    throw new Exception("موارد انتخاب شده پيش نويس يا بدون مانده هستند!".Translate());
                else
                    throw new Exception("موارد انتخاب شده بدون مانده هستند!".Translate());
            }

            // The sign of the total picks the document: amounts 500 and -200 total 300 and produce
            // a payment. It then holds one payment item for 500 and one receipt item for -200.
            CRcvPay newDoc = totalAmount > 0 ?
                (CRcvPay)NewPay(CalrenorDateTime.ShamsiToday(), null, false) :
                (CRcvPay)NewRcv(CalrenorDateTime.ShamsiToday(), false);
            newDoc.SetDocKind(GetDocKindFromlist(subjectDocs) ?? newDoc.DocKind);
            // The number is drawn again after SetDocKind, so it is taken once the kind is final.
            newDoc.DocNo = newDoc.GetNewDocNo();

            newDoc.SubSb = subjectDocs[0].SubSb;
            foreach (var doc in subjectDocs)
            {
                var newSbjItem = doc.SbjAmount > 0 ?
                    (ISbjItem)newDoc.NewPaySbjItem(doc) :
                    (ISbjItem)newDoc.NewRcvSbjItem(doc);
                newDoc.AddSbjItem(newSbjItem);

                // The header subsidiary starts as the first document's. It is cleared as soon as a
                // document's subsidiary differs from the one currently held.
                if (newDoc.SubSbID != doc.SubSb?.ID)
                {
                    newDoc.SubSb = null;
                }
            }
            // The header amount is recomputed from the items after all of them are added.
            newDoc.DocAmount = newDoc.SumSbjItems;
            return newDoc;
        }

        private EDocKind? GetDocKindFromlist(List<ISubjectDoc> list)
        {
            // Only financial documents have a kind; the first one found is the reference for all
            // the others.
            var firstDoc = list.FirstOrDefault((c) => c is IFinDoc);
            var firstFinDoc = firstDoc as IFinDoc;
            if (firstFinDoc != null)
            {
                // Non-financial documents are compared as Unknown. A mismatch only shows an alert
                // and does not stop the document from being created.
                if (list.Any((c) => !CKernelMgr.IsMatchDocKind((c as IFinDoc)?.DocKind ?? EDocKind.Unknown, firstFinDoc.DocKind)))
                {
                    CMessengerMgr.Instance().ShowAlert("عدم سازگاري شعبه موارد انتخاب شده".Translate());
                }
                // A Group kind is turned into Real; the null returned below makes the caller keep
                // the new document's own kind.
                return firstFinDoc.DocKind == EDocKind.Group ? EDocKind.Real : firstFinDoc.DocKind;
            }
            return null;
        }
        #endregion Create Payment/Receipt


        #region Payment/Receipt Method
        /// <summary>
        /// Returns the method whose ID is stored in the parameter named xIDSt. When no method is
        /// found under that ID, a method is created from the other arguments and saved, and its new
        /// ID is written back to the parameter. Later calls then return that same record.
        /// </summary>
        public CRcvPayMethod CheckMethod(string xIDSt, string xDsc, ERcvPayMethodSide xMethodSide, ERcvPayMethodType xMethodType, CAccount xAccount)
        {
            CRcvPayMethod aMethod = CPersistable.Get<CRcvPayMethod>(Param.GetIntParam(xIDSt));
            if (aMethod == null)
            {
                aMethod = new CRcvPayMethod { Side = xMethodSide, MethodType = xMethodType, Account = xAccount, Dsc = xDsc };
                aMethod.Save();
                Param.SetParam(xIDSt, aMethod.ID.ToString());
            }
            return aMethod;
        }
        #endregion

        #region Get Document Information
        public IList<CRcvSbjItem> GetRcvItemsForSubjectDoc(int subjectDocID)
        {
            // {0} stands for the queried entity; results are ordered by the parent document's
            // date, then its number.
            return CPersistable.GetList<CRcvSbjItem>("{0}.SubjDocID=" + subjectDocID + " order by {0}.RcvPay.GenericDoc.DocDate, {0}.RcvPay.GenericDoc.DocNo");
        }

        public IList<CPay> GetPaysForSubjectDoc(int subjectDocID)
        {
            // Returns the distinct payment headers that have at least one item pointing at the
            // subject document, in date then number order.
            return CPersistable.GetList<CPay>("{0}.ID in (select rpi.RcvPay from CPaySbjItem rpi where rpi.SubjDocID=" + subjectDocID + ") order by {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo");
        }


        public IList<CPaySbjItem> GetPayItemsForSubjectDoc(int subjectDocID)
        {
            return CPersistable.GetList<CPaySbjItem>("{0}.SubjDocID=" + subjectDocID + " order by {0}.RcvPay.GenericDoc.DocDate, {0}.RcvPay.GenericDoc.DocNo");
        }
        #endregion


        #region Rept
        /// <summary>
        /// Row shape for the bank turnover report: bank and subsidiary identity, the balance before
        /// the period, the period's debit and credit, and the closing remain.
        /// </summary>
        private class RptBankTurningObject
        {
            public int BankID { get; set; }
            public string BankName { get; set; }
            public int SubsbID { get; set; }
            public string SubsbName { get; set; }
            public double OldRemain { get; set; }
            public double giDebit { get; set; }
            public double giCredit { get; set; }
            public double remain { get; set; }
        }

        public IList<ViewModel> RptBankTurning(string cnd, string fromDate, string toDate, bool brief)
        {
            // In brief mode the subsidiary columns are left out of select, group and order, so
            // each bank gets one row instead of one row per subsidiary.
            string subSbSelect = brief ? "" : ", s.ID as SubSbID, s.Name as SubSbName";
            string subSbGroupBy = brief ? "" : ", s.ID, s.Name";
            string subSbOrderBy = brief ? "" : ", s.Name, s.ID";
            // Single quotes are doubled because the dates are embedded as string literals in the
            // query text below.
            string safeFromDate = fromDate?.Replace("'", "''");
            string safeToDate = toDate?.Replace("'", "''");
            QueryParam qp = new QueryParam();
            // OldRemain sums Debit-Credit for items before fromDate, and Debit and Credit cover
            // fromDate to toDate inclusive. Remain sums everything up to toDate, using the
            // condition below. Example: a debit of 100 before the period and a credit of 30 inside
            // it give OldRemain 100, Credit 30 and Remain 70.
            qp.Select = @"bt.ID as BankID, bt.Name as BankName
                          " + subSbSelect + @"
                          ,sum(case " + " when {0}.ItemDate < '" + safeFromDate + @"' then {0}.Debit-{0}.Credit else 0 end) as OldRemain
                          ,sum(case " + " when {0}.ItemDate between '" + safeFromDate + @"' and '" + safeToDate + @"' then {0}.Debit else 0 end) as Debit
                          ,sum(case " + " when {0}.ItemDate between '" + safeFromDate + @"' and '" + safeToDate + @"' then {0}.Credit else 0 end) as Credit
                          ,sum({0}.Debit-{0}.Credit) as Remain";
            qp.Join = "join {0}.GenericDoc g right join {0}.SubSb s join {0}.Account a , CBankAccount ba join ba.BankType bt";
            // "s=ba" ties the ledger item's subsidiary to a bank account, which limits rows to
            // bank accounts and lets the bank type be grouped.
            qp.Condition =
                Condition.Merge("s=ba",
                Condition.MakeLessThanOrEqual("{0}.ItemDate", toDate),
                cnd) + " GROUP BY bt.ID, bt.Name " + subSbGroupBy + " ORDER BY bt.Name, bt.ID " + subSbOrderBy;
            return CPersistable.GetList<ViewModel, CGenLdItem>(qp);
        }
        #endregion

        #region Bank Balence
        public CReport2 RptBankBillDiff(CBankAccount BankAccount, string FromDate, string ToDate)
        {
            IList<CBankTransactionItem> diffrenceList = null;
            IList<CBankRcvPay> bankAccountgiRunItems = null;

            // The session is closed in finally whether loading succeeds or not; a load error is
            // rethrown with its message after a translated prefix.
            DBSession dbs = new DBSession(false, true);
            try
            {
                diffrenceList = CBankTransactionItem.GetListByDate(dbs, BankAccount.ID, default(EBankTransactionDiffrenceStatus), FromDate, ToDate);
                if (diffrenceList != null)
                    diffrenceList = diffrenceList.Where(c => c.DiffrenceStatus != EBankTransactionDiffrenceStatus.MyBankRefuse).ToList();

                bankAccountgiRunItems = CBankRcvPay.GetList(dbs, BankAccount, FromDate, ToDate);

            }
            catch (Exception ex)
            {
                throw new CException("خطا در لود شدن اطلاعات :".Translate() + ex.Message);
            }
            finally
            {
                dbs.Close();
            }


            double valHesabiBill = 0;
            double valHesabiDoc = 0;
            double sumdiffrencebill = 0;
            double sumdiffrencedoc = 0;

            // The statement total is credit minus debit, and the ledger total is BankCredit minus
            // BankDebit.
            valHesabiBill = diffrenceList.Sum((c) => c.Credit - c.Debit);
            valHesabiDoc = bankAccountgiRunItems.Sum((c) => c.BankCredit - c.BankDebit);
            // Each side's final balance starts from the other side's total. The bank column starts
            // from the ledger total and is adjusted by open statement items. The ledger column
            // starts from the statement total and is adjusted by unmatched ledger items.
            sumdiffrencebill = valHesabiDoc;
            sumdiffrencedoc = valHesabiBill;

            var result = new CReport2("BankDiffrenceRpt") { Alignment = EAlignment.Center };
            result.ReportTitle = "گزارش صورت مغايرت از تاريخ {0} تا تاريخ {1} \n حساب بانكي : {2}".Translate(FromDate, ToDate, BankAccount.Dsc);

            // The first row shows both starting totals side by side.
            ArrayList srcList = new ArrayList()
            { 
                new { Bill="مانده طبق دفاتر".Translate(), BillAmount=valHesabiDoc, 
                      Doc="مانده طبق صورت حساب بانك".Translate(), DocAmount=valHesabiBill} 
            };

            List<Tuple<string, object>> BillItems = new List<Tuple<string, object>>();
            List<Tuple<string, object>> DocItems = new List<Tuple<string, object>>();

            /**************************************************************
             system bills
            *************************************************************/
            if (diffrenceList.Any(c => c.DiffrenceStatus == EBankTransactionDiffrenceStatus.Open && c.IsCredit))
            {
                BillItems.Add(new Tuple<string, object>("اضافه ميشود: اقلام باز بستانكار صورتحساب بانك".Translate(), ""));


                // Open statement credits are added to the bank-side balance, each listed with its
                // comment cut to 40 characters.
                double sum = 0;
                foreach (var el in diffrenceList.Where(c => c.DiffrenceStatus == EBankTransactionDiffrenceStatus.Open && c.IsCredit))
                {
                    sum += el.Credit;
                    BillItems.Add(new Tuple<string, object>(el.Comment.MaxLen(40), el.Credit));
                }
                BillItems.Add(new Tuple<string, object>("", "_________________"));
                BillItems.Add(new Tuple<string, object>("جمع: اقلام باز بستانكار بانك".Translate(), sum));

                BillItems.Add(new Tuple<string, object>("", ""));
                sumdiffrencebill += sum;
            }


            if (diffrenceList.Any(c => c.DiffrenceStatus == EBankTransactionDiffrenceStatus.Open && !c.IsCredit))
            {
                BillItems.Add(new Tuple<string, object>("كسر ميشود: اقلام باز بدهكار صورتحساب بانك".Translate(), ""));

                double sum = 0;
                foreach (var el in diffrenceList.Where(c => c.DiffrenceStatus == EBankTransactionDiffrenceStatus.Open && !c.IsCredit))
                {
                    // Debits are listed as positive amounts, but the subtotal builds up
                    // negatively, so the total is lowered by them.
                    sum -= el.Debit;
                    BillItems.Add(new Tuple<string, object>(el.Comment.MaxLen(40), el.Debit));
                }
                BillItems.Add(new Tuple<string, object>("", "_________________"));
                BillItems.Add(new Tuple<string, object>("جمع: اقلام باز بدهكار بانك".Translate(), sum));

                BillItems.Add(new Tuple<string, object>("", ""));
                sumdiffrencebill += sum;
            }
            /**************************************************************
             bank bills
            *************************************************************/


            int[] passedDocIDs = diffrenceList.SelectMany((c) =>
            {
                return c.RelatedObjectsID;
            }).Distinct().OrderBy((c) => c).ToArray();
            if (bankAccountgiRunItems.Any(c => c.BankDebit > 0 && (!passedDocIDs.Contains(c.ID))))
            {
                DocItems.Add(new Tuple<string, object>("اضافه ميشود: اقلام باز بدهكار دفتر".Translate(), ""));
                double sum = 0;
                foreach (var el in bankAccountgiRunItems.Where(c => c.BankDebit > 0 && (!passedDocIDs.Contains(c.ID))))
                {
                    // Unmatched ledger debits are added to the ledger-side balance.
                    sum += el.BankDebit;
                    DocItems.Add(new Tuple<string, object>(el.BankComment.MaxLen(40), el.BankDebit));
                }
                DocItems.Add(new Tuple<string, object>("", "_________________"));
                DocItems.Add(new Tuple<string, object>("جمع: اقلام باز بدهكار دفتر".Translate(), sum));
                DocItems.Add(new Tuple<string, object>("", ""));
                sumdiffrencedoc += sum;
            }

            if (bankAccountgiRunItems.Any(c => c.BankCredit > 0 && (!passedDocIDs.Contains(c.ID))))
            {
                DocItems.Add(new Tuple<string, object>("كسر ميشود: اقلام باز بستانكار دفتر".Translate(), ""));


                double sum = 0;
                foreach (var el in bankAccountgiRunItems.Where(c => c.BankCredit > 0 && (!passedDocIDs.Contains(c.ID))))
                {

                    // Unmatched ledger credits are listed as positive amounts but subtracted from
                    // the ledger-side balance.
                    sum -= el.BankCredit;
                    DocItems.Add(new Tuple<string, object>(el.BankComment.MaxLen(40), el.BankCredit));
                }
                DocItems.Add(new Tuple<string, object>("", "_________________"));
                DocItems.Add(new Tuple<string, object>("جمع: اقلام باز بستانكار دفتر".Translate(), sum));
                DocItems.Add(new Tuple<string, object>("", ""));
                sumdiffrencedoc += sum;
            }

            //*****************************************************************************
            int billCount = BillItems.Count;
            int docCount = DocItems.Count;
            // Both lists are merged row by row to the longer length. With 3 bank rows and 5 ledger
            // rows, the last two rows have empty bank cells.
            for (int i = 0; i < Math.Max(billCount, docCount); i++)
            {
                srcList.Add(new
                {
                    Bill = billCount > i ? BillItems[i].Item1 : "",
                    BillAmount = billCount > i ? BillItems[i].Item2 : "",
                    Doc = docCount > i ? DocItems[i].Item1 : "",
                    DocAmount = docCount > i ? DocItems[i].Item2 : "",
                });
            }

            //*****************************************************************************
            srcList.Add(new
            {
                Bill = "مانده واقعي".Translate(),
                BillAmount = sumdiffrencebill,
                Doc = "مانده واقعي".Translate(),
                DocAmount = sumdiffrencedoc
            });

            //*****************************************************************************
            result.AddColumn(EReportCellType.Text, "", "بانك".Translate(), 70, true, "CommentBank", ContentAlignment.TopRight);
            // The two amount columns have no header; each sits beside its text column and is
            // formatted as money.
            result.AddColumn(EReportCellType.Money, "", "", 28, false, "AmountBank", ContentAlignment.TopRight);
            result.AddColumn(EReportCellType.Text, "", "دفاتر".Translate(), 70, true, "CommentDoc", ContentAlignment.TopRight);
            result.AddColumn(EReportCellType.Money, "", "", 28, false, "AmountDoc", ContentAlignment.TopRight);
            result.HasDetailBorder = false;

            result.DataSource = srcList;
            // The report is prepared and rendered here, so the caller receives it ready to
            // display.
            result.Prepare();
            result.Report.Render();

            return result;
        }

        #endregion


    }
}
