/*
 * Builds the printable report for a batch of sale documents, loading them by id when no list is
 * passed in. The items of every document are flattened into one list in document order, and blank
 * rows are added when the print settings ask for a fixed row count. When the settings hold a
 * template, the items are copied into a DataTable shaped by the template's first data source, and
 * the template is returned. Otherwise the layout is built in code: a header with number and date,
 * a seller box and a buyer box, item columns picked by the settings, and footer rows with totals
 * spelled out in words. Handlers of OnSaleDocPrinting then get the finished report and can cancel
 * it, in which case null is returned.
 */
#nullable disable
namespace Solvorio.Sale
{
    using System;
    using System.Collections.Generic;
    using Solvorio.AccessControl;
    using Solvorio.Common;
    using Solvorio.Resource;
    using Solvorio.Kernel;
    using Solvorio.Market;
    using Solvorio.Good;
    using NHibernate;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using System.Linq;
    using System.Drawing;
    using System.Data;

    public partial class CSaleMgr
    {
        /// <summary>
        /// Returns null when there is nothing to print or when a printing handler cancels.
        /// numberOfCopies of zero or less leaves the page's own copy count alone. When xData is
        /// passed, xSaleDocIdList is not read. The first document decides the settings, the
        /// document type and most layout choices for the whole batch.
        /// </summary>
        public CReport2 RptPrintSaleDocs(IList<int> xSaleDocIdList, int numberOfCopies = 0, IList<CAbstractSaleDoc> xData = null)
        {
            // A caller that already holds the documents passes them in, which skips the load by
            // id.
            if (xData == null)
            {
                xData = RptPrintSaleDocsData(xSaleDocIdList);
            }
            // This covers both a load that returns null and an empty list, so every later xData[0]
            // and First() call has an element to read.
            if (xData == null || !xData.Any())
            {
                return null;
            }
            // The kind is read from the first document only. The check below makes sure the rest
            // of the batch agrees with it.
            var bIsSaleOrder = xData.First().DocKind == EDocKind.SaleOrder;
            // bIsFactor needs three things: the document is not a sale order, the UseTaxGov option
            // is on, and the first document is a CInvoiceBase. It adds the tax-id row to the
            // header and switches the goods code column to Good.IranCode.
            var bIsFactor = !bIsSaleOrder && AppConfig.Instance().UseTaxGov && xData[0] is CInvoiceBase;
            if (bIsSaleOrder)
            {
                // If the first document is a sale order, any other kind in the batch throws. A
                // batch that starts with another kind is not checked here.
                if (xData.Any(x => x.DocKind != EDocKind.SaleOrder)) { throw new Exception("چاپ گروهي تنها در صورتي كه شعبه همه موارد يكسان باشد ممكن است"); }
            }
            // Runs over the whole batch before any settings are read or any layout is built, so
            // all later values come from the documents in their prepared state.
            SaleDocTypeFactory.BeforePrint(xData);
            // An invoice whose kind is SaleOrder uses the separate "Invoice2" settings. Every
            // other document uses its LatinDocTypeTitle. The same key later becomes the report
            // name "rpt" + sDocType.
            string sDocType = xData[0] is CInvoice && ((CInvoice)xData[0]).DocKind == EDocKind.SaleOrder ? "Invoice2" : xData[0].LatinDocTypeTitle;
            SaleDocPrintSettings settings = SaleDocPrintSettings.Get(sDocType);
            CReport2 mReport = new CReport2();

            // Only the first document's currency is checked, so one non-base-currency document at
            // the head of the batch sets the currency decimal digits for the whole report.
            if (CurrencyUtility.IsNonBaseCurrency(xData[0]))
            {
                mReport.DecimalDigits = CReport2.CurrencyDecimal_Digits;
            }

            if (numberOfCopies > 0)
            {
                mReport.Page.NumberOfCopies = numberOfCopies;
            }

            // The form number parameter is looked up by the first document's DocType.
            // FirstOrDefault cannot be null here because the empty case has already returned.
            mReport.FormNo = Param.GetParam("IsoFormNo" + xData.FirstOrDefault().DocType);

            if (Param.GetIntParam("SaleDocPrintWhiteColumnHeader") != 0)
            {
                mReport.ColumnHeaderColor = Color.White;
            }

            // itList becomes the single data source for both the template path and the code-built
            // path. It holds each document's items sorted by RowNo, one document after another in
            // input order.
            List<CSaleDocItem> itList = new();
            foreach (CAbstractSaleDoc doc in xData)
            {
                itList.AddRange(doc.Items.OrderBy(x => x.RowNo));
                // Padding is skipped when FixRowCount is 0 or 1 and for documents with no items,
                // so an empty document never turns into a page of blank rows.
                if (settings.FixRowCount > 1 && doc.Items.Count > 0)
                {
                    // Blank rows are added until the document's count reaches the next multiple of
                    // FixRowCount. For example, 7 items with FixRowCount 5 give i = 7, 8, 9, which
                    // adds rows numbered 8, 9 and 10 for a total of 10. A count of exactly 10 adds
                    // nothing.
                    for (int i = doc.Items.Count; (i % settings.FixRowCount) != 0; i++)
                    {
                        // Each blank row comes from the document's NewItem and is pointed at that
                        // document, so SaleDoc-bound header and footer fields still resolve for
                        // it.
                        CSaleDocItem it = doc.NewItem(); it.SaleDoc = doc; it.RowNo = (i + 1);
                        itList.Add(it);
                    }
                }
            }
            // Convert.ToBoolean turns an unset (null) setting into false, so only an explicit true
            // picks the template path. The same pattern is used for the other boolean settings
            // below.
            if (System.Convert.ToBoolean(settings.IsTemplate))
            {
                // When only the older Template form is stored, it is converted once to the
                // Template2 format and saved. Later prints then load Template2 directly. Note that
                // printing has a side effect here: the settings are written back.
                if (settings.Template2.Empty() && !settings.Template.Empty())
                {
                    var rpt2 = new StiReportSharpShooterHelper().Convert(settings.Template);
                    settings.Template2 = rpt2.SaveToString();
                    settings.Save();
                }
                // An empty Template2, even after the conversion above, falls through to the
                // code-built layout below.
                if (!settings.Template2.Empty())
                {
                    var rpt2 = new StiReport();
                    rpt2.LoadFromString(settings.Template2);
                    // The template's first data source provides the column names and types. It
                    // must be read before DataSources.Clear() below removes it.
                    var ds2 = rpt2.DataSources[0];
                    var dataTable = new System.Data.DataTable();
                    dataTable.TableName = "Item";

                    // The item type is taken from the first row when there is one, and is null
                    // for a batch where no document has items.
                    var itemType = itList.FirstOrDefault()?.GetType();
                    var ds1 = rpt2.DataSources[0];
                    // The table copies the template's column names and types, so the template's
                    // bindings still match once the data is registered under the name "Item".
                    foreach (Stimulsoft.Report.Dictionary.StiDataColumn col in ds2.Columns)
                    {
                        DataColumn dataColumn = new DataColumn(col.Name, col.Type);
                        dataTable.Columns.Add(dataColumn);
                    }
                    foreach (CSaleDocItem it in itList)
                    {
                        var row = dataTable.NewRow();
                        foreach (DataColumn dc in dataTable.Columns)
                        {
                            // The "Taged" column is never filled, so it keeps the new row's
                            // default value.
                            if (dc.ColumnName == "Taged") continue;
                            // "DataBoundItem" receives the item object itself, which lets template
                            // expressions call its methods. Any other column name is read as a
                            // property path with underscores turned into dots: a column
                            // "Good_Code" reads it.Good.Code.
                            var val = dc.ColumnName == "DataBoundItem" ? it : CalrenorOther.GetPropertyValue(it, dc.ColumnName.Replace('_', '.'));
                            // A null property value is stored as DBNull.Value, because a DataRow
                            // cell cannot hold a CLR null.
                            row[dc] = val ?? DBNull.Value;
                        }
                        dataTable.Rows.Add(row);
                    }
                    CReport2.RegisterAssemblies(rpt2);
                    // The original data sources are removed and the filled table is registered in
                    // their place. Synchronize then rebuilds the dictionary from the registered
                    // data so the template binds to it.
                    rpt2.DataSources.Clear();
                    rpt2.RegData("Item", dataTable);
                    rpt2.Dictionary.Synchronize();
                    // The report is rendered here only when a generate delegate is set and returns
                    // false. If no delegate is set, the comparison null == false is false and
                    // nothing is rendered at this point.
                    if (CReport2.OnGenerateReportDelegate?.Invoke(rpt2, false, null, false) == false)
                        rpt2.Render(true);
                    // The template path returns here. It does not set DataSource and does not
                    // raise OnSaleDocPrinting, so printing handlers only ever see code-built
                    // reports.
                    mReport.Report = rpt2;
                    return mReport;
                }
            }
            mReport.DoublePass = true;
            mReport.ReportName = "rpt" + sDocType;
            if (!string.IsNullOrEmpty(settings.FooterName))
            {
                mReport.FooterName = settings.FooterName;
            }
            mReport.HasOwnerName = false;
            mReport.HasArm = false;
            mReport.HasPageNumber = false;

            // bCancelProforma adds a header row that shows the referenced document number under
            // the SaleOrderTitle label. It also turns off printIsFacRow below.
            bool bCancelProforma = (xData[0] is CInvoice) && settings.PrintRefDocNo.GetValueOrDefault();
            // The three paper flags split receipt paper by orientation: portrait SmallReceipt,
            // SmallReceipt whose orientation equals the enum's default value, and portrait
            // Thermal. Only bIsSmallPaper changes the header and column layout. The other two
            // flags only change how the customer summary row is laid out.
            bool bIsSmallPaper = settings.PaperKind == EPaperKind2.SmallReceipt && (settings.PageOrientation == StiPageOrientation.Portrait);
            bool bIsSmallPaper2 = settings.PaperKind == EPaperKind2.SmallReceipt && (settings.PageOrientation == default(StiPageOrientation));
            bool bIsThermal = settings.PaperKind == EPaperKind2.Thermal && (settings.PageOrientation == StiPageOrientation.Portrait);

            // Both PaperKind and PageOrientation must be set. Calling .Value on a null nullable
            // throws InvalidOperationException.
            mReport.SetPaper(settings.PaperKind.Value);
            mReport.Orientation = settings.PageOrientation.Value;
            // A null or non-positive TopMargin leaves the report's own margin unchanged.
            if (settings.TopMargin > 0)
                mReport.TopMargin = settings.TopMargin.Value;

            mReport.HasOwnerComments = true;
            mReport.HasOwnerAddressTel = false;
            bool bHasDeliverAddress = false;
            bool bHasComments = false;
            bool bHasHint = false;
            bool bHasStockWeight = false;
            // Each flag is true if any document in the batch has the value. The matching footer
            // row is then laid out for every document, and documents without the value show it
            // empty.
            foreach (CAbstractSaleDoc doc in xData)
            {
                if (!doc.DeliveryAddress.Empty()) bHasDeliverAddress = true;
                if (!doc.Comments.Empty()) bHasComments = true;
                if (!doc.Hint.Empty()) bHasHint = true;
                if (doc.TotalWeight > 0) bHasStockWeight = true;
            }
            // The weight column and the weight footer also need ShowSaleWeight and the PrintWeight
            // setting, not just a positive weight on some document.
            bHasStockWeight &= (ShowSaleWeight && System.Convert.ToBoolean(settings.PrintWeight));

            // printSender is true when PrintCompanyInfo is off. In that case no logo is loaded and
            // every seller value cell is bound to "-" instead of an Owner field.
            bool printSender = !System.Convert.ToBoolean(settings.PrintCompanyInfo);
            // printTitle is true when PrintDocTitle is off. It then empties ReportTitle at the end
            // of the method.
            bool printTitle = !System.Convert.ToBoolean(settings.PrintDocTitle);

            Image imgOwnerLogo = printSender ? null : Attachment.GetImage("OwnerLogo");
            // An unset PrintDocNo or PrintDocDateTitle counts as true, so the number and date
            // labels print unless they are turned off explicitly.
            bool printDocNo = settings.PrintDocNo.GetValueOrDefault(true);
            bool printDocDate = settings.PrintDocDateTitle.GetValueOrDefault(true);
            bool printIsFacRow = bIsFactor && !bCancelProforma;

            // Header cells sit at y = row * rowH. A tax invoice that is not a cancelled proforma
            // starts at row 1 instead of row 0, which shifts the whole header down by 7.
            int row1 = printIsFacRow ? 1 : 0;
            const int rowH = 7;

            double rightW = 0.0;
            int idRows = 0;
            // True when the first document is a CInvoice or a CRejectInvoice whose kind is
            // SaleOrder (the && pairs bind before ||). This skips the whole seller block and the
            // customer's branch, registration and national-id cells.
            bool padRightTaxData = xData[0] is CInvoice && ((IFinDoc)xData[0]).DocKind == EDocKind.SaleOrder || xData[0] is CRejectInvoice && ((IFinDoc)xData[0]).DocKind == EDocKind.SaleOrder;

            if (printDocNo)
            {
                mReport.AddText("columnHeader", EReportCellType.Text, "شماره سريال:".Translate(), 25, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, 18, row1 * rowH);
                // Value cells are bound by field path, such as SaleDoc.DocNo, and resolve per item
                // row. The label sits at x 18 and its value at x -10, so the pair uses the left
                // part of the row.
                mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.DocNo", 28, ETextAnchor.Left, ContentAlignment.MiddleRight, false, -10, row1 * rowH, true);
                row1++;
            }
            if (bCancelProforma)
            {
                mReport.AddText("columnHeader", EReportCellType.Text, SaleOrderTitle + ":", 25, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, 18, row1 * rowH);
                mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.RefDocNo", 28, ETextAnchor.Left, ContentAlignment.MiddleRight, false, -10, row1 * rowH, true);
                row1++;
            }
            if (printDocDate)
            {
                mReport.AddText("columnHeader", EReportCellType.Text, "تاريخ:".Translate(), 25, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, 18, row1 * rowH);
            }
            // Only the date label depends on printDocDate. The date value cell is always added,
            // and its Top is used as the row for the tax id cells below.
            var txtDate = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.DocDate", 28, ETextAnchor.Left, ContentAlignment.MiddleRight, false, -10, row1 * rowH, true);
            // contW is the width available to the tax id cells. It shrinks only when a
            // right-aligned logo reaches down to the date row.
            double contW = mReport.PageWidth;
            CTextCell2 txt = null;
            row1++;
            // boxRow is the first row of the seller box, and its fields are written at (row1 - 1)
            // * rowH, which is the same row. For example, with the doc number at row 0 and the
            // date at row 1, boxRow is 2, row1 is 3, and the first seller row sits at y = 14.
            int boxRow = row1++;

            if (!padRightTaxData)
            {
                if (imgOwnerLogo != null)
                {
                    // SaleDocPrintArmSizeMode 1 passes true to AddPicture. Any other value passes
                    // false.
                    int mode = Param.GetIntParam("SaleDocPrintArmSizeMode");
                    var targImg = mReport.AddPicture(imgOwnerLogo, "columnHeader", 0, 0, mode == 1);
                    var targSize = new Size((int)targImg.Width, (int)targImg.Height);
                    int pos = Param.GetIntParam("SaleDocPrintArmPos");
                    // Position 1 puts the logo at the left edge, 2 centres it, and any other value
                    // puts it at the right edge. Every case anchors it at the top.
                    if (pos == 1)
                    {
                        targImg.Left = 0;
                        targImg.Top = 0;
                        // The seller box is pushed below the logo using integer division by the
                        // row height. For example, a logo 30 high gives max(row1, 2 + 4) = 6, so
                        // boxRow 5 starts at y = 35, below the logo's bottom at 30.
                        row1 = Math.Max(row1, 2 + targSize.Height / 7);
                        boxRow = row1 - 1;
                    }
                    else if (pos == 2)
                    {
                        targImg.Left = (mReport.PageWidth - targSize.Width) / 2;
                        targImg.Top = 0;
                        row1 = Math.Max(row1, 2 + targSize.Height / 7);
                        boxRow = row1 - 1;
                    }
                    else
                    {
                        targImg.Left = mReport.PageWidth - targSize.Width;
                        targImg.Top = 0;
                        row1 = Math.Max(row1, 2 + targSize.Height / 7);
                        boxRow = row1 - 1;

                        // Only the right-edge logo can overlap the tax id cells, which are
                        // measured from the right through contW. When the date row starts above
                        // the logo's bottom, the logo's width is taken out of contW.
                        if (txtDate != null && txtDate.Top < targImg.Bottom)
                        {
                            contW -= targImg.Width;
                        }
                    }
                }
                if (bIsFactor)
                {
                    // The tax id label (45 wide) and its value (80 wide) sit on the date's row,
                    // measured leftward from contW, so they end at the page's right edge or at the
                    // logo's left edge.
                    mReport.AddText("columnHeader", EReportCellType.Text, "شماره منحصر به فرد مالياتي:".Translate(), 45, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, contW - 45, txtDate.Top);
                    mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Taxid", 80, ETextAnchor.Left, ContentAlignment.MiddleRight, false, contW - 125, txtDate.Top, true);
                }
                {
                    // The seller box grows to 4 rows when company info is printed and any
                    // document's owner has comments. A null Owner counts as having no comments.
                    bool taxName = !printSender && xData != null && xData.Any(x => !x.Owner?.Comments.Empty() ?? false);
                    idRows = taxName ? 4 : 3;

                    // The first cell is an empty bordered frame across the full page width that
                    // outlines the box. The second is a 9-wide caption at the right edge, turned
                    // 270 degrees to run down the box's height.
                    txt = mReport.AddText("columnHeader", EReportCellType.Text, "", mReport.PageWidth, ETextAnchor.BottomCenter, ContentAlignment.MiddleCenter, true, 0, rowH * boxRow);
                    txt.Width = mReport.PageWidth; txt.Height = idRows * rowH;
                    txt = mReport.AddText("columnHeader", EReportCellType.Text, "فروشنده".Translate(), 9, ETextAnchor.BottomCenter, ContentAlignment.MiddleCenter, true, mReport.PageWidth - 9, rowH * boxRow);
                    txt.Width = 9; txt.Height = idRows * rowH; txt.Angle = 270f;
                    // Setting txt to null makes the next cell start at x 0 through txt?.Right ?? 0
                    // when the branch cells are skipped.
                    txt = null;
                    // Cells are chained from x 0 to the right, each starting at the previous
                    // cell's Right, with every value placed just left of its label. The branch
                    // cells appear only when printing company info and at least one owner has a
                    // branch number.
                    if (!printSender && xData != null && xData.Any(x => !x.Owner?.BranchNo.Empty() ?? false))
                    {
                        txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Owner.BranchNo", 8, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, 0, (row1 - 1) * rowH, true); txt.CanGrow = false;
                        txt = mReport.AddText("columnHeader", EReportCellType.Text, "شعبه:".Translate(), 10, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                    }
                    txt = mReport.AddValue("columnHeader", EReportCellType.Text, printSender ? "-" : "SaleDoc.Owner.RegisterNo", 25, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt?.Right ?? 0, (row1 - 1) * rowH, true); txt.CanGrow = false;
                    txt = mReport.AddText("columnHeader", EReportCellType.Text, "شماره ثبت:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                    txt = mReport.AddValue("columnHeader", EReportCellType.Text, printSender ? "-" : "SaleDoc.Owner.SSN", 25, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH, true); txt.CanGrow = false;
                    txt = mReport.AddText("columnHeader", EReportCellType.Text, "شناسه ملي:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                    // The owner name takes the rest of the row up to PageWidth - 10, which leaves
                    // room for the rotated caption. It is bold 12pt, does not wrap and shrinks to
                    // fit, so it always stays on one line.
                    txt = mReport.AddValue("columnHeader", EReportCellType.Text, printSender ? "-" : "SaleDoc.Owner.Name", mReport.PageWidth - txt.Right - 10, ETextAnchor.BottomCenter, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH, true);
                    txt.TextFont = new Font(mReport.TextFont.FontFamily, 12f, FontStyle.Bold); txt.CanGrow = false; ((StiText)((StiComponent)txt)).WordWrap = false; ((StiText)((StiComponent)txt)).ShrinkFontToFit = true;
                    // rightW is the right edge that the lower seller rows must not pass. Their
                    // last value is sized rightW - txt.Right - 10, so its 10-wide label ends
                    // exactly at rightW.
                    rightW = txt.Right;

                    row1++;

                    // Portrait small receipts use two field rows: phone, economic code and city,
                    // then fax and postal code. Other paper uses economic code, fax and phone,
                    // then postal code. The address always follows on the last row.
                    if (bIsSmallPaper)
                    {
                        txt = mReport.AddValue("columnHeader", EReportCellType.Text, printSender ? "-" : "SaleDoc.Owner.Tel", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, 0, (row1 - 1) * rowH, true); txt.CanGrow = false;
                        txt = mReport.AddText("columnHeader", EReportCellType.Text, "تلفن:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                        txt = mReport.AddValue("columnHeader", EReportCellType.Text, printSender ? "-" : "SaleDoc.Owner.EconomicalCode", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH, true); txt.CanGrow = false;
                        txt = mReport.AddText("columnHeader", EReportCellType.Text, "كد اقتصادي:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                        txt = mReport.AddValue("columnHeader", EReportCellType.Text, printSender ? "-" : "SaleDoc.Owner.City", rightW - txt.Right - 10, ETextAnchor.Left, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH, true); txt.CanGrow = false;
                        mReport.AddText("columnHeader", EReportCellType.Text, "شهر:".Translate(), 10, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;

                        row1++;
                        // Fax prints "-" when UseMarketAsVaset is set, as well as when company
                        // info is off.
                        txt = mReport.AddValue("columnHeader", EReportCellType.Text, printSender || AccessMgr.UseMarketAsVaset ? "-" : "SaleDoc.Owner.Fax", 25, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, 0, (row1 - 1) * rowH, true); txt.CanGrow = false;
                        txt = mReport.AddText("columnHeader", EReportCellType.Text, "نمابر:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                        txt = mReport.AddValue("columnHeader", EReportCellType.Text, printSender ? "-" : "SaleDoc.Owner.PostalCode", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH, true); txt.CanGrow = false;
                        txt = mReport.AddText("columnHeader", EReportCellType.Text, "كدپستي:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                    }
                    else
                    {
                        txt = mReport.AddValue("columnHeader", EReportCellType.Text, printSender ? "-" : "SaleDoc.Owner.EconomicalCode", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, 0, (row1 - 1) * rowH, true); txt.CanGrow = false;
                        txt = mReport.AddText("columnHeader", EReportCellType.Text, "كد اقتصادي:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                        txt = mReport.AddValue("columnHeader", EReportCellType.Text, printSender || AccessMgr.UseMarketAsVaset ? "-" : "SaleDoc.Owner.Fax", 25, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH, true); txt.CanGrow = false;
                        txt = mReport.AddText("columnHeader", EReportCellType.Text, "نمابر:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                        txt = mReport.AddValue("columnHeader", EReportCellType.Text, printSender ? "-" : "SaleDoc.Owner.Tel", rightW - txt.Right - 10, ETextAnchor.Left, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH, true); txt.CanGrow = false;
                        txt = mReport.AddText("columnHeader", EReportCellType.Text, "تلفن:".Translate(), 10, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;

                        row1++;
                        txt = mReport.AddValue("columnHeader", EReportCellType.Text, printSender ? "-" : "SaleDoc.Owner.PostalCode", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, 0, (row1 - 1) * rowH, true); txt.CanGrow = false;
                        txt = mReport.AddText("columnHeader", EReportCellType.Text, "كدپستي:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                    }
                    // Small receipts bind the shorter Owner.Address. Other paper binds
                    // Owner.FullAddress. The cell shrinks its font to fit instead of wrapping, so
                    // a long address stays on one line.
                    txt = mReport.AddValue("columnHeader", EReportCellType.Text, printSender ? "-" : bIsSmallPaper ? "SaleDoc.Owner.Address" : "SaleDoc.Owner.FullAddress", rightW - txt.Right - 10, ETextAnchor.Left, ContentAlignment.MiddleRight, false, txt?.Right ?? 0, (row1 - 1) * rowH, true); txt.TextFont = mReport.ValueFont; txt.CanGrow = false; ((StiText)((StiComponent)txt)).WordWrap = false; ((StiText)((StiComponent)txt)).ShrinkFontToFit = true;
                    mReport.AddText("columnHeader", EReportCellType.Text, "نشاني:".Translate(), 10, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                    // The owner comments go on the fourth row that taxName added to the box
                    // height.
                    if (taxName)
                    {
                        row1++;
                        txt = mReport.AddValue("columnHeader", EReportCellType.Text, printSender ? "-" : "SaleDoc.Owner.Comments", mReport.PageWidth - rightW, ETextAnchor.Left, ContentAlignment.MiddleRight, false, 0, (row1 - 1) * rowH, true); txt.TextFont = mReport.ValueFont; txt.CanGrow = false;
                    }
                }
            }
            // The buyer box is always 3 rows, whatever the seller box used.
            idRows = 3; // switch to 3 rows
            boxRow = row1;
            row1++;
            txt = mReport.AddText("columnHeader", EReportCellType.Text, "", mReport.PageWidth, ETextAnchor.BottomCenter, ContentAlignment.MiddleCenter, true, 0, rowH * boxRow);
            // The extra 1 added to the height lets the frame reach slightly past its third row.
            txt.Width = mReport.PageWidth; txt.Height = idRows * rowH + 1;
            txt = mReport.AddText("columnHeader", EReportCellType.Text, "خريدار".Translate(), 9, ETextAnchor.BottomCenter, ContentAlignment.MiddleCenter, true, mReport.PageWidth - 9, rowH * boxRow);
            txt.Width = 9; txt.Height = idRows * rowH + 1; txt.Angle = 270f;
            txt = null;
            // Customer Data
            bool hasCustomerBranch = xData.Any(a => !a.Customer.BranchNo.Empty());
            if (!padRightTaxData)
            {
                if (hasCustomerBranch)
                {
                    txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Customer.BranchNo", 8, ETextAnchor.Left, ContentAlignment.MiddleRight, false, 0, (row1 - 1) * rowH, true); txt.CanGrow = false;
                    txt = mReport.AddText("columnHeader", EReportCellType.Text, "شعبه:".Translate(), 10, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                }
                // With a branch present, the registration value narrows to 15 and its label to 12.
                // The group then spans 8 + 10 + 15 + 12 + 25 + 20 = 90, the same as 25 + 20 + 25 +
                // 20 without a branch, so the customer name always starts at x 90.
                txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Customer.RegisterNo", hasCustomerBranch ? 15 : 25, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt?.Right ?? 0, (row1 - 1) * rowH, true); txt.CanGrow = false;
                txt = mReport.AddText("columnHeader", EReportCellType.Text, hasCustomerBranch ? "ثبت:".Translate() : "شماره ثبت:".Translate(), hasCustomerBranch ? 12 : 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Customer.SSN", 25, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH, true); txt.CanGrow = false;
                txt = mReport.AddText("columnHeader", EReportCellType.Text, "شناسه ملي:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
            }
            // When padRightTaxData skipped the id cells, txt is null and the name starts at 0,
            // taking PageWidth - 10. rightW then limits the buyer rows below, as it does for the
            // seller rows.
            txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.CustomerName", mReport.PageWidth - (txt?.Right ?? 0) - 10, ETextAnchor.BottomCenter, ContentAlignment.MiddleRight, false, txt?.Right ?? 0, (row1 - 1) * rowH, true); txt.CanGrow = false;
            ((StiText)((StiComponent)txt)).WordWrap = false; ((StiText)((StiComponent)txt)).ShrinkFontToFit = true; rightW = txt.Right;

            row1++;
            if (bIsSmallPaper)
            {
                // With PrintCustomerMobile set, the binding becomes SaleDoc.Customer.TelMobile
                // instead of SaleDoc.Customer.Tel.
                txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Customer.Tel" + (settings.PrintCustomerMobile.GetValueOrDefault() ? "Mobile" : ""), 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, 0, (row1 - 1) * rowH, true); txt.CanGrow = false;
                txt = mReport.AddText("columnHeader", EReportCellType.Text, "تلفن:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Customer.EconomicalCode", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH, true); txt.CanGrow = false;
                txt = mReport.AddText("columnHeader", EReportCellType.Text, "كد اقتصادي:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                // On small receipts the city gets a fixed width of 100, and the province value
                // takes whatever space is left up to rightW.
                txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Customer.City", 100, ETextAnchor.Left, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH, true); txt.CanGrow = false;
                txt = mReport.AddText("columnHeader", EReportCellType.Text, "شهر:".Translate(), 10, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Customer.State", rightW - txt.Right - 10, ETextAnchor.Left, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH, true); txt.CanGrow = false;
                mReport.AddText("columnHeader", EReportCellType.Text, "استان:".Translate(), 10, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;

                row1++;
                txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Customer.Fax", 25, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, 0, (row1 - 1) * rowH, true); txt.CanGrow = false;
                txt = mReport.AddText("columnHeader", EReportCellType.Text, "نمابر:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Customer.PostalCode", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH, true); txt.CanGrow = false;
                txt = mReport.AddText("columnHeader", EReportCellType.Text, "كدپستي:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
            }
            else
            {
                txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Customer.EconomicalCode", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, 0, (row1 - 1) * rowH, true); txt.CanGrow = false;
                txt = mReport.AddText("columnHeader", EReportCellType.Text, "كد اقتصادي:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Customer.Fax", 25, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH, true); txt.CanGrow = false;
                txt = mReport.AddText("columnHeader", EReportCellType.Text, "نمابر:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
                txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Customer.Tel" + (settings.PrintCustomerMobile.GetValueOrDefault() ? "Mobile" : ""), rightW - txt.Right - 10, ETextAnchor.Left, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH, true); txt.CanGrow = false;
                txt = mReport.AddText("columnHeader", EReportCellType.Text, "تلفن:".Translate(), 10, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;

                row1++;
                txt = mReport.AddValue("columnHeader", EReportCellType.Text, "SaleDoc.Customer.PostalCode", 25, ETextAnchor.Left, ContentAlignment.MiddleRight, false, 0, (row1 - 1) * rowH, true); txt.CanGrow = false;
                txt = mReport.AddText("columnHeader", EReportCellType.Text, "كدپستي:".Translate(), 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;
            }
            // The address cell holds an expression, not a field path. It joins the customer's city
            // and address with a space when the report is evaluated.
            txt = mReport.AddValue("columnHeader", EReportCellType.Text, "GetData(\"SaleDoc.Customer.City\")+\" \"+GetData(\"SaleDoc.Customer.Address\")", rightW - txt.Right - 10, ETextAnchor.Left, ContentAlignment.MiddleRight, false, txt?.Right ?? 0, (row1 - 1) * rowH, true); txt.TextFont = mReport.ValueFont; txt.CanGrow = false; ((StiText)((StiComponent)txt)).WordWrap = false; ((StiText)((StiComponent)txt)).ShrinkFontToFit = true;
            mReport.AddText("columnHeader", EReportCellType.Text, "نشاني:".Translate(), 10, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, txt.Right, (row1 - 1) * rowH); txt.CanGrow = false;

            // All documents share one flat item source. This group on SaleDoc.ID splits it per
            // document, and PagingGroupIndex 0 ties paging to this group.
            mReport.AddGroup("SaleDoc.ID", "", true, true);
            mReport.PagingGroupIndex = 0;
            double colW = 28;
            mReport.AddColumn(EReportCellType.Number, "", "رديف".Translate(), 9, false, "RowNo", ContentAlignment.TopRight, false, false, EAggType.COUNT);
            // In a tax invoice the column shows Good.IranCode instead of Good.Code. Its width
            // grows with the longest code length: CodeMaxLen 12 gives 2.5 * 12 = 30.
            if (System.Convert.ToBoolean(settings.GoodCodeColumn))
            {
                var cTitle = bIsFactor ? "شناسه كالا".Translate() : "شماره كالا".Translate();
                var cData = bIsFactor ? "Good.IranCode" : "Good.Code";
                mReport.AddColumn(EReportCellType.Text, "", cTitle, 2.5 * GoodFactory.CodeMaxLen, false, cData, ContentAlignment.TopRight, false, false, EAggType.COUNT);
            }
            bool printGoodComments = settings.PrintGoodComments.Value;
            // The description is computed per row by calling GetGoodText on the bound item. The
            // three settings are written as lowercase true/false because bool.ToString() gives
            // "True"/"False" and the expression needs C# literals.
            var goodTitleColumn = mReport.AddColumn(EReportCellType.Text, "", "شرح كالا".Translate(), 20, true, "((Solvorio.Sale.CSaleDocItem)GetData(\"DataBoundItem\")).GetGoodText(" + System.Convert.ToBoolean(settings.PrintRowComments).ToString().ToLower() + ", " + System.Convert.ToBoolean(settings.PrintGoodTechnicalCode).ToString().ToLower() + ", " + printGoodComments.ToString().ToLower() + ")", ContentAlignment.TopRight, false, false, EAggType.COUNT);
            // SaleDocPrintFont must have the form family;size;style. The size is parsed with the
            // invariant culture, so "9.5" works under any locale, and the style must name
            // FontStyle members. A value with fewer than three parts throws.
            var fontProps = SaleDocPrintFont.Split(';');
            mReport.Columns[goodTitleColumn].ValueFont = new System.Drawing.Font(fontProps[0].Trim(), float.Parse(fontProps[1].Trim(), System.Globalization.CultureInfo.InvariantCulture), (FontStyle)Enum.Parse(typeof(FontStyle), fontProps[2].Trim()));

            // Quantity columns take one of three forms. With packing on, up to five separate pack
            // and quantity columns are shown. On small receipts, narrow quantity and unit columns
            // are shown. Otherwise a single combined "quantity + unit" column is shown, and only
            // when UnitColumn is set (QtyColumn is not read on that path).
            if (CGoodMgr.Instance().UsePacking)
            {
                if (System.Convert.ToBoolean(settings.PackCountColumn))
                    mReport.AddColumn(EReportCellType.Quantity, "", settings.PackCountColumnTitle, 18, false, "PackCountForPrint", ContentAlignment.TopRight, ShowFactorTotalQty, false, EAggType.COUNT);
                if (System.Convert.ToBoolean(settings.PackingNameColumn))
                    mReport.AddColumn(EReportCellType.Text, "", settings.PackingNameColumnTitle, 25, false, "Packing.Name", ContentAlignment.TopRight, false, false, EAggType.COUNT);
                if (System.Convert.ToBoolean(settings.QtyColumn))
                    mReport.AddColumn(EReportCellType.Quantity, "", settings.QtyColumnTitle, 23, false, "InputQty", ContentAlignment.TopRight, ShowFactorTotalQty, false, EAggType.COUNT);
                if (System.Convert.ToBoolean(settings.UnitColumn))
                    mReport.AddColumn(EReportCellType.Text, "", settings.UnitColumnTitle, 25, false, "Unit.Name", ContentAlignment.TopRight, false, false, EAggType.COUNT);
                if (System.Convert.ToBoolean(settings.PackAmountColumn))
                    mReport.AddColumn(EReportCellType.Currency, "", settings.PackAmountColumnTitle, 25, false, "PackingAmount", ContentAlignment.TopRight, false, false, EAggType.COUNT);
            }
            else if (bIsSmallPaper)
            {
                if (System.Convert.ToBoolean(settings.QtyColumn))
                    mReport.AddColumn(EReportCellType.Quantity, "", settings.QtyColumnTitle, 15, false, "InputQty", ContentAlignment.TopRight, ShowFactorTotalQty, false, EAggType.COUNT);
                if (System.Convert.ToBoolean(settings.UnitColumn))
                    mReport.AddColumn(EReportCellType.Text, "", settings.UnitColumnTitle, 15, false, "Unit.Name", ContentAlignment.TopRight, false, false, EAggType.COUNT);
            }
            else if (System.Convert.ToBoolean(settings.UnitColumn))
                mReport.AddColumn(EReportCellType.Text, "", "مقدار".Translate(), 20, false, "InputQtyUnitTitle", ContentAlignment.TopRight, false, false, EAggType.COUNT);

            bool vShow = System.Convert.ToBoolean(settings.PrintAmounts);
            int amtRow = 1;
            // The weight column comes before the amount columns, so it sits between the quantity
            // and amount columns.
            if (bHasStockWeight)
            {
                mReport.AddColumn(EReportCellType.Weight, "", "وزن (KG)".Translate(), colW, false, "TotalWeight", ContentAlignment.TopRight, true, false, EAggType.COUNT);
            }
            if (vShow)
            {
                // Each flag is set if any document qualifies. isTax is also forced on by the
                // PrintTaxCol setting, so the tax column and rows can print with zero values.
                bool isTax = false; bool isApx = false; bool hasItemDiscount = false;
                foreach (CAbstractSaleDoc doc in xData)
                {
                    if (settings.PrintTaxCol.GetValueOrDefault() || doc.TaxAndTollAmount > 0.0) isTax = true;
                    if (doc.Discount > 0.0) isApx = true;
                    if (doc.ItemsRowDiscountAmount > 0.0) hasItemDiscount = true;
                }
                // totalField is the total printed under the amount column and spelled out in words. Its
                // default is the total with tax on small paper, and the row or pure item total
                // otherwise.
                string totalField = "SaleDoc.AmountWithTax";
                // Small receipts show the full amount chain: unit price, gross, discount, after
                // discount, optional tax and final. Other paper shows only unit price, an optional
                // row discount and the row amount, and leaves tax and payable to the footer rows.
                if (bIsSmallPaper)
                {
                    if (System.Convert.ToBoolean(settings.UnitAmountColumn))
                        mReport.AddColumn(EReportCellType.Currency, "", settings.UnitAmountColumnTitle, colW - 2, false, "UnitAmount", ContentAlignment.TopRight, false, false, EAggType.COUNT);
                    mReport.AddColumn(EReportCellType.Currency, "", "مبلغ كل".Translate(), colW, false, "PureAmount", ContentAlignment.TopRight, false, false, EAggType.COUNT);
                    // PrintUnitDiscount switches the discount column between the per-unit discount
                    // and the row's whole discount. The same switch is used on the wider layout.
                    mReport.AddColumn(EReportCellType.Currency, "", System.Convert.ToBoolean(settings.PrintUnitDiscount) ? "تخفيف واحد".Translate() : "تخفيف".Translate(), colW - 7, false, System.Convert.ToBoolean(settings.PrintUnitDiscount) ? "UnitDiscountAmount" : "DiscountAmount", ContentAlignment.TopRight, false, false, EAggType.COUNT);
                    mReport.AddColumn(EReportCellType.Currency, "", "پس از تخفيف".Translate(), colW, false, "Amount", ContentAlignment.TopRight, false, false, EAggType.COUNT);
                    if (isTax)
                        mReport.AddColumn(EReportCellType.Currency, "", "ماليات و عوارض".Translate(), colW, false, "TaxAndtollAmount", ContentAlignment.TopRight, false, false, EAggType.COUNT);
                    mReport.AddColumn(EReportCellType.Currency, "", "مبلغ نهايي".Translate(), colW, false, "AmountWithTax", ContentAlignment.TopRight, false, false, EAggType.COUNT);
                }
                else
                {
                    if (System.Convert.ToBoolean(settings.UnitAmountColumn))
                        mReport.AddColumn(EReportCellType.Currency, "", settings.UnitAmountColumnTitle, colW, false, "UnitAmount", ContentAlignment.TopRight, false, false, EAggType.COUNT);
                    if (hasItemDiscount)
                        mReport.AddColumn(EReportCellType.Currency, "", System.Convert.ToBoolean(settings.PrintUnitDiscount) ? "تخفيف واحد".Translate() : "تخفيف".Translate(), colW - 3, false, System.Convert.ToBoolean(settings.PrintUnitDiscount) ? "UnitDiscountAmount" : "RowDiscountAmount", ContentAlignment.TopRight, false, false, EAggType.COUNT);
                    mReport.AddColumn(EReportCellType.Currency, "", "مبلغ".Translate(), colW, false, hasItemDiscount ? "RowAmount" : "PureAmount", ContentAlignment.TopRight, false, false, EAggType.COUNT);
                    // With item discounts, the amount column and its total use the after-discount
                    // RowAmount. Without them they use PureAmount.
                    totalField = hasItemDiscount ? "SaleDoc.ItemsRowAmount" : "SaleDoc.ItemsPureAmount";
                }
                // Footer totals are placed from x 0 to the right, with widths that mirror the
                // amount columns in reverse order. On small receipts with tax they start at 0, 28,
                // 56, 84 (21 wide) and 105, leaving txtW at 133 for the text that spells out the
                // total.
                double txtW = 0.0;
                mReport.AddValue("columnFooter", EReportCellType.Currency, totalField, txtW, amtRow, colW, ETextAnchor.LeftTop, ContentAlignment.TopRight, true, true);
                txtW += colW;
                if (bIsSmallPaper)
                {
                    if (isTax)
                    {
                        mReport.AddValue("columnFooter", EReportCellType.Currency, "SaleDoc.TaxAndTollAmount", txtW, amtRow, colW, ETextAnchor.LeftTop, ContentAlignment.TopRight, true, true);
                        txtW += colW;
                    }
                    mReport.AddValue("columnFooter", EReportCellType.Currency, "SaleDoc.Amount", txtW, amtRow, colW, ETextAnchor.LeftTop, ContentAlignment.TopRight, true, true);
                    txtW += colW;
                    mReport.AddValue("columnFooter", EReportCellType.Currency, "SaleDoc.ItemsDiscountAmount", txtW, amtRow, colW - 7, ETextAnchor.LeftTop, ContentAlignment.TopRight, true, true);
                    txtW += colW - 7;
                    mReport.AddValue("columnFooter", EReportCellType.Currency, "SaleDoc.ItemsPureAmount", txtW, amtRow, colW, ETextAnchor.LeftTop, ContentAlignment.TopRight, true, true);
                    txtW += colW;
                }
                else if (hasItemDiscount)
                {
                    mReport.AddValue("columnFooter", EReportCellType.Currency, "SaleDoc.ItemsRowDiscountAmount", txtW, amtRow, colW - 3, ETextAnchor.LeftTop, ContentAlignment.TopRight, true, true);
                    txtW += colW;
                }

                // On small receipts that also show weight or total quantity, the spelled-out total
                // moves down to its own row instead of sharing the numeric totals' row.
                bool isFtrSmall = bIsSmallPaper && (bHasStockWeight || ShowFactorTotalQty);
                if (isFtrSmall) amtRow++;
                // The expression rounds the total to currency precision, writes it as words
                // through Number2Alpha and appends the document's currency title. It spans from
                // txtW to the right edge.
                txt = mReport.AddValue("columnFooter", EReportCellType.Text, "\"" + "جمع".Translate() + ": \"+" + "Solvorio.Common.CalrenorOther.Number2Alpha(Solvorio.Kernel.CKernelMgr.Instance().CurrencyRound(System.Convert.ToDouble(GetData(\"" + totalField + "\")))) + \" \"+ Solvorio.Kernel.CurrencyUtility.CurrencyTitle(GetData(\"SaleDoc.CurrentCurrency\"))", txtW, amtRow, mReport.PageWidth - txtW, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, !isFtrSmall, true);
                txt.WordWrap = false; txt.ShrinkFontToFit = true;
                // A document-level discount gets its own row: the words start at colW and the
                // amount sits in the first colW at the left edge. This numbers-left, words-right
                // pattern repeats for tax, addenda and payable.
                if (isApx)
                {
                    amtRow++;
                    mReport.AddValue("columnFooter", EReportCellType.Text, "\"" + "تخفيف: ".Translate() + "\"+" + "Solvorio.Common.CalrenorOther.Number2Alpha(Solvorio.Kernel.CKernelMgr.Instance().CurrencyRound(System.Convert.ToDouble(GetData(\"" + "SaleDoc.Discount" + "\")))) + \" \"+ Solvorio.Kernel.CurrencyUtility.CurrencyTitle(GetData(\"SaleDoc.CurrentCurrency\"))", colW, amtRow, mReport.PageWidth - colW, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, true, true);
                    mReport.AddValue("columnFooter", EReportCellType.Currency, "SaleDoc.Discount", 0.0, amtRow, colW, ETextAnchor.LeftTop, ContentAlignment.TopRight, true, true);
                }
                // On small receipts, tax already has a column and a numeric total, so only wider
                // paper adds a separate tax row in words.
                if (!bIsSmallPaper)
                {
                    if (isTax)
                    {
                        amtRow++; txtW = 0.0;
                        mReport.AddValue("columnFooter", EReportCellType.Currency, "SaleDoc.TaxAndTollAmount", txtW, amtRow, colW, ETextAnchor.LeftTop, ContentAlignment.TopRight, true, true);
                        txtW += colW;
                        mReport.AddValue("columnFooter", EReportCellType.Text, "\"" + "ماليات و عوارض".Translate() + ": \" + " + "Solvorio.Common.CalrenorOther.Number2Alpha(Solvorio.Kernel.CKernelMgr.Instance().CurrencyRound(System.Convert.ToDouble(GetData(\"SaleDoc.TaxAndTollAmount\")))) + \" \"+ Solvorio.Kernel.CurrencyUtility.CurrencyTitle(GetData(\"SaleDoc.CurrentCurrency\"))", colW, amtRow, mReport.PageWidth - colW, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, true, true);
                    }
                }
                // Addenda rows start right after the last total row. f fixes that start so each
                // addendum's row depends only on its index.
                int f = amtRow + 1; bool isApxRep = false;
                Dictionary<int, CApxRef> apxs = new Dictionary<int, CApxRef>();
                // Addenda references are collected from every document and deduplicated by ID, so
                // a reference shared by several documents gets one footer row.
                foreach (CAbstractSaleDoc sale in xData)
                    foreach (CAbstractSaleDocApx apx in sale.Apxes)
                        if (!apxs.ContainsKey(apx.ApxRef.ID))
                            apxs.Add(apx.ApxRef.ID, apx.ApxRef);
                List<CApxRef> lsApx = new List<CApxRef>(apxs.Values);
                for (int l = 0; l < lsApx.Count; l++)
                {
                    CApxRef aAp = lsApx[l];
                    if (!aAp.Invisible)
                    {
                        // The row uses the index among all references, invisible ones included, so
                        // an invisible reference leaves a blank row. With A visible, B invisible
                        // and C visible and f = 3, A is at row 3, C at row 5, and row 4 stays
                        // empty.
                        amtRow = f + l;
                        // The value is read per bound item from its own document through
                        // GetApx(id). A document without that addendum shows 0.
                        txt = mReport.AddValue("columnFooter", EReportCellType.Text, "\"" + aAp.Title + "\"+\": \"+" + "Solvorio.Common.CalrenorOther.Number2Alpha(Solvorio.Kernel.CKernelMgr.Instance().CurrencyRound(((Solvorio.Sale.CSaleDocItem)GetData(\"DataBoundItem\")).SaleDoc.GetApx(" + aAp.ID + ")==null?0:System.Convert.ToDouble(((Solvorio.Sale.CSaleDocItem)GetData(\"DataBoundItem\")).SaleDoc.GetApx(" + aAp.ID + ").ValueAmount)))  +\" \"+ Solvorio.Kernel.CurrencyUtility.CurrencyTitle(GetData(\"SaleDoc.CurrentCurrency\"))", colW, amtRow, mReport.PageWidth - colW, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, true, true);
                        txt.TextFont = mReport.ValueFont;
                        mReport.AddValue("columnFooter", EReportCellType.Currency, "((Solvorio.Sale.CSaleDocItem)GetData(\"DataBoundItem\")).SaleDoc.GetApx(" + aAp.ID + ")==null?0:System.Convert.ToInt64(((Solvorio.Sale.CSaleDocItem)GetData(\"DataBoundItem\")).SaleDoc.GetApx(" + aAp.ID + ").ValueAmount)", 0, amtRow, colW, ETextAnchor.LeftTop, ContentAlignment.TopRight, true, true);
                        isApxRep = true;
                    }
                }
                // The payable total prints whenever any addendum row was printed. On wider paper
                // it also prints when there is a document discount or tax. On small receipts a
                // discount or tax alone does not add it.
                if (isApxRep || (isApx || isTax) && !bIsSmallPaper)
                {
                    amtRow++;
                    mReport.AddValue("columnFooter", EReportCellType.Text, "\"" + "مبلغ نهايي".Translate() + ": \"+" + "Solvorio.Common.CalrenorOther.Number2Alpha(Solvorio.Kernel.CKernelMgr.Instance().CurrencyRound(System.Convert.ToDouble(GetData(\"" + "SaleDoc.PayableAmount" + "\")))) + \" \"+ Solvorio.Kernel.CurrencyUtility.CurrencyTitle(GetData(\"SaleDoc.CurrentCurrency\"))", colW, amtRow, mReport.PageWidth - colW, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, true, true);
                    mReport.AddValue("columnFooter", EReportCellType.Currency, "SaleDoc.PayableAmount", 0.0, amtRow, colW, ETextAnchor.LeftTop, ContentAlignment.TopRight, true, true);
                }
            }
            // txtY is the horizontal position of the next cell, working right to left from 25
            // units before the right edge.
            double txtY = mReport.PageWidth - 25.0;
            if (System.Convert.ToBoolean(settings.PrintSummaryCustomer))
            {
                amtRow++;
                mReport.AddText("columnFooter", EReportCellType.Text, "مانده حساب".Translate() + " :", txtY, amtRow, 25, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false);
                txtY -= 33;
                mReport.AddValue("columnFooter", EReportCellType.Currency, "SaleDoc.DebtAmount", txtY, amtRow, 33, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, true);
                // On receipt and thermal paper the next pair stays on the same row and is shifted
                // further left. Any other paper starts a new row with the label 35 from the right
                // edge.
                if (bIsSmallPaper) txtY -= 78;
                else if (bIsSmallPaper2)
                {
                    txtY -= 35;
                }
                else if (bIsThermal)
                {
                    txtY -= 35;
                }
                else
                {
                    amtRow++;
                    txtY = mReport.PageWidth - 35;
                }
                mReport.AddText("columnFooter", EReportCellType.Text, "چك هاي پاس نشده".Translate() + " :", txtY, amtRow, 35, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false);
                txtY -= 31;
                mReport.AddValue("columnFooter", EReportCellType.Currency, "SaleDoc.NotPassedChqsAmount", txtY, amtRow, 31, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, true);
                if (bIsSmallPaper) txtY -= 79;
                else if (bIsSmallPaper2)
                {
                    txtY -= 35;
                }
                else if (bIsThermal)
                {
                    txtY -= 35;
                }
                else
                {
                    amtRow++;
                    txtY = mReport.PageWidth - 35;
                }
                mReport.AddText("columnFooter", EReportCellType.Text, "چك هاي برگشتي".Translate() + " :", txtY, amtRow, 35, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false);
                txtY -= 31;
                mReport.AddValue("columnFooter", EReportCellType.Currency, "SaleDoc.RejectChqsAmount", txtY, amtRow, 31, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, true);
            }
            // Two increments leave one blank row between the amounts or summary and the date and
            // delivery rows.
            amtRow++;
            txtY = mReport.PageWidth - 20.0;

            amtRow++;
            // A proforma shows its expiration date and a sale order its release date. Each takes a
            // 20-wide label and a 28-wide value from the right, then moves txtY another 20 left.
            // For example, with PageWidth 190 the label is at 170, the value at 142 and txtY ends
            // at 122.
            if (xData[0] is CProforma)
            {
                mReport.AddText("columnFooter", EReportCellType.Text, "تاريخ اعتبار:".Translate(), txtY, amtRow, 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false);
                txtY -= 28;
                mReport.AddValue("columnFooter", EReportCellType.Text, "SaleDoc.ExpirationDate", txtY, amtRow, 28, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, true);
                txtY -= 20;
            }
            else if (xData[0] is CSaleOrder)
            {
                mReport.AddText("columnFooter", EReportCellType.Text, "تاريخ تحويل:".Translate(), txtY, amtRow, 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false);
                txtY -= 28;
                mReport.AddValue("columnFooter", EReportCellType.Text, "SaleDoc.ReleaseDate", txtY, amtRow, 28, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, true);
                txtY -= 20;
            }

            // The delivery address shares the date's row. Its label is at txtY and its value runs
            // from 0 up to txtY, so it fills whatever space the date pair left.
            if (System.Convert.ToBoolean(settings.PrintDeliveryAddress) & bHasDeliverAddress)
            {
                mReport.AddText("columnFooter", EReportCellType.Text, "محل تحويل: ".Translate(), txtY, amtRow, 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false);
                mReport.AddValue("columnFooter", EReportCellType.Text, "SaleDoc.DeliveryAddress", 0, amtRow, txtY, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, true).TextFont = mReport.ValueFont;
                amtRow++;
            }
            // bHasStockWeight already includes ShowSaleWeight and PrintWeight, so this row prints
            // exactly when the weight column does.
            if (ShowSaleWeight && System.Convert.ToBoolean(settings.PrintWeight) & bHasStockWeight)
            {
                amtRow++;
                mReport.AddText("columnFooter", EReportCellType.Text, "وزن".Translate() + ": ", mReport.PageWidth - 20, amtRow, 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false);
                mReport.AddValue("columnFooter", EReportCellType.WeightUnit, "SaleDoc.TotalWeight", 0, amtRow, mReport.PageWidth - 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, true).TextFont = mReport.ValueFont;
            }
            if (System.Convert.ToBoolean(settings.PrintComments) & bHasComments)
            {
                amtRow++;
                mReport.AddText("columnFooter", EReportCellType.Text, "توضيحات: ".Translate(), mReport.PageWidth - 20, amtRow, 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false);
                mReport.AddValue("columnFooter", EReportCellType.Text, "SaleDoc.Comments", 0, amtRow, mReport.PageWidth - 20, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, true).TextFont = mReport.ValueFont;
            }
            // The hint has no label and spans the full page width. It prints whenever any document
            // in the batch has one.
            if (bHasHint)
            {
                amtRow++;
                mReport.AddValue("columnFooter", EReportCellType.Text, "SaleDoc.Hint", 0, amtRow, mReport.PageWidth, ETextAnchor.LeftTop, ContentAlignment.MiddleRight, false, true).TextFont = mReport.ValueFont;
            }
            // The custom title wins when set. Otherwise the first document's type title is used,
            // and it is emptied when printTitle is true.
            mReport.ReportTitle = printTitle ? "" : string.IsNullOrEmpty(settings.CustomTitle) ? xData[0].SafeDocTypeTitle : settings.CustomTitle;
            // The data source is the flattened list built earlier, blank padding rows included.
            mReport.DataSource = itList;

            var evArgs = new SaleDocPrintingEventArgs(xData, mReport);
            // The event is raised on the shared Instance() with this manager as sender. Handlers
            // get the documents and the report, and may change the report or set Cancel.
            Instance().OnSaleDocPrinting(this, evArgs);
            if (evArgs.Cancel) return null;
            return mReport;
        }
    }
}
