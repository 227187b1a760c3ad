/*
 * Holds static delegates that each return the CAccount for a purpose: purchase and sale discounts,
 * tax, toll, contract insure, prepayment, performance and deductions, and rent tax deductions.
 * Each field is null until assigned, and invoking it before then throws a NullReferenceException.
 * The ten contract getters take an NHibernate ISession, while the other ten take no arguments.
 */
using NHibernate;
using System;

namespace Solvorio.Kernel
{
    /// <summary>
    /// All fields are static, so every instance of this struct, and all code that reads it, sees
    /// the same delegates.
    /// </summary>
    public struct TTMSAccounts
    {
		public static Func<CAccount> GetPurchaseDiscountAccount;
		public static Func<CAccount> GetSaleDiscountAccount;
		public static Func<CAccount> GetTaxDebitAccount;
		public static Func<CAccount> GetTaxCreditAccount;
		public static Func<CAccount> GetTollDebitAccount;
		public static Func<CAccount> GetTollCreditAccount;
		public static Func<CAccount> GetOtherTollDebitAccount;
		public static Func<CAccount> GetOtherTollCreditAccount;
		public static Func<ISession, CAccount> GetContractInInsureAccount;
		public static Func<ISession, CAccount> GetContractOutInsureAccount;
		public static Func<ISession, CAccount> GetContractPrePayAccount;
		public static Func<ISession, CAccount> GetContractPreRcvAccount;
		public static Func<ISession, CAccount> GetContractInPerformanceAccount;
		public static Func<ISession, CAccount> GetContractOutPerformanceAccount;
		public static Func<ISession, CAccount> GetContractInAlalhasabAccount;
		public static Func<ISession, CAccount> GetContractOutAlalhasabAccount;
		public static Func<ISession, CAccount> GetContractInOtherDeductionsAccount;
		public static Func<ISession, CAccount> GetContractOutOtherDeductionsAccount;
		public static Func<CAccount> GetDebitRentTaxDeductionAccount;
		public static Func<CAccount> GetCreditRentTaxDeductionAccount;
	}
}
