/*
 * Brings the purchase module's tables and stored values up to the current layout. The static
 * PreUpdateSchema runs a fixed series of SQL steps, each guarded by a table or column existence
 * check, so a step that has already been applied is skipped on later runs. The instance method
 * UpdateSchema repairs data in place, calls DefineActions, recomputes persisted payable amounts by
 * loading documents through a DBSession, and backfills PersistApxAmount. Some later steps read
 * columns that earlier steps create, for example PureAmount before ItemDiscount2 and
 * DiscountAmount before TotalDiscount, so the order of the steps must be kept.
 */
using System;
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Good;
using Solvorio.Treasury;

namespace Solvorio.Purchase
{
	public partial class CPurchaseMgr
	{
		/// <summary>
		/// Each block checks its own precondition against the live database, so the method can be
		/// called repeatedly; none of it runs inside a shared transaction.
		/// </summary>
		public static void PreUpdateSchema()
		{
			//برای سازگاری با نسخه های قبلی
			if (!DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseGoodTree") && DBOpr.TableExist(HBFactory.Instance().Database, "InvGoodTree")) {
				// SELECT INTO creates PurchaseGoodTree as a full copy of InvGoodTree. The next two
				// updates then rename the node types so the copied rows are read as purchase nodes
				// and leaves.
				DBOpr.DoNonQuerySQL("Select * Into PurchaseGoodTree From invgoodtree");
				DBOpr.DoNonQuerySQL("Update PurchaseGoodTree Set node_type='PurchaseGoodNode' Where node_type='InvGoodNode'");
				DBOpr.DoNonQuerySQL("Update PurchaseGoodTree Set node_type='PurchaseGoodLeaf' Where node_type='InvGoodLeaf'");
				//sib
				DBOpr.DoNonQuerySQL("Insert Into idguide(ClassName, CreateDate) Select 'Solvorio.SibGood.CPurchaseGoodNode'+'#'+Cast(ID as varchar), GetDate() From PurchaseGoodTree Where node_type='PurchaseGoodNode'");
				// Each row gets a fresh ID from IDGuide: the insert above tags one IDGuide row per
				// node as "ClassName#oldID", and the join on that tag rewrites id and parentid.
				// Example: a node with ID 5 gets the guide row "...CPurchaseGoodNode#5" with new
				// id 1001, so its id and every ParentID of 5 become 1001.
				DBOpr.DoNonQuerySQL("Update p Set p.id= g.id From PurchaseGoodTree p, IDGuide g Where g.ClassName = 'Solvorio.SibGood.CPurchaseGoodNode#'+Cast(p.ID As varchar)");
				DBOpr.DoNonQuerySQL("Update p Set p.parentid= g.id From PurchaseGoodTree p, IDGuide g Where g.ClassName = 'Solvorio.SibGood.CPurchaseGoodNode#'+Cast(p.ParentID As varchar)");
				// Strips the "#oldID" suffix once remapping is done, leaving ordinary IDGuide rows
				// for the node class.
				DBOpr.DoNonQuerySQL("Update IDGuide Set ClassName= 'Solvorio.SibGood.CPurchaseGoodNode' Where ClassName Like 'Solvorio.SibGood.CPurchaseGoodNode#%'");
				// Repeats the same tag, remap and strip sequence for leaf rows.
				DBOpr.DoNonQuerySQL("Insert Into idguide(ClassName, CreateDate) Select 'Solvorio.SibGood.CPurchaseGoodLeaf'+'#'+Cast(ID as varchar), GetDate() From PurchaseGoodTree Where node_type='PurchaseGoodLeaf'");
				DBOpr.DoNonQuerySQL("Update p Set p.id= g.id From PurchaseGoodTree p, IDGuide g Where g.ClassName = 'Solvorio.SibGood.CPurchaseGoodLeaf#'+Cast(p.ID As varchar)");
				DBOpr.DoNonQuerySQL("Update p Set p.parentid= g.id From PurchaseGoodTree p, IDGuide g Where g.ClassName = 'Solvorio.SibGood.CPurchaseGoodLeaf#'+Cast(p.ParentID As varchar)");
				DBOpr.DoNonQuerySQL("Update IDGuide Set ClassName= 'Solvorio.SibGood.CPurchaseGoodLeaf' Where ClassName Like 'Solvorio.SibGood.CPurchaseGoodLeaf#%'");

				// Every Good row is set to SibGood, with no filter.
				DBOpr.DoNonQuerySQL("Update Good Set Good_Type='SibGood'");
			}
			//تبدیل مالیات و عوارض
			var lExistsPud = DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseDoc");
			if (lExistsPud) {
				if (DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDoc", "TaxAmount") && !DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDoc", "TaxAndTollAmount")) {
					// Renaming keeps the old combined figure in TaxAndTollAmount, and the next two
					// blocks split it into its parts.
					DBOpr.DoNonQuerySQL("sp_rename 'PurchaseDoc.TaxAmount', 'TaxAndTollAmount', 'COLUMN'");
				}
				if (!DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDoc", "TaxAmount")) {
					DBOpr.AddColumn("PurchaseDoc", "TaxAmount", "float");
					// TaxAmount is the sum of item TaxAmount values, or 0 when HasTax is null or
					// 0.
					DBOpr.DoNonQuerySQL("Update sd Set sd.TaxAmount=Case IsNull(HasTax, 0) When 0 Then 0 Else (Select Sum(IsNull(i.TaxAmount, 0)) From PurchaseDocItem i Where i.PurchaseDocID=sd.ID) End " +
					                    " From PurchaseDoc sd");
				}
				if (!DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDoc", "TollAmount")) {
					DBOpr.AddColumn("PurchaseDoc", "TollAmount", "float");
					// Toll is the remainder, so this must run after TaxAmount is filled. Example:
					// combined 150 and item tax 100 gives TollAmount 50.
					DBOpr.DoNonQuerySQL("Update PurchaseDoc Set TollAmount=TaxAndTollAmount-TaxAmount");
				}
			}
			//به روز رسانی نوع درخواستها
			if (DBOpr.TableExist(HBFactory.Instance().Database, "InvReq")) {
				// Runs only when the configured request-in type derives from CPurchaseReq. Its
				// type name replaces the old CInvReqIn class name in GenericDoc and IDGuide.
				if (typeof(CPurchaseReq).IsAssignableFrom(CInventoryMgr.InvDocTypeFactory.InvReqInType)) {
					DBOpr.DoNonQuerySQL("Update InvReq Set InvReq_Type='PurchaseReq' Where InvReq_Type='GoodIn'");
					DBOpr.DoNonQuerySQL("Update GenericDoc Set ClassName='" + CInventoryMgr.InvDocTypeFactory.InvReqInType + "' Where ClassName='Solvorio.Inventory.CInvReqIn'");
					DBOpr.DoNonQuerySQL("Update IDGuide Set ClassName='" + CInventoryMgr.InvDocTypeFactory.InvReqInType + "' Where ClassName='Solvorio.Inventory.CInvReqIn'");
				}
			}
			//update to new
			if (DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDoc", "DocKind")) {
				if (!DBOpr.FieldExist(HBFactory.Instance().Database, "GenericDoc", "DocKind")) {
					DBOpr.AddColumn("GenericDoc", "DocKind", "int");
				}
				var LColumn = "DocKind";
				// Copies DocKind to the GenericDoc row with the same ID, then drops it from
				// PurchaseDoc, so the outer check is false on the next run.
				DBOpr.DoNonQuerySQL("Update g Set g." + LColumn + "=s." + LColumn + " From GenericDoc g, PurchaseDoc s Where g.ID=s.ID");
				DBOpr.DoNonQuerySQL("Alter Table PurchaseDoc Drop Column " + LColumn);
			}
			//فیلد تخفیف محصول
			if (DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseDocItem")) {
				if (!DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDocItem", "DiscountType")) {
					DBOpr.AddColumn("PurchaseDocItem", "DiscountType", "int null");
					// Existing items get the Amount discount type, written as the enum's integer
					// value.
					var lDiscountType = Convert.ToString((int)EPurchaseDiscountType.Amount);
					DBOpr.DoNonQuerySQL("Update PurchaseDocItem Set DiscountType=" + lDiscountType + " Where DiscountType is Null");
				}
			}
			//فیلد تعداد پایه
			if (DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseDoc")) {
				if (!DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDoc", "PersistTotalQty")) {
					DBOpr.AddColumn("PurchaseDoc", "PersistTotalQty", "float");
					// A document with no items gets NULL here, because SUM over no rows is NULL.
					DBOpr.DoNonQuerySQL("Update sd Set sd.PersistTotalQty=(Select Sum(i.Qty) From PurchaseDocItem i Where i.PurchaseDocID=sd.ID) From PurchaseDoc sd");
				}
			}
			//فیلد مجموع ارزش
			if (DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseDoc")) {
				// The copy from PersistTotalValues0 and the drop of that column run only when
				// AddColumn returns true.
				if (DBOpr.AddColumn("PurchaseDoc", "Vald0", "decimal(19, 0)")) {
					if (DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDoc", "PersistTotalValues0")) {
						DBOpr.DoNonQuerySQL("Update PurchaseDoc Set Vald0=PersistTotalValues0");
						DBOpr.DoNonQuerySQL("Alter Table PurchaseDoc Drop Column PersistTotalValues0");
					}
				}
			}
			//انتقال مبلغ تخفیف محصول
			if (DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseDocItem")) {
				if (!DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDocItem", "DiscountAmount")) {
					DBOpr.AddColumn("PurchaseDocItem", "DiscountAmount", "float");
					// Converts each item's discount into a currency amount, rounded to whole
					// units. Example: PercentOfUnitAmount with InputQty 10, UnitAmount 200 and
					// ItemDiscount 5 gives 100. A packed PackingDiscountAsPureQty item with Qty
					// 12, ItemDiscount 2, UnitAmount 50 and PackCount 10 gives 12*2*50/12 = 100.
					DBOpr.DoNonQuerySQL(@"Update PurchaseDocItem Set DiscountAmount = ROUND(Case 
                    When IsNull(DiscountType, 0)=" + (int)EPurchaseDiscountType.PercentOfUnitAmount + @" Then (InputQty * UnitAmount * ItemDiscount) / 100  
                    When DiscountType=" + (int)EPurchaseDiscountType.Amount + @" Then ItemDiscount 
                    When DiscountType=" + (int)EPurchaseDiscountType.PercentOfInputQtyAmount + @" Then (InputQty * ItemDiscount) 
                    WHEN DiscountType=" + (int)EPurchaseDiscountType.PackingDiscountAsPureQty + @" and PackingID is null then ItemDiscount*UnitAmount 
                    WHEN DiscountType=" + (int)EPurchaseDiscountType.PackingDiscountAsPureQty + @" and PackingID is not null Then (Qty*ItemDiscount*UnitAmount)/(PackCount+ItemDiscount) 
                    else 0 End,0)");
				}
			}
			//ستون مبلغ خالص قلم سند
			if (DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseDocItem")) {
				if (!DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDocItem", "PureAmount")) {
					DBOpr.AddColumn("PurchaseDocItem", "PureAmount", "float");
					// For PackingDiscountAsPureQty without packing, the free quantity is added
					// before pricing. Example: InputQty 10, ItemDiscount 2 and UnitAmount 50 give
					// 600.
					DBOpr.DoNonQuerySQL($@"Update PurchaseDocItem Set PureAmount = Round((case 
                    when DiscountType={(int)EPurchaseDiscountType.PackingDiscountAsPureQty} and PackingID is null then InputQty + ItemDiscount 
                    else InputQty  END) * UnitAmount,0)");
				}
			}

