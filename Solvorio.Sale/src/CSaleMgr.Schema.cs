/*
 * Brings the sales tables up to the current schema in two stages. The static PreUpdateSchema adds
 * missing columns to InvoiceItem, SaleDocItem, SaleDoc and GenericDoc and backfills them from
 * older columns or related tables. Where it drops or renames a source column or table, that step's
 * check fails on later runs. The instance UpdateSchema marks system invoices when cargo is in use
 * and calls DefineActions and DefineReports. It then moves the old item Discount into
 * ItemDiscount, removes zero-priced duplicate price rows and backfills tax fields. Order matters
 * inside PreUpdateSchema, because later backfills read columns that earlier steps create.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Good;
using Solvorio.Person;
using Solvorio.Market;
using Solvorio.Treasury;
using Solvorio.Inventory;
using Solvorio.Resource;
using Solvorio.Report;
using Solvorio.AccessControl;
using System;
using System.Data.SqlClient;

namespace Solvorio.Sale
{
	public partial class CSaleMgr
	{
        /// <summary>
        /// Each step is guarded by table or column checks, so repeated calls skip work already
        /// done. The discount steps must stay in this order: ItemDiscount feeds DiscountAmount and
        /// PureAmount, PureAmount feeds ItemDiscount2, and DiscountAmount feeds TotalDiscount.
        /// </summary>
        public static void PreUpdateSchema()
        {          
            // Rows that exist before Item_Type is added are all marked 'b', so no row keeps a null
            // type.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "InvoiceItem")
                && !DBOpr.FieldExist(HBFactory.Instance().Database, "InvoiceItem", "Item_Type"))
            {
                DBOpr.AddColumn("InvoiceItem", "Item_Type", "nvarchar(50)");
                DBOpr.DoNonQuerySQL("update InvoiceItem set Item_Type='b'");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDocItem"))
            {
                if(!DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDocItem", "Item_Type"))
                {
                    DBOpr.AddColumn("SaleDocItem", "Item_Type", "nvarchar(50)");
                    DBOpr.DoNonQuerySQL("update SaleDocItem set Item_Type='b'");
                }
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDocItem", "RefDocID"))
                {
                    DBOpr.AddColumn("SaleDocItem", "RefDocID", "int");
                    // Each item first takes its header's RefSaleDocID. This acts as the default
                    // for the port-permit step below, which overwrites it.
                    DBOpr.DoNonQuerySQL("update si set RefDocID=s.RefSaleDocID from SaleDocItem si inner join SaleDoc s on s.id=si.SaleDocID");
                    if(DBOpr.TableExist(HBFactory.Instance().Database, "PortPermit"))
                    {
                        // Items linked through PortPermitItem to an order item point at the order
                        // document itself. If that order is of type 'FD', they point at the
                        // order's own RefSaleDocID instead.
                        DBOpr.DoNonQuerySQL(@"update si set si.RefDocID=case when o.SaleDoc_Type='FD' then o.RefSaleDocID else o.id end
                        from SaleDocItem si inner join PortPermitItem ppi on ppi.InvoiceItemID=si.id
                        inner join SaleDocItem oi on ppi.OrderItemID=oi.id
                        inner join SaleDoc o on oi.SaleDocID=o.id");
                    }
                }
                // The columns are added here without existence checks, so this block relies on the
                // rename at its end to run only once.
                if (DBOpr.TableExist(HBFactory.Instance().Database, "RalnoriaSaleOrderItem"))
                {
                    //نقل منافيست سفارش شیشه
                    DBOpr.AddColumn("SaleDocItem", "Length", "float");
                    DBOpr.AddColumn("SaleDocItem", "Width", "float");
                    DBOpr.AddColumn("SaleDocItem", "Height", "float");
                    DBOpr.AddColumn("SaleDocItem", "IsLamine", "bit");
                    DBOpr.AddColumn("SaleDocItem", "Lamine", "nvarchar(255)");
                    DBOpr.AddColumn("SaleDocItem", "LaminePrice", "float");
                    DBOpr.AddColumn("SaleDocItem", "IsEggStyle", "bit");
                    DBOpr.AddColumn("SaleDocItem", "EggPeak", "float");
                    DBOpr.AddColumn("SaleDocItem", "EggFloor", "float");
                    DBOpr.AddColumn("SaleDocItem", "EggStylePrice", "float");
                    DBOpr.AddColumn("SaleDocItem", "IsGlue", "bit");
                    DBOpr.AddColumn("SaleDocItem", "Glue", "nvarchar(255)");
                    DBOpr.AddColumn("SaleDocItem", "GluePrice", "float");
                    DBOpr.AddColumn("SaleDocItem", "IsColor", "bit");
                    DBOpr.AddColumn("SaleDocItem", "Color", "nvarchar(255)");
                    DBOpr.AddColumn("SaleDocItem", "ColorPrice", "float");
                    DBOpr.AddColumn("SaleDocItem", "IsRoleSheet", "bit");
                    DBOpr.AddColumn("SaleDocItem", "IsRole", "bit");
                    DBOpr.AddColumn("SaleDocItem", "RoleSheetPrice", "float");
                    DBOpr.AddColumn("SaleDocItem", "IsCutting", "bit");
                    DBOpr.AddColumn("SaleDocItem", "ExactCutting", "bit");
                    DBOpr.AddColumn("SaleDocItem", "CuttingPrice", "float");

                    // Rows are matched on equal IDs, so only SaleDocItem rows with the same ID as
                    // a source row get the values and the type 's'.
                    DBOpr.DoNonQuerySQL(@"
                    update i set
                        i.Item_Type='s',
	                    i.Length=s.Length, 
	                    i.Width=s.Width, 
	                    i.Height=s.Height, 
	                    i.IsLamine=s.IsLamine, 
	                    i.IsEggStyle=s.IsEggStyle, 
	                    i.EggPeak=s.EggPeak, 
	                    i.EggFloor=s.EggFloor, 
	                    i.IsGlue=s.IsGlue, 
	                    i.IsColor=s.IsColor, 
	                    i.Color=s.Color, 
	                    i.ExactCutting=s.ExactCutting, 
	                    i.Lamine=s.Lamine, 
	                    i.LaminePrice=s.LaminePrice, 
	                    i.EggStylePrice=s.EggStylePrice, 
	                    i.Glue=s.Glue, 
	                    i.GluePrice=s.GluePrice, 
	                    i.ColorPrice=s.ColorPrice, 
	                    i.IsRoleSheet=s.IsRoleSheet, 
	                    i.IsRole=s.IsRole, 
	                    i.RoleSheetPrice=s.RoleSheetPrice, 
	                    i.IsCutting=s.IsCutting, 
	                    i.CuttingPrice=s.CuttingPrice
                    FROM RalnoriaSaleOrderItem s inner join SaleDocItem i on s.ID=i.ID
                ");
                    // After the rename the check on RalnoriaSaleOrderItem fails on later runs, so
                    // the glass columns are not added again and copied values are not overwritten.
                    DBOpr.DoNonQuerySQL("EXEC sp_rename 'RalnoriaSaleOrderItem', 'xxxRalnoriaSaleOrderItem'");
                }
            }
            // The copy and drop run only when AddColumn returns true and DiscountPercent is still
            // present. Once DiscountPercent is dropped, the inner check fails on later runs.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "InvoiceItem"))
                if (DBOpr.AddColumn("InvoiceItem", "Discount", "float"))
                {
                    if (DBOpr.FieldExist(HBFactory.Instance().Database, "InvoiceItem", "DiscountPercent"))
                    {
                        DBOpr.DoNonQuerySQL("Update InvoiceItem Set Discount=DiscountPercent");
                        DBOpr.DoNonQuerySQL("Alter Table InvoiceItem Drop Column DiscountPercent");
                    }
                }

            // Same pattern as InvoiceItem, but the item-level target is ItemDiscount.
            // DiscountAmount below reads it.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDocItem"))
                if (DBOpr.AddColumn("SaleDocItem", "ItemDiscount", "float"))
                {
                    if (DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDocItem", "DiscountPercent"))
                    {
                        DBOpr.DoNonQuerySQL("Update SaleDocItem Set ItemDiscount=DiscountPercent");
                        DBOpr.DoNonQuerySQL("Alter Table SaleDocItem Drop Column DiscountPercent");
                    }
                }

            // Skipped entirely when CKernelMgr.OwnerName equals the one name excluded here.
            // Otherwise each item copies the weight of its Good.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDocItem") && CKernelMgr.OwnerName != "Example Production Co" && DBOpr.AddColumn("SaleDocItem", "Weight", "float"))
            {
                DBOpr.DoNonQuerySQL("Update i Set i.Weight=g.Weight From SaleDocItem i, Good g Where i.GoodID=g.ID");
            }

            // Only one source column is moved per run. DocKind is used when SaleDoc has it,
            // otherwise InvoiceKind. The chosen column is dropped after its values reach
            // GenericDoc.
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "DocKind")
            || DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "InvoiceKind"))
            {
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "GenericDoc", "DocKind"))
                {
                    DBOpr.AddColumn("GenericDoc", "DocKind", "int");
                }
                string sSaleDocKindPropertyName = "DocKind";
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "DocKind"))
                    sSaleDocKindPropertyName = "InvoiceKind";
                DBOpr.DoNonQuerySQL("Update g Set g.DocKind=s." + sSaleDocKindPropertyName + " From GenericDoc g, SaleDoc s Where g.ID=s.ID");
                DBOpr.DoNonQuerySQL("Alter Table SaleDoc Drop Column " + sSaleDocKindPropertyName);
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDoc")
                && !DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "PersistTotalQty"))
            {
                DBOpr.AddColumn("SaleDoc", "PersistTotalQty", "float");
                // SUM over a document with no items gives NULL, so such documents get a null
                // PersistTotalQty rather than 0.
                DBOpr.DoNonQuerySQL("Update sd Set sd.PersistTotalQty=(Select Sum(i.Qty) From SaleDocItem i Where i.SaleDocID=sd.ID) From SaleDoc sd");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDoc")
                && !DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "PersistTotalWeight"))
            {
                DBOpr.AddColumn("SaleDoc", "PersistTotalWeight", "float");
                // Each item's weight times quantity is rounded before summing. For example, Weight
                // 2.4 and Qty 3 give 7.2, which counts as 7.
                DBOpr.DoNonQuerySQL("Update sd Set sd.PersistTotalWeight=(Select Sum(Round(i.Weight * i.Qty, 0)) From SaleDocItem i Where i.SaleDocID=sd.ID) From SaleDoc sd");
            }

            if ( DBOpr.TableExist(HBFactory.Instance().Database, "SaleDoc"))
            {
                // The copy runs only when AddColumn returns true and PersistTotalValues0 still
                // exists. It then drops both PersistTotalValues0 and Value0.
                if (DBOpr.AddColumn("SaleDoc", "Vald0", "decimal(19, 0)"))
            if ( DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "PersistTotalValues0"))
                {
                    DBOpr.DoNonQuerySQL("Update SaleDoc Set Vald0=PersistTotalValues0");
                    DBOpr.DoNonQuerySQL("Alter Table SaleDoc Drop Column PersistTotalValues0");
                    DBOpr.DoNonQuerySQL("Alter Table SaleDoc Drop Column Value0");
                }
            }

		    if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDoc"))
		    {
		        if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "TaxAmount"))
		        {
                    DBOpr.AddColumn("SaleDoc", "TaxAmount", "float");
		            // Documents with null or zero HasTax get 0. Otherwise they get the sum of item
		            // TaxAmount, with null items counted as 0.
		            DBOpr.DoNonQuerySQL("Update sd Set sd.TaxAmount=Case IsNull(HasTax, 0) When 0 Then 0 Else (Select Sum(IsNull(i.TaxAmount, 0)) From SaleDocItem i Where i.SaleDocID=sd.ID) End  From SaleDoc sd");
                }
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "TollAmount"))
                {
                    DBOpr.AddColumn("SaleDoc", "TollAmount", "float");
		            DBOpr.DoNonQuerySQL("Update sd Set sd.TollAmount=Case IsNull(HasTax, 0) When 0 Then 0 Else (Select Sum(IsNull(i.TollAmount, 0)) From SaleDocItem i Where i.SaleDocID=sd.ID) End  From SaleDoc sd");
                }
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "TaxAndTollAmount"))
		        {
                    DBOpr.AddColumn("SaleDoc", "TaxAndTollAmount", "float");
                    // Must follow the two steps above, since it adds the TaxAmount and TollAmount
                    // they fill.
                    DBOpr.DoNonQuerySQL("Update SaleDoc Set TaxAndTollAmount = TaxAmount + TollAmount");
		        }
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDocItem")
                && !DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDocItem", "DiscountAmount"))
            {
                DBOpr.AddColumn("SaleDocItem", "DiscountAmount", "float");
                // Example for DiscountType 0: InputQty 10, UnitAmount 500 and ItemDiscount 5 give
                // 10*500*5/100 = 250. For type 4 with a packing, Qty 12, ItemDiscount 1,
                // UnitAmount 100 and PackCount 11 give 1200/12 = 100. Any other type gets 0.
                DBOpr.DoNonQuerySQL(@"Update SaleDocItem Set DiscountAmount = ROUND(Case 
                    When IsNull(DiscountType, 0)=0 Then (InputQty * UnitAmount * ItemDiscount) / 100  
                    When DiscountType=1 Then ItemDiscount 
                    When DiscountType=2 Then (InputQty * ItemDiscount) 
                    WHEN DiscountType=4 and PackingID is null then ItemDiscount*UnitAmount 
                    WHEN DiscountType=4 and PackingID is not null Then (Qty*ItemDiscount*UnitAmount)/(PackCount+ItemDiscount) 
                    else 0 End,0)");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDocItem")
                && !DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDocItem", "PureAmount"))
            {
                DBOpr.AddColumn("SaleDocItem", "PureAmount", "float");
                // Type 4 items without a packing count the discount quantity as extra units. For
                // example, InputQty 10, ItemDiscount 2 and UnitAmount 50 give (10+2)*50 = 600.
                DBOpr.DoNonQuerySQL(@"Update SaleDocItem Set PureAmount = Round((case 
                    when DiscountType=4 and PackingID is null then InputQty + ItemDiscount 
                    else InputQty  END) * UnitAmount,0)");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDocItem") && !DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDocItem", "ItemDiscount2"))
            {
                // ایتم دیسکانت دوم برای تخصیص دیسکانت بین آیتم ها
                DBOpr.AddColumn("SaleDocItem", "ItemDiscount2", "float");
                // Spreads each document's rounded Discount over its items in proportion to
                // PureAmount. Only documents whose rounded Discount is above 0 take part. The item
                // with the highest id also takes the rounding remainder. Example: Discount 100
                // over three items of 100 each gives 33 apiece, a remainder of 1, and 34 for the
                // last item. A single-item document gets the whole Discount.
                DBOpr.DoNonQuerySQL(@"update si set ItemDiscount2 = 
		                case 
			                when s.icount = 1 then s.Discount 
			                when si.id=s.ilastid then ROUND(si.pureamount * s.Discount / s.iamt, 0) + s.idiff
			                else ROUND(si.pureamount * s.Discount / s.iamt, 0)
		                end
                from saledocitem si join
                (
	                select 
		                dd.* , dd.Discount - sum(ROUND(ii.pureamount * dd.Discount / dd.iamt, 0)) idiff
	                from SaleDocItem ii join 
	                (
		                select
			                d.id,ROUND(d.Discount,0) as Discount, max(i.id) ilastid, count(*) icount, sum(i.pureamount) iamt
		                from SaleDoc d join SaleDocItem i on d.id=i.SaleDocID
		                where ROUND(d.Discount,0) > 0
		                group by d.id, ROUND(d.Discount,0) 
	                ) dd on dd.id=ii.SaleDocID
	                group by dd.id, dd.Discount, dd.ilastid, dd.icount, dd.iamt
                ) s on s.id=si.SaleDocID");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDoc")
			    && !DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "TotalDiscount"))
		    {
                // TotalDiscount
			    DBOpr.AddColumn("SaleDoc", "TotalDiscount", "float");
			    // Relies on DiscountAmount having been filled earlier in this method.
			    DBOpr.DoNonQuerySQL("Update d Set d.TotalDiscount = Round((Select Sum(DiscountAmount) From SaleDocItem where SaleDocID=d.id),0) From SaleDoc d");
		    }

            // DebitPayable
            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDoc")
                && !DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "DebitPayable")) 
            {
                DBOpr.AddColumn("SaleDoc", "DebitPayable", "float");
                // When the parameter yields 0, documents with ledger items get 0.0 instead of a
                // ledger balance.
                int iResiveAbleID = Param.GetIntParam("AccResiveAbleID");
                string deductDpii = null;
                if (iResiveAbleID == 0)
                    deductDpii = "0.0";
                else
                    deductDpii = string.Format(@"(select isnull(sum(dpii.DebitCurrencyAmount-dpii.CreditCurrencyAmount), 0) from GenLdItem dpii where dpii.DocID=d.ID  and dpii.AccountID = {0})", iResiveAbleID);

                string deductRcv = "0.0";
                if (DBOpr.TableExist(HBFactory.Instance().Database, "RcvPayDoc"))
                {
                    // DocCurrencyAmount replaces Amount whenever RcvPayDoc has that column.
                    string amtFieldName = "Amount";
                    if (DBOpr.FieldExist(HBFactory.Instance().Database, "RcvPayDoc", "DocCurrencyAmount")) 
                        amtFieldName = "DocCurrencyAmount";
                    // Because this text follows a minus sign, the first sum is subtracted and the
                    // second added. For example, PersistPayableAmount 1000, receipts 300 and
                    // payments 50 give 750. Without RcvPayDoc, nothing is deducted.
                    deductRcv = @"isnull((select sum(rpd." + amtFieldName + @") from RcvPayDoc rpd where not rpd.RcvPayType like 'Pay%' and rpd.DocID=d.id), 0)
	                + isnull((select sum(rpd." + amtFieldName + @") from RcvPayDoc rpd where rpd.RcvPayType like 'Pay%' and rpd.DocID=d.id), 0)";
                }
                // A document with ledger items gets its balance on the receivable account, or 0.0
                // when no account is set. Otherwise it gets PersistPayableAmount less the
                // non-'Pay%' RcvPayDoc sum (receipts) plus the 'Pay%' sum (payments), as
                // CInvoice.CalcDebitPayableBeforePreRcv counts them.
                DBOpr.DoNonQuerySQL(@"Update d Set d.DebitPayable = case 
	                when exists (select * from GenLdItem dpii where dpii.DocID=d.ID ) then	" + deductDpii + @"
                else PersistPayableAmount - " + deductRcv + @"
                end 
                from SaleDoc d 
	                join GenericDoc g on d.id = g.id ");
            }

            // After the rename, BondStatus no longer exists, so this runs once.
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "SaleBond", "BondStatus"))
            {
                DBOpr.DoNonQuerySQL("exec sp_rename 'SaleBond.BondStatus' , 'Status', 'COLUMN'");
            }
        }

		/// <summary>
		/// Unlike PreUpdateSchema, the price-row delete and the TaxInp update here run on every
		/// call.
		/// </summary>
		public void UpdateSchema()
		{
            // Runs only while some SaleDoc still has a null IsSystemObj. After both updates, none
            // is null, so the block is skipped on later calls.
            if (AppConfig.Instance().UseCargo 
                && Convert.ToInt32(DBOpr.GetSqlScaler("Select Top 1 ID From SaleDoc Where IsSystemObj Is Null")) > 0)
            {
                // Invoices referenced from a cargo document are marked 1. The next statement sets
                // all other null or 0 rows to 0 and leaves these 1s untouched.
                DBOpr.DoNonQuerySQL(@"UPDATE SaleDoc SET IsSystemObj=1 WHERE id in
                (SELECT DocID FROM RefDoc WHERE DocRole='Invoice' AND RefRole='Cargo')");

                DBOpr.DoNonQuerySQL(@"UPDATE SaleDoc SET IsSystemObj=0 WHERE isnull(IsSystemObj,0)<1");
            }

            DefineActions();
            DefineReports();
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDocItem", "Discount") && DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDocItem", "ItemDiscount"))
            {
                // Must run before the general copy below. For DiscountType 2 with a packing, the
                // stored Discount is divided by units per pack. For example, Discount 120 with
                // QtyInVase 6 and VaseInPack 4 gives 5. Running the general copy first would leave
                // these rows with the undivided value.
                DBOpr.DoNonQuerySQL("Update SaleDocItem Set ItemDiscount=Discount/(Select QtyInVase*VaseInPack From Packing p Where p.ID=PackingID) Where DiscountType=2 And PackingID is not Null And  ItemDiscount is Null And Discount is not Null");
                DBOpr.DoNonQuerySQL("Update SaleDocItem Set ItemDiscount=Discount Where ItemDiscount is Null And Discount is not Null");
                // An existing OldDiscount is dropped first so the rename below has a free name.
                // After the rename, the outer check fails on later runs.
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDocItem", "OldDiscount"))
                {
                    DBOpr.DoNonQuerySQL("Alter table SaleDocItem Drop Column OldDiscount");
                }
                DBOpr.DoNonQuerySQL("exec sp_rename 'SaleDocItem.Discount' , 'OldDiscount', 'COLUMN'");
            }

            // Removes zero-priced rows for a good that appears more than once in the same price
            // list. The false argument is passed to ExecuteQuery as given.
            DBOpr.ExecuteQuery(@"delete from salepriceitem where (select count(x.goodid) from salepriceitem x where x.salepriceid=salepriceitem.salepriceid and x.goodid=salepriceitem.goodid)>1 and unitprice=0", false);
            
            // Every SaleDoc with a GenericDoc row and a null or 0 TaxInp is set to 1.
            DBOpr.DoNonQuerySQL(@"
                update s set TaxInp=1
	                from SaleDoc s join GenericDoc sg on s.id=sg.id 
	                where
                isnull(TaxInp,0)=0
                ");
            #region=UpdateTaxidFromPos
            // The update runs only if some active invoice of DocKind 1 in the given DocDate range
            // has a Taxid whose length is not 22.
            if (AppConfig.Instance().UseTaxGov && CPersistable.Exist<CInvoiceBase>(Condition.Merge(Condition.GetActiveCondition(), "{0}.GenericDoc.DocDate between '1402' and '1405'", "{0}.GenericDoc.DocKind=1", "len(IsNull({0}.Taxid, '')) <> 22")))
            {
                // The Taxid is taken from a TaxGovDoc linked through GenericDoc.RefDocID with
                // SendStatus 16. Its Ins must be 1 for an Invoice and 3 for a RejectInvoice.
                DBOpr.DoNonQuerySQL(@"
                    update s set Taxid=t.Taxid
                    from SaleDoc s join GenericDoc sg on s.id=sg.id 
                    join GenericDoc tg on tg.RefDocID=sg.id 
                    join TaxGovDoc t on t.id=tg.id and t.SendStatus = 16
                    where
                    sg.DocKind=1
                    and sg.DocType in ('Invoice', 'RejectInvoice')
                    and sg.DocDate between '1402' and '1405'
                    and len(IsNull(s.Taxid, '')) <> 22
                    and t.Ins in (case sg.DocType  when 'Invoice' then 1 else 3 end)
                    ");
            }
            #endregion
        }
	}
}
