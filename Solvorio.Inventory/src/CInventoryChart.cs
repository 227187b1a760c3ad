/*
 * Builds a bar or pie chart of goods-in or goods-out totals, by quantity or by amount. It counts
 * only documents at or past quantity confirmation and within the user's document kinds. With no
 * goods nodes selected, it charts the top goods plus an "others" bucket. Otherwise it charts one
 * total per selected node, using the node's tree condition over its leaf goods. Both paths fill
 * the thread-static amountGood and goodTitle arrays; GetInitializeGood allocates them for the
 * first path.
 */
using System;
using Solvorio.Common;
using Solvorio.Tree;
using Solvorio.Good;

namespace Solvorio.Inventory
{
	public static class CInventoryChart
	{
		/// <summary>
		/// Per-thread storage, so requests running on different threads keep separate chart
		/// buffers.
		/// </summary>
		[ThreadStatic]
		private static double[] amountGood;
		[ThreadStatic]
		private static string[] goodTitle;

		public static CChartReport GetInventoryByGood(ViewModel param, DBSession dbs)
		{
			ViewModel m = param["report"] as ViewModel;
			// start by reading the parameters
			string title = Convert.ToString(m["title"]);
			string goodInOrOut = Convert.ToString(m["type"]);
			string condition = "";
			string chartType = Convert.ToString(m["chartType"]);
			string chartAccording = Convert.ToString(m["chartAccording"]);
			string selectStr = chartAccording == "Amount" ? "Sum(i.Amount)" : "Sum(i.Qty) ";

			// Without goodCondition no chart is built and null is returned.
			if (m["goodCondition"] == null) return null;

			System.Collections.Generic.IList<IGoodNode> selectNodes = CPersistable.GetList<IGoodNode>(m["goodCondition"] as string);
			// A bar chart uses one row. A pie chart uses one row per selected node, or 8 when none
			// are selected.
			int row = chartType == "Bar" ? 1 : (selectNodes.Count != 0 ? selectNodes.Count : 8);
			CChartReport report = new CChartReport(title, row);
			report.Comments = (string)m["conditionTitle"];
			report.YTitle = chartAccording == "Amount" ? "مبلغ" : "تعداد کالا";   // این بر اساس گزارشی که انتخاب شده عوض میشه
			report.XTitle = "کالا ها";
			report.HasCompare = false;
			report.ShowLegened = !(chartType == "Bar");
			report.eReportType = chartType == "Bar" ? CChartReport.EReportType.Bar : CChartReport.EReportType.Pie;

			report.ShowSeriesLabels = !(chartType == "Bar");
			string asDashboard = Convert.ToString(m["ISDashBoard"]);
			report.SetAsDashborad = asDashboard == "true" ? true : false;
			int dashboardItemCount=Convert.ToInt32(m["DashBoardItemCount"]);
			report.DashboardItemCount=dashboardItemCount;
			CChartData test = new CChartData();
			string mcondition = (string)m["condition"];
			mcondition = Condition.Merge(mcondition, Solvorio.AccessControl.AccessMgr.Instance().GetDocKindCondition("genericDoc.DocKind"));
			// Anything other than "GoodIn" charts goods-out documents.
			mcondition = goodInOrOut == "GoodIn" ? Condition.Merge(mcondition, " invdoc.InvDocType=" + (int)EInvDocType.GoodIn) 
							: Condition.Merge(mcondition, " invdoc.InvDocType=" + (int)EInvDocType.GoodOut);
			mcondition = Condition.Merge(mcondition, " invdoc.QtyStatus >= " + (int)EQtyStatus.QtyConf);

			if (selectNodes.Count <= 0) {
				System.Collections.IList retValue = new System.Collections.ArrayList();
				retValue = GetInitializeGood(selectStr, mcondition, dbs);    //این تابع باید انواع کالاهایی که نشون داده میشه را میاره
				// retValue holds at most 8 rows, which fits the 8-slot arrays that
				// GetInitializeGood has just allocated.
				for (int i = 0; i < retValue.Count; i++) {
					double[] values = new double[1];
					amountGood[i] = CalrenorOther.GetDoubleArrayValue((Array)retValue[i], 0);
					goodTitle[i] = CalrenorOther.GetStringArrayValue((Array)retValue[i], 1);
					values[0] = amountGood[i];
					test.AddItem(TrimTo(goodTitle[i]), values);
				}

			} else {
				int i = 0;
				goodTitle = new string[selectNodes.Count];	
				foreach (IGoodNode node in selectNodes)
				{
				
					amountGood = new double[1];
						goodTitle[i] = TrimTo(node.Name);
						condition = Condition.Merge(mcondition, node.GetTreeCondition(ETreePart.Leaves, "good.id"));
						amountGood[0] = GetResultGood(selectStr, "", condition, dbs);   //مقدار استخراج شده درهر سطرمی باشد
						test.AddItem(TrimTo(node.Name), amountGood);
						i++;
				}

			}
			// ValueTitles takes whichever goodTitle array the branch left behind. On the first
			// path it has 8 slots, and the unused ones stay null.
			report.ValueTitles = goodTitle;

			report.AddChartData(test);
			return report;
		}
		private static double GetResultGood(string selectStr, string Date, string condition, DBSession dbs){
			double retVal = 0.0;
			System.Collections.IList result;
			string str = " select  " + selectStr +
					" from CInvDocItem i " +
					" left join i.Good good " +
					" left join i.InvDoc invdoc " +
					" left join invdoc.SubSb subsb " +
					" left join invdoc.GenericDoc genericDoc " +
					" where " + condition;
			result = dbs.GetList(str);
			// SUM over no matching rows gives a null first element, which leaves the result at 0.
			if (result.Count != 0 && result[0] != null)
				retVal = double.Parse(result[0].ToString());
			return retVal;
		}

