/*
 * Creates the treasury subject object named by a payment subject's class name and ties it to its
 * receive or pay document. NewTTMS maps the class name to a New call and passes whether the
 * document is a CPay, inverted for purchase, import and contract-out. SetPayTTMS and SetRcvTTMS
 * then reject TaxOff documents and set FinDoc on the result.
 */
using NHibernate;

using Solvorio.AccessControl;
using Solvorio.Kernel;


namespace Solvorio.Treasury
{
	public class CTTMSTreasuryFactory
	{
		public static ISubjectDoc SetPayTTMS(CPaySbjItem pitem, CRcvPay RcvPay)
		{
			try {
				var ttms = NewTTMS(pitem.Sbj.PaySubjectClass, RcvPay is CPay);
				if (RcvPay.DocKind == EDocKind.TaxOff)
					throw new System.InvalidOperationException("در شعبه 2  نميشود تي تي ام اس داشت");
				(ttms as CTTMSBase).FinDoc = RcvPay;
				return ttms;
			} catch (System.ArgumentException) {
				return null;
			}
		}

		public static ISubjectDoc SetRcvTTMS(CRcvSbjItem pitem, CFinDoc RcvPay)
		{
			try {
				var ttms = NewTTMS(pitem.Sbj.PaySubjectClass, RcvPay is CPay);
				if (RcvPay.DocKind == EDocKind.TaxOff)
					throw new System.InvalidOperationException("در شعبه 2  نميشود تي تي ام اس داشت");
				(ttms as CTTMSBase).FinDoc = RcvPay;
				return ttms;
			} catch (System.ArgumentException) {
				return null;
			}
		}

		/// <summary>
		/// Example: a sale subject on a CPay document gets New(true), while a purchase subject on
		/// the same document gets New(false). Rent and estate-activity subjects ignore the flag.
		/// </summary>
		public static ITTMSTreasury NewTTMS(string classname, bool isPay)
		{
			switch (classname) {
			case "Solvorio.Treasury.CTTMSPurchaseTreasury":
				return CTTMSPurchaseTreasury.New(!isPay);

			case "Solvorio.Treasury.CTTMSSaleTreasury":
				return CTTMSSaleTreasury.New(isPay);

			case "Solvorio.Treasury.CTTMSExportTreasury":
				return CTTMSExportTreasury.New(isPay);

			case "Solvorio.Treasury.CTTMSImportTreasury":
				return CTTMSImportTreasury.New(!isPay);

			case "Solvorio.Treasury.CTTMSContractInTreasury":
				return CTTMSContractInTreasury.New(isPay);

			case "Solvorio.Treasury.CTTMSContractOutTreasury":
				return CTTMSContractOutTreasury.New(!isPay);

			case "Solvorio.Treasury.CTTMSRentTreasury":
				return CTTMSRentTreasury.New();

			case "Solvorio.Treasury.CTTMSEstateActivityTreasury":
				return CTTMSEstateActivityTreasury.New();

			default:
				throw new System.ArgumentException("Invalid Class Name");
			}
		}
	}
}