			if (DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseDocItem")) {
				if (!DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDocItem", "ItemDiscount2")) {
					DBOpr.AddColumn("PurchaseDocItem", "ItemDiscount2", "float");
					// Spreads each document's rounded Discount over its items in proportion to
					// PureAmount. The rounding remainder idiff goes to the item with the highest
					// id, so the shares add up to the document discount. Example: Discount 100
					// over three equal items gives 33, 33 and 34. Only documents whose rounded
					// Discount is above 0 are touched, and NULLIF yields NULL instead of dividing
					// by a zero total.
					DBOpr.DoNonQuerySQL($@"update si set ItemDiscount2 = 
		                case 
			                when s.icount = 1 then s.Discount 
			                when si.id=s.ilastid then ROUND(si.pureamount * s.Discount / NULLIF(s.iamt, 0), 0) + s.idiff
			                else ROUND(si.pureamount * s.Discount / NULLIF(s.iamt, 0), 0)
		                end
                from Purchasedocitem si join
                (
	                select 
		                dd.* , dd.Discount - sum(ROUND(ii.pureamount * dd.Discount / NULLIF(dd.iamt, 0), 0)) idiff
	                from PurchaseDocItem ii join 
	                (
		                select
			                d.id,ROUND(d.Discount,0) as Discount, max(i.id) ilastid, count(*) icount, sum(i.pureamount) iamt
		                from PurchaseDoc d join PurchaseDocItem i on d.id=i.PurchaseDocID
		                where ROUND(d.Discount,0) > 0
		                group by d.id, ROUND(d.Discount,0) 
	                ) dd on dd.id=ii.PurchaseDocID
	                group by dd.id, dd.Discount, dd.ilastid, dd.icount, dd.iamt
                ) s on s.id=si.PurchaseDocID");
				}
			}
			
			if (DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseDoc")) {
				if (!DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDoc", "TotalDiscount")) {
					DBOpr.AddColumn("PurchaseDoc", "TotalDiscount", "float");
					// Depends on DiscountAmount filled above. Documents without items get NULL.
					DBOpr.DoNonQuerySQL(@"Update d Set d.TotalDiscount = Round((Select Sum(DiscountAmount) From PurchaseDocItem where PurchaseDocID=d.id),0) From PurchaseDoc d");
				}
			}
		}

