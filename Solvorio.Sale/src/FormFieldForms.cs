// The sale part's forms of the
// kernel's, the goods' and the person part's filter builders, each handing on to the form that is written.
using System;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Person;

namespace Solvorio.Sale
{
    public static class FormFieldForms
    {
        /// <summary>
        /// The document date filter, a range.
        /// </summary>
        public static IFormFieldContainer AddDocDate(this IFormFieldContainer source)
            => source.AddDocDate("{0}.GenericDoc.DocDate", true);

        /// <summary>
        /// The document number filter, a range.
        /// </summary>
        public static IFormFieldContainer AddDocNo(this IFormFieldContainer source)
            => source.AddDocNo("{0}.GenericDoc.DocNo", true);

        /// <summary>
        /// The document kind (branch) filter.
        /// </summary>
        public static IFormFieldContainer AddDocKind(this IFormFieldContainer source)
            => source.AddDocKind("{0}.GenericDoc.DocKind");

        /// <summary>
        /// The document currency filter.
        /// </summary>
        public static IFormFieldContainer AddCurrency(this IFormFieldContainer source)
            => source.AddCurrency("{0}.GenericDoc.CurrentCurrency");

        /// <summary>
        /// A currency filter on alias, kept under propName with the label given.
        /// </summary>
        public static IFormFieldContainer AddCurrency(this IFormFieldContainer source, string alias, string propName, string label)
            => source.AddCurrency(alias, null, propName, label);

        /// <summary>
        /// The customer filter on the document's customer, several customers at a time.
        /// </summary>
        public static IFormFieldContainer AddCustomer(this IFormFieldContainer source)
            => source.AddCustomer("{0}.Customer", default(ESelectionMode), true);

        /// <summary>
        /// The customer filter on the document's customer, picked from the tree that tree lists.
        /// </summary>
        public static IFormFieldContainer AddCustomer(this IFormFieldContainer source, Func<object> tree)
            => source.AddCustomer("{0}.Customer", default(ESelectionMode), true, tree);

        /// <summary>
        /// The goods filter with the condition given, several goods at a time.
        /// </summary>
        public static IFormFieldContainer AddSaleGood(this IFormFieldContainer source, Func<object, string> condition)
            => source.AddSaleGood(condition, default(ESelectionMode), true);
    }
}
