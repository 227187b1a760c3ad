/*
 * Describes one row of a goods document: which good, batch, unit and packing it uses, its
 * quantities and amounts, its account targets, and read-only details of the document that owns it.
 */
using Solvorio.Kernel;

namespace Solvorio.Good
{
    public interface IGoodDocRefItem
    {
        IGoodDocRef Doc { get; }
        int RowNo { get; set; }
        double Qty { get; set; }
        double InputQty { get; set; }
        CBatch Batch { get; set; }
        IGood Good { get; set; }
        string GoodName { get; }
        string Dsc { get; set; }
        CGoodUnit Unit { get; set; }
        CPacking Packing { get; set; }
        double PackCount { get; set; }
        double UnitAmount { get; set; }
        double GetAverageDerivedUnitAmount(string excludeDocType);
        double Amount { get; set; }
        CAccount Account { get; set; }
        CSubSb SubSb { get; set; }

        /// <summary>
        /// Read-only header values of the owning document, repeated on each of its rows.
        /// </summary>
        string DocDate { get; }
        int ID { get; }
        int DocNo { get; }
        string DocTypeTitle { get; }
        string DocStatusTitle { get; }

    }
}
