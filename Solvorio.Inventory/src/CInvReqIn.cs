/*
 * Counts purchase requests of the current stock dated on or after fromDate, joining each request
 * to its generic document for the date and the status. Both counts are 0 when no stock is
 * selected.
 */
using System;

using Solvorio.Resource;
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Inventory
{
	public class CInvReqIn : CInvReqBase
	{
		public static long GetDraftCount(string fromDate)
		{
			if (CInventoryMgr.Instance().CurrentStock == null)
				return 0;
			// Counts only requests whose generic document is still in draft.
			string condition = Condition.Merge(Condition.MakeNumeric("{0}.Stock", CInventoryMgr.Instance().CurrentStockID),
					Condition.MakeGreaterThanOrEqual("gd.DocDate", fromDate),
					Condition.MakeNumeric("gd.DocStatus", (int)EDocStatus.Draft));
			return CPersistable.Get<long>(CInventoryMgr.InvDocTypeFactory.InvReqInType,
					new QueryParam { Select = "Count({0}.ID)", Join = "left join {0}.GenericDoc gd", Condition = condition });

		}
		public static long GetUnrefedCount(string fromDate){
			if (CInventoryMgr.Instance().CurrentStock == null)
				return 0;
			// Counts requests past draft that also pass the NotExists condition over CGenericDoc
			// on RefDoc.
			string condition = Condition.Merge(Condition.MakeNumeric("{0}.Stock", CInventoryMgr.Instance().CurrentStockID),
					Condition.MakeGreaterThanOrEqual("gd.DocDate", fromDate),
					Condition.MakeNumericGreaterThan("gd.DocStatus", (int)EDocStatus.Draft),
					Condition.NotExists<Kernel.CGenericDoc>("{0}.RefDoc", null));
			return CPersistable.Get<long>(CInventoryMgr.InvDocTypeFactory.InvReqInType,
					new QueryParam { Select = "Count({0}.ID)", Join = "left join {0}.GenericDoc gd", Condition = condition });
		}
		/// <summary>
		/// The titles are translated again on every read.
		/// </summary>
		public static string DOC_TYPE_TITLE { get => "درخواست خريد کالا".Translate(); }
		public override String DocTypeTitle { get => DOC_TYPE_TITLE; }
		public static string PLURAL_DOC_TYPE_TITLE { get => "فهرست {0}".Translate(DOC_TYPE_TITLE); }
		public static string DOC_TYPE { get => "InvReqIn"; }
		public override String DocType { get => DOC_TYPE; }
	}
}
