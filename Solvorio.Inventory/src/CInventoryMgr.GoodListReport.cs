/*
 * Builds a goods-list report from the stock's goods tree, keeping leaf goods that pass the
 * active/idle, explicit-ID and has-supply filters. The surviving leaves become the report's data
 * source, laid out either as a column table or as a multi-row card per good. In card layout they
 * are first sorted by the chosen key.
 */
using System;
using System.Drawing;
using Solvorio.Common;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Tree;
using NHibernate;
using NHibernate.Criterion;
using Solvorio.Resource;
using Solvorio.Report;
using Solvorio.Good;
using Stimulsoft.Report.Components;

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr : IMgr
    {
        /// <summary>
        /// Returns null instead of an empty report when no goods pass the filters; orderBy only
        /// affects the card layout, since the tabular branch never sorts.
        /// </summary>
        public CReport2 RptGoodList(string xGoodCnd, CStock xStock, bool xIdle, bool xActive, string xGoodIds, bool xTabular, bool xWithSupply, string orderBy = "Code")
        {

            IEnumerable<CGoodTurn> vSupply = null;
            if (xWithSupply)
            {
                // Fetched once, only when supply filtering is requested, and scanned linearly for
                // every leaf below.
                vSupply = GetGoodSupplyList(xGoodCnd, "", "", xStock, 0, 0, null, true, false, false, false, false, "");
            }

            CReport2 vWriter = new CReport2();
            vWriter.ReportTitle = "گزارش ليست كالاها".Translate();
            IList<IGoodNode> vTreeNodes = Instance().GetGoodTree(xStock, true);
            // With both flags false no activity filter applies; with both true a node is kept if
            // it is either active or idle.
            if (xActive | xIdle)
                vTreeNodes = vTreeNodes.Where(n =>
                          (xActive && n.IsActive) ||
                          (xIdle && n.IsIdle)
                          ).ToList();

            if (!xGoodIds.Empty())
            {
                // The IDs are sorted because BinarySearch needs a sorted list, e.g. "9,2,5"
                // becomes [2,5,9]. An empty or non-numeric entry such as "2,,5" makes
                // Convert.ToInt32 throw.
                List<int> goodIds = xGoodIds.Split(',').Select(i => Convert.ToInt32(i)).OrderBy(i => i).ToList();
                // Group nodes are always kept so only leaves are tested; a leaf without a BizRef
                // is looked up as ID 0.
                vTreeNodes = vTreeNodes.Where(n => !n.IsLeaf || goodIds.BinarySearch(n.BizRef?.ID ?? 0) >= 0).ToList();
            }

            List<IGoodLeaf> leaves = new List<IGoodLeaf>();
            foreach (var leaf in vTreeNodes)
            {
                if (leaf.IsLeaf)
                {
                    if (xWithSupply)
                    {
                        bool found = false;
                        // Leaves times supply rows comparisons; a leaf with no matching GoodID is
                        // dropped from the report.
                        foreach (var supply in vSupply)
                        {
                            if (supply.GoodID == leaf.BizRef.ID)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found) continue;

                    }
                    // Assumes every node reporting IsLeaf also implements IGoodLeaf, otherwise the
                    // cast throws.
                    leaves.Add((IGoodLeaf)leaf);
                }
            }

            if (leaves.Count <= 0) return null;
            if (xTabular)
            {
                vWriter.SetBodyFont(FontSize.Small);
                var rowctr = 0;
                string subTitle = null;
                // subTitle starts as null, and null plus a string yields the string, so a subtitle
                // row is added only when a stock is given.
                if (xStock != null)
                    subTitle += " انبار : ".Translate() + xStock.Name;
                if (subTitle != null)
                    vWriter.AddText("columnHeader", EReportCellType.Value, subTitle, 0, ++rowctr, vWriter.PageWidth);

                vWriter.AddColumn(EReportCellType.Label, "", "رديف".Translate(), 10, false, "LineNumber", ContentAlignment.TopRight);
                // Width scales with the longest allowed good code, e.g. a CodeMaxLen of 10 gives
                // 25.
                vWriter.AddColumn(EReportCellType.Label, "", "شماره كالا".Translate(), 2.5 * GoodFactory.CodeMaxLen, false, "BizRef.Code", ContentAlignment.TopRight);
                vWriter.AddColumn(EReportCellType.Value, "", "گروه كالا".Translate(), 50, true, "PathDisplayName", ContentAlignment.TopRight);
                vWriter.AddColumn(EReportCellType.Value, "", "شرح كالا".Translate(), 50, true, "BizRef.Name", ContentAlignment.TopRight);
                vWriter.AddColumn(EReportCellType.Value, "", "واحد".Translate(), 17, false, "BizRef.Unit.Name", ContentAlignment.TopRight);
                vWriter.AddColumn(EReportCellType.Value, "", "شماره فني".Translate(), 25, false, "BizRef.TechnicalCode", ContentAlignment.TopRight);
                vWriter.AddColumn(EReportCellType.Expression, "", "نقطه سفارش".Translate(), 17, false, "BizRef.OrderPoint", ContentAlignment.TopRight, true);
                vWriter.AddColumn(EReportCellType.Expression, "", "مقدار سفارش".Translate(), 17, false, "BizRef.OrderQty", ContentAlignment.TopRight, true);
            }
            else
            {
                // An unrecognised or null orderBy keeps the tree order. Location sorting breaks
                // ties by code.
                if (orderBy?.Equals("Code") == true)
                    leaves = leaves.OrderBy(x=>x.BizRef.Code.ToString()).ToList();
                else if (orderBy?.Equals("Name") == true)
                    leaves = leaves.OrderBy(x=>x.BizRef.Name).ToList();
                else if (orderBy?.Equals("TechnicalCode") == true)
                    leaves = leaves.OrderBy(x=>x.BizRef.TechnicalCode).ToList();
                else if (orderBy?.Equals("Location") == true)
                    leaves = leaves.OrderBy(x=>(x.BizRef as IInvGood)?.GetLocationTitle(xStock?.ID)).ThenBy(x=>x.BizRef.Code.ToString()).ToList();

                vWriter.HasAlternateRowBackColor = false;
                vWriter.HasReportTitle = false;
                vWriter.SetBodyFont(FontSize.ExtraSmall);
                var row = 1;
                var vBand = "dataBand";
                // Code and name values get a bold font two points larger than the body value font.
                Font codeFont = new Font(vWriter.ValueFont.FontFamily, vWriter.ValueFont.Size + 2, FontStyle.Bold);
                // Cells are placed right to left from PageWidth. For example, this 16-wide label
                // sits at PageWidth-16, and the 34-wide code cell at PageWidth-50 fills the gap up
                // to it.
                vWriter.AddText(vBand, 
                    EReportCellType.Value, "شماره:".Translate(),  vWriter.PageWidth - 16 , row, 16);
                vWriter.AddValue(vBand, EReportCellType.Label, "BizRef.Code", vWriter.PageWidth - 50, row, 34).Font = codeFont;
                vWriter.AddText(vBand, EReportCellType.Value, "گروه:".Translate(),  vWriter.PageWidth - 50 - 16,  row , 16);
                // Post-increment moves the following cells to the next row after this group cell.
                vWriter.AddValue(vBand, EReportCellType.Value, "Parent.Name",  vWriter.PageWidth - 50 - 16 - 80, row++,  80);

                vWriter.AddText(vBand, 
                    EReportCellType.Value, "شرح:".Translate(), vWriter.PageWidth - 16, row, 16);
                vWriter.AddValue(vBand, EReportCellType.Value, "BizRef.Name", 0, row , vWriter.PageWidth - 16).Font = codeFont;
                vWriter.AddText( vBand, EReportCellType.Value, "واحد:".Translate(), vWriter.PageWidth - 16, ++row, 16);
                vWriter.AddValue(vBand,  EReportCellType.Value, "BizRef.Unit.Name",vWriter.PageWidth - 16 - 30,  row, 30);

                vWriter.AddValue(vBand, EReportCellType.Value, "BizRef.SecondaryUnitTitle",
                     vWriter.PageWidth - 16 - 30 - 30,  row,  30);
                vWriter.AddText(vBand,
                    EReportCellType.Value, "شماره فني:".Translate(),  vWriter.PageWidth - 17, ++row, 17);
                vWriter.AddValue(vBand,  EReportCellType.Value, "BizRef.TechnicalCode", vWriter.PageWidth - 17 - 54, row, 54);

                vWriter.AddText(vBand, EReportCellType.Value, "محل:".Translate(),  vWriter.PageWidth - 16,  ++row, 16);
                // The stock ID is baked into the expression text when the report is built; with no
                // stock it interpolates as nothing, giving GetLocationTitle().
                vWriter.AddValue(vBand,  EReportCellType.Value, $"((Solvorio.Inventory.IInvGood)GetData(\"BizRef\")).GetLocationTitle({xStock?.ID})",
                     vWriter.PageWidth - 16 - 60, row, 60);
                // A full-width dashed line closes each good's card.
                vWriter.AddText(vBand,
                    EReportCellType.Value, "---------------------------------------------------------------------------------------------", 0, ++row, vWriter.PageWidth);

            }
            // Both layouts bind to the same filtered, and in card layout sorted, leaf list.
            vWriter.DataSource = leaves;
            return vWriter;
        }
    }
}
