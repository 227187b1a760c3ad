/*
 * Turns an import purchase invoice into ledger lines, using rial amounts from the GetRial*
 * helpers. The purchase amount is debited to the subject item's account, and a discount is
 * credited to the purchase discount account. Tax, toll and other tolls are debited to their debit
 * accounts. IsReturned reverses each side. ImportPurchaseType only changes the main description,
 * and New sets it from isReturned. Payed rejects BRANCH2 documents, and UnPayed removes the item
 * from its generic document.
 */
using System;
using System.Collections.Generic;

using Solvorio.AccessControl;
using Solvorio.Kernel;
using static Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Treasury
{
    public class CTTMSImportTreasury : CTTMSImport, ITTMSTreasury
    {
        /// <summary>
        /// isReturned selects only ImportPurchaseType, which drives the main description. The debit
        /// and credit sides read IsReturned, which is not set here.
        /// </summary>
        public static CTTMSImportTreasury New(bool isReturned = false)
        {
            return new CTTMSImportTreasury { 
                ImportPurchaseType = 
                isReturned ? ECTTMSImportPurchaseType.Return : ECTTMSImportPurchaseType.PurchaseToImport,
                GoodType = ECTTMSGoodType.None,  
            };

        }

        public CPlace Place => (SbjItem as ISbjItemBase)?.Place;

        public string Date { get; set; }
        public double SbjAmount { get; set; }

        public ISbjItem SbjItem { get; set; }

        /// <summary>
        /// Gives ISubjectDoc callers the base SubSb. Every line below also uses this base value,
        /// not SbjItem's.
        /// </summary>
        CSubSb ISubjectDoc.SubSb =>  base.SubSb;

        public bool GetXOnLoadAsSubject => false;

        public string SbjComments => "";
        public ECurrency CurrentCurrency => throw new NotImplementedException();

        public double CurrentCurrencyRate => throw new NotImplementedException();

        public List<CGenLdItem> GenerateSubjectGenLds(NHibernate.ISession s)
        {
            List<CGenLdItem> toReturn = new List<CGenLdItem>();
            // A rial amount of 3000 on a normal import gives Debit 3000 on the item's account. A
            // return gives Credit 3000. The Return type switches the text to the
            // return-from-purchase wording.
            toReturn.Add(new CGenLdItem()
            {
                Account = (SbjItem as ISbjItemBase).Account,
                SubSb = SubSb,
                Center = (SbjItem as ISbjItemBase).Center,
                Place = (SbjItem as ISbjItemBase).Place,
                Project = (SbjItem as ISbjItemBase).Project,
                Debit = IsReturned ? 0 : GetRialAmount(),
                Credit = IsReturned ? GetRialAmount(): 0,
                Dsc = (ImportPurchaseType == ECTTMSImportPurchaseType.Return ?
                Translate("برگشت از خريد طي فاکتور شماره {0} از {1}", BillNo, PersonName)
                :Translate("خريد طي فاکتور شماره {0} از {1}", BillNo, PersonName)) + " " + Comment,
          });
            // A rial discount of 200 is credited to the purchase discount account, or debited when
            // IsReturned is true. Both branches of the description produce the same text.
            if (AmountOfDiscount > 0)
            {
                toReturn.Add(new CGenLdItem()
                {
                      Account = TTMSAccounts.GetPurchaseDiscountAccount(),
                      SubSb = SubSb,
                      Center =(SbjItem as ISbjItemBase).Center,
                      Place = (SbjItem as ISbjItemBase).Place,
                      Project = (SbjItem as ISbjItemBase).Project,
                      Debit = IsReturned ? GetRialDiscount() : 0,
                      Credit = IsReturned ? 0: GetRialDiscount(),
                      Dsc = (ImportPurchaseType == ECTTMSImportPurchaseType.Return ?
                         $"تخفيف بابت فاکتور خريد شماره {BillNo} "
                      : $"تخفيف بابت فاکتور خريد شماره {BillNo} ") + " " + Comment,

                });
            }
            // Input tax is debited to the tax debit account on a purchase and credited on a
            // return. The line is added only when the raw Tax is positive.
            if (Tax > 0)
            {
                var taxAccount = TTMSAccounts.GetTaxDebitAccount();
                toReturn.Add(new CGenLdItem()
                {
                    Account = taxAccount,
                    SubSb =  SubSb,
                    Center =(SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project,
                    Debit  = IsReturned ? 0 : GetRialTax(),
                    Credit = IsReturned ? GetRialTax() : 0,
                    Dsc    = string.Format("ماليات بر ارزش افزوده فاکتور خريد شماره {0} ", BillNo) + " " + Comment,
                });
            }
            // Toll follows tax and uses the toll debit account and the rial toll amount.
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
                    Debit = IsReturned ? 0:GetRialToll() ,
                    Credit = IsReturned ? GetRialToll() : 0,
                    Dsc = string.Format("عوارض ارزش افزوده فاکتور خريد شماره {0} ", BillNo) + " " + Comment,

                 });
            }
            // Other tolls follow the same debit-normally, credit-on-return pattern as tax and
            // toll.
            if (OtherToll > 0)
            {
                toReturn.Add(new CGenLdItem()
                {
                    Account = TTMSAccounts.GetOtherTollDebitAccount(),
                    SubSb=SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project,
                    Debit = IsReturned ? 0 : GetRialOtherToll(),
                    Credit = IsReturned ? GetRialOtherToll() : 0,
                    Dsc = string.Format("ساير عوارض فاکتور خريد شماره {0} ", BillNo) + " " + Comment,

                });
            }
            return toReturn;
        }

        public void Payed(NHibernate.ISession s)
        {
            // A BRANCH2 financial document throws. Otherwise this is a no-op.
            if (FinDoc.DocKind == EDocKind.BRANCH2)
                throw new InvalidOperationException("در شعبه 2  نميشود تي تي ام اس داشت");
        }

        public int UnPayed(NHibernate.ISession s)
        {
            // This needs SbjItem.RcvPay.GenericDoc to be reachable. It always returns 0.
            this.SbjItem.RcvPay.GenericDoc.TTMSItems.Remove(this);
            return 0;
        }
    }
}
