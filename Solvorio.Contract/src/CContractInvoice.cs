/*
 * Invoice for contract work. When RefDoc's class name is CContractFinalBill, the tax source,
 * contract tax id and ignored payable amount all come from that bill. Ledger generation is also
 * replaced by a single CTTMSContractIn row built from the bill's amounts. Any other invoice falls
 * back to CInvoice.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Sale;
using NHibernate;
using System;
using System.Linq;

namespace Solvorio.Contract
{
    public class CContractInvoice : CInvoice
    {
        /// <summary>
        /// A tax id of "-" keeps the base value. A null tax id still selects System_to_System,
        /// because null?.Trim() is not equal to "-".
        /// </summary>
        public override ETaxGovDocInp TaxInp => InvoiceOfContractBill && ContractTaxId?.Trim() != "-" ? ETaxGovDocInp.System_to_System : base.TaxInp;

        public override string ContractTaxId => (RefDoc?.ParentDoc as CContractFinalBill)?.RefContract?.Taxid;

        /// <summary>
        /// Checks the stored class name rather than the loaded parent, so it works before ParentDoc
        /// is loaded.
        /// </summary>
        private bool InvoiceOfContractBill => RefDoc?.ClassName?.Equals(typeof(CContractFinalBill).FullName) == true;

        public override double IgnorePayableAmount
        {
            get
            {
                CContractFinalBill bill = RefDoc?.ParentDoc as CContractFinalBill;
                if (bill != null)
                    try
                    {
                        return bill.IgnorePayableAmount;
                    }
                    catch
                    {
                        // If the first read throws, the parent is reloaded and the read is tried
                        // once more. A second failure propagates.
                        bill = RefDoc.LoadParentDoc(true, true) as CContractFinalBill;
                        return bill.IgnorePayableAmount;
                    }
                else
                    return base.IgnorePayableAmount;
            }
        }

        public override void GenerateGenLdItems(ISession s)
        {
            // GenLdItems is cleared on both paths, so invoices of contract bills end up with none
            // and carry only the TTMS row.
            GenLdItems.Clear();
            if (!InvoiceOfContractBill)
            {
                base.GenerateGenLdItems(s);
                return;
            }
            GenerateTTMSItems(s);
        }

        public void GenerateTTMSItems(ISession s)
        {
            // Idle invoices, kinds other than OutActive, or a disabled tax book leave no TTMS
            // rows.
            if (IsIdle || DocKind != EDocKind.OutActive || !AppConfig.Instance().UseTaxBook)
            {
                TTMSItems.Clear();
                return;
            }

            RefDoc.LoadParentDoc(s, true);
            var ContractBill = (CContractFinalBill)RefDoc.ParentDoc;

            // The bill's own TTMS rows are cleared, so the row lives only on this invoice.
            ContractBill.TTMSItems.Clear();
            // The first row is reused only if its exact type is CTTMSContractIn. Otherwise the
            // list is replaced with a new one.
            if (TTMSItems.Count == 0 || TTMSItems.ElementAt(0).GetType() != typeof(CTTMSContractIn))
            {
                TTMSItems.Clear();
                TTMSItems.Add(new CTTMSContractIn());
            }

            CTTMSContractIn TTMSfirst = TTMSItems.ElementAt(0) as CTTMSContractIn;
            TTMSfirst.Contract = null;
            TTMSfirst.IsSystemObj = true;
            TTMSfirst.GenericDoc = GenericDoc;
            TTMSfirst.ContractReportType = EContractReportType.Contracting;
            TTMSfirst.ConfimedBillAmount = Items.Sum(item => item.PureAmount);
            TTMSfirst.Insure = ContractBill.InsureAmount;
            TTMSfirst.PerformanceDeposit = ContractBill.PerformanceDeposit;
            TTMSfirst.PreReceive = ContractBill.PreRcvDepreciation;
            TTMSfirst.OtherDeductions = ContractBill.ContractTaxAmount;
            // Sums the four deductions, for example 100 + 50 + 200 + 30 = 380.
            TTMSfirst.Deductible = ContractBill.InsureAmount + ContractBill.PerformanceDeposit + ContractBill.PreRcvDepreciation + ContractBill.ContractTaxAmount;
            TTMSfirst.PayTaxToll = HasTax;
            TTMSfirst.IncludeTaxToll = HasTax;
            TTMSfirst.Tax = HasTax ? TaxAmount : 0;
            TTMSfirst.Toll = HasTax ? TollAmount : 0;
            TTMSfirst.OtherToll = 0;
            // The bill number and date come from the initial bill, while the confirm date comes
            // from the final bill.
            TTMSfirst.BillNo = ContractBill.InitialBill.DocNo.ToString();
            TTMSfirst.BillDate = ContractBill.InitialBill.DocDate;
            TTMSfirst.ContractBillConfrimDate = ContractBill.DocDate;
            TTMSfirst.IsReported = InSeasonRpt;
            TTMSfirst.IsReturned = false;
        }
    }
}
