/*
 * Registers the inventory module's permission tree with the access manager: an admin role, a root
 * action, and nested groups for settings, base info, goods, operations and reports, each holding
 * grantable leaf actions. Group nodes are created with false as the last argument, and leaf
 * permissions with true. For each document type, the child permission names are built by prefixing
 * VIEW_, INSERT_, EDIT_ and similar to the parent's Name, reusing the parent's SubSystem and
 * Caption. Several named actions are looked up and deleted when they exist, and the method ends by
 * calling DBOpr.BuildPath("Action").
 */
using System;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Resource;
using Solvorio.AccessControl;

namespace Solvorio.Inventory
{
	/// <summary>
	/// here , Definition and methods of manipulate items and inventory documents
	/// </summary>
	public partial class CInventoryMgr : IMgr
	{
		/// <summary>
		/// Builds the tree parent-first: every CreateAction call receives a parent CAction returned
		/// by an earlier call, so a group must be created before any of its children, and
		/// reordering these blocks would pass a variable that is not yet assigned.
		/// </summary>
		private void DefineActions()
		{
			// When UseChabok is set, nothing runs: no role or action is created, none of the
			// lookups and deletions below happen, and BuildPath is not called.
			if (AppConfig.Instance().UseChabok)
				return;
			
			AccessMgr accessMgr = AccessMgr.Instance();

			/*
			 * Inventory:			
			 */
			accessMgr.CreateAdminRole("INVENTORY", "انبار".Translate());
			// Root of the module's tree, created with a null parent and false as the last
			// argument, the same as every other group node here; the subsystem string matches the
			// admin role name created above.
			CAction actInventory = accessMgr.CreateAction("INVENTORY", "INVENTORY" , "انبار".Translate(), null, false);

			// Settings group under the root; its two children below are leaves (true), so they are
			// the permissions actually granted, not further groups.
			CAction actInventorySettings = accessMgr.CreateAction("INVENTORY", "INVSETTINGS" , "تنظيمات".Translate(), actInventory, false);
			accessMgr.CreateAction("INVENTORY", "DEF_INVPARAMS" , "تعريف پارامترهاي انبار".Translate(), actInventorySettings, true);
			accessMgr.CreateAction("INVENTORY", "DEF_INVREPORTFOOTER" , "تعريف زيرنويس گزارشات".Translate(), actInventorySettings, true);

			// Base info group; the stock definition leaf and the goods subgroup both hang from it
			// rather than from the root.
			CAction actInventoryBaseInfo = accessMgr.CreateAction("INVENTORY", "INVBASEINFO" , "اطلاعات پايه".Translate(), actInventory, false);
			accessMgr.CreateAction("INVENTORY", "DEF_STOCK" , "تعريف انبارها".Translate(), actInventoryBaseInfo, true);
			// The type pattern only matches a non-null CAction, so a missing DEF_GOOD is skipped
			// without error, and an existing one is deleted.
			if(CAction.GetByName("DEF_GOOD") is CAction goodAction)
				goodAction.Delete();

			// Goods subgroup: five leaves are always created, plus a sixth when UseBOM is on.
			CAction actInventoryGood = accessMgr.CreateAction("INVENTORY", "INVGOOD" , "كالا".Translate(), actInventoryBaseInfo, false);
			accessMgr.CreateAction("INVENTORY", "VIEW_INVGOOD" , "مشاهده كالا".Translate(), actInventoryGood, true);
			accessMgr.CreateAction("INVENTORY", "INSERT_INVGOOD" , "ايجاد كالا".Translate(), actInventoryGood, true);
			accessMgr.CreateAction("INVENTORY", "EDIT_INVGOOD" , "ويرايش كالا".Translate(), actInventoryGood, true);
			accessMgr.CreateAction("INVENTORY", "MERGE_INVGOOD" , "تلفيق كالا".Translate(), actInventoryGood, true);
			accessMgr.CreateAction("INVENTORY", "EDIT_INVGOODLOCATION" , "ويرايش محل كالا در انبار".Translate(), actInventoryGood, true);
			// With UseBOM off, INSERT_GOODBOM is simply not created here; nothing in this method
			// deletes it.
			if (CGoodMgr.Instance().UseBOM)
			{
				accessMgr.CreateAction("INVENTORY", "INSERT_GOODBOM", "تعريف اقلام تشكيل دهنده كالا".Translate(), actInventoryGood, true);
			}

			if (CAction.GetByName("DEF_INVDOC") is CAction action1)
				action1.Delete();
			// Operations group; all document types, adjustment, pricing and the transfer entry are
			// attached to it.
			CAction actInventoryOperation = accessMgr.CreateAction("INVENTORY", "INVOPERATION" , "عمليات".Translate(), actInventory, false);

			// CInvReqIn.DOC_TYPE
			CAction action;
			// The two request document types take their subsystem and name from
			// CInvReqBase.LOG_SYSTEM and the class's DOC_TYPE, both upper-cased, and use
			// DOC_TYPE_TITLE as the caption without Translate. The children then read SubSystem,
			// Name and Caption back from the returned object, so they follow whatever values that
			// call stored.
			action = accessMgr.CreateAction(
				CInvReqBase.LOG_SYSTEM.ToUpper(),
				CInvReqIn.DOC_TYPE.ToUpper(),
				CInvReqIn.DOC_TYPE_TITLE, actInventoryOperation, false);
			// Eight children per request type, each named suffix-plus-parent-name and captioned by
			// formatting the parent's Caption into a translated template: for a parent named N,
			// the names are VIEW_N, INSERT_N, EDIT_N, EDITCONFIRMED_N, DELETE_N, PRINT_N,
			// CONFIRM_N and DENY_NONTODAY_N.
			accessMgr.CreateAction(action.SubSystem, "VIEW_" + action.Name, "مشاهده {0}".Translate(action.Caption), action, true);
			accessMgr.CreateAction(action.SubSystem, "INSERT_" + action.Name, "صدور {0}".Translate(action.Caption), action, true);
			accessMgr.CreateAction(action.SubSystem, "EDIT_" + action.Name, "اصلاح {0}".Translate(action.Caption), action, true);
			accessMgr.CreateAction(action.SubSystem, "EDITCONFIRMED_" + action.Name, "اصلاح بعد از تاييد {0}".Translate(action.Caption), action, true);
			accessMgr.CreateAction(action.SubSystem, "DELETE_" + action.Name, "حذف {0}".Translate(action.Caption), action, true);
			accessMgr.CreateAction(action.SubSystem, "PRINT_" + action.Name, "چاپ {0}".Translate(action.Caption), action, true);
			accessMgr.CreateAction(action.SubSystem, "CONFIRM_" + action.Name, "تاييد {0}".Translate(action.Caption), action, true);
			accessMgr.CreateAction(action.SubSystem, "DENY_NONTODAY_" + action.Name, "فقط ثبت روزانه {0}".Translate(action.Caption), action, true);

			// CInvReqOut.DOC_TYPE
			action = accessMgr.CreateAction(
				CInvReqBase.LOG_SYSTEM.ToUpper(),
				CInvReqOut.DOC_TYPE.ToUpper(),
				CInvReqOut.DOC_TYPE_TITLE, actInventoryOperation, false);
			// The action variable was reassigned just above, so these eight children attach to the
			// outbound request type, not to the inbound one.
			accessMgr.CreateAction(action.SubSystem, "VIEW_" + action.Name, "مشاهده {0}".Translate(action.Caption), action, true);
			accessMgr.CreateAction(action.SubSystem, "INSERT_" + action.Name, "صدور {0}".Translate(action.Caption), action, true);
			accessMgr.CreateAction(action.SubSystem, "EDIT_" + action.Name, "اصلاح {0}".Translate(action.Caption), action, true);
			accessMgr.CreateAction(action.SubSystem, "EDITCONFIRMED_" + action.Name, "اصلاح بعد از تاييد {0}".Translate(action.Caption), action, true);
			accessMgr.CreateAction(action.SubSystem, "DELETE_" + action.Name, "حذف {0}".Translate(action.Caption), action, true);
			accessMgr.CreateAction(action.SubSystem, "PRINT_" + action.Name, "چاپ {0}".Translate(action.Caption), action, true);
			accessMgr.CreateAction(action.SubSystem, "CONFIRM_" + action.Name, "تاييد {0}".Translate(action.Caption), action, true);
			accessMgr.CreateAction(action.SubSystem, "DENY_NONTODAY_" + action.Name, "فقط ثبت روزانه {0}".Translate(action.Caption), action, true);

			// Quantity receipt gets seven children and no EDITCONFIRMED_ entry; for example, its
			// name INVDOCQTY_IN yields VIEW_INVDOCQTY_IN, INSERT_INVDOCQTY_IN and so on.
			CAction actInventoryDocQtyIn = accessMgr.CreateAction("INVENTORY", "INVDOCQTY_IN" , "رسيد مقداري".Translate(), actInventoryOperation, false);
			accessMgr.CreateAction(actInventoryDocQtyIn.SubSystem, "VIEW_" + actInventoryDocQtyIn.Name, "مشاهده {0}".Translate(actInventoryDocQtyIn.Caption), actInventoryDocQtyIn, true);
			accessMgr.CreateAction(actInventoryDocQtyIn.SubSystem, "INSERT_" + actInventoryDocQtyIn.Name, "صدور {0}".Translate(actInventoryDocQtyIn.Caption), actInventoryDocQtyIn, true);
			accessMgr.CreateAction(actInventoryDocQtyIn.SubSystem, "EDIT_" + actInventoryDocQtyIn.Name, "اصلاح {0}".Translate(actInventoryDocQtyIn.Caption), actInventoryDocQtyIn, true);
			accessMgr.CreateAction(actInventoryDocQtyIn.SubSystem, "DELETE_" + actInventoryDocQtyIn.Name, "حذف {0}".Translate(actInventoryDocQtyIn.Caption), actInventoryDocQtyIn, true);
			accessMgr.CreateAction(actInventoryDocQtyIn.SubSystem, "PRINT_" + actInventoryDocQtyIn.Name, "چاپ {0}".Translate(actInventoryDocQtyIn.Caption), actInventoryDocQtyIn, true);
			accessMgr.CreateAction(actInventoryDocQtyIn.SubSystem, "CONFIRM_" + actInventoryDocQtyIn.Name, "تاييد {0}".Translate(actInventoryDocQtyIn.Caption), actInventoryDocQtyIn, true);
			accessMgr.CreateAction(actInventoryDocQtyIn.SubSystem, "DENY_NONTODAY_" + actInventoryDocQtyIn.Name, "فقط ثبت روزانه {0}".Translate(actInventoryDocQtyIn.Caption), actInventoryDocQtyIn, true);

			// Price receipt gets only five children: VIEW_, EDIT_, PRINT_, CONFIRM_ and
			// DENY_NONTODAY_, with no INSERT_, DELETE_ or EDITCONFIRMED_.
			CAction actInventoryDocPrcIn = accessMgr.CreateAction("INVENTORY", "INVDOCPRC_IN" , "رسيد ريالي".Translate(), actInventoryOperation, false);
			accessMgr.CreateAction(actInventoryDocPrcIn.SubSystem, "VIEW_" + actInventoryDocPrcIn.Name, "مشاهده {0}".Translate(actInventoryDocPrcIn.Caption), actInventoryDocPrcIn, true);
			accessMgr.CreateAction(actInventoryDocPrcIn.SubSystem, "EDIT_" + actInventoryDocPrcIn.Name, "اصلاح {0}".Translate(actInventoryDocPrcIn.Caption), actInventoryDocPrcIn, true);
			accessMgr.CreateAction(actInventoryDocPrcIn.SubSystem, "PRINT_" + actInventoryDocPrcIn.Name, "چاپ {0}".Translate(actInventoryDocPrcIn.Caption), actInventoryDocPrcIn, true);
			accessMgr.CreateAction(actInventoryDocPrcIn.SubSystem, "CONFIRM_" + actInventoryDocPrcIn.Name, "تاييد {0}".Translate(actInventoryDocPrcIn.Caption), actInventoryDocPrcIn, true);
			accessMgr.CreateAction(actInventoryDocPrcIn.SubSystem, "DENY_NONTODAY_" + actInventoryDocPrcIn.Name, "فقط ثبت روزانه {0}".Translate(actInventoryDocPrcIn.Caption), actInventoryDocPrcIn, true);

			// Same seven suffixes as the quantity receipt, applied to INVDOCQTY_OUT.
			CAction actInventoryDocQtyOut = accessMgr.CreateAction("INVENTORY", "INVDOCQTY_OUT" , "حواله مقداري".Translate(), actInventoryOperation, false);
			accessMgr.CreateAction(actInventoryDocQtyOut.SubSystem, "VIEW_" + actInventoryDocQtyOut.Name, "مشاهده {0}".Translate(actInventoryDocQtyOut.Caption), actInventoryDocQtyOut, true);
			accessMgr.CreateAction(actInventoryDocQtyOut.SubSystem, "INSERT_" + actInventoryDocQtyOut.Name, "صدور {0}".Translate(actInventoryDocQtyOut.Caption), actInventoryDocQtyOut, true);
			accessMgr.CreateAction(actInventoryDocQtyOut.SubSystem, "EDIT_" + actInventoryDocQtyOut.Name, "اصلاح {0}".Translate(actInventoryDocQtyOut.Caption), actInventoryDocQtyOut, true);
			accessMgr.CreateAction(actInventoryDocQtyOut.SubSystem, "DELETE_" + actInventoryDocQtyOut.Name, "حذف {0}".Translate(actInventoryDocQtyOut.Caption), actInventoryDocQtyOut, true);
			accessMgr.CreateAction(actInventoryDocQtyOut.SubSystem, "PRINT_" + actInventoryDocQtyOut.Name, "چاپ {0}".Translate(actInventoryDocQtyOut.Caption), actInventoryDocQtyOut, true);
			accessMgr.CreateAction(actInventoryDocQtyOut.SubSystem, "CONFIRM_" + actInventoryDocQtyOut.Name, "تاييد {0}".Translate(actInventoryDocQtyOut.Caption), actInventoryDocQtyOut, true);
			accessMgr.CreateAction(actInventoryDocQtyOut.SubSystem, "DENY_NONTODAY_" + actInventoryDocQtyOut.Name, "فقط ثبت روزانه {0}".Translate(actInventoryDocQtyOut.Caption), actInventoryDocQtyOut, true);

			// Same five suffixes as the price receipt, applied to INVDOCPRC_OUT.
			CAction actInventoryDocPrcOut = accessMgr.CreateAction("INVENTORY", "INVDOCPRC_OUT" , "حواله ريالي".Translate(), actInventoryOperation, false);
			accessMgr.CreateAction(actInventoryDocPrcOut.SubSystem, "VIEW_" + actInventoryDocPrcOut.Name, "مشاهده {0}".Translate(actInventoryDocPrcOut.Caption), actInventoryDocPrcOut, true);
			accessMgr.CreateAction(actInventoryDocPrcOut.SubSystem, "EDIT_" + actInventoryDocPrcOut.Name, "اصلاح {0}".Translate(actInventoryDocPrcOut.Caption), actInventoryDocPrcOut, true);
			accessMgr.CreateAction(actInventoryDocPrcOut.SubSystem, "PRINT_" + actInventoryDocPrcOut.Name, "چاپ {0}".Translate(actInventoryDocPrcOut.Caption), actInventoryDocPrcOut, true);
			accessMgr.CreateAction(actInventoryDocPrcOut.SubSystem, "CONFIRM_" + actInventoryDocPrcOut.Name, "تاييد {0}".Translate(actInventoryDocPrcOut.Caption), actInventoryDocPrcOut, true);
			accessMgr.CreateAction(actInventoryDocPrcOut.SubSystem, "DENY_NONTODAY_" + actInventoryDocPrcOut.Name, "فقط ثبت روزانه {0}".Translate(actInventoryDocPrcOut.Caption), actInventoryDocPrcOut, true);

			// Each of these six lookups is independent, so any subset of the names may be absent
			// and only those that exist are deleted; they run after the new document groups have
			// been created.
			if(CAction.GetByName("DEF_INVREQIN") is CAction action2)
				action2.Delete();
			if(CAction.GetByName("DEF_INVREQOUT") is CAction action3)
				action3.Delete();
			if(CAction.GetByName("DEF_INVDOC_QTY_IN") is CAction action4)
				action4.Delete();
			if(CAction.GetByName("DEF_INVDOC_PRC_IN") is CAction action5)
				action5.Delete();
			if(CAction.GetByName("DEF_INVDOC_QTY_OUT") is CAction action6)
				action6.Delete();
			if(CAction.GetByName("DEF_INVDOC_PRC_OUT") is CAction action7)
				action7.Delete();

			// Two leaves placed directly under operations, with no per-document children.
			accessMgr.CreateAction("INVENTORY", "INVENTORY_REARRANGEDOCNO" , "مرتب سازي شماره رويدادها".Translate(), actInventoryOperation, true);
			accessMgr.CreateAction("INVENTORY", "INV_CREATE_GOOD_IN_OUT_FROM_DOC" , "صدور رسيد و حواله انبار از رويداد".Translate(), actInventoryOperation, true);

			// Adjustment and pricing are created as leaves (true), although the returned objects
			// are kept in variables.
			CAction actInventoryAdjust = accessMgr.CreateAction("INVENTORY", "INVADJUST" , "انبار گرداني".Translate(), actInventoryOperation, true);
			CAction actInventoryPricing = accessMgr.CreateAction("INVENTORY", "INVPRICING" , "قيمت گذاري".Translate(), actInventoryOperation, true);
			// TRANSFERINVDOCS is created only when CalrenorOther.Empty reports SynchFolder as not
			// empty; otherwise it is not created, and nothing here deletes it.
			if(!CalrenorOther.Empty(AccessMgr.Instance().SynchFolder))
				accessMgr.CreateAction("INVENTORY", "TRANSFERINVDOCS" , "فهرست انتقال اطلاعات انبار جاري".Translate(), actInventoryOperation, true);
					
			// Reports group directly under the root; all six entries below are leaves.
			CAction actInventoryReport = accessMgr.CreateAction("INVENTORY", "INVREPORT" , "گزارشات".Translate(), actInventory, false);
			
			accessMgr.CreateAction("INVENTORY", "INVREPORTS" , "گزارشات گردش و موجودي كالاها".Translate(), actInventoryReport, true);
			accessMgr.CreateAction("INVENTORY", "INVREPORTS_QTY" , "گزارشات مقداري".Translate(), actInventoryReport, true);
			accessMgr.CreateAction("INVENTORY", "INVREPORTS_PRC" , "گزارشات ريالي".Translate(), actInventoryReport, true);
			accessMgr.CreateAction("INVENTORY", "INVREPORTS_REQ" , "گزارشات درخواست".Translate(), actInventoryReport, true);

			// The two chart permissions are passed with mixed-case names exactly as written,
			// unlike the upper-case names used elsewhere.
			accessMgr.CreateAction("INVENTORY", "InventoryGoodIn_Chart" , "نمودار مقايسه ي ورود كالا به انبار".Translate(), actInventoryReport, true);
			accessMgr.CreateAction("INVENTORY", "InventoryGoodOut_Chart" , "نمودار مقايسه ي خروج كالا از انبار".Translate(), actInventoryReport, true);

			// Called last, after every create and delete above, so it runs against the complete
			// set of actions this method leaves in place.
			DBOpr.BuildPath("Action");
		}
	}
}
