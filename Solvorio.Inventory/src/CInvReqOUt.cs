/*
 * A stock request document type that passes status changes to its base handler, except when the
 * referenced document's type is "PurchaseReqCompliment".
 */
using System;

using Solvorio.Resource;
using Solvorio.Kernel;

namespace Solvorio.Inventory
{
	public class CInvReqOut : CInvReqBase
	{
		
		public static string DOC_TYPE_TITLE { get => "درخواست کالا از انبار".Translate(); }
		public override string DocTypeTitle { get => DOC_TYPE_TITLE; }
		public static string PLURAL_DOC_TYPE_TITLE { get => "فهرست {0}".Translate(DOC_TYPE_TITLE); }
		public static string DOC_TYPE { get => "InvReqOut"; }
		public override String DocType { get => DOC_TYPE; }


		public override void OnChangeStatus(NHibernate.ISession s, EDocStatus fromStatus, EDocStatus toStatus, bool generateGenldItems = false)
		{
			// A missing RefDoc counts as an empty type, so the base handler still runs.
			if ((RefDoc?.DocType ?? "").Equals("PurchaseReqCompliment"))
				return;
			base.OnChangeStatus(s, fromStatus, toStatus, generateGenldItems);
		}

		
	}
}
