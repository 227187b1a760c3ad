// Missing call forms written from their callers (FormFieldExtensions' side views): the tax part's forms of the person
// part's sale agent filter, several agents at a time, handing on to the form that is written.
using System;
using Solvorio.Common;
using Solvorio.Person;

namespace Solvorio.TaxGov
{
    internal static class FormFieldForms
    {
        public static IFormFieldContainer AddSaleAgent(this IFormFieldContainer source, string alias)
            => source.AddSaleAgent(alias, default(ESelectionMode), true);

        public static IFormFieldContainer AddSaleAgent(this IFormFieldContainer source, Func<object, string> condition)
            => source.AddSaleAgent(condition, default(ESelectionMode), true);
    }
}
