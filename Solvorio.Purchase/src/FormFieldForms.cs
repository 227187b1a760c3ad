// The purchase part's forms of the
// kernel's and the person part's filter builders, each handing on to the form that is written.
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;

namespace Solvorio.Purchase
{
    public static class FormFieldForms
    {
        /// <summary>
        /// A date range filter starting at the given range.
        /// </summary>
        public static IFormFieldContainer AddDocDate(this IFormFieldContainer source, string alias, DateRange defaultValue)
            => source.AddDocDate(alias, true, dateRange: defaultValue);

        /// <summary>
        /// A date range filter with no preset range (endOfDate: the range's end taken to its day's end, or none).
        /// </summary>
        public static IFormFieldContainer AddDocDate(this IFormFieldContainer source, string alias, bool? endOfDate, string name = null, string title = null)
            => Solvorio.Kernel.FormFieldExtensions.AddDocDate(source, alias, null, name, title);

        /// <summary>
        /// The status filter, offering the idle status when the document type shows or allows it.
        /// </summary>
        public static IFormFieldContainer AddDocStatus(this IFormFieldContainer source, string alias, bool showIdleDocStatus, bool allowIdle)
            => source.AddDocStatus(alias, addIdle: showIdleDocStatus || allowIdle);

        /// <summary>
        /// An account-kind filter (place, project, ...) on alias, with the default selection.
        /// </summary>
        public static IFormFieldContainer AddAccount(this IFormFieldContainer source, EAccountType type, string alias, bool multiselect)
            => source.AddAccount(type, alias, default(ESelectionMode), multiselect);

        /// <summary>
        /// The vendor filter on the document's vendor, several vendors at a time.
        /// </summary>
        public static IFormFieldContainer AddVendor(this IFormFieldContainer source)
            => source.AddVendor("{0}.Vendor", default(ESelectionMode), true);

        /// <summary>
        /// The control's condition on alias (a list control gives its values' list, a text control its text).
        /// </summary>
        public static string GetCondition(this IFormFieldControl control, string alias, bool multi, bool like)
            => control.GetCondition(alias);
    }
}
