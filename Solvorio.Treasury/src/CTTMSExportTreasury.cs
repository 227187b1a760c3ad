/*
 * Turns an export sale invoice into ledger lines. Amounts go through the GetRial* helpers, while
 * the checks for whether to add a line read the raw Tax, Toll, OtherToll and AmountOfDiscount
 * values. The sale amount is credited to the subject item's account, and a discount is debited to
 * the sale discount account. Tax, toll and other tolls are credited to their credit accounts.
 * IsReturned swaps every line's side. Payed rejects BRANCH2 documents, and UnPayed detaches the
 * item.
 */
using System;
using System.Collections.Generic;


using Solvorio.AccessControl;
using Solvorio.Kernel;
using static Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Treasury
{
    public class CTTMSExportTreasury : CTTMSExport, ITTMSTreasury
    {
        /// <summary>
        /// isReturned only picks ExportSaleType; IsReturned itself is not set here. The side logic
        /// in GenerateSubjectGenLds reads IsReturned.
        /// </summary>
        public static CTTMSExportTreasury New(bool isReturned = false)
        {
            return new CTTMSExportTreasury
            {
                ExportSaleType = isReturned ? ECTTMSExportSaleType.Return
                : ECTTMSExportSaleType.BuyToExport,
                GoodType = ECTTMSGoodType.None,

            };

        }

        public CPlace Place => (SbjItem as ISbjItemBase)?.Place;
        public string Date { get; set; }
        public double SbjAmount { get; set; }

        public ISbjItem SbjItem { get; set; }

        /// <summary>
        /// Gives ISubjectDoc callers the base SubSb. The ledger lines below take SubSb from SbjItem
        /// instead.
        /// </summary>
        CSubSb ISubjectDoc.SubSb => base.SubSb;

        public bool GetXOnLoadAsSubject => false;

        public string SbjComments => "";
        public ECurrency CurrentCurrency => throw new NotImplementedException();

        public double CurrentCurrencyRate => throw new NotImplementedException();

        public List<CGenLdItem> GenerateSubjectGenLds(NHibernate.ISession s)
        {
            List<CGenLdItem> toReturn = new List<CGenLdItem>();
            // An invoice whose rial amount is 2000 gives Credit 2000 on the item's account. When
            // IsReturned is true it gives Debit 2000. The description text is the same in both
            // cases.
            toReturn.Add(new CGenLdItem()
            {
                Dsc = string.Format("فروش طي فاکتور شماره {0} به {1} ", BillNo, PersonName) + " " + Comment,
                Credit = IsReturned ? 0 : GetRialAmount(),
                Debit = IsReturned ? GetRialAmount() : 0,
                Account = (SbjItem as ISbjItemBase).Account,
                SubSb = (SbjItem as ISbjItemBase).SubSb,
                Center = (SbjItem as ISbjItemBase).Center,
                Place = (SbjItem as ISbjItemBase).Place,
                Project = (SbjItem as ISbjItemBase).Project
            });
            // The discount sits opposite the sale line. A rial discount of 100 is debited to the
            // sale discount account, or credited on a return.
            if (AmountOfDiscount > 0)
            {

                toReturn.Add(new CGenLdItem()
                {
                    Dsc = Translate("تخفيف بابت فاکتور فروش شماره {0} به {1} ", BillNo, PersonName) + " " + Comment,
                    Credit = IsReturned ? GetRialDiscount() : 0,
                    Debit = IsReturned ? 0 : GetRialDiscount(),
                    Account = TTMSAccounts.GetSaleDiscountAccount(),
                    SubSb = (SbjItem as ISbjItemBase).SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project
                });
            }
            // Tax is a liability on a sale, so it goes to the credit-side tax account. It is
            // credited normally and debited on a return.
            if (Tax > 0)
            {
                var taxAccount = TTMSAccounts.GetTaxCreditAccount();
                toReturn.Add(new CGenLdItem()
                {
                    Dsc = string.Format("ماليات بر ارزش افزوده فاکتور شماره {0} ", BillNo) + " " + Comment,
                    Credit = IsReturned ? 0 : GetRialTax(),
                    Debit = IsReturned ? GetRialTax() : 0,
                    Account = taxAccount,
                    SubSb = (SbjItem as ISbjItemBase).SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project
                });
            }
            // Toll follows tax and uses the toll credit account and the rial toll amount.
            if (Toll > 0)
            {
                var tollAccount = TTMSAccounts.GetTollCreditAccount();
                toReturn.Add(new CGenLdItem()
                {
                    Dsc = string.Format("عوارض ارزش افزوده فاکتور شماره {0} ", BillNo) + " " + Comment,
                    Credit = IsReturned ? 0 : GetRialToll(),
                    Debit = IsReturned ? GetRialToll() : 0,
                    Account = tollAccount,
                    SubSb = (SbjItem as ISbjItemBase).SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project
                });
            }
            // Other tolls use the credit-side account for other tolls. Like every line here, they
            // carry Project from SbjItem.
            if (OtherToll > 0)
            {
                toReturn.Add(new CGenLdItem()
                {
                    Dsc = string.Format("ساير عوارض فاکتور شماره {0} ", BillNo) + " " + Comment,
                    Credit = IsReturned ? 0 : GetRialOtherToll(),
                    Debit = IsReturned ? GetRialOtherToll() : 0,
                    Account = TTMSAccounts.GetOtherTollCreditAccount(),
                    SubSb = (SbjItem as ISbjItemBase).SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project
                });
            }
            return toReturn;
        }

        public void Payed(NHibernate.ISession s)
        {
            // A BRANCH2 financial document throws. Any other kind returns without changes.
            if (FinDoc.DocKind == EDocKind.BRANCH2)
                throw new InvalidOperationException("در شعبه 2  نميشود تي تي ام اس داشت");
        }

        public int UnPayed(NHibernate.ISession s)
        {
            // Removing this item from the generic document's TTMSItems list is the whole undo
            // step. It always returns 0.
            this.SbjItem.RcvPay.GenericDoc.TTMSItems.Remove(this);
            return 0;
        }
    }
}
