/*
 * Manages cancel and listing of bank-note and receivable-bond events, and builds two treasury
 * reports. Each cancel method finds the latest event of a document inside one DBSession, deletes
 * it and commits it. The list methods return events newest first as ViewModel rows.
 * RcvBondEventFactory depends on GetRcvBondLastEvent, since a new cancel event refers to the
 * previous one. The report methods build query text from range conditions and load the rows. They
 * return null when nothing matches, and otherwise a CReport2 whose columns bind to row fields by
 * name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Common;
using System.Linq;
using Solvorio.Kernel;
using System.Drawing;
using Solvorio.Tree;
using NHibernate;
using NHibernate.Criterion;
using System.Threading.Tasks;
using Solvorio.Resource;

namespace Solvorio.Treasury
{
    public partial class CTreasuryMgr
    {
        // cancel last bank note event
        public void CancelLastPayBankNoteEvent(CRcvPayDocDueable xRcvPayDoc)
        {
            // Lookup, delete and commit all share one session, so the delete belongs to the same
            // unit of work as the lookup that found it.
            DBSession dbs = new DBSession();
            try
            {
                // The third argument is passed as true, so no fallback document is returned as the
                // last event.
                IFinDoc lvLastEvent = GetLastPayBankNoteEvent(xRcvPayDoc, dbs, true); // get last bank note event
                // if last event found
                if (lvLastEvent == null)
                {
                    // With no deletable event there is nothing to undo, so the caller gets an
                    // exception instead of a silent no-op.
                    throw new Exception("برگشت عمليات ممكن نيست زيرا مستند مربوط به آخرين عمليات از طريق برگشت عمليات قابل حذف نمي باشد.".Translate());
                }
                else
                {
                    lvLastEvent.Delete(dbs); // delete last event
                    dbs.Commit();
                }
            }
            finally
            {
                // Rollback runs on every path, including after a successful Commit, so if the
                // lookup or the delete throws, the session's uncommitted work is discarded.
                dbs.Rollback();
            }
        }

        // get all bank note events
        public IList<ViewModel> GetAllPayChqNoteEvent(CRcvPayDocDueable xRcvPayDoc)
        {
            // get all bank note events
            string cnd = "{0}.Chq.ID =" + xRcvPayDoc.ID.ToString() + " Order By {0}.GenericDoc.DocDate Desc";
            // The condition keeps the {0} placeholder unformatted for GetList. The ID is
            // concatenated directly into it, and DocDate Desc puts the newest event first.
            IList<CBankNoteEvent> list = CBankNoteEvent.GetList<CBankNoteEvent>(cnd, false);
            //convert list of CBankNoteEvent to list of view models
            List<ViewModel> vml = new List<ViewModel>();
            foreach (CBankNoteEvent noteEvent in list)
            {
                // Each row copies seven fixed keys. A consumer reads them by these exact names, so
                // renaming one here changes what it finds.
                vml.Add(new ViewModel() {
                { "DocTypeTitle", noteEvent.DocTypeTitle }, {"DocStatusTitle", noteEvent.DocStatusTitle}, {"DocDate", noteEvent.DocDate}, {"DocNo", noteEvent.DocNo},
                    {"ID", noteEvent.ID }, {"ClassName", noteEvent.ClassName }, {"DocDescription", noteEvent.DocDescription} });
            }
            return vml;
        }

        /// <summary>
        /// Convenience overload that owns its session: it opens one, delegates, and closes it even
        /// when the factory throws.
        /// </summary>
        public CRcvBondEvent RcvBondEventFactory(ERcvPayDocDueableStatus xStatus, CRcvPayDocDueable rpu, String docdate="")
        {
            DBSession dbs = new DBSession();
            try
            {
                return RcvBondEventFactory(dbs, xStatus, rpu,docdate);
            }
            finally
            {
                dbs.Close();
            }
        }

        public CRcvBondEvent RcvBondEventFactory(DBSession dbs, ERcvPayDocDueableStatus xStatus, CRcvPayDocDueable rpu, String docdate = "")
        {
            // Runs with excludeFinDoc false, so if no bond event exists yet, the document's parent
            // doc counts as the last event.
            IFinDoc lvLastEvent = Instance().GetRcvBondLastEvent(dbs, rpu);
            // This check comes before the status check. With no last event, even an unsupported
            // status returns null rather than throwing.
            if (lvLastEvent == null)
            {
                return null;
            }
            CRcvBondEvent rbe;
            // Only Returned and Bounced are supported, and both produce the same CRcvBondCancel
            // type. Any other status throws.
            if (xStatus == ERcvPayDocDueableStatus.Returned || xStatus == ERcvPayDocDueableStatus.Bounced)
            {
                rbe = new CRcvBondCancel();
            }
            else
            {
                throw new Exception("Invalid Type");
            }
            // Today's Shamsi date is the default, overwritten below only when the caller passed a
            // non-empty docdate.
            rbe.DocDate = CalrenorDateTime.ShamsiToday();
            // Reloads the document by ID through the same session, so the new event references an
            // instance loaded in dbs rather than the caller's copy.
            rpu = CRcvPayDocDueable.GetX<CRcvPayDocDueable>(dbs, rpu.ID);
            rbe.Chq = rpu;
            rbe.DocStatus = EDocStatus.Final;// in mali final
            // The new event points back at the previous event's GenericDoc and inherits its
            // DocKind, chaining each event to the one before it.
            rbe.RefDoc = lvLastEvent.GenericDoc;//ersal mostanad 6 komake ref doc mishavad
            rbe.DocKind = lvLastEvent.DocKind;
            if (!CalrenorOther.Empty(docdate))
            {
                rbe.DocDate = docdate;
            }
            // Called last so that the document number is assigned against the final DocDate,
            // whether that is the default or the override.
            rbe.SetDocNoDocDate(dbs);
            return rbe;
        }

        public static async Task<IList<RcvPayDocProxy>> SearchRcvBondsAsync(string cnd)
        {
            // Runs the static search on a thread-pool thread so the caller can await it without
            // blocking. The condition text is passed through unchanged.
            return await Task.Run(() => SearchRcvPayBonds(TConfig.RcvPayDocDueableDocType.RcvBond, cnd));
        }

        public static async Task<IList<RcvPayDocProxy>> SearchPayBondsAsync(string cnd)
        {
            // Same as the receive search, but selects the PayBond document type.
            return await Task.Run(() => SearchRcvPayBonds(TConfig.RcvPayDocDueableDocType.PayBond, cnd));
        }

        public IFinDoc GetRcvBondLastEvent(CRcvPayDocDueable rpu, bool excludeFinDoc = false)
        {
            // Short-lived session used only for this lookup and always closed afterwards.
            DBSession dbs = new DBSession(true);
            try
            {
                return GetRcvBondLastEvent(dbs, rpu, excludeFinDoc);
            }
            finally
            {
                dbs.Close();
            }
        }

        public IFinDoc GetRcvBondLastEvent(DBSession xDbs, CRcvPayDocDueable rpu, bool excludeFinDoc = false)
        {
            // A null or unsaved document skips the query. Otherwise the bond event with the
            // highest ID for this document wins, so "last" means most recently inserted, not
            // latest DocDate.
            IFinDoc lvGenDoc = (rpu == null || rpu.IsNew) ? null : CRcvBondEvent.GetX<CRcvBondEvent>(xDbs, $"{{0}}.Chq={rpu.ID} order by {{0}}.ID Desc");
            // When no bond event exists, the parent doc of the document's GenericDoc is the
            // fallback, unless excludeFinDoc is set or rpu is null. A new but non-null rpu still
            // reaches that fallback.
            return (lvGenDoc == null) ? ((excludeFinDoc || rpu == null) ? (IFinDoc)null : rpu.GenericDoc.LoadParentDoc(xDbs, false, true)) : lvGenDoc;
        }

        // cancel last bre event
        public void CancelRcvBondLastEvent(CRcvPayDocDueable rpu)
        {
            DBSession dbs = new DBSession();
            try
            {
                // excludeFinDoc is true, so only a bond event can be found and deleted. The parent
                // financial document is never the target of a cancel.
                IFinDoc lvLastEvent = GetRcvBondLastEvent(dbs, rpu, true); // get last bre event
                // if last event found
                if (lvLastEvent == null)
                {
                    throw new Exception("برگشت عمليات ممكن نيست زيرا مستند مربوط به آخرين عمليات از طريق برگشت عمليات قابل حذف نمي باشد.".Translate());
                }
                else
                {
                    lvLastEvent.Delete(dbs); // delete last event
                    dbs.Commit();
                }
            }
            finally
            {
                // Always runs, as in the bank-note cancel: it discards uncommitted work when the
                // lookup, delete or commit throws.
                dbs.Rollback();
            }
        }

        // get all bre event
        public IList<ViewModel> GetRcvBondAllEvent(CRcvPayDocDueable rpu)
        {
            // get all rcv bond events
            string cnd = "{0}.Chq.ID =" + rpu.ID.ToString() + " Order By {0}.GenericDoc.DocDate Desc";
            // Same query shape as the bank-note list, but over CRcvBondEvent, newest DocDate
            // first.
            IList<CRcvBondEvent> list = CRcvBondEvent.GetList<CRcvBondEvent>(cnd, false);
            //convert list of CRcvBondEvent to list of view models
            List<ViewModel> vml = new List<ViewModel>();
            foreach (CRcvBondEvent rbe in list)
            {
                vml.Add(new ViewModel() {
                { "DocTypeTitle", rbe.DocTypeTitle }, {"DocStatusTitle", rbe.DocStatusTitle}, {"DocDate", rbe.DocDate}, {"DocNo", rbe.DocNo},
                    {"ID", rbe.ID }, {"ClassName", rbe.ClassName }, {"DocDescription", rbe.DocDescription} });
            }
            return vml;
        }

        /// <summary>
        /// Lists receive or pay documents whose debit and credit totals differ, filtered by
        /// document-number and date ranges.
        /// </summary>
        public CReport2 RptNotBalanceRcvPay(string xFromDocNo, string xToDocNo, string xFromDate, string xToDate, string xRptType)
        {
            //run report or where conditions
            string cnd = Condition.Merge(
                //1 doc no
                Condition.MakeNumeric("gd.DocNo", xFromDocNo, xToDocNo, true),
                //2 doc date
                   Condition.Make("gd.DocDate", xFromDate, xToDate),
                true);
            // Any report type text containing "CPay" selects pay documents; anything else selects
            // receive documents.
            bool pay = xRptType.Contains("CPay");

            // The inner query sums, per document, its RcvPayDoc items, receive-subject items and
            // pay-subject items, each defaulting to 0. Pay documents add DocAmount to credit and
            // receive documents add it to debit, and the outer WHERE keeps rows where debit
            // differs from credit. For example, a pay document with PaySbj 1000, RcvSbj 0 and
            // DocAmount 800 shows debit 1000 and credit 800, so it is listed.
            string sql = @"
                         SELECT RcvPay.DocDate AS DocDate,
	                     RcvPay.DocNo AS DocNo ,
	                     RcvPay.RcvSbjAmount + " + (pay? "RcvPay.DocAmount" : "0") + @" AS CreditAmount,
	                     RcvPay.PaySbjAmount + " + (pay ? "0" : "RcvPay.DocAmount") + @" AS DebitAmount
	                     FROM (SELECT gd.id,
					                  gd.DocDate,
					                  gd.DocNo, 
					                  ISNULL((SELECT sum(d.BaseCurrencyAmount) from RcvPayDoc d WHERE d.DocID=gd.id), 0) DocAmount,
					                  ISNULL((SELECT sum(rs.BaseCurrencyAmount) from RcvSbjItem rs WHERE rs.RcvPayId=gd.id), 0) RcvSbjAmount,
					                  ISNULL((SELECT sum(ps.BaseCurrencyAmount) from PaySbjItem ps WHERE ps.RcvPayId=gd.id), 0) PaySbjAmount
			                   FROM RcvPay  rp JOIN GenericDoc gd on rp.id=gd.id
			                   WHERE " + Condition.Merge("rp.RcvPayType = '"+(pay ? "Pay" : "Rcv")+"'", cnd,true) + @" 
			                  ) RcvPay
	                WHERE " + (pay ? "ISNULL(PaySbjAmount,0) <> ISNULL(RcvSbjAmount,0) + ISNULL(DocAmount,0)" : "ISNULL(RcvSbjAmount,0) <> ISNULL(PaySbjAmount,0) + ISNULL(DocAmount,0)");

            // A null or empty result returns null instead of an empty report, so callers must test
            // for null.
            IList<ViewModel> vms = CPersistable.GetSqlList<ViewModel>(sql);
            if (vms == null || vms.Count() == 0)
            {
                return null;
            }
            #region: rapport
            CReport2 result = new CReport2()
            {
                Alignment = EAlignment.CenterHorizontally
            };
            result.ReportTitle = pay ? "گزارش  پرداخت هاي غير موازنه".Translate() : "گزارش دريافت هاي غير موازنه".Translate();
            //display header   
            result.AddColumn(EReportCellType.Number, "", "رديف".Translate(), 12, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Count);
            result.AddColumn(EReportCellType.Number, "", "شماره ".Translate(), 25, false, "DocNo", ContentAlignment.TopRight, false, false, EAggType.Count);
            result.AddColumn(EReportCellType.Text, "", "تاريخ".Translate(), 21, false, "DocDate", ContentAlignment.TopRight, false, false, EAggType.Count);
            result.AddColumn(EReportCellType.Amount, "", "جمع بدهكار".Translate(), 40, false, "DebitAmount", ContentAlignment.TopRight, false, false, EAggType.Count);
            result.AddColumn(EReportCellType.Amount, "", "جمع بستانكار".Translate(), 40, false, "CreditAmount", ContentAlignment.TopRight, false, false, EAggType.Count);
            // Columns are declared before the data is attached. Each column's field name must
            // match an alias in the SQL SELECT.
            result.DataSource = vms;


            #endregion
            return result;
        }
        #region صورت حساب پرداخت/دریافت
        public Solvorio.Common.CReport2 RptPayDoc(
            // document no conditions
            string xFromDocNo,
            string xToDocNo,
            // document date condition
            string xFromDate,
            string xToDate,
            // document amount conditions
            double xFromAmount,
            double xToAmount,
            // pay status condition
            int xDocStatus,
            // grouping
            bool xGroupMethod,
            bool xGroupSubsb,
            bool xBriefSubSb,
            bool xBriefMethod,

            // payment method condition
            string xMethodCnd,
            string xConditionText,
            string xTitle,
            string xSusbCnd,
            // comments like condition
            string xMethodComments,
            //wherehouse filter
            string xPlaceCnd,
            // Some documents condition
            string xDocNoRangeCondition,
            string xCurrencyCnd
            )
        {
            // Starts from the global multi-currency setting; it is narrowed further once the rows
            // are known.
            bool multiCurrency = CKernelMgr.Instance().UseMultiCurrency;

            // Adds a bit-mask condition on the payment method's side, built from
            // ERcvPayMethodSide.Cheque, to the caller's method condition.
            xMethodCnd = Condition.Merge(xMethodCnd,
                        Condition.MakeBitMask<ERcvPayMethodSide>("doc.Method.Side", ERcvPayMethodSide.Cheque), true);

            // Every filter is merged into one condition. The range parts come from the from/to
            // arguments; the others are condition text supplied by the caller.
            string cnd = Condition.Merge(
                //1 doc no
                Condition.Make("doc.DocNo", xFromDocNo, xToDocNo),
                //2 doc amount
                Condition.MakeNumeric("doc.Amount", xFromAmount, xToAmount, true),
                //3 doc payment method
                xMethodCnd,
                //wherehouse condition
                xPlaceCnd,
                //4 doc method comments
                Condition.MakeLike("doc.Comments", xMethodComments, false),
                //5 other document condition 
                xSusbCnd,
                //6 doc date
                Condition.Make("pay.DocDate", xFromDate, xToDate),
                //7 pay status
                Condition.MakeBitMask<EDocStatus>("pay.DocStatus", xDocStatus, true),
                //8 Some documents condition
                xDocNoRangeCondition,
                xCurrencyCnd
                );

            //generate query
            string xQry = "";
            // Grouping by subsidiary orders by subsidiary name and ID, then date and numbers. If
            // the merged condition is empty, the query has no WHERE and no ORDER BY.
            if (xGroupSubsb)
            {
                //just include condition
                if (cnd != "")
                {
                    xQry = " Where " + cnd + "   order by  sb.Name, sb.ID,pay.DocDate, pay.DocNo ,doc.DocNo";
                }
                //include query
                xQry = " select doc From CRcvPayDoc doc left join doc.GenericDoc pay left join pay.SubSb sb " + xQry;
            }
            else
                if (xGroupMethod)
                {
                    //just include condition
                    if (cnd != "")
                    {
                        // Method grouping orders by method description and ID before subsidiary,
                        // so rows of one method stay together for the group band.
                        xQry = " Where " + cnd + "   order by  doc.Method.Dsc,doc.Method.ID ,sb.Name, sb.ID,doc.GenericDoc.DocDate, doc.GenericDoc.DocNo ,doc.DocNo";
                    }

                    //include query
                    xQry = " select doc From CRcvPayDoc doc left join doc.GenericDoc pay left join pay.SubSb sb  " + xQry;
                }
                else
                {
                    //just include condition
                    if (cnd != "")
                    {
                        // With no grouping, the query and ordering are the same as for method
                        // grouping.
                        xQry = " Where " + cnd + "   order by  doc.Method.Dsc,doc.Method.ID ,sb.Name, sb.ID,doc.GenericDoc.DocDate, doc.GenericDoc.DocNo ,doc.DocNo";
                    }

                    //include query
                    xQry = " select doc From CRcvPayDoc doc left join doc.GenericDoc pay left join pay.SubSb sb " + xQry;
                }


            // The session is used only for loading and is closed before the report is built.
            DBSession dbs = new DBSession(true);
            IList<CRcvPayDoc> xRcvPayDocLst = dbs.GetList<CRcvPayDoc>(xQry);
            dbs.Close();
            // No matching rows yields null rather than an empty report.
            if (xRcvPayDocLst.Count == 0) { return null; }

            // Multi-currency columns appear only if the setting is on and at least one loaded row
            // is in a non-base currency.
            multiCurrency = multiCurrency && xRcvPayDocLst.Any(x => CurrencyUtility.IsNonBaseCurrency(x));
            //report
            Solvorio.Common.CReport2 rpt = new Solvorio.Common.CReport2()
            {
                ReportTitle = xTitle,
                Alignment = EAlignment.CenterHorizontally
            };
            //report header condition
            rpt.SetHeaderFont(FontSize.Small);
            rpt.SetBodyFont(FontSize.Small);
            string text = xConditionText;
            int lvRowNo = 1;
            // Each line of the condition text becomes its own centred page-header row, numbered 1,
            // 2 and so on.
            foreach (string z in text.Split('\n'))
            {

                rpt.AddText("PageHeader", EReportCellType.Text, z, 0, lvRowNo++, rpt.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter, false);
            }

            IList lst = new ArrayList();
            // Brief mode shows one total per group instead of per-document rows. When both brief
            // flags are set, the subsidiary summary wins.
            if (xBriefSubSb || xBriefMethod)
            {
                if (xBriefSubSb)
                {
                    var vRes = from c in xRcvPayDocLst group c by c.SubSb;
                    foreach (var wRes in vRes)
                    {
                        // Sums base-currency amounts in multi-currency mode, so different
                        // currencies are not added directly. A null group key or an empty name
                        // falls to "--", because the nullable comparison with true fails in both
                        // cases.
                        lst.Add(new { SumAmount = multiCurrency ? wRes.Sum(c => c.AmountAsBaseCurrency) : wRes.Sum(c => c.Amount), Name = !wRes.Key?.Name.Empty() == true ? wRes.Key.Name : "--" });

                    }
                }
                else
                    if (xBriefMethod)
                    {
                        var vRes = from c in xRcvPayDocLst group c by c.Method;
                        foreach (var wRes in vRes)
                        {
                            // Same rule for methods: only a non-null method whose Dsc is not empty
                            // keeps its name, and all others show "--".
                            lst.Add(new { SumAmount = multiCurrency ? wRes.Sum(c => c.AmountAsBaseCurrency) : wRes.Sum(c => c.Amount), Name = wRes.Key?.Dsc.Empty() == false ? wRes.Key.Dsc : "--" });
                        }
                    }


                // The anonymous rows expose Name and SumAmount, which the two columns below bind
                // to.
                rpt.DataSource = lst;


                rpt.AddColumn(EReportCellType.Text, "", " دريافت كننده ".Translate(), 100, false, "Name", ContentAlignment.TopRight, false, false, EAggType.Count);
                rpt.AddColumn(EReportCellType.Amount, "", "مبلغ".Translate(), 30, false, "SumAmount", ContentAlignment.TopRight, true, true, EAggType.Count);
            }
            else
            {
                // Detail mode binds the CRcvPayDoc objects directly. The group and column field
                // names are properties read from them.
                rpt.DataSource = xRcvPayDocLst;
                if (xGroupSubsb)
                {
                    //ابتدا گروه بندی ها تعریف می شوند چنانچه تعریف سرسطرهای بالادست انجام شوند گروه بندی عمل نمی کند
                    rpt.AddGroup("RcvPaySubSbID", "RcvPaySubSbNameRpt", true, true);
                }
                // Both groups are added when both flags are set, subsidiary first, matching the
                // query's ordering.
                if (xGroupMethod)
                {

                    //ابتدا گروه بندی ها تعریف می شوند چنانچه تعریف سرسطرهای بالادست انجام شوند گروه بندی عمل نمی کند
                    rpt.AddGroup("MethodID", " MethodName", true, true);
                }
                //display header 
                rpt.AddColumn(EReportCellType.Text, "", " شماره رويداد ".Translate(), 20, false, "RcvPayNo", ContentAlignment.TopRight, false, false, EAggType.Count);
                rpt.AddColumn(EReportCellType.Text, "", " شماره مدرك ".Translate(), 20, false, "DocNo", ContentAlignment.TopRight, false, false, EAggType.Count);
                rpt.AddColumn(EReportCellType.Text, "", "تاريخ".Translate(), 20, false, "RcvPayDate", ContentAlignment.TopRight, false, false, EAggType.Count);
                // When grouping by subsidiary, the group header already shows the receiver, so the
                // column is dropped. It narrows from 70 to 50 to make room for the currency
                // columns.
                if (!xGroupSubsb)
                {
                    rpt.AddColumn(EReportCellType.Text, "", " دريافت كننده ".Translate(), multiCurrency ? 50 : 70, false, "RcvPaySubSbNameRpt", ContentAlignment.TopRight, false, false, EAggType.Count);
                }
                // Multi-currency mode shows the currency symbol, the original amount and its
                // base-currency equivalent under one shared "مبلغ" header.
                if (multiCurrency)
                {
                    rpt.AddColumn(EReportCellType.Text, "مبلغ", "ارز".Translate(), 20, false, "CurrentCurrencySymbol", ContentAlignment.TopRight, false, false, EAggType.Count);
                    rpt.AddColumn(EReportCellType.Amount, "مبلغ", "مبلغ".Translate(), 30, false, "Amount", ContentAlignment.TopRight, true, true, EAggType.Count);
                    rpt.AddColumn(EReportCellType.Amount, "مبلغ", "معادل".Translate(), 30, false, "AmountAsBaseCurrency", ContentAlignment.TopRight, true, true, EAggType.Count);
                }
                else
                {
                    rpt.AddColumn(EReportCellType.Amount, "", "مبلغ".Translate(), 30, false, "Amount", ContentAlignment.TopRight, true, true, EAggType.Count);
                }
                // The comments column widens from 100 to 117 when no receiver group is used.
                if (xGroupSubsb)
                {
                    rpt.AddColumn(EReportCellType.Text, "", "شرح ".Translate(), 100, false, "Comments", ContentAlignment.TopRight, false, false, EAggType.Count);
                }
                else
                {
                    rpt.AddColumn(EReportCellType.Text, "", "شرح ".Translate(), 117, false, "Comments", ContentAlignment.TopRight, false, false, EAggType.Count);
                }
            }
            // Only detail mode forces landscape. Both modes then go through
            // SetPageOrientationByColumnsSize.
            if (!(xBriefSubSb || xBriefMethod))
            {
                rpt.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
            }
            rpt.SetPageOrientationByColumnsSize();

            return rpt;
        }
        #endregion
    }
}
