/*
 * Carries one contract row on top of GenericDocProxy, adding code, status, customer and amount
 * fields plus read-only display properties. The stored status number becomes text through the
 * EContractStatus descriptions. The derived-document, final-bill and reject-bill counts become
 * booleans and then "√" or "-" markers.
 */
using System.ComponentModel;

using Solvorio.Kernel;
using Solvorio.Common;

namespace Solvorio.Contract
{
    public class ContractProxy: GenericDocProxy
    {
        public string ContractCode { get; set; }
        public string SubSbCode { get; set; }
        public int ContractStatus { get; set; }
        public string ContractStatusTitle
        {
            get
            {
                // Passes EContractStatus and the stored number, such as 1024 for InProgress, to
                // CalrenorOther.GetEnumDescription to get the text.
                return CalrenorOther.GetEnumDescription(typeof(EContractStatus), this.ContractStatus);
            }
        }
        public string CustomerName { get; set; }
        public double PayableAmount { get; set; }
        public double AmountWithTax { get; set; }

        public int DerivedDocCount { get; set; }
        public bool HasDerivedDoc
        {
            get
            {
                // Only a positive count gives true, so zero or a negative count reads as no
                // derived documents.
                return this.DerivedDocCount > 0;
            }
        }
        public string HasDerivedDocTitle
        {
            get
            {
                // Display marker built from HasDerivedDoc; the bill titles below use the same "-"
                // or "√" pattern.
                if (!this.HasDerivedDoc)
                    return "-";
                else
                    return "√";
            }
        }

        public int FinalBillCount { get; set; }
        public int RejectBillCount { get; set; }

        public bool HasFinalBill
        {
            get
            {
                return this.FinalBillCount > 0;
            }
        }

        public bool HasRejectBill
        {
            get
            {
                return this.RejectBillCount > 0;
            }
        }

        public string HasFinalBillTitle
        {
            get
            {
                if (!this.HasFinalBill)
                    return "-";
                else
                    return "√";
            }
        }
        public string HasRejectBillTitle
        {
            get
            {
                if (!this.HasRejectBill)
                    return "-";
                else
                    return "√";
            }
        }

        public bool HasComplement
        {
            get
            {
                // Uses the same test as HasDerivedDoc, so the two flags always agree.
                return this.DerivedDocCount > 0;
            }
        }

        public string ContractSubSb { get; set; }

        public string Hint { get; set; }
    }

    public enum EContractStatus
    {
        /// <summary>
        /// ContractStatus holds these numeric values directly: 1 for Draft, and 1024, 2048 and 4096
        /// for the other states.
        /// </summary>
        [Description("پيش نويس")]
        Draft = 1,
        [Description("در حال انجام")]
        InProgress = 1024,
        [Description("انجام شده")]
        Done = 2048,
        [Description("فسخ شده")]
        Cancel = 4096
    }
}
