/*
 * Builds two landscape control reports for the ledger: one pairing accounts with their detail
 * accounts, and one listing ledger items posted to accounts whose IsLeaf flag is 0. Each report
 * method uses the caller's preloaded list when one is given, and otherwise fetches rows with the
 * same date, document-number and account filters. It then writes a period line and an
 * account-filter line above the columns, binds each column to a property path of the row objects,
 * and returns the report with that list as its DataSource.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Report;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
    partial class CKernelMgr
    {
        #region Report

        /// <summary>
        /// The data is queried only when xData is null, so a caller that already holds the rows can
        /// pass them in and skip the second query; an empty list is used as is.
        /// </summary>
        public CReport2 RptCtrlRelation(string xTitle
			, string xStartDocDate, string xEndDocDate
			, int xStartGenNo, int xEndGenNo
			, string xAccountCnd, string xAccountCndTitle
			, Type xAccDtlType, string xAccDtlTypeTitle
			, IList xData = null)
		{
			if (xData == null)
				xData = RptCtrlRelationData(xStartDocDate, xEndDocDate, xStartGenNo, xEndGenNo, xAccountCnd, xAccDtlType);

			string vPerTitle = "از تاريخ ".Translate() + xStartDocDate + " تا ".Translate() + xEndDocDate;
			// The document-number range is shown only when at least one bound is nonzero, so 0 and
			// 0 means no range, while 5 and 0 still prints both bounds.
			if (xStartGenNo != 0 || xEndGenNo != 0)
				vPerTitle += " از سند ".Translate() + xStartGenNo.ToString() + " تا ".Translate() + xEndGenNo.ToString();

			string vAccTtl = xAccountCndTitle;
			string vDtlTtl = xAccDtlTypeTitle;

			CReport2 vRep = new CReport2();
			vRep.ReportTitle = xTitle;
			vRep.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
			vRep.SetHeaderFont(FontSize.Larger);
			vRep.SetBodyFont(FontSize.Smaller);

			// The two header lines sit at fixed rows 1 and 2, span the full page width, and are
			// added even when the account title is empty.
			vRep.AddText("columnHeader", EReportCellType.Text, vPerTitle, 0, 1, vRep.PageWidth, ETextAnchor.MiddleCenter, ContentAlignment.TopCenter);
			vRep.AddText("columnHeader", EReportCellType.Text, vAccTtl, 0, 2, vRep.PageWidth, ETextAnchor.MiddleCenter, ContentAlignment.TopCenter);

			vRep.AddColumn(EReportCellType.Expression, "", "رديف".Translate(), 10, false, "LineNumber");
			vRep.AddColumn(EReportCellType.Expression, "", "كد حساب".Translate(), 21, false, "AccountCode");
			vRep.AddColumn(EReportCellType.Text, "", "شرح حساب".Translate(), 45, true, "AccountTitle");
			// The caption of each detail column starts with xAccDtlTypeTitle, so the same layout
			// serves any detail type.
			vRep.AddColumn(EReportCellType.Expression, "", "كد ".Translate() + vDtlTtl, 19, false, "GenAccountCode");
			vRep.AddColumn(EReportCellType.Text, "", "شرح ".Translate() + vDtlTtl, 45, true, "GenAccountTitle");
			vRep.AddColumn(EReportCellType.Text, "", "نوع ارتباط".Translate(), 15, false, "HasGenAccount");
			vRep.AddColumn(EReportCellType.Text, "", "تاريخ".Translate(), 20, false, "DocDate");
			vRep.AddColumn(EReportCellType.Expression, "", "رويداد".Translate(), 12, false, "DocNo");
			vRep.AddColumn(EReportCellType.Text, "", "شرح آرتيكل".Translate(), 80, true, "Dsc");

			vRep.DataSource = xData;
			return vRep;
		}

		public IList RptCtrlIsLeafData(string xStartDocDate, string xEndDocDate, int xStartGenNo, int xEndGenNo, string xAccountCnd)
		{
			// Every further filter is merged onto the date condition with the final true argument,
			// and RptCtrlIsLeaf relies on the same filter rules.
			string vCnd = Condition.Make("genLdItem.ItemDate", xStartDocDate, xEndDocDate);
			if (xStartGenNo != 0 || xEndGenNo != 0)
				vCnd = Condition.Merge(vCnd, Condition.MakeNumeric("genLdItem.GenericDoc.GenNo", xStartGenNo, xEndGenNo, true), true);
			// The document-kind condition comes from AccessMgr, so items of document kinds outside
			// the current user's access are left out of the list.
			vCnd = Condition.Merge(vCnd, AccessMgr.Instance().GetDocKindCondition("genLdItem.GenericDoc.DocKind"), true);
			vCnd = Condition.Merge(vCnd, xAccountCnd, true);
			// Only items on accounts whose IsLeaf flag is 0 are kept.
			vCnd = Condition.Merge(vCnd, "genLdItem.Account.IsLeaf = 0", true);

			DBSession vDB = new DBSession(false, true);
			// Rows come back ordered by item date and then by ID, which keeps the order stable for
			// items on the same date.
			IList vList = vDB.GetList($@"from CGenLdItem genLdItem where {vCnd} order by genLdItem.ItemDate, genLdItem.ID");
			vDB.Close();
			return vList;
		}

		public CReport2 RptCtrlIsLeaf(string xTitle, string xStartDocDate, string xEndDocDate
			, int xStartGenNo, int xEndGenNo
			, string xAccountCnd, string xAccountCndTitle
			, IList xData = null)
		{
			if (xData == null)
				xData = RptCtrlIsLeafData(xStartDocDate, xEndDocDate, xStartGenNo, xEndGenNo, xAccountCnd);

			string vPerTitle = "از تاريخ ".Translate() + xStartDocDate + " تا ".Translate() + xEndDocDate;
			string vAccTtl = xAccountCndTitle;
			if (xStartGenNo != 0 || xEndGenNo != 0)
				vPerTitle += " از سند ".Translate() + xStartGenNo.ToString() + " تا ".Translate() + xEndGenNo.ToString();

			CReport2 vRep = new CReport2();
			vRep.Alignment = EAlignment.Leftright;
			vRep.ReportTitle = xTitle;

			// Header rows are numbered from 1 upward and an empty title is skipped, so when only
			// the account title is present it moves up to row 1 and no blank row is left.
			int vRow = 0;
			if (!CalrenorOther.Empty(vPerTitle))
				vRep.AddText("columnHeader", EReportCellType.Text, vPerTitle, 0, ++vRow, vRep.PageWidth, ETextAnchor.MiddleCenter, ContentAlignment.TopCenter);
			if (!CalrenorOther.Empty(vAccTtl))
				vRep.AddText("columnHeader", EReportCellType.Text, vAccTtl, 0, ++vRow, vRep.PageWidth, ETextAnchor.MiddleCenter, ContentAlignment.TopCenter);
			vRep.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;

			vRep.AddColumn(EReportCellType.Expression, "", "رديف".Translate(), 10, false, "LineNumber");
			vRep.AddColumn(EReportCellType.Text, "", "تاريخ".Translate(), 20, false, "ItemDate");
			vRep.AddColumn(EReportCellType.Expression, "", "رويداد".Translate(), 12, false, "GenericDoc.DocNo");
			vRep.AddColumn(EReportCellType.Expression, "", "كد حساب".Translate(), 22, false, "Account.Code");
			vRep.AddColumn(EReportCellType.Text, "", "شرح حساب".Translate(), 50, true, "Account.Name");
			vRep.AddColumn(EReportCellType.Text, "", "شرح آرتيكل".Translate(), 60, true, "Dsc");
			// The Debit and Credit columns use the Decimal cell type, unlike the Text and
			// Expression columns before them.
			vRep.AddColumn(EReportCellType.Decimal, "", "بدهكار".Translate(), 32, false, "Debit");
			vRep.AddColumn(EReportCellType.Decimal, "", "بستانكار".Translate(), 32, false, "Credit");

			vRep.DataSource = xData;
			return vRep;
		}

		#endregion
	}
}
