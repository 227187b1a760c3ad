/*
 * Builds general-ledger lines for a sale attached to a receive or pay document. New creates it as
 * a service sale that may be marked as returned. GenerateSubjectGenLds emits one sale line plus
 * optional discount, tax, toll and other-toll lines, and takes center, place and project from
 * SbjItem. IsReturned swaps debit and credit on every line. Payed refuses TaxOff documents, and
 * UnPayed removes the object from its document's TTMSItems.
 */
using System.Collections.Generic;

using NHibernate;

using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;


namespace Solvorio.Treasury
{
	public class CTTMSSaleTreasury : CTTMSSale, ITTMSTreasury
	{
		public static CTTMSSaleTreasury New(bool isReturned = false)
		{
			return new CTTMSSaleTreasury() {
				GoodType = ECTTMSGoodType.Service,
				IsReturned = isReturned,
			};
		}

		#region ITTMSTreasury

		public CPlace Place => SbjItem?.Place;

		public string Date { get; set; }

		public double SbjAmount { get; set; }

		public ISbjItem SbjItem { get; set; }

		public bool GetXOnLoadAsSubject => false;

		public ECurrency CurrentCurrency => throw new System.NotImplementedException();

		public double CurrentCurrencyRate => throw new System.NotImplementedException();

		public string SbjComments => "";

		public List<CGenLdItem> GenerateSubjectGenLds(ISession s)
		{
			var ret = new List<CGenLdItem>();

			// The sale line posts to SbjItem.Account and is always present, even when Amount is
			// zero.
			ret.Add(new CGenLdItem {
				Account = SbjItem.Account,
				SubSb = SubSb,
				Center = SbjItem.Center,
				Place = SbjItem.Place,
				Project = SbjItem.Project,
				Debit = IsReturned ? Amount : 0,
				Credit = IsReturned ? 0 : Amount,
				Dsc = "فروش طي فاکتور شماره {0} به {1} ".Translate(BillNo, PersonName) + " " + Comment

			});

			// The discount sits on the side opposite the sale line. Example, not returned: Amount
			// 1000, AmountOfDiscount 50, Tax 85 gives credit 1000, debit 50 and credit 85.
			if (AmountOfDiscount > 0) {
				ret.Add(
					new CGenLdItem {
						Account = TTMSAccounts.GetSaleDiscountAccount(),
						SubSb = SubSb,
						Center = SbjItem.Center,
						Place = SbjItem.Place,
						Project = SbjItem.Project,
						Debit = IsReturned ? 0 : AmountOfDiscount,
						Credit = IsReturned ? AmountOfDiscount : 0,
						Dsc = "تخفيف بابت فاکتور فروش شماره {0} به {1} ".Translate(BillNo, PersonName) + " " + Comment
					}
				);
			}

			// The tax, toll and other-toll lines appear only for positive values and sit on the
			// same side as the sale line.
			if (Tax > 0) {
				var ctt = TTMSAccounts.GetTaxCreditAccount();
				ret.Add(
					new CGenLdItem {
						Account = ctt,
						SubSb = SubSb,
						Center = SbjItem.Center,
						Place = SbjItem.Place,
						Project = SbjItem.Project,
						Debit = IsReturned ? Tax : 0,
						Credit = IsReturned ? 0 : Tax,
						Dsc = "ماليات بر ارزش افزوده فاکتور شماره {0} ".Translate(BillNo) + " " + Comment
					}
				);
			}

			if (Toll > 0) {
				var ctt = TTMSAccounts.GetTollCreditAccount();
				ret.Add(
					new CGenLdItem {
						Account = ctt,
						SubSb = SubSb,
						Center = SbjItem.Center,
						Place = SbjItem.Place,
						Project = SbjItem.Project,
						Debit = IsReturned ? Toll : 0,
						Credit = IsReturned ? 0 : Toll,
						Dsc = "عوارض ارزش افزوده فاکتور شماره {0} ".Translate(BillNo) + " " + Comment
					}
				);
			}

			if (OtherToll > 0) {
				ret.Add(
					new CGenLdItem {
						Account = TTMSAccounts.GetOtherTollCreditAccount(),
						SubSb = SubSb,
						Center = SbjItem.Center,
						Place = SbjItem.Place,
						Project = SbjItem.Project,
						Debit = IsReturned ? OtherToll : 0,
						Credit = IsReturned ? 0 : OtherToll,
						Dsc = "ساير عوارض فاکتور شماره {0} ".Translate(BillNo) + " " + Comment
					}
				);
			}

			return ret;
		}

		/// <summary>
		/// Throws for a TaxOff FinDoc and otherwise does nothing.
		/// </summary>
		public void Payed(ISession s)
		{
			if (FinDoc.DocKind == AccessControl.EDocKind.TaxOff)
				throw new System.InvalidOperationException("در شعبه 2  نميشود تي تي ام اس داشت");
		}
		/// <summary>
		/// Removes this object from SbjItem.RcvPay.GenericDoc.TTMSItems and returns 0.
		/// </summary>
		public int UnPayed(ISession s)
		{
			SbjItem.RcvPay.GenericDoc.TTMSItems.Remove(this);
			return 0;
		}

		/// <summary>
		/// ISubjectDoc.SubSb forwards to the SubSb this sale already carries.
		/// </summary>
		CSubSb ISubjectDoc.SubSb => SubSb;

		#endregion ITTMSTreasury
	}
}
