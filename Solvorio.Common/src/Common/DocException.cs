namespace Solvorio.Common
{
    /// <summary>
    /// زماني که تاريخ سند نامعتبر است
    /// </summary>
    public class InvalidDocDateException : ValidationException
    {
        /// <summary>
        /// The first argument names the field that failed, here DocDate.
        /// </summary>
        public InvalidDocDateException(string msg) : base("DocDate", msg)
        {
        }
    }

    /// <summary>
    /// زماني که مقدار فيلد شماره سند نامعتبر است
    /// </summary>
    public class InvalidDocNoException : ValidationException
    {
        public InvalidDocNoException(string msg) : base("DocNo", msg)
        {
        }
    }

    /// <summary>
    /// زماني که شماره سند تکراري است
    /// </summary>
    public class DocNoExistException : InvalidDocNoException
    {
        /// <summary>
        /// Derives from InvalidDocNoException, so handlers for an invalid DocNo also catch
        /// duplicates, reported on the same field.
        /// </summary>
        public DocNoExistException(string msg) : base(msg)
        {
        }
    }

    /// <summary>
    /// زماني که نوع سند بدرستي در درخت حسابداري تعريف نشده باشد
    /// </summary>
    public class DocKindException : ValidationException
    {
        public DocKindException(string msg) : base("DocKind", msg)
        {
        }
    }

    /// <summary>
    /// Unlike the date, number and kind errors, this one and DocItemException pass no field name.
    /// </summary>
    public class DocCurrencyException : ValidationException
    {
        public DocCurrencyException(string msg) : base(msg)
        {
        }
    }

    /// <summary>
    /// زماني که هيچ پر طلب مازادي وجود نداشته باشد
    /// </summary>
    public class DocItemException : ValidationException
    {
        public DocItemException(string msg) : base(msg)
        {
        }
    }
}
