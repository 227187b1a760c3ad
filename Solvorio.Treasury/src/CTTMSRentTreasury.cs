/*
 * Turns a payment on a rental contract into general-ledger lines for a receive or pay document.
 * New starts every instance as a RentCreditor payment. GenerateSubjectGenLds reads Rental,
 * PaymentSubject, Amount, Tax, Toll and Comment, chooses the accounts and descriptions, and sets
 * debit or credit from the rent side and the subject. SbjItem must be set before lines are
 * generated, because Place and each line's center, place and project come from it. Payed refuses
 * TaxOff documents, and UnPayed removes the object from its document's TTMSItems.
 */
using System.Collections.Generic;

using NHibernate;

using Solvorio.Common;
using Solvorio.Kernel;


namespace Solvorio.Treasury
{
	public class CTTMSRentTreasury : CTTMSRent, ITTMSTreasury
	{
		public static CTTMSRentTreasury New()
		{
			return new CTTMSRentTreasury() {
				PaymentSubject = ECTTMSPaymentSubject.RentCreditor
			};
		}

		#region ITTMSTreasury

		public CPlace Place => SbjItem?.Place;

		public string Date { get; set; }

		public double SbjAmount { get; set; }

		public ISbjItem SbjItem { get; set; }

		public bool GetXOnLoadAsSubject => false;
		public string SbjComments => "";
		public CSubSb SubSb => Rental?.SubSb;
		public ECurrency CurrentCurrency => throw new System.NotImplementedException();

		public double CurrentCurrencyRate => throw new System.NotImplementedException();