		/// <summary>
		/// Data-level repairs, safe to repeat because each block filters on rows still unset.
		/// </summary>
		public void UpdateSchema()
		{
			#region CV31Fix5# CV32Fix4# اصلاح مقدار فیلد سیستمی برای اسناد قبلی
			// Runs only with cargo enabled and while some document has a null IsSystemObj.
			// Invoices referenced from cargo become system objects, and every other null or 0
			// becomes 0; the second statement must follow the first or it would not see those 1
			// values.
			if (AppConfig.Instance(false).UseCargo && Convert.ToInt32(DBOpr.GetSqlScaler("Select Top 1 ID From PurchaseDoc Where IsSystemObj Is Null")) > 0) {
				DBOpr.DoNonQuerySQL("UPDATE PurchaseDoc SET IsSystemObj=1 WHERE id in\r\n" +
				                    "                (SELECT DocID FROM RefDoc WHERE DocRole='PuchaseInvoice' AND RefRole='Cargo')");
				DBOpr.DoNonQuerySQL("UPDATE PurchaseDoc SET IsSystemObj=0 WHERE isnull(IsSystemObj,0)<1");
			}
			#endregion
			#region تعریف ضوابط مدیریت منابع
			DefineActions();
			#endregion

			#region اصلاح تخفیف
			// Fills ItemDiscount from the old Discount column where it is missing, and drops any
			// earlier OldDiscount so the rename cannot collide. After the rename the outer check
			// is false on later runs.
			if (DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDocItem", "Discount")) {
				if (DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDocItem", "ItemDiscount")) {
					DBOpr.DoNonQuerySQL("Update PurchaseDocItem Set ItemDiscount=Discount Where ItemDiscount is Null And Discount is not Null");
					if (DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDocItem", "OldDiscount")) {
						DBOpr.DoNonQuerySQL("Alter table PurchaseDocItem Drop Column OldDiscount");
					}
					DBOpr.DoNonQuerySQL("exec sp_rename 'PurchaseDocItem.Discount' , 'OldDiscount', 'COLUMN'");
				}
			}
			#endregion

			#region هزینه ها و بستانکارها
			// Invoices and orders are loaded as objects so PayableAmount is computed by the
			// document classes, not in SQL. Only nonzero results are saved, and both loops share
			// one session that commits once, so documents whose amount stays 0 keep matching this
			// query on each run.
			if (DBOpr.ExecuteQuery("Select PersistPayableAmount From PurchaseDoc Where IsNull(PersistPayableAmount, 0)=0", false).Count > 0) {
				var lSession = new DBSession(false, true);
				foreach (CAbstractPurchaseDoc lPI in lSession.GetList("Select f From CPurchaseInvoice f WHERE isnull(f.PersistPayableAmount,0)=0")) {
					var lAmount = lPI.PersistPayableAmount = lPI.PayableAmount;
					if (lAmount != 0) {
						lSession.Save(lPI);
					}
				}
				foreach (CAbstractPurchaseDoc lPO in lSession.GetList("Select f From CPurchaseOrder f WHERE isnull(f.PersistPayableAmount,0)=0")) {
					var lAmount = lPO.PersistPayableAmount = lPO.PayableAmount;
					if (lAmount != 0) {
						lSession.Save(lPO);
					}
				}
				lSession.Commit();
			}
			#endregion

			// Both default fills commit together in one session.
			var lSession1 = new DBSession(false, true);
			lSession1.ExecuteNonQuerySQL("update PurchaseDoc set SarfaslType = 8 where SarfaslType is null");//با توجه به حذف فیلد نوع افزایش/کاهش
			lSession1.ExecuteNonQuerySQL("update PurchaseDoc set VajhType = 4 where VajhType is null");//با توجه به حذف فیلد نوع وجه
			lSession1.Commit();

			#region PersistApxAmount
			if (DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseDoc") && Convert.ToInt32(DBOpr.GetSqlScaler("Select Top 1 ID From PurchaseDoc Where PersistApxAmount Is Null")) > 0) {
				// Net item sum: each item's amount less its discount, where type 1 subtracts
				// ItemDiscount, type 0 or null applies a percentage, and other types apply a
				// per-quantity amount. The document Discount is taken off this sum, the result is
				// scaled by the signed Type 2 percentages, and signed fixed amounts of other types
				// are added. Example: net 1000, Discount 100, one Type 2 at 9%, and one negative
				// amount of 20 give 81 - 20 = 61.
				DBOpr.DoNonQuerySQL("Update pd Set pd.PersistApxAmount=(((Select Sum(Round(i.InputQty * i.UnitAmount - (Case IsNull(i.DiscountType, 0) When 1 Then i.ItemDiscount When 0 Then Round(i.InputQty * i.UnitAmount * i.ItemDiscount / 100, 0) Else Round(i.InputQty * i.ItemDiscount, 0) End), 0)) From PurchaseDocItem i Where i.PurchaseDocID=pd.ID) - Discount)*IsNull((Select Sum(x.RatioPercent/100 * Case IsNull(x.IsNegative, 0) When 0 Then 1 Else -1 End) From PurchaseDocApx x Where x.Type=2 And x.PurchaseDocID=pd.ID), 0)+IsNull((Select Sum(x.Amount * Case IsNull(x.IsNegative, 0) When 0 Then 1 Else -1 End) From PurchaseDocApx x Where (Not x.Type=2) And x.PurchaseDocID=pd.ID), 0)) From PurchaseDoc pd");
			}
			#endregion
		}
	}
}
