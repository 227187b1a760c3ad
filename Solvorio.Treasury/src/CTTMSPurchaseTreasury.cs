/*
 * Turns a domestic purchase invoice into ledger lines using the raw amounts, with no currency
 * conversion. The purchase amount and any positive tax, toll or other toll are debited. A positive
 * discount is credited to the purchase discount account. IsReturned, set by New, reverses each
 * side. Payed rejects BRANCH2 documents, and UnPayed removes the item from its generic document.
 */
using System;
using System.Collections.Generic;


using Solvorio.Kernel;
using Solvorio.AccessControl;
using static Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Treasury
{
    public class CTTMSPurchaseTreasury : CTTMSPurchase, ITTMSTreasury
    {
        /// <summary>
        /// Unlike the import and export factories, this sets IsReturned directly. The returned flag
        /// therefore takes effect in the ledger lines as soon as the item is created.
        /// </summary>
        public static CTTMSPurchaseTreasury New(bool isReturned = false)
        {
            return new CTTMSPurchaseTreasury {  GoodType= ECTTMSGoodType.None,IsReturned = isReturned };
        }

        public CPlace Place => (SbjItem as ISbjItemBase)?.Place;

        public string Date { get; set; }
        public double SbjAmount { get; set; }

        public ISbjItem SbjItem { get; set; }

        /// <summary>
        /// Exposes the base SubSb through ISubjectDoc. The lines below use this same value.
        /// </summary>
        CSubSb ISubjectDoc.SubSb => base.SubSb;

        public bool GetXOnLoadAsSubject => false;

        public ECurrency CurrentCurrency => throw new NotImplementedException();

        public double CurrentCurrencyRate => throw new NotImplementedException();

        public string SbjComments => "";

        public List<CGenLdItem> GenerateSubjectGenLds(NHibernate.ISession s)
        {
            List<CGenLdItem> toReturn = new List<CGenLdItem>();
            // Amount 1000 on a normal purchase gives Debit 1000 and Credit 0 on the subject item's
            // account. A returned purchase gives Credit 1000.
            toReturn.Add(new CGenLdItem()
            {
                Account = (SbjItem as ISbjItemBase).Account,
                SubSb = SubSb,
                Center = (SbjItem as ISbjItemBase).Center,
                Place = (SbjItem as ISbjItemBase).Place,
                Project = (SbjItem as ISbjItemBase).Project,
                Debit = IsReturned ? 0 : Amount,
                Credit = IsReturned ? Amount : 0,
                Dsc = string.Format("خريد طي فاکتور شماره {0} از {1} ", BillNo, PersonName) + " " + Comment,
            });
            // The discount uses AmountOfDiscount as is. A discount of 50 is credited to the
            // purchase discount account, or debited on a return.
            if (AmountOfDiscount > 0)
            {

                toReturn.Add(new CGenLdItem()
                {
                    Account = TTMSAccounts.GetPurchaseDiscountAccount(),
                    SubSb = SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project,
                    Debit = IsReturned ? AmountOfDiscount : 0,
                    Credit = IsReturned ? 0 : AmountOfDiscount,
                    Dsc = string.Format("تخفيف فاکتور خريد شماره {0} ", BillNo) + " " + Comment,
                });
            }
            // Tax is debited to the tax debit account like the purchase amount, and credited on a
            // return. A Tax of 0 adds no line.
            if (Tax > 0)
            {
                var taxAccount = TTMSAccounts.GetTaxDebitAccount();
                toReturn.Add(new CGenLdItem()
                {
                    Account = taxAccount,
                    SubSb = SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project,
                    Debit = IsReturned ? 0 : Tax,
                    Credit = IsReturned ? Tax : 0,
                    Dsc = Translate("ماليات بر ارزش افزوده فاکتور شماره {0} ", BillNo) + " " + Comment,
                });
            }
            // Toll follows tax and uses the toll debit account. The description goes through
            // Translate.
            if (Toll > 0)
            {
                var tollAccount = TTMSAccounts.GetTollDebitAccount();
                toReturn.Add(new CGenLdItem()
                {
                    Account = tollAccount,
                    SubSb = SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project,
                    Debit = IsReturned ? 0 : Toll,
                    Credit = IsReturned ? Toll : 0,
                    Dsc = Translate("عوارض ارزش افزوده فاکتور شماره {0} ", BillNo) + " " + Comment,

                });
            }
            // Other tolls are debited to their own debit account, or credited when returned.
            if (OtherToll > 0)
            {
                toReturn.Add(new CGenLdItem()
                {
                    Account = TTMSAccounts.GetOtherTollDebitAccount(),
                    SubSb = SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project,
                    Debit = IsReturned ? 0 : OtherToll,
                    Credit = IsReturned ? OtherToll : 0,
                    Dsc = Translate("ساير عوارض فاکتور شماره {0} ", BillNo) + " " + Comment,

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
            // Removes this item from the generic document's TTMSItems list reached through
            // SbjItem. It always returns 0.
            this.SbjItem.RcvPay.GenericDoc.TTMSItems.Remove(this);
            return 0;
        }
    }
}
