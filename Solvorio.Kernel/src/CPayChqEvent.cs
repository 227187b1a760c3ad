/*
 * Base for events on a paid cheque, such as cancel and draw, that carry the affected CPayChq and
 * expose its number, amount and due date as pass-through properties. Save runs in a fixed order:
 * Validate throws on any error, GenerateGenLdItems lets the subclass build ledger lines, the
 * cheque is saved with the status the subclass set, and then the document itself is saved.
 * Deleting an event resets the cheque to in-cash first. ProcessGenLdItemsForProject is the shared
 * helper that spreads postings over the project lines of the referenced document.
 */
using NHibernate;
using NHibernate.Classic;
using Solvorio.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Tree;
using Solvorio.Resource;


namespace Solvorio.Kernel
{
    public class CPayChqEvent : CFinDoc
    {
        public CPayChq Chq
        {
            get; set;
        }

        public override void OnGetX(ISession s)
        {
            base.OnGetX(s);
            Chq.OnGetX(s);
        }

        public int SubSbID { get => SubSb?.ID ?? 0; set => SubSb = CPersistable.Get<CSubSb>(value); }
        public long SubSbCode { get => SubSb?.Code ?? 0; set => SubSb = CTree<CSubSb>.GetByCode(value); }

        public string SubSbName { get { return SubSb == null ? "" : SubSb.Name; } }
        public string Bank { get { return SubSb == null ? "" : SubSb.Name; } }
        public string ChqNo { get { return Chq.DocNo; } set { this.Chq.DocNo = value; } }
        public string FullChqNo { get { return Chq.ChqNo; } }
        public double ChqAmount { get { return Chq.Amount; } set { this.Chq.Amount = value; } }
        public string ChqPayBank { get { return Chq.ChqDeck.DscChq; } }
        public string ChqDueDate { get { return Chq.DueDate; } set { this.Chq.DueDate = value; } }

        public override string LogSystem { get { return "Kernel"; } }

        /// <summary>
        /// Joins the base messages, gathered without throwing, with a date check that keeps the
        /// event from being dated before the referenced document. Dates are compared as strings, so
        /// the check relies on a single fixed-width date format. Returns the text when it is empty
        /// or when asException is false; otherwise it throws.
        /// </summary>
        public override string Validate(DBSession dbs, bool asException = true)
        {
            var result = CalrenorString.ConcatNonEmpty(", ",
                base.Validate(dbs, false),
                string.Compare(RefDoc.DocDate, DocDate) > 0 ? "تاريخ اين رويداد از رويداد قبلي چك نمي تواند كمتر باشد.".Translate() : null
                );

            if (string.IsNullOrWhiteSpace(result) || !asException) return result;
            throw new Exception(result);
        }

        public override void Save(DBSession xDbs)
        {
            this.Validate(xDbs);
            this.GenerateGenLdItems(xDbs);
            xDbs.Save(this.Chq);

            base.Save(xDbs);
        }

        public override LifecycleVeto OnDelete(ISession s)
        {
            // The cheque goes back to in-cash and is saved before the event row is removed. This
            // undoes the status that the subclass's Save set.
            Chq.Status = ERcvPayDocDueableStatus.InCash;
            s.SaveOrUpdate(Chq);
            return base.OnDelete(s);
        }

        //---------------------- aux
        public void ProcessGenLdItemsForProject(ISession s, CAccount xDebitAccount, CAccount xCreditAccount, string xDebitComment, string xCreditComment, CSubSb xDebitSubsb, CSubSb xCreditSubSb, bool xHasSupportAcc = false)
        {
            // Posts one debit/credit pair for each selected credit line of the referenced
            // document, keeping that line's project and amount. Example: credit lines of 400 on
            // project A and 600 on project B give a debit and a credit of 400 on A, then a debit
            // and a credit of 600 on B.
            var rcvPay = CPersistable.GetX<CGenericDoc>(this.RefDoc.ID);

            IList<CGenLdItem> genLds;
            // For a payment document, only the lines posted for this cheque (SubjectID equal to
            // the cheque's ID) count. For any other document type, every credit line counts.
            if (rcvPay.DocType.Equals("Pay"))
                genLds = rcvPay?.GenLdItems?.Where(a => a.SubjectID == Chq.ID && a.Credit > 0)?.ToList();
            else
                genLds = rcvPay?.GenLdItems?.Where(a => a.Credit > 0)?.ToList();

            foreach (var item in genLds)
            {
                //تامين حساب اعتبار از پشتيبان در صورت داشتن پشتيبان حساب
                //با توجه به اسناد موجود تامين حساب باعث جابجايي حسابهاي وصول نشده مانند چک شده و در حسابها خطايي جاري گرديده است
                if (xHasSupportAcc)
                {
                    // With a support account, each project line first moves its amount on the
                    // credit account from the support SubSb to the deck's bank account. The
                    // regular pair follows.
                    this.AddGenLdItem(s,
                        xCreditAccount,
                        this.Chq.Place, null,
                        item.Project,
                        Chq.ChqDeck.BankAccount.Support,
                        0,
                        item.Credit > 0 ? item.Credit : item.Debit,
                         "تامين موجودي از پشتيبان جهت برداشت چك ".Translate() + Chq.DocNo.ToString() + " " + (Chq.GenericDoc.SubSb != null ? Chq.GenericDoc.SubSb.Name : "شماره رسيد پرداخت :".Translate() + Chq.GenericDoc.DocNo.ToString()),
                        Chq.DocNo,
                        0,
                        Chq.CurrentCurrency,
                        false
                        );

                    this.AddGenLdItem(s,
                        xCreditAccount,
                        this.Chq.Place, null,
                        item.Project,
                        Chq.ChqDeck.BankAccount,
                        item.Credit > 0 ? item.Credit : item.Debit,
                        0,
                        "تامين موجودي از پشتيبان جهت برداشت چك ".Translate() + Chq.DocNo.ToString() + " " + (Chq.GenericDoc.SubSb != null ? Chq.GenericDoc.SubSb.Name : "شماره رسيد پرداخت :".Translate() + Chq.GenericDoc.DocNo.ToString()),
                        Chq.DocNo,
                        0,
                        Chq.CurrentCurrency,
                        false
                      );
                }

                //حساب مبدا
                this.AddGenLdItem(s,
                    xDebitAccount,
                    this.Chq.Place, null,
                    item.Project,
                    xDebitSubsb,
                    item.Credit > 0 ? item.Credit : item.Debit,
                    0,
                    xDebitComment,
                    Chq.DocNo,
                    0,
                    Chq.CurrentCurrency,
                    false
                    );

                //حساب مقصد
                this.AddGenLdItem(s,
                    xCreditAccount,
                    this.Chq.Place, null,
                    item.Project,
                    xCreditSubSb,
                    0,
                    item.Credit > 0 ? item.Credit : item.Debit,
                    xCreditComment,
                    Chq.DocNo,
                    0,
                    Chq.CurrentCurrency,
                    false
                    );
            }
        }
    }
}
