// The names of the sales document types (GenericDoc.DocType) that the journal export leaves out unless every document
// is exported as journal vouchers (FormFieldExtensions).
namespace Solvorio.Book
{
    public enum ConstructName
    {
        Invoice,
        RejectInvoice,
    }
}
