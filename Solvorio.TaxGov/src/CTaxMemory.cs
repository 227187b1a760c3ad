/*
 * Records a TaxMemoryId, the CSR it belongs to, and whether it targets the sandbox or the
 * production endpoint; API_URL is recomputed from SendToSandbox on every read. OnValidate checks
 * the identifier's presence, length and format and a missing CSR, adding a message for each
 * failure.
 */
using Solvorio.Common;
using NHibernate;
using System.Text.RegularExpressions;

namespace Solvorio.TaxGov
{
    public class CTaxMemory : CPersistable, ILoggable
    {
        public string TaxMemoryId { get; set; }
        public bool SendToSandbox { get; set; }
        public string API_URL
        {
            get => SendToSandbox ? "https://sandboxrc.tax.gov.ir/req/api/" : "https://tp.tax.gov.ir/req/api/";
        }
        public int PersonCSRId => PersonCSR?.ID ?? 0;
        public CPersonCSR PersonCSR { get; set; }
        public string ValidationResult { get; set; }
        public int SeedInvoiceNum { get; set; }

        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);

            if (TaxMemoryId.Empty())
            {
                AddValidationException("شناسه حافظه مالیاتی نباید خالی باشد.");
            }

            // The three identifier checks are independent, so one bad value can add several
            // messages: null gives all three, 'AB12C' gives length and format, and 'ab12cd' gives
            // only format because lowercase fails the pattern.
            if ((TaxMemoryId ?? "").Length != 6)
            {
                AddValidationException("طول شناسه حافظه مالیاتی باید ۶ کاراکتر باشد.");
            }

            if (!Regex.IsMatch(TaxMemoryId ?? "", "^[A-Z0-9]{6}$"))
            {
                AddValidationException("فرمت حافظه مالیاتی صحیح نیست!");
            }

            if (PersonCSR == null)
            {
                AddValidationException("گواهی امضاء مرتبط با حافظه مالیاتی انتخاب نشده است");
            }
        }

        public virtual string LogSystem
        {
            get { return "TaxGov"; }
        }

        public virtual string LogDocTitle
        {
            get
            {
                return "حافظه مالیاتی";
            }
        }

        public string LogDocDate
        {
            get
            {
                return null;
            }
        }

        public virtual long LogDocNo
        {
            get { return this.ID; }
        }

        public override string LogDescription
        {
            get
            {
                return null;
            }
        }
    }
}