		public List<CGenLdItem> GenerateSubjectGenLds(ISession s)
		{
			var ret = new List<CGenLdItem>();

			var amountctt = new CGenLdItem();
			ret.Add(amountctt);

			// Only the description depends on all four subjects here. A PaymentSubject outside
			// these cases leaves Dsc unset.
			switch (PaymentSubject) {
			case ECTTMSPaymentSubject.RentCreditor:
				amountctt.Dsc = (Rental.RentSideType == ECTTMSRentSideType.Lessor
					? string.Format("درآمد اجاره قرارداد شماره {0} مورخ {1}  با {2}", Rental.ContractNo, Rental.ContractDate, PersonName)
					: string.Format("هزينه اجاره قرارداد شماره {0} مورخ {1}  با {2}", Rental.ContractNo, Rental.ContractDate, PersonName))
					+ " " + Comment;
				break;

			case ECTTMSPaymentSubject.RentDepositCreditor:
				amountctt.Dsc = (Rental.RentSideType == ECTTMSRentSideType.Lessor
					? string.Format("وديعه قرارداد اجاره شماره {0} مورخ {1}  با {2}", Rental.ContractNo, Rental.ContractDate, PersonName)
					: string.Format("وديعه قرارداد اجاره شماره {0} مورخ {1}  با {2}", Rental.ContractNo, Rental.ContractDate, PersonName))
					+ " " + Comment;
				break;

			case ECTTMSPaymentSubject.RefundRentDebtor:
				amountctt.Dsc = "استرداد اجاره قرارداد اجاره شماره " + Rental.ContractNo + " مورخ " + Rental.ContractDate + "  از " + PersonName + " "
					+ Comment;
				break;

			case ECTTMSPaymentSubject.RefundRentDepositDebtor:
				amountctt.Dsc = "استرداد وديعه قرارداد اجاره شماره " + Rental.ContractNo + " مورخ " + Rental.ContractDate + "  از " + PersonName + " "
					+ Comment;
				break;
			}

			// Rent and rent refunds post to the rental's RentAccount, using RentItemSubSb and
			// falling back to Rental.SubSb. Deposit subjects post to RentDepositAccount with
			// Rental.SubSb. SubSb stays null when the chosen account has no SubSb.
			if (PaymentSubject == ECTTMSPaymentSubject.RentCreditor || PaymentSubject == ECTTMSPaymentSubject.RefundRentDebtor) {
				amountctt.Account = CPersistable.GetX<CAccount>(Rental.RentAccount.ID);
				amountctt.SubSb = amountctt.Account.HasSubSb ? (Rental.RentItemSubSb ?? Rental.SubSb) : null;
			} else {
				amountctt.Account = CPersistable.GetX<CAccount>(Rental.RentDepositAccount.ID);
				amountctt.SubSb = amountctt.Account.HasSubSb ? Rental.SubSb : null;
			}
			amountctt.Center = SbjItem.Center;
			amountctt.Place = SbjItem.Place;
			amountctt.Project = SbjItem.Project;

			// The tax line is built in every case but joins the result only when Tax is positive.
			// Lessor contracts take the tax debit account and others take the tax credit account.
			var taxctt = new CGenLdItem();
			if (Tax > 0) {
				ret.Add(taxctt);
				var v = "ماليات بر ارزش افزوده اجاره " + Comment;
				taxctt.Dsc = v;
				taxctt.Account = Rental.RentSideType == ECTTMSRentSideType.Lessor ? TTMSAccounts.GetTaxDebitAccount() : TTMSAccounts.GetTaxCreditAccount();
				taxctt.SubSb = taxctt.Account.HasSubSb ? Rental.SubSb : null;
				taxctt.Center = SbjItem.Center;
				taxctt.Place = SbjItem.Place;
				taxctt.Project = SbjItem.Project;
			}

			// Toll follows the same pattern as tax: the line is added only for a positive Toll,
			// and the account follows the rent side.
			var tollctt = new CGenLdItem();
			if (Toll > 0) {
				ret.Add(tollctt);
				var v = "عوارض ارزش افزوده اجاره " + Comment;
				tollctt.Dsc = v;
				tollctt.Account = Rental.RentSideType == ECTTMSRentSideType.Lessor ? TTMSAccounts.GetTollDebitAccount() : TTMSAccounts.GetTollCreditAccount();
				tollctt.SubSb = tollctt.Account.HasSubSb ? Rental.SubSb : null;
				tollctt.Center = SbjItem.Center;
				tollctt.Place = SbjItem.Place;
				tollctt.Project = SbjItem.Project;
			}

			// For a Lessee, rent or deposit payments debit every line and refunds credit them. A
			// Lessor reverses both. Example: Lessee, RentCreditor, Amount 1000, Tax 90, Toll 0
			// returns two lines, debit 1000 and debit 90.
			if (Rental.RentSideType == ECTTMSRentSideType.Lessee) {
				if (PaymentSubject == ECTTMSPaymentSubject.RentCreditor || PaymentSubject == ECTTMSPaymentSubject.RentDepositCreditor) {
					amountctt.Debit = Amount;
					amountctt.Credit = 0;
					if (taxctt != null) {
						taxctt.Debit = Tax;
						taxctt.Credit = 0;
						taxctt.Credit = 0;
					}
					if (tollctt != null) {
						tollctt.Debit = Toll;
						tollctt.Credit = 0;
					}
				} else {
					amountctt.Debit = 0;
					amountctt.Credit = Amount;
					if (taxctt != null) {
						taxctt.Debit = 0;
						taxctt.Credit = Tax;
					}
					if (tollctt != null) {
						tollctt.Debit = 0;
						tollctt.Credit = Toll;
					}
				}
			} else {
				if (PaymentSubject == ECTTMSPaymentSubject.RentCreditor || PaymentSubject == ECTTMSPaymentSubject.RentDepositCreditor) {
					amountctt.Debit = 0;
					amountctt.Credit = Amount;
					if (taxctt != null) {
						taxctt.Debit = 0;
						taxctt.Credit = Tax;
					}
					if (tollctt != null) {
						tollctt.Debit = 0;
						tollctt.Credit = Toll;
					}
				} else {
					amountctt.Debit = Amount;
					amountctt.Credit = 0;
					if (taxctt != null) {
						taxctt.Debit = Tax;
						taxctt.Credit = 0;
					}
					if (tollctt != null) {
						tollctt.Debit = Toll;
						tollctt.Credit = 0;
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Throws InvalidOperationException when FinDoc is of kind TaxOff and does nothing for any
		/// other kind.
		/// </summary>
		public void Payed(ISession s)
		{
			if (FinDoc.DocKind == AccessControl.EDocKind.TaxOff)
				throw new System.InvalidOperationException("در شعبه 2  نميشود تي تي ام اس داشت");
		}

		/// <summary>
		/// Removes this object from the TTMSItems of the document behind SbjItem.RcvPay, so SbjItem
		/// must be set. It always returns 0.
		/// </summary>
		public int UnPayed(ISession s)
		{
			SbjItem.RcvPay.GenericDoc.TTMSItems.Remove(this);
			return 0;
		}

		#endregion ITTMSTreasury
	}
}