		/// <summary>
		/// Returns [value, title] pairs, ordered by value descending.
		/// </summary>
		private static System.Collections.IList GetInitializeGood(string selectStr, string condition, DBSession dbs){ //selectStr "sum(i.amount or i.qty)"
			System.Collections.Generic.List<object[]> goodList = new System.Collections.Generic.List<object[]>();
			double othersSum = 0.0;	//مجموع سایر  کالا هایی که یکسومیشوند برحسب  هشت
			amountGood = new double[8];
			goodTitle = new string[8];
			System.Collections.IList result = dbs.GetList(" select " + selectStr 
								+ ", good.Name,good.id  from CInvDocItem i "
								+ " left join i.Good good "
								+ " left join i.InvDoc invdoc "
								+ " left join invdoc.SubSb subsb "
								+ " left join invdoc.GenericDoc genericDoc "
								+ " where " + condition
								+ " group by good.id,good.Name "
								+ " order by  " + selectStr + "  desc "
			);
			// With 8 or more goods, only the top 5 are listed and the rest are summed into
			// "others"; for example, 10 goods give 5 rows plus others holding goods 6 to 10. With
			// fewer than 8, all are listed and others is added as a 0 entry; for example, 7 goods
			// fill slots 0–6 and others takes slot 7.
			int count = result.Count >= 8 ? 5 : result.Count;
			for (int i=0; i < result.Count;  i++) {
				if (i < count) {
					amountGood[i] = CalrenorOther.GetDoubleArrayValue((Array)result[i], 0);
					goodTitle[i] = CalrenorOther.GetStringArrayValue((Array)result[i],1);
					goodList.Add(new object[] { amountGood[i], goodTitle[i] });
				}
				else
					othersSum += CalrenorOther.GetDoubleArrayValue((Array)result[i],0);
			}

			amountGood[count] = othersSum;
			goodTitle[count] = "ساير";
			goodList.Add(new object[] { amountGood[count], goodTitle[count] });
			return goodList;
		}

		/// <summary>
		/// A string of 30 characters or fewer after trimming is returned as is. A longer one
		/// becomes "..." followed by its first 30 characters, so 45 characters give 33.
		/// </summary>
		public static string TrimTo(string str) { //this method will try to trim the represented text to 30 characters
			int inital = 30;
			str = str.Trim();
			if (str.Length <= inital)
				return str;
			return "..." + str.Substring(0, inital);
		}
	}

}
