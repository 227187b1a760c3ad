/*
 * Builds two printable reports for the sale manager. RptBill opens one database session and reads
 * ledger items for each matching subsb. It can optionally expand invoices and receive/pay
 * documents into detail rows, then closes the session and lays the rows out as a running-balance
 * statement grouped by subsb. RptSale fetches invoice or reject-invoice rows through
 * GetCustomerSaleList and, if it finds any, shows them in a landscape table with one column per
 * amount kind. Both methods return null when there are no rows to show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Report;
using Solvorio.Resource;
using Solvorio.Tree;
using Solvorio.Messenger;
using NHibernate.Criterion;

namespace Solvorio.Sale {


    /*********************************************************************/
    public partial class CSaleMgr {

        /// <summary>
        /// Returns null when no row is produced. xSubSbCnd filters the subsb join, the two dates
        /// bound the main query, xGoodDetailed expands invoices into item rows, xRcvPayDetailed
        /// expands receive/pay documents, and xShowOldRemain adds one opening row per subsb summing
        /// everything before xFromDate.
        /// </summary>
        public CReport2 RptBill(string xSubSbCnd = "", string xSubSbCndTitle = "", int xDocStatus = -1,
            string xFromDate = "", string xToDate = "", bool xGoodDetailed = false, bool xRcvPayDetailed = false, bool xShowOldRemain = false) {



            var DateFromTo = CalrenorString.FromToStr(("تاريخ").Translate(), xFromDate, xToDate);

            string farsiPayableAmount = "";
            // Only a positive status adds the status text to the title, so the default -1 and also
            // 0 leave it out.
            if (xDocStatus > 0)
                farsiPayableAmount = (" وضعيت : ").Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus);


            // Parses the comma-separated account list; entries that fail TryParse become 0 and the
            // x > 0 filter drops them, so "12,abc,,7" gives [12, 7]. If the property is null the
            // whole chain yields null.
            var RemainAccounts = CPersonMgr.Instance().RemainAccountIDs?.Split(',')?.Select(x => {
                int.TryParse(x, out int res);
                return res;
            })?.Where(x => x > 0)?.ToList();
            // Parsed the same way; these accounts are excluded through MakeNotInNumeric below.
            var RemainIgnoreAccounts = CPersonMgr.Instance().RemainIgnoreAccountIDs?.Split(',')?.Select(x => {
                int.TryParse(x, out int res);
                return res;
            })?.Where(x => x > 0)?.ToList();
            // Base condition shared by the opening-balance query, the main query and the document
            // filter. It requires a subsb, applies the caller's subsb filter, limits document
            // kinds through AccessMgr, keeps accounts inside the tree of the remain accounts and
            // drops the ignored ones.
            string cnd1 = Condition.Merge("not subsb is null", CalrenorOther.Format(xSubSbCnd, "subsb"),
                AccessMgr.Instance().GetDocKindCondition("g.DocKind"),
                CKernelMgr.AccountFactory.GetTreeCondition(ETreePart.All, "account", Condition.MakeInNumeric("{0}", RemainAccounts)),
                Condition.MakeNotInNumeric("account", RemainIgnoreAccounts)
            );
            // cndLess takes items dated before xFromDate for the opening rows, while cndMain takes
            // items inside the requested range.
            string cndLess = Condition.Merge(cnd1, Condition.MakeLessThan("{0}.ItemDate", xFromDate));
            string cndMain = Condition.Merge(cnd1, Condition.Make("{0}.ItemDate", xFromDate, xToDate));
            ArrayList bookItems = new ArrayList();
            // One running balance that every appended row updates through "Remain = remain +=
            // ...", so each row stores the total after itself in the order rows are added.
            double remain = 0;
            var sess = new DBSession(true, true);
            try {
                if (xShowOldRemain) {
                    // Each result row is an object[] of summed debit, summed credit and subsb ID,
                    // grouped per subsb over items before the start date.
                    var oldItems = sess.GetList<object[], CGenLdItem>(new QueryParam {
                        Select = "sum({0}.Debit), sum({0}.Credit), subsb.ID",
                        Join = @"
                            join {0}.GenericDoc g
                            join {0}.Account account 
                            join {0}.SubSb subsb",
                        Condition = cndLess + " Group by subsb.ID ",
                    });
                    foreach (var x in oldItems) {
                        var debit = (double)x[0];
                        var credit = (double)x[1];
                        var subSbID = (int)x[2];
                        // Loads the subsb so the row can feed the group header; a blank Tel
                        // becomes "-" so the header shows a placeholder.
                        var subSb = sess.Get<CSubSb>(subSbID);
                        if (string.IsNullOrWhiteSpace(subSb.Tel)) subSb.Tel = "-";
                        // A subsb whose earlier debit and credit sums are both zero gets no
                        // opening row.
                        if (debit != 0 || credit != 0) {
                            bookItems.Add(new CDetailedRptBookItem {
                                Dsc = ("گردش قبل از ").Translate() + xFromDate,
                                Debit = debit,
                                Credit = credit,
                                Remain = remain += debit - credit,
                                SubSb = subSb,
                            });
                        }
                    }
                }

                // Sorting by subsb ID first keeps each subsb's rows contiguous for the report
                // group on SubSb.ID, and date then document order the running balance within it.
                var itemList = sess.GetList<CGenLdItem>( new QueryParam {
                    Join = @"
                        join {0}.GenericDoc g
                        join {0}.Account account 
                        join {0}.SubSb subsb",
                    Condition = cndMain + " order by subsb.ID, {0}.ItemDate, g.ID, {0}.IsCredit ",
                });
                var fins = new List<IFinDoc>();
                // Wraps cndMain in an existence test over CGenLdItem on alias g, so the documents
                // loaded below are tied to items matching the same filter.
                string fCond = Condition.Exists<CGenLdItem>("g", cndMain, "{0}", @"join {0}.GenericDoc g join {0}.Account account join {0}.SubSb subsb");
                // fins stays empty unless a detail flag is set; then parentDoc is always null and
                // every item falls through to a plain ledger row.
                if (xGoodDetailed) fins.AddRange(sess.GetList<IFinDoc, CInvoice>(fCond));
                if (xRcvPayDetailed) fins.AddRange(sess.GetList<IFinDoc, Treasury.CRcvPay>(fCond));
                // Holds IDs of documents already expanded; later ledger items with the same DocID
                // are skipped, so a document with several ledger lines is expanded only once.
                var processedRcvPayID = new List<int>();


                // Adds one row per document item, casting each entry to CRcvPayDoc. Pay items go
                // to Debit and raise the balance; receive items go to Credit, and non-pay items
                // lower the balance.
                void addPurchaseDocToRpt(CGenericDoc doc, CSubSb subSb) {
                    foreach (CRcvPayDoc item in doc.DocItems) {
                        var dsc = item.Dsc;
                        // Merges the comment into the description: Dsc "cheque" with Comments
                        // "cheque 12" gives "cheque 12"; Dsc "cash" with "branch" gives "cash
                        // branch"; Dsc "cash branch" with "branch" stays unchanged. An empty Dsc
                        // always takes Comments.
                        if (!CalrenorOther.Empty(item.Comments)) {
                            if (item.Comments.Contains(dsc.Trim()))
                                dsc = item.Comments;
                            else if (!dsc.Contains(item.Comments.Trim()))
                                dsc += " " + item.Comments;
                        }
                        bookItems.Add(new CDetailedRptBookItem {
                            DocNo = doc.DocNo,
                            DocNoSt = doc.DocNo.ToString(),
                            DocDate = doc.DocDate,
                            SubSb = subSb,
                            DocTitle = item.MethodName,
                            Debit = item.IsPay ? item.AmountAsBaseCurrency : 0,
                            Credit = item.IsRcv ? item.AmountAsBaseCurrency : 0,
                            Remain = remain += (item.IsPay ? 1 : -1) * item.AmountAsBaseCurrency,
                            Dsc = dsc,
                        });
                    }
                }

                foreach (var item in itemList) { //add details  
                    if (processedRcvPayID.Any(x => x == item.DocID)) continue;
                    if (CalrenorOther.Empty(item.SubSb.Tel)) { item.SubSb.Tel = "-"; }
                    // Expansion is considered only for Rcv/Pay when xRcvPayDetailed and
                    // Invoice/RejectInvoice when xGoodDetailed. Wrapping the type in slashes
                    // prevents partial matches, so a type "Rc" would not match.
                    if ((xRcvPayDetailed && "/Rcv/Pay/".Contains("/" + item.GenericDoc.DocType + "/")) ||
                        (xGoodDetailed && "/Invoice/RejectInvoice/".Contains("/" + item.GenericDoc.DocType + "/"))
                        ) {
                        // Rcv and RejectInvoice flip the sign of the expanded amounts: an invoice
                        // item goes to Debit and raises the balance, and a reject item goes to
                        // Credit and lowers it.
                        bool isReject = "/Rcv/RejectInvoice/".Contains("/" + item.GenericDoc.DocType + "/");
                        var parentDoc = fins.FirstOrDefault(x => x.ID == item.DocID);
                        // Expands an invoice only when this ledger item belongs to the same subsb
                        // as the document; otherwise the item falls through to a plain row.
                        if (parentDoc is CSaleDocBase someExistSaleDoc && item.SubSbID == parentDoc.SubSb?.ID) { 
                            // for invoice/RejectInvoice : 
                            processedRcvPayID.Add(parentDoc.ID);//add to processedRcvPayID list
                            foreach (CSaleDocItem saleDocItem in someExistSaleDoc.Items) {
                                bookItems.Add(new CDetailedRptBookItem {
                                    DocNo = someExistSaleDoc.DocNo,
                                    DocNoSt = someExistSaleDoc.DocNoSt,
                                    DocDate = someExistSaleDoc.DocDate,
                                    DocTitle = someExistSaleDoc.DocTypeTitle,
                                    Dsc = saleDocItem.GoodNameDsc,
                                    Debit = isReject ? 0 : saleDocItem.PureAmount,
                                    Credit = isReject ? saleDocItem.PureAmount : 0,
                                    Remain = remain += (isReject ? -1 : 1) * saleDocItem.PureAmount,
                                    InputQty = saleDocItem.InputQty,
                                    Unit = saleDocItem.Unit.Name,
                                    SubSb = someExistSaleDoc.SubSb,
                                    UnitAmount = saleDocItem.UnitAmount,
                                });
                            }

                            // The tax row appears only when the document has tax and the amount is
                            // nonzero.
                            if (someExistSaleDoc.HasTax && someExistSaleDoc.TaxAndTollAmount != 0) {
                                bookItems.Add(new CDetailedRptBookItem {
                                    DocNo = someExistSaleDoc.DocNo,
                                    DocNoSt = someExistSaleDoc.DocNoSt,
                                    DocDate = someExistSaleDoc.DocDate,
                                    DocTitle = someExistSaleDoc.DocTypeTitle,
                                    Debit = isReject ? 0 : someExistSaleDoc.TaxAndTollAmount,
                                    Credit = isReject ? someExistSaleDoc.TaxAndTollAmount : 0,
                                    Remain = remain += (isReject ? -1 : 1) * someExistSaleDoc.TaxAndTollAmount,
                                    Dsc = ("ماليات و عوارض").Translate(),
                                    SubSb = someExistSaleDoc.SubSb,
                                });
                            }

                            // A discount lowers the balance on an invoice and raises it on a
                            // reject invoice, the opposite of the item rows.
                            if (someExistSaleDoc.TotalDiscount != 0) {
                                bookItems.Add(new CDetailedRptBookItem {
                                    DocNo = someExistSaleDoc.DocNo,
                                    DocNoSt = someExistSaleDoc.DocNoSt,
                                    DocDate = someExistSaleDoc.DocDate,
                                    DocTitle = someExistSaleDoc.DocTypeTitle,
                                    Debit = isReject ? someExistSaleDoc.TotalDiscount : 0,
                                    Credit = isReject ? 0 : someExistSaleDoc.TotalDiscount,
                                    Remain = remain += (isReject ? 1 : -1) * someExistSaleDoc.TotalDiscount,
                                    Dsc = ("تخفيف ").Translate(),
                                    SubSb = someExistSaleDoc.SubSb,
                                });
                            }


                            // Sign comes from isReject == apx.IsNegative. On an invoice, a
                            // positive apx is a debit (false == false) and a negative one a
                            // credit. On a reject invoice, a negative apx is a debit (true ==
                            // true).
                            foreach (CAbstractSaleDocApx apx in someExistSaleDoc.Apxes) {
                                bookItems.Add(new CDetailedRptBookItem {
                                    DocNo = someExistSaleDoc.DocNo,
                                    DocNoSt = someExistSaleDoc.DocNoSt,
                                    DocDate = someExistSaleDoc.DocDate,
                                    DocTitle = someExistSaleDoc.DocTypeTitle,
                                    Debit = isReject == apx.IsNegative ? apx.Amount : 0,
                                    Credit = isReject == apx.IsNegative ? 0 : apx.Amount,
                                    Remain = remain += (isReject == apx.IsNegative ? 1 : -1) * apx.Amount,
                                    Dsc = apx.Title,
                                    SubSb = someExistSaleDoc.SubSb,
                                });
                            }


                            // After the sale rows, the document's own payment items are appended
                            // with the document's subsb. Then continue skips the plain row for
                            // this ledger item.
                            addPurchaseDocToRpt(item.GenericDoc, someExistSaleDoc.SubSb);
                            continue;
                        }
                        // A receive/pay document is expanded only when its subject subsb matches
                        // the ledger item's subsb; otherwise the plain row below is used.
                        if (parentDoc is Treasury.CRcvPay rcvPayDoc) {
                            var subSbRcvPay = rcvPayDoc.SbjSubSb;
                            if (subSbRcvPay?.ID == item.SubSbID) { //for rcvPay
                                processedRcvPayID.Add(parentDoc.ID); //add to processedRcvPayID list
                                addPurchaseDocToRpt(item.GenericDoc, subSbRcvPay);
                                // Offset items: isReject is true for Rcv, so they land in Credit
                                // and lower the balance; for Pay they land in Debit.
                                foreach (Treasury.ISbjItem soodItem in rcvPayDoc.TahatorItems) {

                                    var dsc = soodItem.Dsc;
                                    if (!CalrenorOther.Empty(soodItem.Comments)) {
                                        if (soodItem.Comments.Contains(dsc.Trim()))
                                            dsc = soodItem.Comments;
                                        else if (!dsc.Contains(soodItem.Comments.Trim()))
                                            dsc += " " + soodItem.Comments;
                                    }
                                    bookItems.Add(new CDetailedRptBookItem {
                                        DocNo = rcvPayDoc.DocNo,
                                        DocNoSt = rcvPayDoc.DocNo.ToString(),
                                        DocDate = rcvPayDoc.DocDate,
                                        DocTitle = item.DocTypeTitle + " - " + ("تهاتر").Translate(),
                                        Debit = isReject ? 0 : soodItem.AmountAsBaseCurrency,
                                        Credit = isReject ? soodItem.AmountAsBaseCurrency : 0,
                                        Remain = remain += (isReject ? -1 : 1) * soodItem.AmountAsBaseCurrency,
                                        Dsc = dsc,
                                        SubSb = subSbRcvPay,
                                    });
                                }
                                continue;
                            }
                        }
                    }


                    // Fallback row built straight from the ledger item. Its date is the item date,
                    // not the document date.
                    var newItem = new CDetailedRptBookItem {
                        DocNo = item.GenericDoc.DocNo,
                        DocNoSt = item.GenericDoc.DocNo.ToString(),
                        DocDate = item.ItemDate,
                        DocTitle = item.GenericDoc.DocTypeTitle,
                        Dsc = item.Dsc,
                        Debit = item.Debit,
                        Credit = item.Credit,
                        Remain = remain += item.Debit - item.Credit,
                        SubSb = item.SubSb,
                    };
                    bookItems.Add(newItem);
                }
            } finally {
                // The session is closed before the report is built, so everything the report needs
                // must already be loaded into bookItems.
                if (sess.Session.IsOpen)
                    sess.Close();
            }

            if (bookItems.Count <= 0)
                return null;

            //---------Calculate detect
            foreach (CDetailedRptBookItem item in bookItems) {
                // Rounds the balance to 2 decimals when multi-currency is on, else to whole units,
                // and leaves the label blank at zero. For example 0.4 rounds to 0 (blank), while
                // 0.5 rounds away from zero to 1 and gets the label used for the Debit header.
                item.Detect = Math.Round(item.Remain, CKernelMgr.Instance().UseMultiCurrency ? 2 : 0, MidpointRounding.AwayFromZero) == 0
                    ? ""
                    : item.Remain > 0 ? ("بدهكار").Translate() : ("بستانكار").Translate();
            }
            CReport2 repObj = new CReport2();
            repObj.SetPageOrientationByColumnsSize();
            repObj.SetBodyFont(FontSize.AutoFit);
            repObj.ReportTitle = ("صورتحساب ").Translate() + xSubSbCndTitle + "     " + farsiPayableAmount;
            // The date-range caption sits in row 1 of the column header across the full page
            // width.
            repObj.AddText("columnHeader", EReportCellType.Data, DateFromTo, 0, 1, (double)repObj.PageWidth, ETextAnchor.BottomLeft);
            // Group header expression built as a string: escaped quotes wrap the literal parts and
            // GetData pulls SubSb.Name and SubSb.Tel, which is why blank phones were set to "-".
            repObj.AddGroup("SubSb.ID", "\"" + ("مشتري").Translate() + ": \" + GetData(\"SubSb.Name\") + \""
                 + ("    تلفن : ").Translate() + "\" + GetData(\"SubSb.Tel\") ");

            repObj.AddColumn(EReportCellType.Number, "", ("رديف").Translate(), 9, false, "LineNumber", ContentAlignment.TopCenter);
            repObj.AddColumn(EReportCellType.Data, "", ("شماره").Translate(), 10, false, "DocNoSt", ContentAlignment.TopCenter);
            repObj.AddColumn(EReportCellType.Data, "", ("تاريخ").Translate(), 19, false, "DocDate", ContentAlignment.TopCenter);
            repObj.AddColumn(EReportCellType.Data, "", ("بابت").Translate(), 25, false, "DocTitle");
            // The description column narrows from 110 to 47 when the quantity, unit and unit-price
            // columns are added.
            repObj.AddColumn(EReportCellType.Data, "", ("شرح").Translate(), xGoodDetailed ? 47 : 110, true, "Dsc");
            if (xGoodDetailed) {
                repObj.AddColumn(EReportCellType.Number, "", ("تعداد").Translate(), 15, false, "InputQty", ContentAlignment.TopCenter);
                repObj.AddColumn(EReportCellType.Data, "", ("واحد").Translate(), 20, false, "Unit", ContentAlignment.TopCenter);
                repObj.AddColumn(EReportCellType.Currency, "", ("قيمت واحد").Translate(), 24, false, "UnitAmount", ContentAlignment.TopRight);
            }
            // The indexes returned by AddColumn are stored on the report so Debit is marked as the
            // column that increases Remain and Credit as the one that decreases it.
            repObj.IncRemainColumnIndex = repObj.AddColumn(EReportCellType.Currency, "", ("بدهكار").Translate(), 20, false, "Debit", ContentAlignment.TopRight, true, true);
            repObj.DecRemainColumnIndex = repObj.AddColumn(EReportCellType.Currency, "", ("بستانكار").Translate(), 20, false, "Credit", ContentAlignment.TopRight, true, true);
            repObj.RemainColumnIndex = repObj.AddColumn(EReportCellType.Currency, "", ("مانده").Translate(), 23, false, "Remain");
            repObj.AddColumn(EReportCellType.Data, "", ("تشخيص").Translate(), 12, false, "Detect", ContentAlignment.TopCenter);

            repObj.DataSource = bookItems;
            // Called again after all columns exist, because the orientation depends on the total
            // column widths.
            repObj.SetPageOrientationByColumnsSize();
            return repObj;
        }


        /// <summary>
        /// Lists sale invoices, or reject invoices when xReject, using xCnd and the apx options.
        /// Shows an alert and returns null when GetCustomerSaleList finds nothing.
        /// </summary>
        public CReport2 RptSale(bool xReject, string xFromDate, string xToDate, string xCnd, CApxRef xApxRef, bool xHasApxNonZero
            , bool xHasGrouped, string xCustomerCndTitle, string xDocStatusConditionText, string rangeNo = "") {

            var title = xReject ? ("گزارش برگشت از فروش").Translate() : ("گزارش فروش").Translate();
            Type type = xReject ? SaleDocTypeFactory.RejectInvoiceType : SaleDocTypeFactory.InvoiceType;
            IList<CRptSale> List = Instance().GetCustomerSaleList(type, xCnd, xApxRef, xHasGrouped);
            if (List == null || List.Count == 0) {
                CMessengerMgr.Instance().ShowAlert((" موردي يافت نشد ").Translate());
                return null;
            }

            var DateFromTo = CalrenorString.FromToStr(("تاريخ").Translate(), xFromDate, xToDate);

            var repSale = new CReport2();
            int amountWidth = 24;
            repSale.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
            repSale.Alignment = EAlignment.Right;
            repSale.ReportTitle = title;
            repSale.SetHeaderFont(FontSize.AutoFit);
            repSale.SetBodyFont(FontSize.Small);

            // With an apx reference and xHasApxNonZero, rows whose apx amount is zero are removed.
            // Walking backwards keeps the remaining indexes valid during RemoveAt.
            if ((xApxRef != null) && xHasApxNonZero)
                for (int k = List.Count - 1; k >= 0; k--)
                    if (List[k].CurrentApxAmount == 0)
                        List.RemoveAt(k);
            // Each header line present takes the next row number, so lines stack with no gaps;
            // e.g. with no rangeNo the date range lands in row 1.
            int reportRows = 0;
            if (!CalrenorOther.Empty(rangeNo))
                repSale.AddText("columnHeader", EReportCellType.Data, rangeNo, 0, ++reportRows, (double)repSale.PageWidth, ETextAnchor.BottomCenter);

            if (!CalrenorOther.Empty(DateFromTo))
                repSale.AddText("columnHeader", EReportCellType.Data, DateFromTo, 0, ++reportRows, (double)repSale.PageWidth, ETextAnchor.BottomCenter);

            if (!CalrenorOther.Empty(xDocStatusConditionText))
                repSale.AddText("columnHeader", EReportCellType.Data, ("وضعيت: ").Translate() + xDocStatusConditionText, 0, ++reportRows,
                    (double)repSale.PageWidth, ETextAnchor.BottomLeft);

            if (!CalrenorOther.Empty(xCustomerCndTitle))
                repSale.AddText("columnHeader", EReportCellType.Data, xCustomerCndTitle, 0, ++reportRows,
                    (double)repSale.PageWidth, ETextAnchor.BottomRight);
            if ((xApxRef != null) && xHasApxNonZero)
                repSale.AddText("columnHeader", EReportCellType.Data, xApxRef.Title + " " + ("غير صفر").Translate(), 0,
                    ++reportRows, (double)repSale.PageWidth, ETextAnchor.BottomCenter);


            repSale.AddColumn(EReportCellType.Number, "", ("رديف").Translate(), 10, false, "LineNumber");
            // Grouped lists get no document number or date columns.
            if (!xHasGrouped) repSale.AddColumn(EReportCellType.Number, "", ("شماره").Translate(), 14, false, "DocNo");
            if (!xHasGrouped) repSale.AddColumn(EReportCellType.Data, "", ("تاريخ").Translate(), 20, false, "DocDate");
            repSale.AddColumn(EReportCellType.Data, "", ("مشتري").Translate(), 50, true, "Customer.Name");
            repSale.AddColumn(EReportCellType.Data, "", ("كد اقتصادي").Translate(), 22, false, "Customer.EconomicalCode");
            repSale.AddColumn(EReportCellType.Data, "", ("كد ملي").Translate(), 22, false, "Customer.SSN");
            repSale.AddColumn(EReportCellType.Data, "", ("تلفن").Translate(), 22, false, "Customer.Tel");
            repSale.AddColumn(EReportCellType.Data, "", ("نشاني").Translate(), 50, true, "Customer.FullAddress");
            // Amount columns use width 24; discount, apx and tax use 4 less.
            repSale.AddColumn(EReportCellType.Currency, "", ("مبلغ").Translate(), amountWidth, false, "RowPureAmount", ContentAlignment.TopRight, false, true);
            repSale.AddColumn(EReportCellType.Currency, "", ("تخفيف").Translate(), amountWidth - 4, false, "RowDiscountAmount", ContentAlignment.TopRight, false, true);
            // The apx column appears only when an apx reference is given, titled with that
            // reference.
            if (xApxRef != null)
                repSale.AddColumn(EReportCellType.Currency, "", xApxRef.Title, amountWidth - 4, false, "CurrentApxAmount", ContentAlignment.TopRight, true, true);
            repSale.AddColumn(EReportCellType.Currency, "", ("ماليات").Translate(), amountWidth - 4, false, "TaxAndTollAmount", ContentAlignment.TopRight, false, true);
            // The payable column header appends the title GetSaleDocTitle returns for the invoice
            // or reject type.
            repSale.AddColumn(EReportCellType.Currency, "", ("مبلغ").Translate() + " " + GetSaleDocTitle(type), amountWidth, false, "PayableAmount", ContentAlignment.TopRight, false, true);


            repSale.DataSource = List;

            return repSale;
        }
    }
}
