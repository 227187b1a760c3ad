/*
 * Describes one GenLd row. It holds its row number, the account and the SubSb, place, center and
 * project it is set against, each with a read-only numeric code. It also carries debit, credit and
 * amount values, a description and read-only links to its parent document.
 */
using Solvorio.Common;

namespace Solvorio.Kernel
{
    public interface IGenLdItem : IPersistable, IBizObject, ITagedReportRow
    {
        int RowNo { get; set; }
        CAccount Account { get; set; }
		long AccountCode { get; }
        CSubSb SubSb { get; set; }
		long SubSbCode { get; }
        CPlace Place { get; set; }
		long PlaceCode { get; }
        CCenter Center { get; set; }
		long CenterCode { get; }
        CProject Project { get; set; }
		long ProjectCode { get; }
        string Dsc { get; set; }
        double Amount { get; set; }
        double Debit { get; set; }
        double Credit { get; set; }
        string DocRefNo { get; set; }
		int DocNo { get;}
		int ParentID { get; }
        string ItemDate { get; set; }
		string Comments { get;}
		string StairedCode { get; set; }
		string StairedDsc { get; set; }
		bool IsCredit { get; set; }
		int DocID { get; }
		/// <summary>
		/// The new modifier hides an inherited Tag member, so this interface declares its own
		/// settable object Tag.
		/// </summary>
		new object Tag { get; set; }
    }
}
