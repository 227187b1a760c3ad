/*
 * Builds the printable report for one or more purchase documents and returns it wrapped in a
 * CReport2. Print settings are looked up by document type. When they hold a template, the items of
 * every document are flattened into a DataTable that feeds that template, and the method returns
 * early. Otherwise the layout is built in code in three parts: a header band with a buyer box and
 * a vendor box, a grid of item columns, and a footer band with totals in figures and words,
 * appendix amounts, the vendor balance, weight, comments and hint. Many of these parts switch on
 * A4 portrait paper, on whether the first document is a Gossip invoice, and on the settings flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using Solvorio.Resource;

using Stimulsoft.Report.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

using Solvorio.Common;
using Solvorio.Tree;
using Solvorio.Kernel;
using Solvorio.AccessControl;

using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Treasury;

namespace Solvorio.Purchase
{
    /// <summary>
    ///		Represent a facilitate purchase doc process
    /// </summary>
    public partial class CPurchaseMgr
    {
        #region PrintPurchaseDoc
        /// <summary>
        /// xPurchaseDocIdList is used only when xData is null, to load the documents. groupByField
        /// names the field the item grid is grouped and paged by; the default "DocNo" puts each
        /// document in its own group. The first document of xData sets the settings, form number,
        /// titles and header layout for the whole batch.
        /// </summary>
        public CReport2 RptPrintPurchaseDocs(IList<int> xPurchaseDocIdList, string groupByField = "DocNo", IList<CAbstractPurchaseDoc> xData = null)
        {
            // Callers that already hold the documents pass them in xData, so they are not loaded a
            // second time.
            if (xData == null)
            {
                xData = RptPrintPurchaseDocsData(xPurchaseDocIdList);
            }
            // Gossip is judged from the first document alone, so xData must hold at least one
            // document; First() throws on an empty list.
            bool isGossip = xData.First().DocKind == EDocKind.Gossip;
            // The tax-government mode is used only for a non-Gossip batch whose first document is
            // a purchase invoice base and whose application config enables it. It swaps the item
            // code column for the goods' Iran code.
            bool printTaxGov = !isGossip && AppConfig.Instance(false).UseTaxGov && xData[0] is CPurchaseInvoiceBase;
            // ===
            if (isGossip)
            {
                // The check runs only when the first document is Gossip. Then every other document
                // must also be Gossip, or the whole print is refused with an exception.
                if (xData.Any(x => x.DocKind != EDocKind.Gossip))
                {
                    throw new Exception("چاپ گروهي تنها در صورتي كه شعبه همه موارد يكسان باشد ممكن است");
                }
            }
            // ===
            PurchaseDocPrintSettings o = PurchaseDocPrintSettings.Get((xData[0] is CPurchaseInvoice && (xData[0] as CPurchaseInvoice).DocKind == EDocKind.Gossip) ? "PurchaseInvoice2" : xData[0].LatinDocTypeTitle);

            // The settings object o was picked just above by key: "PurchaseInvoice2" when the
            // first document is a Gossip purchase invoice, otherwise the first document's
            // LatinDocTypeTitle.
            CReport2 r = new CReport2();
            // The ISO form number comes from a parameter named after the first document's DocType,
            // e.g. "IsoFormNo" followed by that type.
            r.FormNo = Param.GetParam("IsoFormNo" + xData.FirstOrDefault().DocType, true);
            // Any non-zero value of this parameter turns the column header background white; zero
            // keeps the report's default color.
            if (Param.GetIntParam("PurchaseDocPrintWhiteColumnHeader", true) != 0)
            {
                r.ColumnHeaderColor = Color.White;
            }
            // =====
            List<CPurchaseDocItem> items = new List<CPurchaseDocItem>();
            // Items of all documents go into one list in document order. This list is both the
            // template's data table source and, on the code-built path, the report DataSource.
            foreach (CAbstractPurchaseDoc doc in xData)
            {
                items.AddRange(doc.Items);
            }
            // With a template configured, the report comes entirely from Template2 and none of the
            // code-built layout below is used.
            if (Convert.ToBoolean(o.IsTemplate))
            {
                // Load template2
                if (CalrenorOther.Empty(o.Template2))
                {
                    // An empty Template2 is produced by converting the older Template with the
                    // SharpShooter helper. The result is saved back into the settings, so later
                    // prints load Template2 directly.
                    StiReportSharpShooterHelper helper = new StiReportSharpShooterHelper();
                    StiReport sti = helper.Convert(o.Template, false);
                    o.Template2 = sti.SaveToString();
                    o.Save();
                }
                // =====(no else)
                if (!CalrenorOther.Empty(o.Template2))
                {
                    // This check runs again because the conversion above may still leave Template2
                    // empty, in which case the code falls through to the code-built layout.
                    StiReport sti = new StiReport();
                    sti.LoadFromString(o.Template2);
                    // -----
                    // Generate the dt:
                    DataTable srcDt = new DataTable();
                    srcDt.TableName = "Item";

                    Type type = items[0].GetType();
                    // The table's columns copy the name and type of every column in the template's
                    // first data source, so the template's bindings find matching columns.
                    StiDataSource defDS = sti.DataSources[0];
                    foreach (StiDataColumn col in defDS.Columns)
                    {
                        DataColumn dc = new DataColumn(col.Name, col.Type);
                        srcDt.Columns.Add(dc);
                    }
                    foreach (CPurchaseDocItem item in items)
                    {
                        DataRow dataRow = srcDt.NewRow();
                        // Each column is filled per item. "Taged" is left unset. "DataBoundItem"
                        // holds the item object itself. Any other name is read as a property path
                        // with underscores turned into dots, so a column "Good_Code" reads
                        // item.Good.Code.
                        foreach (DataColumn column in srcDt.Columns)
                        {
                            if (column.ColumnName != "Taged")
                            {
                                // -----
                                dataRow[column] = column.ColumnName == "DataBoundItem" ? item : CalrenorOther.GetPropertyValue(item, column.ColumnName.Replace('_', '.'));
                            }
                        }
                        // Each item becomes exactly one row, in the same order as the flattened
                        // items list.
                        srcDt.Rows.Add(dataRow);
                    }
                    // The template's own data sources are removed before the new table is
                    // registered under the name "Item". The template therefore reads only the
                    // freshly built rows.
                    CReport2.RegisterAssemblies(sti);
                    sti.DataSources.Clear();
                    sti.RegData("Item", srcDt);

                    // Synchronize brings the report dictionary into line with the newly registered
                    // "Item" data.
                    sti.Dictionary.Synchronize();
                    // Rendering happens here only when a delegate is set and returns false. If the
                    // delegate is null, the null-conditional call yields null, null == false is
                    // false, and the report comes back unrendered.
                    if (CReport2.OnGenerateReportDelegate?.Invoke(sti, false, null, false) == false)
                    {
                        sti.Render(true);
                    }
                    r.Report = sti;
                    // The template path ends here; none of the header, column or footer code below
                    // runs for it.
                    return r;
                }
            }
            r.DoublePass = true;
            // A footer is attached only when the settings name one. The report name is then "rpt"
            // plus the first document's LatinDocTypeTitle.
            if (!string.IsNullOrEmpty(o.FooterName))
            {
                r.ReportName = "rpt" + xData[0].LatinDocTypeTitle;
                r.FooterName = o.FooterName;
            }
            r.HasOwnerName = false;
            r.HasArm = false;
            r.HasPageNumber = true;
            // a4Current is true only for A4 paper in portrait orientation. It decides the vendor
            // state and city fields, the quantity and unit columns, the set of amount columns, and
            // which totals appear in the footer.
            bool a4Current = o.PaperKind == EPaperKind2.A4 && o.PageOrientation == StiPageOrientation.Portrait;
            r.SetPaper(o.PaperKind.Value);
            r.Orientation = o.PageOrientation.Value;
            r.HasOwnerComments = true;
            r.HasOwnerAddressTel = false;
            int row = 1;
            bool hasComments = false;
            bool hasHint = false;
            bool hasWeight = false;
            // These flags are set when any document in the batch has comments, a hint, or a
            // positive total weight. The footer then adds that row for all documents in the batch.
            foreach (CAbstractPurchaseDoc xDoc in xData)
            {
                if (!CalrenorOther.Empty(xDoc.Comments))
                {
                    hasComments = true;
                }
                if (!CalrenorOther.Empty(xDoc.Hint))
                {
                    hasHint = true;
                }
                if (xDoc.TotalWeight > 0.0)
                {
                    hasWeight = true;
                }
            }
            // When company info is not printed, the owner name becomes an empty string, the other
            // owner fields become "-", and there is no logo. The header keeps its shape with blank
            // placeholders.
            bool printEmpty = !Convert.ToBoolean(o.PrintCompanyInfo);
            string ownerName = !printEmpty ? CKernelMgr.OwnerName : "";
            string ownerAddress = !printEmpty ? CKernelMgr.OwnerAddress : "-";
            string ownerTel = !printEmpty ? CKernelMgr.OwnerTel : "-";
            string ownerFax = !printEmpty ? CKernelMgr.OwnerFax : "-";
            string ownerPostalCode = !printEmpty ? CKernelMgr.OwnerPostalCode : "-";
            string ownerCity = !printEmpty ? CKernelMgr.OwnerCity : "-";
            string ownerComments = !printEmpty ? CKernelMgr.OwnerComments : "-";
            string ownerEconomicalCode = !printEmpty ? CKernelMgr.OwnerEconomicalCode : "-";
            string ownerRegisterNo = !printEmpty ? CKernelMgr.OwnerRegisterNo : "-";
            Image ownerLogo = !printEmpty ? Attachment.GetImage("OwnerLogo") : null;
			// "columnHeader"
			row = 0;
			// Header rows are 7 units high, and the header places a text line at y = (row - 1) *
			// 7, so row 3 sits at y 14.
			int maxLineHeight = 7;

            int printTopLine = row;
            // indicatorCaptionWidth stays 0 throughout this method, so it adds nothing to any of
            // the horizontal offsets that subtract it.
            double indicatorCaptionWidth = 0;

            // partColumnHeaderRowCount counts the rows taken by a logo above the buyer box. It
            // stays 0 without a logo, which puts the box at y 0.
            int partColumnHeaderRowCount = 0;
            int row1 = 0;
            // row becomes 1 here, so the first header line is drawn at y 0.
            row++;
            // A Gossip purchase invoice gets only one header line, with the date on the left and
            // the document number at the right edge. It has no buyer box.
            if ((xData[0] is CPurchaseInvoice && (xData[0] as CPurchaseInvoice).DocKind == EDocKind.Gossip))
            {
                r.AddText("columnHeader", EReportCellType.Text, "تاريخ:".Translate(), 20, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, 10, (row - 1) * maxLineHeight);
                r.AddValue("columnHeader", EReportCellType.Text, "PurchaseDoc.DocDate", 28, ETextAnchor.Left, ContentAlignment.MiddleRight, false, -10, (row - 1) * maxLineHeight);

                if (xData[0] is CPurchaseInvoice)
                {
                    // The number label is 12 wide at the right edge, and its 160-wide value sits
                    // directly to its left.
                    r.AddText("columnHeader", EReportCellType.Text, "شماره:".Translate(), 12, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 12, (row - 1) * maxLineHeight);
                    CTextCell2 txt = r.AddValue("columnHeader", EReportCellType.Text, "PurchaseDoc.DocNoKind", 160, ETextAnchor.Top | ETextAnchor.Right, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 160, (row - 1) * maxLineHeight);
                }
            }
            // =============
            if ((!(xData[0] is CPurchaseInvoice)) || (xData[0] as CPurchaseInvoice).DocKind != EDocKind.Gossip)
            {
                if (ownerLogo != null)
                {
                    // A size mode of 1 is passed to AddPicture as true; any other value passes
                    // false.
                    int sizeMode = Param.GetIntParam("PurchaseDocPrintArmSizeMode", true);
                    CPicture2 logo = r.AddPicture(ownerLogo, "columnHeader", 0, 0, sizeMode == 1);
                    Size reportedSize = new Size((int)logo.Width, (int)logo.Height);
                    // The logo is placed on the left for 1, centered for 2, and on the right for
                    // anything else. All three push the text rows down the same way.
                    int armStyle = Param.GetIntParam("PurchaseDocPrintArmPos", true); // 1: left, 2: center, otherwise right
                    if (armStyle == 1)
                    {
                        logo.Left = 0;
                        logo.Top = 0;
                        // Text starts below the logo at row = max(row, 2 + height / 7) with
                        // integer division. A logo 30 high gives 2 + 4 = 6, so
                        // partColumnHeaderRowCount is 5 and the buyer box starts at y 35.
                        row = Math.Max(row, 2 + reportedSize.Height / 7);
                        partColumnHeaderRowCount = row - 1;
                    }
                    else if (armStyle == 2)
                    {
                        // Centering uses half the page width left after the logo's reported width.
                        logo.Left = (r.PageWidth - reportedSize.Width) / 2;
                        logo.Top = 0;
                        row = Math.Max(row, 2 + reportedSize.Height / 7);
                        partColumnHeaderRowCount = row - 1;
                    }
                    else
                    {
                        // The logo is right-aligned by subtracting its width from the page width.
                        logo.Left = r.PageWidth - reportedSize.Width;
                        logo.Top = 0;
                        row = Math.Max(row, 2 + reportedSize.Height / 7);
                        partColumnHeaderRowCount = row - 1;
                    }
                }
                // The buyer frame is 4 rows high, or 5 when owner comments exist, because the
                // comments take an extra line.
                row1 = !CalrenorOther.Empty(ownerComments) ? 5 : 4;

                // An empty bordered cell the width of the page, from y = partColumnHeaderRowCount
                // * 7 down row1 * 7 units (28 or 35), draws the frame around the buyer lines.
                CTextCell2 textCellControl = r.AddText("columnHeader", EReportCellType.Text, "", r.PageWidth, ETextAnchor.Top | ETextAnchor.Right, ContentAlignment.MiddleCenter, true, 0, maxLineHeight * partColumnHeaderRowCount);
				textCellControl.Width = r.PageWidth;
                textCellControl.Height = row1 * maxLineHeight;
                // A 9-wide caption cell rotated 270 degrees runs down the right edge of the buyer
                // frame. The buyer text below is offset by this 9.
                CTextCell2 textCellControl1 = r.AddText("columnHeader", EReportCellType.Text, "مشتري".Translate(), 9, ETextAnchor.Top | ETextAnchor.Right, ContentAlignment.MiddleCenter, true, r.PageWidth - 9, maxLineHeight * partColumnHeaderRowCount);
                textCellControl1.Width = 9;
                textCellControl1.Height = row1 * maxLineHeight;
                textCellControl1.Angle = 270f;
                // The owner name is set in 12-point bold of the report font, 100 wide, just left
                // of the caption strip.
                CTextCell2 control = r.AddText("columnHeader", EReportCellType.Text, ownerName, 100, ETextAnchor.Top | ETextAnchor.Right, ContentAlignment.MiddleRight, false, r.PageWidth - 9 - indicatorCaptionWidth - 100, (row - 1) * maxLineHeight);
                control.TextFont = new Font(r.TextFont.FontFamily, 12, FontStyle.Bold);
                control.CanGrow = false;
                // The serial number label sits at x 28 and its 28-wide DocNoKind value at x 0,
                // forming the left-hand column of the buyer box.
                r.AddText("columnHeader", EReportCellType.Text, "شماره سريال:".Translate(), 20, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, 28, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddValue("columnHeader", EReportCellType.Text, "PurchaseDoc.DocNoKind", 28, ETextAnchor.Left, ContentAlignment.MiddleRight, false, 0, (row - 1) * maxLineHeight).CanGrow = false;
                row++;
                r.AddText("columnHeader", EReportCellType.Text, "تاريخ:".Translate(), 20, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, 28, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddValue("columnHeader", EReportCellType.Text, "PurchaseDoc.DocDate", 28, ETextAnchor.Left, ContentAlignment.MiddleRight, false, 0, (row - 1) * maxLineHeight).CanGrow = false;
                // The register number and economical code fill the right side of the second line,
                // and "-" stands in for an empty value.
                r.AddText("columnHeader", EReportCellType.Text, "شماره ثبت:".Translate(), 20, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 20 - 9 - indicatorCaptionWidth, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddValue("columnHeader", EReportCellType.Text, (CalrenorOther.Empty(ownerRegisterNo) ? "-" : ownerRegisterNo), 28, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 20 - 25 - 9 - indicatorCaptionWidth, (row - 1) * maxLineHeight, false, true).CanGrow = false;
                r.AddText("columnHeader", EReportCellType.Text, "كد اقتصادي:".Translate(), 20, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 20 - 9 - indicatorCaptionWidth - 40, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddValue("columnHeader", EReportCellType.Text, (CalrenorOther.Empty(ownerEconomicalCode) ? "-" : ownerEconomicalCode), 40, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 20 - 40 - 9 - indicatorCaptionWidth - 40, (row - 1) * maxLineHeight, false, true).CanGrow = false;
				row++;
				// Only purchase invoices show the referenced document number, labeled with
				// PurchaseOrderTitle, in the left column.
				if (xData[0] is CPurchaseInvoice)
				{
                    r.AddText("columnHeader", EReportCellType.Text, PurchaseOrderTitle + ":", 20, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, 28, (row - 1) * maxLineHeight).CanGrow = false;
                    r.AddValue("columnHeader", EReportCellType.Text, "PurchaseDoc.RefDocNo", 26, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, 0, (row - 1) * maxLineHeight).CanGrow = false;
                }
                // Phone, fax and city labels are spaced 40 units apart, working leftward from the
                // caption strip, each with its value to its left.
                r.AddText("columnHeader", EReportCellType.Text, "تلفن:".Translate(), 12, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 9 - indicatorCaptionWidth, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddValue("columnHeader", EReportCellType.Text, (CalrenorOther.Empty(ownerTel) ? "-" : ownerTel), 60, ETextAnchor.Left, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 60 - 9 - indicatorCaptionWidth, (row - 1) * maxLineHeight, false, true).CanGrow = false;
                r.AddText("columnHeader", EReportCellType.Text, "نمابر:".Translate(), 12, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 9 - indicatorCaptionWidth - 40, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddValue("columnHeader", EReportCellType.Text, (CalrenorOther.Empty(ownerFax) ? "-" : ownerFax), 60, ETextAnchor.Left, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 60 - 9 - indicatorCaptionWidth - 40, (row - 1) * maxLineHeight, false, true).CanGrow = false;
                r.AddText("columnHeader", EReportCellType.Text, "شهر:".Translate(), 12, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 9 - indicatorCaptionWidth - 80, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddValue("columnHeader", EReportCellType.Text, (CalrenorOther.Empty(ownerCity) ? "-" : ownerCity), 40, ETextAnchor.Left, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 40 - 9 - indicatorCaptionWidth - 80, (row - 1) * maxLineHeight, false, true).CanGrow = false;
				row++;
                r.AddText("columnHeader", EReportCellType.Text, "كدپستي:".Translate(), 18, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 18 - 9 - indicatorCaptionWidth, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddValue("columnHeader", EReportCellType.Text, (CalrenorOther.Empty(ownerPostalCode) ? "-" : ownerPostalCode), 29, ETextAnchor.Left, ContentAlignment.MiddleRight, false, r.PageWidth - 18 - 29 - 9 - indicatorCaptionWidth, (row - 1) * maxLineHeight, false, true).CanGrow = false;

                r.AddText("columnHeader", EReportCellType.Text, "نشاني:".Translate(), 12, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 9 - indicatorCaptionWidth - 40, (row - 1) * maxLineHeight).CanGrow = false;
                // The address value spans from x 0 to its label. It is prefixed with the owner
                // city and " - " when a city exists, so city "A" and address "B" print "A - B",
                // and an empty address prints "-".
                CTextCell2 control1 = r.AddValue("columnHeader", EReportCellType.Text, (CalrenorOther.Empty(ownerCity) ? "" : ownerCity + " - ") + (CalrenorOther.Empty(ownerAddress) ? "-" : ownerAddress), r.PageWidth - 12 - 9 - indicatorCaptionWidth - 40, ETextAnchor.Left, ContentAlignment.MiddleRight, false, 0, (row - 1) * maxLineHeight, false, true);
				control1.TextFont = r.ValueFont;
				control1.CanGrow = false;
				
                // Owner comments take one more row, which matches the 5-row frame height chosen
                // for row1 above.
                if (!CalrenorOther.Empty(ownerComments))
                {
                    row++;
                    CTextCell2 control2 = r.AddText("columnHeader", EReportCellType.Text, ownerComments, 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 25 - 9 - indicatorCaptionWidth, (row - 1) * maxLineHeight);
                    control2.TextFont = r.ValueFont;
                    control2.CanGrow = false;
                }
            }
            // The vendor box is 3 rows high. printTopLine takes the current row so the box starts
            // right after the buyer lines: without a logo or comments row is 4 and the box starts
            // at y 28, which is where the 28-high buyer frame ends.
            row1 = 3;
            printTopLine = row;
            row++;
            CTextCell2 textCellControl2 = r.AddText("columnHeader", EReportCellType.Text, "", r.PageWidth, ETextAnchor.Top | ETextAnchor.Right, ContentAlignment.MiddleCenter, true, 0, maxLineHeight * printTopLine);

            textCellControl2.Width = r.PageWidth;
            // The extra unit on the frame height makes it one unit taller than its three 7-unit
            // rows.
            textCellControl2.Height = row1 * maxLineHeight + 1;
            // Like the buyer box, the vendor box has a 9-wide caption rotated 270 degrees at its
            // right edge.
            CTextCell2 textCellControl3 = r.AddText("columnHeader", EReportCellType.Text, "فروشنده".Translate(), 9, ETextAnchor.Top | ETextAnchor.Right, ContentAlignment.MiddleCenter, true, r.PageWidth - 9, maxLineHeight * printTopLine);
            textCellControl3.Width = 9;
            textCellControl3.Height = row1 * maxLineHeight + 1;
            textCellControl3.Angle = 270;
            r.AddText("columnHeader", EReportCellType.Text, "فروشنده:".Translate(), 14, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 14 - 9, (row - 1) * maxLineHeight).CanGrow = false;
            // The vendor name is placed 160 wide, just left of its 14-wide label.
            r.AddValue("columnHeader", EReportCellType.Text, "PurchaseDoc.VendorName", 160, ETextAnchor.Left, ContentAlignment.MiddleRight, false, r.PageWidth - 14 - 160 - 9, (row - 1) * maxLineHeight, true, false).CanGrow = false;
            // Vendor ID, economical code, phone, fax and optional mobile are skipped for a Gossip
            // invoice, leaving only name, postal code and address.
            if (!(xData[0] is CPurchaseInvoice) || (xData[0] as CPurchaseInvoice).DocKind != EDocKind.Gossip)
            {
                r.AddText("columnHeader", EReportCellType.Text, "شماره ثبت/ملي:".Translate(), 40, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, 28, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddValue("columnHeader", EReportCellType.Text, "PurchaseDoc.Vendor.SSN", 28, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, 0, (row - 1) * maxLineHeight).CanGrow = false;
                row++;
                r.AddText("columnHeader", EReportCellType.Text, "كد اقتصادي:".Translate(), 20, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, 28, (row - 1) * maxLineHeight).CanGrow = false;
                // This expression is evaluated by the report engine. It shows the vendor's SSN
                // when the economical code is null.
                r.AddValue("columnHeader", EReportCellType.Text, "GetData(\"PurchaseDoc.Vendor.EconomicalCode\")==null?GetData(\"PurchaseDoc.Vendor.SSN\"):GetData(\"PurchaseDoc.Vendor.EconomicalCode\")", 28, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, 0, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddText("columnHeader", EReportCellType.Text, "تلفن:".Translate(), 18, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 18 - 9, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddValue("columnHeader", EReportCellType.Text, "PurchaseDoc.Vendor.Tel", 30, ETextAnchor.Left, ContentAlignment.MiddleRight, false, r.PageWidth - 18 - 30 - 9, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddText("columnHeader", EReportCellType.Text, "نمابر:".Translate(), 12, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 9 - 30 - 12, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddValue("columnHeader", EReportCellType.Text, "PurchaseDoc.Vendor.Fax", 30, ETextAnchor.Left, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 30 - 9 - 30 - 12, (row - 1) * maxLineHeight).CanGrow = false;
                // The mobile field prints only when the setting is true; a null setting counts as
                // false.
                if (o.PrintVendorMobile.GetValueOrDefault())
                {
                    r.AddText("columnHeader", EReportCellType.Text, "همراه:".Translate(), 18, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 18 - 9 - 30 - 30 - 12 - 18, (row - 1) * maxLineHeight).CanGrow = false;
                    r.AddValue("columnHeader", EReportCellType.Text, "PurchaseDoc.Vendor.Mobile", 30, ETextAnchor.Left, ContentAlignment.MiddleRight, false, r.PageWidth - 18 - 30 - 9 - 30 - 30 - 12 - 18, (row - 1) * maxLineHeight).CanGrow = false;
                }
            }
            // State and city share the current vendor row, the phone row, and are added only on A4
            // portrait paper.
            if (a4Current)
            {
                r.AddText("columnHeader", EReportCellType.Text, "استان:".Translate(), 12, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 9 - 36 - 90, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddValue("columnHeader", EReportCellType.Text, "PurchaseDoc.Vendor.State", 30, ETextAnchor.Left, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 30 - 9 - 36 - 90, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddText("columnHeader", EReportCellType.Text, "شهر:".Translate(), 12, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 9 - 36 - 90 - 12 - 30, (row - 1) * maxLineHeight).CanGrow = false;
                r.AddValue("columnHeader", EReportCellType.Text, "PurchaseDoc.Vendor.City", 30, ETextAnchor.Left, ContentAlignment.MiddleRight, false, r.PageWidth - 12 - 30 - 9 - 36 - 90 - 12 - 30, (row - 1) * maxLineHeight).CanGrow = false;
            }
            row++;
            r.AddText("columnHeader", EReportCellType.Text, "كدپستي:".Translate(), 18, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 18 - 9, (row - 1) * maxLineHeight).CanGrow = false;
            r.AddValue("columnHeader", EReportCellType.Text, "PurchaseDoc.Vendor.PostalCode", 29, ETextAnchor.Left, ContentAlignment.MiddleRight, false, r.PageWidth - 18 - 29 - 9, (row - 1) * maxLineHeight);
            r.AddText("columnHeader", EReportCellType.Text, "نشاني:".Translate(), 15, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, r.PageWidth - 15 - 9 - 29 - 12, (row - 1) * maxLineHeight).CanGrow = false;
            // The vendor address is built by the report as city, a space, then address, and spans
            // from x 0 up to its label.
            r.AddValue("columnHeader", EReportCellType.Text, "GetData(\"PurchaseDoc.Vendor.City\")+\" \"+GetData(\"PurchaseDoc.Vendor.Address\")", r.PageWidth - 9 - 15 - 29 - 12, ETextAnchor.Left, ContentAlignment.MiddleRight, false, 0, (row - 1) * maxLineHeight).CanGrow = false;

            // Items are grouped by groupByField, and PagingGroupIndex 0 points at the group just
            // added, the first and only one.
            r.AddGroup(groupByField);
            r.PagingGroupIndex = 0;

            int dataColumnIndex = 0;
            double col4W = 23;
            // The row-number column is 9 wide and bound to RowNo.
            r.AddColumn(EReportCellType.Number, "", "رديف".Translate(), 9, false, "RowNo", ContentAlignment.TopRight);

            string colTitlePR = Convert.ToBoolean(printTaxGov) ? "شناسه كالا".Translate() : "شماره كالا".Translate();
            string colCodePR = Convert.ToBoolean(printTaxGov) ? "Good.IranCode" : "Good.Code";
            // The code column width scales with the longest goods code: with CodeMaxLen 10 it is
            // 25 units.
            r.AddColumn(EReportCellType.Text, "", colTitlePR, 2.5 * GoodFactory.CodeMaxLen, false, colCodePR, ContentAlignment.TopRight);

            bool printTaggedComments = o.PrintGoodComments.Value;
            // The description expression has four cases. Both row and tagged comments give
            // GoodNameDscComments, only row comments give GoodNameDsc, only tagged comments give
            // GoodNameComments, and neither gives GoodName. When enabled, the technical code is
            // appended only if it is non-empty.
            dataColumnIndex = r.AddColumn(EReportCellType.Text, "", "شرح كالا".Translate(), 20, true, (Convert.ToBoolean(o.PrintRowComments) & printTaggedComments ? "GetData(\"GoodNameDscComments\")" : Convert.ToBoolean(o.PrintRowComments) ? "GetData(\"GoodNameDsc\")" : printTaggedComments ? "GetData(\"GoodNameComments\")" : "GetData(\"GoodName\")") + (Convert.ToBoolean(o.PrintGoodTechnicalCode) ? "+(Solvorio.Common.CalrenorOther.Empty(System.Convert.ToString(GetData(\"Good.TechnicalCode\")))?null: \"" + " شماره فني:".Translate() + "\"+GetData(\"Good.TechnicalCode\"))" : ""));

            // PurchaseDocPrintFont must hold at least three ';'-separated parts: family, size and
            // FontStyle name, e.g. "Tahoma;9.5;Bold". The size is parsed with the invariant
            // culture, so "9.5" reads the same under any locale.
            string[] fontParams = PurchaseDocPrintFont.Split(';');
            r.Columns[dataColumnIndex].ValueFont = new Font(fontParams[0].Trim(), float.Parse(fontParams[1].Trim(), CultureInfo.InvariantCulture.NumberFormat), (FontStyle)(Enum.Parse(typeof(FontStyle), fontParams[2].Trim())));

            // With packing enabled, each of the pack count, packing name, quantity, unit and pack
            // amount columns appears only when its own setting is on.
            if (CGoodMgr.Instance().UsePacking)
            {
                if (Convert.ToBoolean(o.PackCountColumn))
                {
                    r.AddColumn(EReportCellType.Number, "", o.PackCountColumnTitle, 18, false, "PackCountForPrint", ContentAlignment.TopRight);
                }
                if (Convert.ToBoolean(o.PackingNameColumn))
                {
                    r.AddColumn(EReportCellType.Text, "", o.PackingNameColumnTitle, 25, false, "Packing.Name", ContentAlignment.TopRight);
                }
                if (Convert.ToBoolean(o.QtyColumn))
                {
                    r.AddColumn(EReportCellType.Number, "", o.QtyColumnTitle, col4W, false, "InputQty", ContentAlignment.TopRight);
                }
                if (Convert.ToBoolean(o.UnitColumn))
                {
                    r.AddColumn(EReportCellType.Text, "", o.UnitColumnTitle, 25, false, "Unit.Name", ContentAlignment.TopRight);
                }
                if (Convert.ToBoolean(o.PackAmountColumn))
                {
                    r.AddColumn(EReportCellType.Text, "", o.PackingNameColumnTitle, 25, false, "PackAmount", ContentAlignment.TopRight);
                }
            }
            else
            {
                // Without packing, A4 portrait gets separate quantity and unit columns. Other
                // papers get a single combined quantity-and-unit column, shown only when the unit
                // column is enabled.
                if (a4Current)
                {
                    if (Convert.ToBoolean(o.QtyColumn))
                    {
                        r.AddColumn(EReportCellType.Text, "", o.QtyColumnTitle, 18, false, "InputQty", ContentAlignment.TopRight);
                    }
                    if (Convert.ToBoolean(o.UnitColumn))
                    {
                        r.AddColumn(EReportCellType.Text, "", o.UnitColumnTitle, 18, false, "Unit.Name", ContentAlignment.TopRight);
                    }
                }
                else
                {
                    if (Convert.ToBoolean(o.UnitColumn))
                    {
                        r.AddColumn(EReportCellType.Text, "", "مقدار".Translate(), 20, false, "InputQtyUnitTitle", ContentAlignment.TopRight);
                    }
                }
            }
            bool printAmounts = Convert.ToBoolean(o.PrintAmounts);
            // Forcing zero discounts has an effect only when amounts are printed at all.
            bool printZeroDiscount = printAmounts && Convert.ToBoolean(o.PrintZeroDiscount);
            // From here row counts footer lines; the footer calls take this row index directly
            // instead of a y offset.
            row = 1;
            if (printAmounts)
            {
                // Each of these flags is true when any document in the batch has that amount above
                // zero. A forced zero discount also switches on both discount flags.
                bool existsTollAndTaxs = xData.Any(x => x.TaxAndTollAmount > 0);
                bool existsTopDiscounts = printZeroDiscount || xData.Any(x => x.Discount > 0);
                bool existsColumnDiscounts = printZeroDiscount || xData.Any(x => x.ItemsDiscountAmount > 0);
                // A4 portrait always shows the pure, discount, tax and final amount columns, with
                // unit amount optional. Other papers add a discount column only when a discount
                // exists, and then the amount.
                if (a4Current)
                {
                    if (Convert.ToBoolean(o.UnitAmountColumn))
                    {
                        r.AddColumn(EReportCellType.Currency, "", o.UnitAmountColumnTitle, col4W, false, "UnitAmount", ContentAlignment.TopRight);
                    }
                    r.AddColumn(EReportCellType.Currency, "", "مبلغ كل".Translate(), col4W, false, "PureAmount", ContentAlignment.TopRight);
                    r.AddColumn(EReportCellType.Currency, "", "تخفيف".Translate(), col4W, false, "DiscountAmount", ContentAlignment.TopRight);
                    r.AddColumn(EReportCellType.Currency, "", "ماليات و عوارض".Translate(), col4W, false, "TaxAndTollAmount", ContentAlignment.TopRight);
                    r.AddColumn(EReportCellType.Currency, "", "مبلغ نهايي".Translate(), col4W, false, "AmountWithTax", ContentAlignment.TopRight);
                }
                else
                {
                    if (Convert.ToBoolean(o.UnitAmountColumn))
                    {
                        r.AddColumn(EReportCellType.Currency, "", o.UnitAmountColumnTitle, col4W, false, "UnitAmount", ContentAlignment.TopRight);
                    }
                    if (existsColumnDiscounts)
                    {
                        r.AddColumn(EReportCellType.Currency, "", "تخفيف".Translate(), col4W, false, "DiscountAmount", ContentAlignment.TopRight);
                    }
                    r.AddColumn(EReportCellType.Currency, "", "مبلغ".Translate(), col4W, false, "Amount", ContentAlignment.TopRight);
                }
                // The total in words runs from x col4W to the page edge: label, then Number2Alpha
                // of the currency-rounded total, then the currency title. It uses AmountWithTax on
                // A4 portrait and Amount otherwise.
                r.AddValue("columnFooter", EReportCellType.Text, "\"" + "جمع: ".Translate() + "\"+Solvorio.Common.CalrenorOther.Number2Alpha(Solvorio.Kernel.CKernelMgr.Instance().CurrencyRound(System.Convert.ToDouble(GetData(\"" + (a4Current ? "PurchaseDoc.AmountWithTax" : "PurchaseDoc.Amount") + "\")))) +\" \"+ Solvorio.Kernel.CurrencyUtility.CurrencyTitle(GetData(\"PurchaseDoc.CurrentCurrency\"))", col4W, row, r.PageWidth - col4W, ETextAnchor.Middle, ContentAlignment.MiddleRight, true, true);
                // The numeric total takes the col4W-wide slot at x 0, beside its in-words text.
                r.AddValue("columnFooter", EReportCellType.Currency, (a4Current ? "PurchaseDoc.AmountWithTax" : "PurchaseDoc.Amount"), 0, row, col4W, ETextAnchor.Middle, ContentAlignment.TopRight, true, true);
                if (a4Current)
                {
                    double x = 0;
                    // Each call adds col4W before use, so the totals land at 23 (tax), 46
                    // (discount) and 69 (pure). This is the reverse of the order the columns were
                    // added, with the final amount at 0.
                    r.AddValue("columnFooter", EReportCellType.Currency, "PurchaseDoc.TaxAndTollAmount", x += col4W, row, col4W, ETextAnchor.Middle, ContentAlignment.TopRight, true, true);
                    r.AddValue("columnFooter", EReportCellType.Currency, "PurchaseDoc.ItemsDiscountAmount", x += col4W, row, col4W, ETextAnchor.Middle, ContentAlignment.TopRight, true, true);
                    r.AddValue("columnFooter", EReportCellType.Currency, "PurchaseDoc.ItemsPureAmount", x += col4W, row, col4W, ETextAnchor.Middle, ContentAlignment.TopRight, true, true);
                }
                else
                {
                    // On other papers the item discount total sits at x 23, next to the amount
                    // total at 0, and only when the discount column exists.
                    double x = col4W;
                    if (existsColumnDiscounts)
                    {
                        r.AddValue("columnFooter", EReportCellType.Currency, "PurchaseDoc.ItemsDiscountAmount", x, row, col4W, ETextAnchor.Middle, ContentAlignment.TopRight, true, true);
                    }
                    x += col4W;
                }
                // The document-level discount gets its own row, in words and in figures, when any
                // document has one or zero discounts are forced.
                if (existsTopDiscounts)
                {
                    row++;
                    r.AddValue("columnFooter", EReportCellType.Text, "\"" + "تخفيف: ".Translate() + "\"+Solvorio.Common.CalrenorOther.Number2Alpha(Solvorio.Kernel.CKernelMgr.Instance().CurrencyRound(System.Convert.ToDouble(GetData(\"PurchaseDoc.Discount\")))) + \" \"+ Solvorio.Kernel.CurrencyUtility.CurrencyTitle(GetData(\"PurchaseDoc.CurrentCurrency\"))", col4W, row, r.PageWidth - col4W, ETextAnchor.Middle, ContentAlignment.MiddleRight, true, true);
                    r.AddValue("columnFooter", EReportCellType.Currency, "PurchaseDoc.Discount", 0, row, col4W, ETextAnchor.Middle, ContentAlignment.TopRight, true, true);
                }
                // Off A4 portrait, a tax row is always counted. Its cells are drawn only when some
                // document has tax, with the figure at x 0 and the words starting at col4W.
                if (!a4Current)
                {
                    row++;
                    double x = 0;
                    if (existsTollAndTaxs)
                    {
                        r.AddValue("columnFooter", EReportCellType.Currency, "PurchaseDoc.TaxAndTollAmount", x, row, col4W, ETextAnchor.Middle, ContentAlignment.TopRight, true, true);
                        x += col4W;
                        r.AddValue("columnFooter", EReportCellType.Text, "\"" + "ماليات و عوارض: ".Translate() + "\" +Solvorio.Common.CalrenorOther.Number2Alpha(Solvorio.Kernel.CKernelMgr.Instance().CurrencyRound(System.Convert.ToDouble(GetData(\"PurchaseDoc.TaxAndTollAmount\")))) + \" \"+ Solvorio.Kernel.CurrencyUtility.CurrencyTitle(GetData(\"PurchaseDoc.CurrentCurrency\"))", x, row, r.PageWidth - col4W, ETextAnchor.Middle, ContentAlignment.MiddleRight, true, true);
                    }
                }
                int apxStartRow = row + 1;
                bool hasPurchaseApx = false;
                // Appendix references are gathered across all documents and kept once per ID, so a
                // reference shared by several documents gives one footer row.
                Dictionary<int, CPurchaseApxRef> apxes = new Dictionary<int, CPurchaseApxRef>();
                foreach (var item in xData)
                {
                    foreach (CAbstractPurchaseDocApx xApxf in item.Apxes)
                    {
                        if (!apxes.ContainsKey(xApxf.ApxRef.ID))
                        {
                            apxes.Add(xApxf.ApxRef.ID, xApxf.ApxRef);
                        }
                    }
                }
				List<CPurchaseApxRef> apxess = new List<CPurchaseApxRef>(apxes.Values);
                for (int i = 0; i < apxess.Count; i++)
                {
                    CPurchaseApxRef xApxRef = apxess[i];
                    // Each appendix takes its own row after the rows used so far. With none, row
                    // is left unchanged.
                    row = apxStartRow + i;
					// At render time the expression reads the document of the current bound item
					// and its appendix with this ID, printing 0 when that document lacks it. It
					// uses the same words, number and currency form as the other totals.
					r.AddValue("columnFooter", EReportCellType.Text, "\"" + xApxRef.Title + "\"+\": \"+Solvorio.Common.CalrenorOther.Number2Alpha(Solvorio.Kernel.CKernelMgr.Instance().CurrencyRound(((Solvorio.Purchase.CPurchaseDocItem)GetData(\"DataBoundItem\")).PurchaseDoc.GetApx(" + xApxRef.ID.ToString() + ")==null?0:System.Convert.ToDouble(((Solvorio.Purchase.CPurchaseDocItem)GetData(\"DataBoundItem\")).PurchaseDoc.GetApx(" + xApxRef.ID.ToString() + ").ValueAmount)))  +\" \"+ Solvorio.Kernel.CurrencyUtility.CurrencyTitle(GetData(\"PurchaseDoc.CurrentCurrency\"))", col4W, row, r.PageWidth - col4W, ETextAnchor.Middle, ContentAlignment.MiddleRight, true, true);
                    r.AddValue("columnFooter", EReportCellType.Currency, "((Solvorio.Purchase.CPurchaseDocItem)GetData(\"DataBoundItem\")).PurchaseDoc.GetApx(" + xApxRef.ID.ToString() + ")==null?0:System.Convert.ToInt64(((Solvorio.Purchase.CPurchaseDocItem)GetData(\"DataBoundItem\")).PurchaseDoc.GetApx(" + xApxRef.ID.ToString() + ").ValueAmount)", 0, row, col4W, ETextAnchor.Middle, ContentAlignment.TopRight, true, true);
                    hasPurchaseApx = true;
                }
                // The payable amount row is added only when something can separate it from the
                // plain total: a document discount, an appendix or tax. Its label joins the amount
                // text with the first document's type title.
                if (existsTopDiscounts | hasPurchaseApx | existsTollAndTaxs)
                {
                    row++;
                    r.AddValue("columnFooter", EReportCellType.Text, "\"" + "مبلغ".Translate() + " " + xData[0].DocTypeTitle + ": \"+Solvorio.Common.CalrenorOther.Number2Alpha(Solvorio.Kernel.CKernelMgr.Instance().CurrencyRound(System.Convert.ToDouble(GetData(\"PurchaseDoc.PayableAmount\")))) + \" \"+ Solvorio.Kernel.CurrencyUtility.CurrencyTitle(GetData(\"PurchaseDoc.CurrentCurrency\"))", col4W, row, r.PageWidth - col4W, ETextAnchor.Middle, ContentAlignment.MiddleRight, true, true);
                    r.AddValue("columnFooter", EReportCellType.Currency, "PurchaseDoc.PayableAmount", 0, row, col4W, ETextAnchor.Middle, ContentAlignment.TopRight, true, true);
                }
            }
            double right = r.PageWidth - 20;
            row++;
            // The vendor balance before this document is shown as a 20-wide label at the right
            // edge with a 28-wide value to its left.
            if (o.PrintVendorRemained.GetValueOrDefault())
            {
                r.AddText("columnFooter", EReportCellType.Text, "مانده فروشنده:".Translate(), right, row, 20, ETextAnchor.Middle, ContentAlignment.MiddleRight, false);
                right -= 28;
                r.AddValue("columnFooter", EReportCellType.Currency, "PurchaseDoc.VendorRemainAmountBefore", right, row, 28, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, true);
            }
            right = r.PageWidth - 20;

            // row is raised here and again inside the weight block, so the weight line comes one
            // empty row after the previous footer line.
            row++;
            // Weight needs three things: the class-level switch, the print setting, and at least
            // one document with positive weight.
            if (ShowPurchaseWeight && Convert.ToBoolean(o.PrintWeight) && hasWeight)
            {
                row++;
                r.AddText("columnFooter", EReportCellType.Text, "وزن".Translate() + ": ", r.PageWidth - 20, row, 20, ETextAnchor.Middle, ContentAlignment.MiddleRight, false);
				CTextCell2 control5 = r.AddValue("columnFooter", EReportCellType.Number, "PurchaseDoc.TotalWeight", 0, row, r.PageWidth - 20, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, true);
                control5.TextFont = r.ValueFont;
            }
            // Comments print only when the setting allows and some document in the batch has
            // comments.
            if (Convert.ToBoolean(o.PrintComments) && hasComments)
            {
                row++;
                r.AddText("columnFooter", EReportCellType.Text, "توضيحات: ".Translate(), r.PageWidth - 20, row, 20, ETextAnchor.Middle, ContentAlignment.MiddleRight, false);
				CTextCell2 control6 = r.AddValue("columnFooter", EReportCellType.Text, "PurchaseDoc.Comments", 0, row, r.PageWidth - 20, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, true);
                control6.TextFont = r.ValueFont;
            }
            // The hint is not governed by any setting. It prints full width without a label
            // whenever any document has one.
            if (hasHint)
            {
                row++;
                CTextCell2 control7 = r.AddValue("columnFooter", EReportCellType.Text, "PurchaseDoc.Hint", 0, row, r.PageWidth, ETextAnchor.Middle, ContentAlignment.MiddleRight, false, true);
                control7.TextFont = r.ValueFont;
            }
            // An empty custom title falls back to the first document's type title.
            if (string.IsNullOrEmpty(o.CustomTitle))
            {
                r.ReportTitle = xData[0].DocTypeTitle;
            }
            else
            {
                r.ReportTitle = o.CustomTitle;
            }
            // The report is fed the same flattened item list that the header, group and footer
            // expressions read from.
            r.DataSource = items;
            // The purchase agent title is a 5 by 200 cell rotated 270 degrees and set
            // right-to-left. It sits just outside the left page margin, at margin minus its width,
            // 17 units from the top.
            CTextCell2 textCellControl4 = r.AddValue("page", EReportCellType.Text, "PurchaseDoc.PurchaseAgentTitle", 0, ETextAnchor.Left, ContentAlignment.BottomLeft, false, 0, 0);
            textCellControl4.Width = 5;
            textCellControl4.Height = 200;
            textCellControl4.Left = r.Page.Margins.Left - textCellControl4.Width;
            textCellControl4.Top = 17;
            textCellControl4.RightToLeft = true;
            textCellControl4.Angle = 270;
            return r;
        }
        // =====
        #endregion
    }
}
