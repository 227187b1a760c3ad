/*
 * Builds printable outputs for treasury documents: a fixed-layout A5 receipt for a returned
 * received cheque, a grouped receipt or payment report over a list of documents, and two
 * cheque-form fillers driven by the configuration of a cheque's deck. The receipt and list reports
 * are CReport2 objects built by placing cells at a horizontal offset, a row number and a width.
 * The list report also flattens each document's items into anonymous rows that become its data
 * source. The cheque methods create a CChqConfigPrintHelper, call InitReport, and then fill named
 * text boxes. Each call returns a new object and keeps no state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Linq.Expressions;
using Solvorio.AccessControl;
using NHibernate;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Resource;

namespace Solvorio.Treasury
{
    public partial class CTreasuryMgr
    {
        /// <summary>
        /// chqEvent.Chq and its GenericDoc are dereferenced without checks, so the event must carry
        /// a cheque that has a generic document.
        /// </summary>
        public CReport2 PrintReceiptChqReturn(CRcvChqEvent chqEvent)
        {
            CReport2 r = new CReport2();
            r.ResetGroupPageNumber = true;//شماره صفحه هر سند خودش دوباره از يک شروع شود
            // Turns off the page number, title and owner blocks so that only the cells added below
            // are printed.
            r.HasPageNumber = r.HasReportTitle = r.HasOwnerName = r.HasOwnerAddressTel = r.HasOwnerComments = false;
            r.ReportTitle = "رسيد عودت چك".Translate();
            r.ReportName = "ReceiptChqReturn\u200D";
            r.PaperKind = PaperKind.A5;
            r.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait;
            // Every position and width below is a fraction of w, the page width. For example, if w
            // were 100, the bank cell would start at 70 and span 30.
            double w = r.PageWidth;
            int fieldRowNo = 1;
            r.AddText("columnHeader", EReportCellType.Text, "تاريخ: ".Translate() + chqEvent.DocDate, 0, fieldRowNo, w * 20 / 100, ETextAnchor.CenterLeft, ContentAlignment.MiddleLeft);
            r.AddText("columnHeader", EReportCellType.Text, "شماره: ".Translate() + chqEvent.DocNo.ToString(), 0, fieldRowNo + 1, w * 20 / 100, ETextAnchor.CenterLeft, ContentAlignment.MiddleLeft);
            // The counter moves to 2 here, so the bold title shares row 2 with the number cell.
            // The number sits in the left 20%, while the title spans the full width and is
            // centred.
            fieldRowNo++;
            r.AddText("columnHeader", EReportCellType.Text, "رسيد عودت چك".Translate(), 0, fieldRowNo++, w, ETextAnchor.CenterLeft, ContentAlignment.MiddleCenter).TextFont = new Font(r.HeaderFont, FontStyle.Bold);
            r.AddText("columnHeader", EReportCellType.Text, "مشخصات چك:".Translate(), 0, fieldRowNo++, w, ETextAnchor.CenterLeft, ContentAlignment.MiddleRight);
            // The four cells on this row tile the page from right to left: 70–100, 30–70, 22–30
            // and 0–22 percent of w.
            r.AddText("columnHeader", EReportCellType.Text, "تاريخ: ".Translate() + chqEvent.ChqDueDate, w * 70 / 100, fieldRowNo, w * 30 / 100, ETextAnchor.CenterLeft, ContentAlignment.MiddleRight);
            r.AddText("columnHeader", EReportCellType.Text, "شماره: ".Translate() + chqEvent.ChqNo, w * 30 / 100, fieldRowNo, w * 40 / 100, ETextAnchor.CenterLeft, ContentAlignment.MiddleRight);
            r.AddText("columnHeader", EReportCellType.Text, "مبلغ: ".Translate(), w * 22 / 100, fieldRowNo, w * 08 / 100, ETextAnchor.CenterLeft, ContentAlignment.MiddleRight);
            // Number cell type, so the report formats the amount as a number rather than as plain
            // text.
            r.AddText("columnHeader", EReportCellType.Number, chqEvent.ChqAmount.ToString() ?? "", 0, fieldRowNo, w * 22 / 100, ETextAnchor.CenterLeft, ContentAlignment.MiddleRight);
            fieldRowNo++;
            r.AddText("columnHeader", EReportCellType.Text, "بانك: ".Translate() + chqEvent.ChqRcvBank, w * 70 / 100, fieldRowNo, w * 30 / 100, ETextAnchor.CenterLeft, ContentAlignment.MiddleRight);
            // The payer's name comes from the cheque's generic document rather than from the event
            // itself.
            r.AddText("columnHeader", EReportCellType.Text, "پرداخت كننده: ".Translate() + chqEvent.Chq.GenericDoc.SubSbName, w * 30 / 100, fieldRowNo, w * 40 / 100, ETextAnchor.CenterLeft, ContentAlignment.MiddleRight);
            r.AddText("columnHeader", EReportCellType.Text, "شماره حساب: ".Translate() + chqEvent.Chq.AccountNo, 0, fieldRowNo, w * 30 / 100, ETextAnchor.CenterLeft, ContentAlignment.MiddleRight);
            fieldRowNo++;
            r.AddText("columnHeader", EReportCellType.Text, "اصل چك تحويل اينجانب.............................................. گرديد.".Translate(), 0, fieldRowNo++, w, ETextAnchor.CenterLeft, ContentAlignment.MiddleRight);
            // Skips a row, so the signature label prints after a blank row below the handover
            // sentence.
            fieldRowNo++;
            r.AddText("columnHeader", EReportCellType.Text, "امضاء تحويل گيرنده: ".Translate(), 0, fieldRowNo, w, ETextAnchor.CenterLeft, ContentAlignment.MiddleRight);
            return r;
        }
        /// <summary>
        /// Returns an empty report when the list is null or empty, or when the user declines to
        /// print unbalanced documents. Otherwise each document becomes a first-level group and each
        /// item block within it becomes a subgroup.
        /// </summary>
        public CReport2 PrintRcvPays(IList<CRcvPay> xDocList, string xGroupByField = "DocNo", bool xShowDocNoWarning = true)
        {
            if (xDocList == null || xDocList.Count == 0) return new CReport2();
            // Only the first element is tested. Its kind decides the title, the counterparty label
            // and the order of item blocks for the whole list.
            var xRcv = xDocList[0] is CRcv;
            var showDsc = xRcv ? Instance().PrintRcvDscSubSb : Instance().PrintPayDscSubSb;//آيا توضيح طرف حساب نمايش داده شود
            // Collects ", N" for each unbalanced document. For example, if documents 5 and 9 are
            // unbalanced, notBal is ", 5, 9", and Substring(2) in the prompt shows "5, 9".
            string notBal = ""; foreach (CRcvPay doc in xDocList)
            {
                if (!doc.Balanced)
                    notBal += ", " + doc.DocNo.ToString(); //لیست بلاتکلیف
            }
            bool useMultiCurrency = CKernelMgr.Instance().UseMultiCurrency;
            ArrayList source = new ArrayList();
            // ig fixes the order of item blocks within each document. Receipts list document
            // items, then receive subject items, then pay subject items. Payments list pay subject
            // items, then document items, then receive subject items. Because ItemTitle is the
            // second grouping, this sets the order of the subgroups.
            foreach (CRcvPay doc in xDocList)
                for (int ig = 0; ig < 3; ig++) //ig=index transaction type
                {
                    // The ID has the form DOC plus the document ID. SumAmount carries the
                    // document's SumDocs for the footer. The party name is put before the comment
                    // only when the show-party setting is on and the item has a SubSb.
                    if ((xRcv && ig == 0) || (!xRcv && ig == 1))
                        foreach (CRcvPayDoc item in doc.DocItems.OrderBy(x => x.ItemNo))
                            source.Add(new
                            {
                                ID = string.Format("DOC{0}", doc.ID),
                                RcvPay = doc,
                                DocDate = doc.DocDate,
                                DocNo = doc.DocNo,
                                DocComment = doc.Comments,
                                DocStatus = doc.DocStatusTitle,
                                ItemTitle = "مدارك".Translate(),
                                ItemNo = item.ItemNo,
                                Name = item.MethodName,
                                Comments = (showDsc && item.SubSb != null ? item.SubSbName + " - " : "") + item.Comments,
                                CurrencyAmountSymbol = item.CurrencyAmountSymbol,
                                Amount = item.AmountAsBaseCurrency,
                                SumAmount = doc.SumDocs
                            });
                    // Unlike document items, subject items put the party code and name before the
                    // comment whenever SubSb is set, whatever the show-party setting is. SumAmount
                    // is the document's SumRcvSbjItems.
                    if ((xRcv && ig == 1) || (!xRcv && ig == 2))
                        foreach (CRcvSbjItem item in doc.RcvSbjItems.OrderBy(x => x.ItemNo))
                            source.Add(new
                            {
                                ID = string.Format("RCV{0}", doc.ID),
                                RcvPay = doc,
                                DocDate = doc.DocDate,
                                DocNo = doc.DocNo,
                                DocComment = doc.Comments,
                                DocStatus = doc.DocStatusTitle,
                                ItemTitle = "موضوعات دريافت".Translate(),
                                ItemNo = item.ItemNo,
                                Name = item.SbjName,
                                Comments = (item.SubSb != null ? item.SubSbCodeName + " - " : "") + item.Comments,
                                CurrencyAmountSymbol = item.CurrencyAmountSymbol,
                                Amount = item.AmountAsBaseCurrency,
                                SumAmount = doc.SumRcvSbjItems
                            });
                    // Payment subject rows follow the same pattern with a PAY prefix and
                    // SumPaySbjItems as the footer amount.
                    if ((xRcv && ig == 2) || (!xRcv && ig == 0))
                        foreach (CPaySbjItem item in doc.PaySbjItems.OrderBy(x => x.ItemNo))
                            source.Add(new
                            {
                                ID = string.Format("PAY{0}", doc.ID),
                                RcvPay = doc,
                                DocDate = doc.DocDate,
                                DocNo = doc.DocNo,
                                DocComment = doc.Comments,
                                DocStatus = doc.DocStatusTitle,
                                ItemTitle = "موضوعات پرداخت".Translate(),
                                ItemNo = item.ItemNo,
                                Name = item.SbjName,
                                Comments = (item.SubSb != null ? item.SubSbCodeName + " - " : "") + item.Comments,
                                CurrencyAmountSymbol = item.CurrencyAmountSymbol,
                                Amount = item.AmountAsBaseCurrency,
                                SumAmount = doc.SumPaySbjItems
                            });
                }
            // The prompt appears only after all rows are built, and it names the document type of
            // the first document. Declining returns an empty report.
            if (!notBal.Empty() && !Messenger.CMessengerMgr.Instance().ShowConfirm(string.Format("{0} {1} موازنه نيست! آيا چاپ انجام شود؟".Translate(), xDocList[0].DocTypeTitle, notBal.Substring(2))))
                return new CReport2();
            string rptTitle =
                   (xRcv ? "رسيد دريافت" : "رسيد پرداخت").Translate();
            var r = new CReport2
            {
                ReportName = xRcv ? "Rcv" : "Pay",
                ReportTitle = rptTitle,
                FormNo = Param.GetParam("IsoFormNo" + xDocList.FirstOrDefault()?.DocType, true),
            };
            // The first group uses the field chosen by the caller, and the second group uses
            // ItemTitle. PagingGroupIndex 0 with ResetGroupPageNumber restarts page numbering for
            // each first-level group.
            r.AddGroup(xGroupByField);
            r.AddGroup("ItemGRP", "ItemTitle", false, false);
            r.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait;
            r.PagingGroupIndex = 0;
            r.ResetGroupPageNumber = true;
            string g1 = "groupHeader1";
            r.ReportHeader.PrintOnAllPages = false;
            r.AddText(g1, EReportCellType.Text, "تاريخ:".Translate(), 35, 2, 12, ETextAnchor.BottomRight, ContentAlignment.MiddleRight);
            r.AddValue(g1, EReportCellType.Text, "RcvPay.DocDate", 7, 2, 28, ETextAnchor.BottomRight, ContentAlignment.MiddleRight, false, true);
            r.AddText(g1, EReportCellType.Text, "شماره:".Translate(), 173, 2, 17, ETextAnchor.BottomRight, ContentAlignment.MiddleRight);
            r.AddValue(g1, EReportCellType.Text, "RcvPay.DocNoKind", 145, 2, 28, ETextAnchor.BottomRight, ContentAlignment.MiddleRight, false, true);
            r.AddText(g1, EReportCellType.Text, xRcv ? "پرداخت كننده:".Translate() : "دريافت كننده:".Translate(), 165, 3, 25, ETextAnchor.BottomRight, ContentAlignment.MiddleRight);
            r.AddValue(g1, EReportCellType.Text, "RcvPay.SubSbName", 65, 3, 100, ETextAnchor.BottomRight, ContentAlignment.MiddleRight, false, true);
            r.AddText(g1, EReportCellType.Text, "وضعيت:".Translate(), 35, 3, 12, ETextAnchor.BottomRight, ContentAlignment.MiddleRight);
            r.AddValue(g1, EReportCellType.Text, "RcvPay.DocStatusTitle", 7, 3, 28, ETextAnchor.BottomRight, ContentAlignment.MiddleRight, false, true);
            r.AddText(g1, EReportCellType.Text, "توضيح:".Translate(), 173, 4, 17, ETextAnchor.BottomRight, ContentAlignment.MiddleRight);
            r.AddValue(g1, EReportCellType.Text, "RcvPay.Comments", 0, 4, 173, ETextAnchor.BottomRight, ContentAlignment.MiddleRight, false, true);
            r.AddColumn(EReportCellType.RowNo, "", "رديف".Translate(), 9, false, "RowNo", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Text, "", "عنوان".Translate(), 40, false, "Name", ContentAlignment.TopRight, false, false, EAggType.None);
            // The index is kept so this column can absorb the leftover page width later.
            int iMemo = r.AddColumn(EReportCellType.Text, "", "شرح".Translate(), 96, false, "Comments", ContentAlignment.TopRight, false, false, EAggType.None);
            if (useMultiCurrency)
                r.AddColumn(EReportCellType.Text, "", "ارز".Translate(), 25, false, "CurrencyAmountSymbol", ContentAlignment.TopRight, false, false, EAggType.None);
            int iAmount = r.AddColumn(EReportCellType.Number, "", "مبلغ".Translate(), 35, false, "Amount", ContentAlignment.TopRight, false, false, EAggType.None);
            // Widens Comments by whatever width the columns leave unused. For example, if the page
            // width were 190, the widths 9+40+96+35 = 180 would leave 10, so Comments becomes 106.
            // When the currency column is added, the leftover is 25 smaller.
            r.Columns[iMemo].Width += r.PageWidth - r.Columns.Sum(c => c.Width);
            // The footer value is as wide as the amount column and reads SumAmount from the rows.
            r.AddValue("columnFooter", EReportCellType.Number, "SumAmount", 0, 1, r.Columns[iAmount].Width, ETextAnchor.BottomRight, ContentAlignment.MiddleRight, true, true);
            // Builds an expression that the report evaluates for each group. If RcvPay.Balanced is
            // true, it prints the translated total label, SumSbjItems converted to Int64 and
            // spelled out by Number2Alpha, and the base currency title. Otherwise it prints
            // nothing. The label and currency title are fixed into the string when it is built.
            r.AddValue("groupFooter1", EReportCellType.Text, "(System.Convert.ToBoolean(GetData(\"RcvPay.Balanced\"))?\"" + "جمع كل: ".Translate() + "\"+Solvorio.Common.CalrenorOther.Number2Alpha(System.Convert.ToInt64(GetData(\"RcvPay.SumSbjItems\"))) + \" " + CKernelMgr.Instance().BaseCurrencyTitle + "\":\"\")", r.Columns[iAmount].Width, 1, r.PageWidth - r.Columns[iAmount].Width, ETextAnchor.BottomRight, ContentAlignment.MiddleRight, false, true);
            // Group fields such as DocNo and ItemTitle, and paths such as RcvPay.DocDate, are
            // resolved against the anonymous row objects in this list.
            r.DataSource = source;
            return r;
        }
        /// <summary>
        /// The deck's cheque configuration decides which text boxes exist. Each amount and text
        /// value is wrapped in the ChqPrintAmountClosingChar parameter, which is trimmed and
        /// becomes "" when the parameter is missing.
        /// </summary>
        public CChqConfigPrintHelper PrintChq(CPayChq chq)
        {
            var r = new CChqConfigPrintHelper(chq.ChqDeck.ChqConfig);
            var ChqPrintAmountClosingChar = (Param.GetParam("ChqPrintAmountClosingChar", true) ?? "").Trim();
            // InitReport runs before any SetTextBox call, so the boxes below are filled on an
            // initialised layout.
            r.InitReport();
            // Both date boxes are filled only for a valid due date. tbxtDate below is set without
            // this check.
            if (CalrenorDateTime.ValidDate(chq.DueDate))
            {
                r.SetTextBox("tbxDateNum", chq.DueDate, false);
                r.SetTextBox("tbxCharDate", CalrenorDateTime.GetShamsiDateTitleby2digityear(chq.DueDate), false);
            }
            // Plain boxes use fnts formatting, Box variants insert chq.Amount directly, and Big
            // variants add "Rls ". With "#" as the wrapper and an amount that prints as 1500,
            // tbxNumAmtBox becomes "#1500#" and tbxNumAmtBigBox becomes "#1500Rls #".
            r.SetTextBox("tbxNumAmt", ChqPrintAmountClosingChar + CalrenorOther.fnts(chq.Amount, -1) + ChqPrintAmountClosingChar, false);
            r.SetTextBox("tbxNumAmtBig", ChqPrintAmountClosingChar + CalrenorOther.fnts(chq.Amount, -1) + "Rls " + ChqPrintAmountClosingChar, false);
            r.SetTextBox("tbxNumAmtBox", $"{ChqPrintAmountClosingChar}{chq.Amount}{ChqPrintAmountClosingChar}", false);
            r.SetTextBox("tbxNumAmtBigBox", $"{ChqPrintAmountClosingChar}{chq.Amount}Rls {ChqPrintAmountClosingChar}", false);
            r.SetTextBox("tbxNumAmt2", ChqPrintAmountClosingChar + CalrenorOther.fnts(chq.Amount, -1) + ChqPrintAmountClosingChar, false);
            r.SetTextBox("tbxNumAmtBig2", ChqPrintAmountClosingChar + CalrenorOther.fnts(chq.Amount, -1) + "Rls " + ChqPrintAmountClosingChar, false);
            r.SetTextBox("tbxNumAmt2Box", $"{ChqPrintAmountClosingChar}{chq.Amount}{ChqPrintAmountClosingChar}", false);
            r.SetTextBox("tbxNumAmtBig2Box", $"{ChqPrintAmountClosingChar}{chq.Amount}Rls {ChqPrintAmountClosingChar}", false);
            // The written-out amount boxes are the only ones here set with true as the third
            // argument.
            r.SetTextBox("tbxCharAmt", ChqPrintAmountClosingChar + CalrenorOther.Number2Alpha(chq.Amount) + ChqPrintAmountClosingChar, true);
            r.SetTextBox("tbxCharAmtBig", ChqPrintAmountClosingChar + CalrenorOther.Number2Alpha(chq.Amount) + " " + CurrencyUtility.BaseCurrencyTitle + " " + ChqPrintAmountClosingChar, true);
            // Four cases decide the destination text. If receiver and destination boxes both exist
            // but are not separate, the receiver and comments go together. If they are separate,
            // they are split across two boxes. If only the receiver box exists, it gets the
            // receiver alone. If only the destination box exists, it gets the comments alone. When
            // neither exists, tbxCharDst is left unset.
            if (r.RcvNameExist && r.DstExist && !r.DstSeprate)
                r.SetTextBox("tbxCharDst", ChqPrintAmountClosingChar + " " + chq.Reciever + " " + chq.Comments + " " + ChqPrintAmountClosingChar, false);
            if (r.RcvNameExist && r.DstExist && r.DstSeprate)
            {
                r.SetTextBox("tbxCharComment", ChqPrintAmountClosingChar + " " + chq.Comments + " " + ChqPrintAmountClosingChar, false);
                r.SetTextBox("tbxCharDst", ChqPrintAmountClosingChar + " " + chq.Reciever + " " + ChqPrintAmountClosingChar, false);
            }
            if (r.RcvNameExist && !r.DstExist)
                r.SetTextBox("tbxCharDst", ChqPrintAmountClosingChar + " " + chq.Reciever + " " + ChqPrintAmountClosingChar, false);
            if (!r.RcvNameExist && r.DstExist)
                r.SetTextBox("tbxCharDst", ChqPrintAmountClosingChar + " " + chq.Comments + " " + ChqPrintAmountClosingChar, false);

            // The tbxt boxes form a second set. The receiver line comes from the generic
            // document's SubSbNameComments, and tbxtCharDst gets the receiver without the closing
            // characters.
            r.SetTextBox("tbxtDate", chq.DueDate, false);
            r.SetTextBox("tbxtRcv", chq.GenericDoc.SubSbNameComments, false);
            r.SetTextBox("tbxtNumAmt", ChqPrintAmountClosingChar + " " + CalrenorOther.fnts(chq.Amount, -1) + " " + ChqPrintAmountClosingChar, false);
            r.SetTextBox("tbxtNumAmtBox", $"{ChqPrintAmountClosingChar}{chq.Amount}{ChqPrintAmountClosingChar}", false);
            r.SetTextBox("tbxtNumAmt2", ChqPrintAmountClosingChar + CalrenorOther.fnts(chq.Amount, -1) + ChqPrintAmountClosingChar, false);
            r.SetTextBox("tbxtNumAmt2Box", $"{ChqPrintAmountClosingChar}{chq.Amount}{ChqPrintAmountClosingChar}", false);
            r.SetTextBox("tbxtCharDst", chq.Reciever, false);
            // The null-conditional chain yields an empty string when there is no generic document
            // or no SubSb.
            r.SetTextBox("tbxSSN", (chq.GenericDoc?.SubSb?.SSN ?? ""), false);
            return r;
        }
        /// <summary>
        /// Unlike PrintChq, this uses a fixed "#" wrapper, sets both date boxes without checking
        /// the date, uses the comments as the destination text, and fills only a subset of boxes.
        /// </summary>
        public CChqConfigPrintHelper PrintChqTransfer(CPayChq xPayChq)
        {
            var r = new CChqConfigPrintHelper(xPayChq.ChqDeck.ChqConfig);
            r.InitReport();
            r.SetTextBox("tbxDateNum", xPayChq.DueDate, false);
            r.SetTextBox("tbxCharDate", CalrenorDateTime.GetShamsiDateTitleby2digityear(xPayChq.DueDate), false);
            r.SetTextBox("tbxNumAmt", "#" + CalrenorOther.fnts(xPayChq.Amount, -1) + "#", false);
            r.SetTextBox("tbxCharAmt", "#" + CalrenorOther.Number2Alpha(xPayChq.Amount) + "#", false);
            r.SetTextBox("tbxCharDst", xPayChq.Comments, false);

            r.SetTextBox("tbxtDate", xPayChq.DueDate, false);
            r.SetTextBox("tbxtNumAmt", "#" + CalrenorOther.fnts(xPayChq.Amount, -1) + "#", false);
            r.SetTextBox("tbxtCharDst", xPayChq.Comments, false);
            return r;
        }
    }
}
