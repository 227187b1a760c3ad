/*
 * Builds a single ledger line for an estate sale or purchase. PersonSideType decides both the side
 * and the description text, and IsReturned reverses the side. New presets a sale to a receptor.
 * Payed rejects BRANCH2 documents, and UnPayed removes the item from its generic document.
 */
using System;
using System.Collections.Generic;


using Solvorio.Kernel;
using Solvorio.AccessControl;
using static Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Treasury
{
    public class CTTMSEstateActivityTreasury : CTTMSEstateActivity, ITTMSTreasury
    {
        /// <summary>
        /// These defaults make a fresh item a sale to a receptor. The amount therefore lands on the
        /// credit side until PersonSideType is changed.
        /// </summary>
        public static CTTMSEstateActivityTreasury New() =>
                 new CTTMSEstateActivityTreasury()
                 {
                     ContractType = ECTTMSEstateActivityContractType.Sell,
                     KarbariType = ECTTMSEstateActivityKarbariType.Aria,
                     PersonSideType = ECTTMSPersonSideType.Receptor,
                 };

        public CPlace Place => (SbjItem as ISbjItemBase)?.Place;

        public string Date { get; set; }
        public double SbjAmount { get; set; }

        public ISbjItem SbjItem { get; set; }
        public ECurrency CurrentCurrency => throw new NotImplementedException();

        /// <summary>
        /// An explicit interface member that exposes the base class's SubSb to ISubjectDoc callers.
        /// The ledger line below uses the same value.
        /// </summary>
        CSubSb ISubjectDoc.SubSb => base.SubSb;

        public double CurrentCurrencyRate => throw new NotImplementedException();

        public string SbjComments => "";

        public bool GetXOnLoadAsSubject => false;

        /// <summary>
        /// Amount 500 with a Provider side and no return gives Debit 500 and Credit 0. With
        /// IsReturned it gives Credit 500. Any other side credits 500, or debits 500 when returned.
        /// Only the Receptor side gets the sale description; every other side gets the purchase
        /// text.
        /// </summary>
        public List<CGenLdItem> GenerateSubjectGenLds(NHibernate.ISession s)
        {
            List<CGenLdItem> toReturn = new List<CGenLdItem>();
            toReturn.Add(new CGenLdItem()
            {
                Account = (SbjItem as ISbjItemBase).Account,
                SubSb = SubSb,
                Center = (SbjItem as ISbjItemBase).Center,
                Place = (SbjItem as ISbjItemBase).Place,
                Project = (SbjItem as ISbjItemBase).Project,
                Debit = PersonSideType == ECTTMSPersonSideType.Provider ? (IsReturned ? 0 : Amount) : (IsReturned ? Amount : 0),
                Credit = PersonSideType == ECTTMSPersonSideType.Provider ? (IsReturned ? Amount : 0) : (IsReturned ? 0 : Amount),
                Dsc = (PersonSideType == ECTTMSPersonSideType.Receptor ?
                Translate("فروش طي قرارداد شماره {0} به {1} ", ContractNo, PersonName)
                : Translate("خريد طي قرارداد شماره {0} از {1} ", ContractNo, PersonName)) + " " + Comment,
            });
            return toReturn;
        }

        public void Payed(NHibernate.ISession s)
        {
            // A BRANCH2 financial document throws here. Otherwise nothing changes.
            if (FinDoc.DocKind == EDocKind.BRANCH2)
                throw new InvalidOperationException("در شعبه 2  نميشود تي تي ام اس داشت");
        }

        public int UnPayed(NHibernate.ISession s)
        {
            // SbjItem, RcvPay and GenericDoc must all be set. It always returns 0.
            this.SbjItem.RcvPay.GenericDoc.TTMSItems.Remove(this);
            return 0;
        }
    }
}
