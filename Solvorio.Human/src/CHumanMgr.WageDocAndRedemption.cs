/*
 * Builds two payroll reports. RptWageDoc folds a list of employee cycle records into one
 * CRptWageDoc row per employee, place, center or project, counting distinct employees per group,
 * then lays out CReport2 columns whose set and widths depend on the grouping and item counts.
 * RptRedemptionData loads the current wage cycle's employee records through a DBSession and
 * filters them by end date, employee number range and place. It evaluates each redemption item per
 * employee and pairs the results into two-column CRptRedemption rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Solvorio.Common;
using Solvorio.Kernel;
using NHibernate;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Solvorio.Human
{
	public partial class CHumanMgr : IMgr
	{
		/// <summary>
		/// A new row opens only when the entity differs from the previous record's, so records of
		/// one entity that are not adjacent in xDataList produce separate rows. The grouping is by
		/// employee if that flag is set, otherwise place, then center, otherwise project.
		/// </summary>
		public CReport2 RptWageDoc(IList<CEmployeeCycle> xDataList, bool xGroupByEmployee, bool xGroupByPlace, bool xGroupByCenter,
			bool xGroupByProject, string xPlaceCnd, string xCenterCnd, string xProjectCnd, bool xSortByLastName, string xConditionText, string xTitlesConditionText, IList<CBaseItem> xBaseItems,
			IList<TextValue> xCheckedFixedItems)
		{
			int vEmployeeID = 0;
			ArrayList vResult = new ArrayList();
			CRptWageDoc vDoc = null;
			int vEntity = 0;
			// Maps entity ID to its employee count; the place, center and project layouts copy it
			// into each row's EmployeeCount.
			Dictionary<int, int> vCountersDic = new Dictionary<int, int>();
			foreach (CEmployeeCycle o in xDataList)
			{
				// The first record always opens a row, even when its entity ID of 0 matches the
				// initial vEntity.
				int iEntity = xGroupByEmployee ? o.Employee.ID : xGroupByPlace ? o.PlaceID : xGroupByCenter ? o.CenterID : o.ProjectID;
				if (vDoc == null || vEntity != iEntity)
				{
					vDoc = new CRptWageDoc(o);
					vResult.Add(vDoc);
					vEntity = iEntity;
					vEmployeeID = 0;
				}
				foreach (CBaseItem bi in xBaseItems)
				{
					// Items with HasSum add up over every record in the row; other items keep only
					// the last record's value.
					if (bi.HasSum)
						vDoc[bi.ID] += o.Values[bi.ValueIndex];
					else
						vDoc[bi.ID] = o.Values[bi.ValueIndex];
				}

				// vEmployeeID is reset to 0 whenever a row opens, so each row's first employee is
				// counted. Because the dictionary is keyed by entity, counts from separate runs of
				// the same entity add together.
				if (vEmployeeID != o.Employee.ID)
				{
					vEmployeeID = o.Employee.ID;
					if (!vCountersDic.ContainsKey(vEntity))
						vCountersDic.Add(vEntity, 0);
					vCountersDic[vEntity]++;
				}
			}
			var vRpt = new CReport2
			{
				HasHorizontalLines = true,
				Orientation = StiPageOrientation.Portrait,
				ReportTitle = "گزارش تجميعي آيتمها به تفكيك " + (xGroupByEmployee ? "پرسنل" : xGroupByPlace ? "محل" : xGroupByCenter ? "مركزهزينه" : "پروژه")
			};

			// Pre-incremented, so the first header text goes on row 1 and the second, if any, on
			// row 2.
			int vRow = 0;

			if (!xConditionText.Empty())
				vRpt.AddText("columnHeader", EReportCellType.Static, xConditionText,
					0, ++vRow, vRpt.PageWidth, ETextAnchor.Center, System.Drawing.ContentAlignment.TopCenter);

			if (xGroupByEmployee && !xTitlesConditionText.Empty())
				vRpt.AddText("columnHeader", EReportCellType.Static, xTitlesConditionText,
					0, ++vRow, vRpt.PageWidth, ETextAnchor.Center, System.Drawing.ContentAlignment.TopCenter);
			vRpt.AddColumn(EReportCellType.Static2, "", "رديف", 10, false, "LineNumber", System.Drawing.ContentAlignment.TopRight);
			if (xGroupByEmployee)
			{
				// At 16 or fewer items the number and name columns use widths 14 and 50; above
				// that both use width 25, and the name column passes 2 as its final argument.
				if (xBaseItems.Count <= 16)
				{
					vRpt.AddColumn(EReportCellType.Static, "", "شماره", 14, false, "Employee.EmployeeNo", System.Drawing.ContentAlignment.TopRight);
					vRpt.AddColumn(EReportCellType.Static, "", "نام خانوادگي و نام", 50, true, "Employee.LNameFName", System.Drawing.ContentAlignment.TopRight);
				}
				else
				{
					vRpt.AddColumn(EReportCellType.Static, "", "شماره ", 25, false, "Employee.EmployeeNo", System.Drawing.ContentAlignment.TopRight);
					vRpt.AddColumn(EReportCellType.Static, "", "نام خانوادگي و نام", 25, false, "Employee.LNameFName", System.Drawing.ContentAlignment.TopRight, false, true
						, 2);
				}
				if (UsePlace && !xPlaceCnd.Empty())
					vRpt.AddColumn(EReportCellType.Static, "", "محل", 20, false, "Place.Name", System.Drawing.ContentAlignment.TopRight);
				if (CKernelMgr.Instance().UseCenter && !xCenterCnd.Empty())
					vRpt.AddColumn(EReportCellType.Static, "", "مركزهزينه", 20, false, "Center.Name", System.Drawing.ContentAlignment.TopRight);
				if (CKernelMgr.Instance().UseProject && !xProjectCnd.Empty())
					vRpt.AddColumn(EReportCellType.Static, "", "پروژه", 20, false, "Project.Name", System.Drawing.ContentAlignment.TopRight);
				int vCounter = 0;
				// Fixed and base items share vCounter, so the alternation of the final column
				// argument between 1 and 2 carries across both lists. With fewer than 9 items in
				// total, every column gets 1. Example: 3 fixed and 10 base items give 13; the
				// fixed counters 0, 1, 2 give 1, 2, 1, and the first base item (counter 3) gets 2.
				int vReportItemsCount = xCheckedFixedItems.Count + xBaseItems.Count;
				foreach (TextValue textValue in xCheckedFixedItems)
				{
					string vJ = Convert.ToString(textValue.Value);
					if (vCounter++ % 2 == 0 || vReportItemsCount < 9)
						vRpt.AddColumn(EReportCellType.Static, "", textValue.Text, 26, false, vJ, System.Drawing.ContentAlignment.TopRight);
					else
						vRpt.AddColumn(EReportCellType.Static, "", textValue.Text, 26, false, vJ, System.Drawing.ContentAlignment.TopRight, false, false, 2);
				}
				foreach (CBaseItem bi in xBaseItems)
				{
					// Non-summed items are added in this loop and summed items in the next, so all
					// HasSum columns come after the others.
					if (bi.HasSum) continue;
					var vEx = "GetDisplayValue(" + bi.ID + ")";
					int vCI = vCounter++ % 2 == 0 || vReportItemsCount < 9 ? 1 : 2;
					vRpt.AddColumn(EReportCellType.Static2, "", bi.Title, xBaseItems.Count > 16 ? 22 : 26, false, vEx,
						System.Drawing.ContentAlignment.TopRight, false, true, vCI);
				}
				foreach (CBaseItem bi in xBaseItems)
				{
					if (!bi.HasSum) continue;
					var totalSum = 0.0;
					// Adds the item's value across all result rows. Only HM and DHM items use this
					// total, formatted by GetDisplayValue as the column's TotalSumExpression.
					foreach (CRptWageDoc vCRptWageDoc in vResult)
						totalSum += vCRptWageDoc.GetItem(bi.ID.ToString());

					var vEx = "GetDisplayValue(" + bi.ID + ")";
					var vCI = vCounter++ % 2 == 0 || vReportItemsCount < 9 ? 1 : 2;
					var vC = vRpt.AddColumn(EReportCellType.Static64, "", bi.Title, xBaseItems.Count > 16 ? 22 : 26, false, vEx,
						System.Drawing.ContentAlignment.TopRight, false, true, vCI);
					if (bi.ItemType == EItemType.HM || bi.ItemType == EItemType.DHM)
						vRpt.Columns[vC].TotalSumExpression = CEmployeeCycle.GetDisplayValue(bi, totalSum).ToString();
				}
				vRpt.DataSource = vResult;
			}
			else
			{
				if (xBaseItems.Count <= 16)
				{
					vRpt.AddColumn(EReportCellType.Static, "", "شماره", 18, false, (xGroupByPlace ? "Place" : xGroupByCenter ? "Center" : "Project") + ".Code",
						System.Drawing.ContentAlignment.MiddleRight);
					vRpt.AddColumn(EReportCellType.Static, "", "شرح " + (xGroupByPlace ? "محل" : xGroupByCenter ? "مركزهزينه" : "پروژه"), 30, true,
						(xGroupByPlace ? "Place" : xGroupByCenter ? "Center" : "Project") + ".Name",
						System.Drawing.ContentAlignment.MiddleRight);
					vRpt.AddColumn(EReportCellType.Static64, "", "نفرات", 10, false, "EmployeeCount",
						System.Drawing.ContentAlignment.MiddleRight, false, true);
				}
				else
				{
					vRpt.AddColumn(EReportCellType.Static, "", "شماره", 15, false, (xGroupByPlace ? "Place" : xGroupByCenter ? "Center" : "Project") + ".Code",
						System.Drawing.ContentAlignment.MiddleRight);
					vRpt.AddColumn(EReportCellType.Static, "", "شرح " + (xGroupByPlace ? "محل" : xGroupByCenter ? "مركزهزينه" : "پروژه"), 25, false,
						(xGroupByPlace ? "Place" : xGroupByCenter ? "Center" : "Project") + ".Name",
						System.Drawing.ContentAlignment.TopRight);
					vRpt.AddColumn(EReportCellType.Static64, "", "نفرات", 25, false, "EmployeeCount",
						System.Drawing.ContentAlignment.TopRight, false, true, 2);
				}
				int vCounter = 0;
				foreach (CBaseItem bi in xBaseItems)
				{
					var vEx = "GetItem(" + bi.ID + ")";
					// This layout binds raw GetItem values instead of GetDisplayValue, and
					// alternates the final argument only when there are at least 4 base items.
					if (vCounter++ % 2 == 0 || xBaseItems.Count < 4)
						vRpt.AddColumn(EReportCellType.Static64, "", bi.Title, xBaseItems.Count > 16 ? 22 : 26, false, vEx, System.Drawing.ContentAlignment.TopRight,
							false, true);
					else
						vRpt.AddColumn(EReportCellType.Static64, "", bi.Title, xBaseItems.Count > 16 ? 22 : 26, false, vEx, System.Drawing.ContentAlignment.TopRight,
							false, true, 2);
				}
				// Looks the count up by the row's place, center or project ID, using key 0 when
				// that reference is null.
				foreach (CRptWageDoc vRptWageDoc in vResult)
					vRptWageDoc.EmployeeCount = vCountersDic[xGroupByPlace ? vRptWageDoc.Place?.ID ?? 0 : xGroupByCenter ? vRptWageDoc.Center?.ID ?? 0 : vRptWageDoc.Project?.ID ?? 0];
			}
			vRpt.DataSource = vResult;
			return vRpt;
		}
		/// <summary>
		/// Returns null, not an empty list, when no employee cycle matches the filters.
		/// </summary>
		public IList<CRptRedemption> RptRedemptionData(int xRedemptionID, int xStartEmployeeNo, int xEndEmployeeNo, bool xEndMonthOnly,
			string xPlaceCnd = "")
		{
			List<CRptRedemption> vRptRedemptionData = new List<CRptRedemption>();
			CRedemption vRedemption = CPersistable.GetX<CRedemption>(xRedemptionID);
			// The current cycle's tax table is passed to every item expression evaluation below.
			IList taxTable = Instance().CurrentWageCycle.GetTaxTable();

			DBSession vDB = new DBSession(false, true);
			try
			{
				CWageCycle wc = Instance().CurrentWageCycle;
				var vCnd = Condition.MakeNumeric("e.WageCycle.ID", wc.ID.ToString());
				if (xEndMonthOnly)
					vCnd = Condition.Merge(vCnd, Condition.Make("e.Employee.EndDate", wc.WageDoc.StartDate,
						wc.WageDoc.EndDate));
				if (xStartEmployeeNo > 0 || xEndEmployeeNo > 0)
					vCnd = Condition.Merge(vCnd, Condition.MakeNumeric("e.Employee.EmployeeNo", xStartEmployeeNo, xEndEmployeeNo));
				// xPlaceCnd is a format string; its {0} is replaced with "e.Place" before merging.
				if (Instance().UsePlace && !xPlaceCnd.Empty())
					vCnd = Condition.Merge(vCnd, String.Format(xPlaceCnd, "e.Place"));
				IList result = vDB.GetList("From CEmployeeCycle e Where " + vCnd + " Order By e.Employee.EmployeeNo");
				if (result == null || result.Count == 0)
					return null;

				CBaseItemHelper.Refresh();

				foreach (CEmployeeCycle x in result)
				{
					// Each employee's rows start at the current end of the list. Items whose
					// ColumnNo is not 1 fill the left pair in order. vR is then rewound so items
					// whose ColumnNo is not 0 fill the right pair of the same rows. Example: items
					// A (0), B (1), C (0) give rows (A, B) and (C, empty).
					var viCount = vRptRedemptionData.Count;
					int vR = viCount;
					IList setOfRedemptionItems = vRedemption.GetSortedItems();
					foreach (CRedemptionItem vItem in setOfRedemptionItems)
					{
						// TempResult is kept on the item object so the two pairing passes below
						// can read it; all items are evaluated before either pass runs.
						vItem.TempResult = x.GetValue(vItem.Expression, taxTable, vRedemption);
						if (vItem.IsDHM && Solvorio.Common.CalrenorString.IsNumber(vItem.TempResult.ToString()))
						{
							double vD = Convert.ToDouble(vItem.TempResult);
							// A numeric DHM result is replaced by text in the form D:H:M built
							// from GetD, GetH and GetM.
							vItem.TempResult = CEmployeeValues.GetD(vD) + ":" + CEmployeeValues.GetH(vD) + ":" + CEmployeeValues.GetM(vD);
						}
					}
					foreach (CRedemptionItem vItem in setOfRedemptionItems)
					{
						if (vItem.ColumnNo == 1)
							continue;
						if (vRptRedemptionData.Count <= vR)
							vRptRedemptionData.Add(new CRptRedemption(x, vItem.Title, vItem.TempResult, null, 0));
						else
						{
							vRptRedemptionData[vR].Text1 = vItem.Title;
							vRptRedemptionData[vR].Value1 = Convert.ToDouble(vItem.TempResult.ToString());
						}
						vR++;
					}
					vR = viCount;
					foreach (CRedemptionItem vItem in setOfRedemptionItems)
					{
						if (vItem.ColumnNo == 0)
							continue;
						if (vRptRedemptionData.Count <= vR)
							vRptRedemptionData.Add(new CRptRedemption(x, null, 0, vItem.Title, vItem.TempResult));
						else
						{
							// The row is rebuilt with its existing left pair and the right item.
							// If there are more right items than left, the extra rows are added
							// with a null left title and a value of 0.
							vRptRedemptionData[vR] = new CRptRedemption(x, vRptRedemptionData[vR].Text1, vRptRedemptionData[vR].Value1, vItem.Title, vItem.TempResult);
						}
						vR++;
					}
				}
			}
			finally
			{
				// Runs on every exit, including the early null return.
				vDB.Close();
			}
			return vRptRedemptionData;
		}
	}
}
