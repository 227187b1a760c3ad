/*
 * Exposes a summary of one document: its ID and kind, GenLd references, debit and credit sums,
 * date and comments. Only the ID, kind and the two sums are settable.
 */
using Solvorio.AccessControl;

namespace Solvorio.Kernel
{
    public interface IDocumentSummury
	{
		int ID { get; set; }
		int GNO { get; }
		int GenLdRefNo { get; }
        EDocKind DocKind { get; set; }
		string DocKindTitle { get; }
		string DocKindNum { get; }
		string DocNoKind { get; }
		int GenLdID { get; }
		double DebitSum { get; set; }
        double CreditSum { get; set; }
		string Date { get; }
		string Comments { get; }
   }
}
