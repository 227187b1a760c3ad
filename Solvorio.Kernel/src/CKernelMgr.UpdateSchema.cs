/*
 * Brings an existing accounting database up to the shape the rest of the kernel expects, and fills
 * in defaults. It sets defaults for some settings, recreates a SQL day-of-year function, and
 * rebuilds the GenNo numbers of GenericDoc rows when a numbering mode is on. It then backfills
 * null or empty columns, derives DocType and ObjType from module tables, and relinks GenLdItem
 * rows to the GenLd row matching their date and kind. It also runs two one-time column migrations
 * that are guarded by a marker column, and it spreads a default currency into document rows. Most
 * steps filter on null, zero or empty values, so running it again only touches rows that are still
 * unfilled. Several steps depend on earlier ones: the day-of-year function must exist before the
 * numbering queries, and DocKind must be backfilled before DocType is mapped from Factor.
 */
using Solvorio.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Solvorio.Messenger;
using Stimulsoft.Report;
using Newtonsoft.Json;
using Solvorio.AccessControl;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
    {
        /// <summary>
        /// The statements run one after another on the current database, with no shared
        /// transaction. Only the GenNo block catches exceptions, so a failing statement anywhere
        /// else stops the steps after it.
        /// </summary>
        public void UpdateSchema()
        {
            // The keyboard setting is only chosen when the database is not set to UTF-8 SQL and
            // the setting has never been stored. A value that is already set is never overwritten.
            if (!HBFactory.Instance().UseSqlUTF8 && string.IsNullOrEmpty(Param.GetParam("UseStandardKeyboard", false)))
            {
                var gCount = DBOpr.ExecuteScalar("select count(*) from GenericDoc");
                // A small database gets "1" and a larger one gets "0". For example, 4 GenericDoc
                // rows give "1", and 11 rows give "0". The comparison is on the converted scalar
                // count, so exactly 10 rows still gives "1".
                Param.SetParam("UseStandardKeyboard", Convert.ToInt32(gCount) <= 10 ? "1" : "0");
            }
            // CurrentYear is only replaced when a default year exists; otherwise it keeps its
            // value.
            if(DefaultYear != null)
            {
                CurrentYear = DefaultYear;
            }
            DefineActions();
            DefineReports();

            // PrintSubSb defaults to "1" only when the stored value is empty, so an explicit "0"
            // is kept.
            if (CalrenorOther.Empty(Param.GetParam("PrintSubSb", true)))
            {
                Param.SetParam("PrintSubSb", "1");
            }

            // بروز کردن شماره برگه روزهایی که ترتیب سال جلالی آنها بهم خورده است
            DBOpr.DoNonQuerySQL(@"IF OBJECT_ID (N'dbo.ShamsiDayOfYear', N'FN') IS NOT NULL DROP FUNCTION ShamsiDayOfYear");
            // The function is dropped and recreated on every run, so its body here is always the
            // one in force. It reads the month from characters 6–7 and the day from characters
            // 9–10 of a 10-character date, counts the first seven months as 31 days and later
            // months as 30 days, and returns 0 for a non-positive month. Example: "1402/08/15"
            // gives month 8 and day 15, which is 6*31 + 1*30 + 15 = 231.
            DBOpr.DoNonQuerySQL(@"CREATE FUNCTION dbo.ShamsiDayOfYear(@xDate nvarchar(10))
             RETURNS int 
             AS 
             BEGIN
             Declare @m int;
             Declare @d int;
             DECLARE @ret int;
             set @m = Cast(SUBSTRING (@xDate,6,2) as int);
             set @d= Cast(SUBSTRING (@xDate,9,2) as int);
             if @m<=0
             set @ret =0;
             else 
             begin
             if @m<=7
             set @ret = (@m-1)*31+@d;
             else
             set @ret =(6*31)+ (@m-7)*30+@d;
             end;
             RETURN @ret;
             END;");

            // These two statements keep IsCredit consistent with the Credit amount, treating a
            // null Credit as 0. Rows with a positive credit are flagged 1 and all other rows are
            // flagged 0.
            DBOpr.DoNonQuerySQL("update GenLdItem set IsCredit = 1 where IsCredit = 0 and isnull(Credit,0) > 0");
            DBOpr.DoNonQuerySQL("update GenLdItem set IsCredit = 0 where IsCredit = 1 and isnull(Credit,0) <= 0");
            // Mode 1 numbers each document on its own, and mode 3 gives one number to each (date,
            // DocType) pair. Any other mode skips numbering entirely.
            if (this.UseGenNo == 1 || this.UseGenNo == 3)
            {
                // A GenNo has the form (dayNo + 100) * 1000 + sequence, so dividing by 1000 and
                // subtracting 100 recovers the day number. Example: 331001 / 1000 = 331, and 331 -
                // 100 = 231, which matches "1402/08/15". Numbers that no longer match their
                // document's date are reset to 0, but only for documents whose status is at most
                // Confirm. Values of 100000 or less are not in this form and are left alone.
                DBOpr.DoNonQuerySQL("update genericdoc set GenNo = 0" +
                " where GenNo>100000 and dbo.ShamsiDayOfYear(Docdate) <> floor(GenNo/1000)-100 and DocStatus <= " +
                ((int)EDocStatus.Confirm).ToString());
                // Any exception raised while renumbering is caught and discarded, so the backfill
                // steps below still run.
                try
                {
                    // Numbering only happens when at least one dated document has no number. The
                    // {0} placeholder is filled with the document alias by Exist.
                    if (CPersistable.Exist<CGenericDoc>("{0}.DocDate is not null and isnull({0}.GenNo, 0) = 0"))
                    {
                        // If no dated document has a number yet, all dated documents are numbered
                        // from scratch. If some already have numbers, the else branch only handles
                        // the unnumbered ones.
                        if (!CPersistable.Exist<CGenericDoc>("{0}.DocDate is not null and isnull({0}.GenNo, 0) <> 0"))
                        {
                            if (this.UseGenNo == 1)
                            {
                                // The separate session collects every Save so that a single Commit
                                // writes them all. The finally block closes the session even if
                                // the loop throws, and in that case no commit happens.
                                DBSession tempSess = new DBSession(false, true);
                                try
                                {
                                    // This dictionary maps each DocDate to the last number issued
                                    // on that date. The first document of a date seeds the entry,
                                    // and each later document on that date increments it.
                                    Dictionary<string, int> docDateMaxDailyNo = new Dictionary<string, int>();
                                    // Ordering by DocDate and then ID makes the numbers within a
                                    // day increase with ID. The dictionary logic relies on
                                    // documents of the same date arriving one after another.
                                    var genDocs = tempSess.GetList("select g from CGenericDoc g where g.DocDate is not null order by g.DocDate, g.ID");
                                    CFYear fy = null;
                                    foreach (CGenericDoc genDoc in genDocs)
                                    {
                                        // The fiscal year is looked up again only when a
                                        // document's date falls outside the cached year's range.
                                        // This avoids a lookup per document when dates come in
                                        // order.
                                        if (fy == null || !CalrenorOther.Between(genDoc.DocDate, fy.StartDate, fy.EndDate))
                                        {
                                            fy = CFYear.Get(genDoc.DocDate);
                                        }
                                        int nextDailyNo = 0;

                                        if (docDateMaxDailyNo.ContainsKey(genDoc.DocDate))
                                        {
                                            nextDailyNo = docDateMaxDailyNo[genDoc.DocDate] + 1;
                                            docDateMaxDailyNo[genDoc.DocDate] = nextDailyNo;
                                        }
                                        else
                                        {
                                            // Here the day number comes from the fiscal year's
                                            // GetDayNo rather than from the SQL function. Example:
                                            // day 231 gives (231 + 100) * 1000 + 1 = 331001 for
                                            // the first document of that day, and the next
                                            // document of the same day gets 331002.
                                            nextDailyNo = (fy.GetDayNo(genDoc.DocDate) + 100) * 1000 + 1;
                                            docDateMaxDailyNo.Add(genDoc.DocDate, nextDailyNo);
                                        }
                                        genDoc.GenNo = nextDailyNo;
                                        genDoc.Save(tempSess);
                                    }
                                    // The commit happens once, after every document has been saved
                                    // in the temporary session.
                                    tempSess.Commit();
                                }
                                finally
                                {
                                    tempSess.Close();
                                }
                            }
                            else if (this.UseGenNo == 3)
                            {
                                // SELECT ... INTO fails if the target table already exists, so a
                                // leftover tempGenNo from an earlier run is dropped first.
                                if (DBOpr.TableExist(HBFactory.Instance().Database, "tempGenNo"))
                                {
                                    DBOpr.DoNonQuerySQL("drop table tempGenNo");
                                }
                                // Grouping by DocDate and DocType leaves one row per pair.
                                // ROW_NUMBER, partitioned by date and ordered by DocType, then
                                // gives each type on a date its own sequence starting at 1. All
                                // documents that share a date and a type end up with the same
                                // GenNo.
                                DBOpr.DoNonQuerySQL(@"select  0 as GenNo, dbo.ShamsiDayOfYear(Docdate) as DayNo
                                , ROW_NUMBER() over (partition by DocDate order by DocDate,doctype) as RowNo
                                , docdate,doctype
                                into tempGenNo
                                from GenericDoc 
                                where DocDate is not null
                                group by DocDate,DocType
                                order by DocDate,DocType");
                                // Each pair's number is built in the same (DayNo + 100) * 1000 +
                                // sequence form used by mode 1, here with the SQL day-of-year
                                // function.
                                DBOpr.DoNonQuerySQL(@"update tempGenNo set GenNo = ((DayNo+100)*1000)+rowno");
                                // The pair numbers are copied back to every GenericDoc row with
                                // the same date and type. tempGenNo is left in place and is
                                // dropped at the start of the next run.
                                DBOpr.DoNonQuerySQL(@"update g set g.genno= t.genno from GenericDoc g, tempGenNo t  where
                                g.docdate=t.docdate and g.doctype=t.doctype");
                            }
                        }
                        else
                        {
                            // When some documents are already numbered, only unnumbered dated
                            // documents are touched. They must have status at most Confirm and at
                            // least one GenLdItem, and they are re-saved in date and ID order. No
                            // GenNo is assigned here; whatever numbering results comes from Save
                            // itself.
                            foreach (CGenericDoc genDoc in CPersistable.GetList(@"select g from CGenericDoc g where g.DocDate is not null" +
                                " and isnull(g.GenNo, 0) = 0 and g.DocStatus <= " + ((int)EDocStatus.Confirm).ToString() +
                                " and exists (select gi.ID from CGenLdItem gi where gi.GenericDoc.ID = g.ID)" +
                                " order by g.DocDate, g.ID"))
                            {
                                genDoc.Save();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }

            // The database-wide DefaultYearID is copied into the user default only when the user
            // default is empty and the global value is not.
            if (CalrenorOther.Empty(UserParam.GetDefaultParam("DefaultYearID")))
            {
                string ydid = (Param.GetParam("DefaultYearID", true));
                if (!CalrenorOther.Empty(ydid))
                {
                    UserParam.SetDefaultParam("DefaultYearID", ydid);
                }
            }

            // Root accounts, those with no parent, are locked against moving, deleting, renaming
            // and recoding.
            DBOpr.DoNonQuerySQL("Update Account Set UnMoveable=1, UnDeletable=1, UnRenameable=1, UnRecodeable=1 Where ParentID is null");
            DBOpr.DoNonQuerySQL("Update GenericDoc Set DocKind=1 Where IsNull(DocKind, 0)=0");
            DBOpr.DoNonQuerySQL("Update GenLd Set DocKind=1 Where IsNull(DocKind, 0)=0");
            DBOpr.DoNonQuerySQL("Update Account Set HasMultiCurrency=0 Where HasMultiCurrency is null");
            DBOpr.DoNonQuerySQL("Update SubSb Set DocKind=0 Where DocKind is null");
            DBOpr.DoNonQuerySQL("Update SubSb Set IncludeTaxType=0 Where IncludeTaxType is null");
            DBOpr.DoNonQuerySQL("Update SubSb Set PersonType=0 Where PersonType is null");
            DBOpr.DoNonQuerySQL("Update SubSb Set Forigen=0 Where Forigen is null");
            // An empty ClassName, or the generic base class name, is replaced by the class name
            // recorded in IDGuide for the same ID.
            DBOpr.DoNonQuerySQL("Update g Set ClassName=(select i.ClassName from IDGuide i where i.ID=g.ID) from  GenericDoc g where isnull(g.ClassName,'') in ('','Solvorio.Kernel.CGenericDoc') ");
            //-------------------- اسناد تشخیصی

            if (DBOpr.TableExist(HBFactory.Instance().Database, "Journal"))
            {
                // Every DocType statement only fills rows whose DocType is still empty, so the
                // first statement that matches a document decides its type. For example, SaleDoc
                // runs before Factor, so an ID present in both keeps the SaleDoc mapping.
                // Reordering these blocks can therefore change the results. Each block is guarded
                // by a table check because these tables may be absent.
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Journal' Where isnull(DocType ,'')='' and ID in (Select ID from Journal)");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "RcvPay"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Rcv' Where isnull(DocType ,'')='' and ID in (Select ID from RcvPay where RcvPayType='Rcv')");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Pay' Where isnull(DocType ,'')='' and ID in (Select ID from RcvPay where RcvPayType='Pay')");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Transfer' Where isnull(DocType ,'')='' and ID in (Select ID from RcvPay where RcvPayType='Transfer')");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "PayPermit"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='PayPermit' Where isnull(DocType ,'')='' and ID in (Select ID from PayPermit)");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "RcvChqEvent"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='ChqTransfer' Where isnull(DocType ,'')='' and ID in (Select ID from RcvChqEvent where EventType='T')");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='ChqCollect' Where isnull(DocType ,'')='' and ID in (Select ID from RcvChqEvent where EventType='C')");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='ChqCashCollect' Where isnull(DocType ,'')='' and ID in (Select ID from RcvChqEvent where EventType='CC')");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='ChqReject' Where isnull(DocType ,'')='' and ID in (Select ID from RcvChqEvent where EventType='R')");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='ChqRefund' Where isnull(DocType ,'')='' and ID in (Select ID from RcvChqEvent where EventType='RF')");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='ChqReturn' Where isnull(DocType ,'')='' and ID in (Select ID from RcvChqEvent where EventType='RE')");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "PayChqEvent"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='ChqDraw' Where isnull(DocType ,'')='' and ID in (Select ID from PayChqEvent where EventType='D')");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='ChqCancel' Where isnull(DocType ,'')='' and ID in (Select ID from PayChqEvent where EventType='C')");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "WageCycle"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='WageCycle' Where isnull(DocType ,'')='' and ID in (Select ID from WageCycle)");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "InvDoc"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='GoodIn' Where isnull(DocType ,'')='' and ID in (Select ID from InvDoc where InvDocType = 1)");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='GoodOut' Where isnull(DocType ,'')='' and ID in (Select ID from InvDoc where InvDocType = 2)");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "InvReq"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='InvReqIn' Where isnull(DocType ,'')='' and ID in (Select ID from InvReq where InvReq_Type = 'GoodIn')");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='InvReqOut' Where isnull(DocType ,'')='' and ID in (Select ID from InvReq where InvReq_Type = 'GoodOut')");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDoc"))
            {
                // Several legacy short codes map to the same DocType, so a SaleDoc row with 'FI'
                // or 'si' becomes 'Invoice'.
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Invoice' Where isnull(DocType ,'')='' and ID in (Select ID from SaleDoc where SaleDoc_Type in ('Invoice', 'FI','si', 'DistribInvoice', 'ContractInvoice'))");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='RejectInvoice' Where isnull(DocType ,'')='' and ID in (Select ID from SaleDoc where SaleDoc_Type in ('RejectInvoice', 'FR','sr', 'DistribRejectInvoice'))");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Proforma' Where isnull(DocType ,'')='' and ID in (Select ID from SaleDoc where SaleDoc_Type in ('Proforma','sp'))");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='SaleOrder' Where isnull(DocType ,'')='' and ID in (Select ID from SaleDoc where SaleDoc_Type in ('SaleOrder','FO','so'))");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='DeliverySheet' Where isnull(DocType ,'')='' and ID in (Select ID from SaleDoc where SaleDoc_Type in ('DeliverySheet','sd'))");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseDoc"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='PurchaseInvoice' Where isnull(DocType ,'')='' and ID in (Select ID from PurchaseDoc where PurchaseDoc_Type in ('Invoice'))");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='PurchaseRejectInvoice' Where isnull(DocType ,'')='' and ID in (Select ID from PurchaseDoc where PurchaseDoc_Type in ('RejectInvoice'))");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='PurchaseOrder' Where isnull(DocType ,'')='' and ID in (Select ID from PurchaseDoc where PurchaseDoc_Type in ('PurchaseOrder'))");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "AssetDoc"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='DepreciationDoc' Where isnull(DocType ,'')='' and ID in (Select ID from AssetDoc where AssetDocType in ('DepreciationDoc'))");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='WastedDoc' Where isnull(DocType ,'')='' and ID in (Select ID from AssetDoc where AssetDocType in ('WastedDoc'))");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='AssetSaleDoc' Where isnull(DocType ,'')='' and ID in (Select ID from AssetDoc where AssetDocType in ('AssetSaleDoc'))");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='PurchaseDoc' Where isnull(DocType ,'')='' and ID in (Select ID from AssetDoc where AssetDocType in ('PurchaseDoc'))");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "ContractBill"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='ContractBill' Where isnull(DocType ,'')='' and ID in (Select ID from ContractBill)");
            }

            // Contract is mapped only when it also has its Contract_Type column, since both
            // statements filter on it.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "Contract") && DBOpr.FieldExist(HBFactory.Instance().Database, "Contract", "Contract_Type"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Contract' Where isnull(DocType ,'')='' and ID in (Select ID from Contract where Contract_Type='Cont')");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='ContractComplement' Where isnull(DocType ,'')='' and ID in (Select ID from Contract where Contract_Type='Comp')");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "Factor"))
            {
                // Each Factor type is split by DocKind: kind 1, or null, gets the plain name and
                // kind 2 gets the "Two" suffix. Other kinds stay empty. Because DocKind was
                // backfilled to 1 earlier, a null here is rare.
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='SaleOrder' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=-4) and isnull(DocKind,1)=1");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='SaleOrderTwo' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=-4) and isnull(DocKind,1)=2");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Proforma' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=-2) and isnull(DocKind,1)=1");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='ProformaTwo' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=-2) and isnull(DocKind,1)=2");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='PurchaseOrder' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=-1) and isnull(DocKind,1)=1");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='PurchaseOrderTwo' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=-1) and isnull(DocKind,1)=2");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Purchase' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=1) and isnull(DocKind,1)=1");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='PurchaseTwo' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=1) and isnull(DocKind,1)=2");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='RejectPurchase' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=2) and isnull(DocKind,1)=1");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='RejectPurchaseTwo' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=2) and isnull(DocKind,1)=2");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Sale' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=4) and isnull(DocKind,1)=1");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='SaleTwo' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=4) and isnull(DocKind,1)=2");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='RejectSale' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=8) and isnull(DocKind,1)=1");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='RejectSaleTwo' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=8) and isnull(DocKind,1)=2");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Decrease' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=16) and isnull(DocKind,1)=1");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='DecreaseTwo' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=16) and isnull(DocKind,1)=2");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Increase' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=32) and isnull(DocKind,1)=1");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='IncreaseTwo' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=32) and isnull(DocKind,1)=2");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Start' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=64) and isnull(DocKind,1)=1");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='StartTwo' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=64) and isnull(DocKind,1)=2");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='GoodIn' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=128) and isnull(DocKind,1)=1");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='GoodInTwo' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=128) and isnull(DocKind,1)=2");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='GoodOut' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=256) and isnull(DocKind,1)=1");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='GoodOutTwo' Where isnull(DocType ,'')='' and ID in (Select ID from Factor where FactorType=256) and isnull(DocKind,1)=2");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "PreFactor"))
            {
                // PreFactor rows get the same order and proforma types as Factor, without the
                // DocKind split.
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='SaleOrder' Where isnull(DocType ,'')='' and ID in (Select ID from PreFactor where PreFactorType=-4)");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Proforma' Where isnull(DocType ,'')='' and ID in (Select ID from PreFactor where PreFactorType=-2)");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='PurchaseOrder' Where isnull(DocType ,'')='' and ID in (Select ID from PreFactor where PreFactorType=-1)");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "SmallJournal"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='SmallJournal' Where isnull(DocType ,'')='' and ID in (Select ID from SmallJournal)");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "WheatRcvDoc"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='WheatRcvDoc' Where isnull(DocType ,'')='' and ID in (Select ID from WheatRcvDoc)");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "OrderTable"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='QFContract' Where isnull(DocType ,'')='' and ID in (Select ID from OrderTable where OrderType=1)");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='QFInvoice' Where isnull(DocType ,'')='' and ID in (Select ID from OrderTable where OrderType=2)");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "Bijak"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='Bijak' Where isnull(DocType ,'')='' and ID in (Select ID from Bijak)");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "TransferMem"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='TransferMem' Where isnull(DocType ,'')='' and ID in (Select ID from TransferMem)");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "CRcvRailroad"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set DocType='RcvRailroad' Where isnull(DocType ,'')='' and ID in (Select ID from CRcvRailroad)");
            }

            // Journals with bit 128 of JournalType set get ObjType 2. This must run before the
            // blanket update below, which sets every still-zero ObjType to 1.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "Journal"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set ObjType=" + Convert.ToString(2) + " Where IsNull(ObjType,0)=0 And ID In (Select ID From Journal Where (JournalType&128)<>0)");
            }
            // Any ObjType that is still null or 0 after the journal case becomes 1.
            DBOpr.DoNonQuerySQL("Update GenericDoc Set ObjType=" + Convert.ToString(1) + " Where IsNull(ObjType,0)=0");
            // برطرف نمودن حالتهاي قبل ايجاد فاصله تاريخ سند و تاريخ سطر سند در ردیفهای سند حسابداری
            DBOpr.DoNonQuerySQL(@"update i set i.ItemDate=g.DocDate from GenLdItem i inner join GenericDoc g on g.ID=i.DocID and g.DocDate<>i.ItemDate");

            // The count finds items whose date differs from their GenLd date, or whose GenLd kind
            // differs from the document kind. A GenLd of kind 1 holding a document of kind 3 is
            // accepted as a match. The repair runs only when the count is positive.
            if (Convert.ToInt32(DBOpr.GetSqlScaler(@"select count(*)  from GenLdItem i join GenericDoc g on i.DocID=g.id join GenLd l on i.GenLdID = l.id
                        where i.ItemDate <> l.[Date] or ( l.DocKind <> g.DocKind and not (l.DocKind = 1 and  g.DocKind = 3))")) > 0)
            {
                // This collects the distinct (date, kind) pairs of mismatched items. Because AND
                // binds before OR, the not-exists filter applies only to the kind-mismatch branch;
                // a date mismatch is listed whether or not a matching GenLd exists.
                var dates = DBOpr.ExecuteQuery(@"select distinct i.ItemDate, g.DocKind  from GenLdItem i join GenericDoc g on i.DocID=g.id join GenLd l on i.GenLdID = l.id
                        where i.ItemDate <> l.[Date] or ( l.DocKind <> g.DocKind and not (l.DocKind = 1 and  g.DocKind = 3))
                        and not exists (select * from GenLd l2 where l2.[Date] = i.ItemDate  and ( l2.DocKind = g.DocKind or (l2.DocKind = 1 and  g.DocKind = 3)))", false);
                // GetGenLd is called with this session for every collected pair, and the session
                // is committed once after the loop.
                DBSession tempSess = new DBSession(false, true);
                foreach (var g in dates.OfType<Object[]>())
                {
                    // Column 0 is the item date as a string, and column 1 is the document kind,
                    // cast straight to EDocKind.
                    string theDate = (string)g[0];
                    EDocKind theKind = (EDocKind)g[1];
                    GetGenLd(theDate, theKind, tempSess);
                }
                // After the commit, the relink below moves each item to a GenLd with the same date
                // and a compatible kind. It only finds GenLd rows that exist at that point.
                tempSess.Commit();
                // برطرف نمودن حالتهاي قبل ايجاد عدم همخوانی نوع سند حسابداری در تاريخ سطر سند و نوع سند حسابداری سند در سند های حسابداری
                DBOpr.DoNonQuerySQL(@"update i set GenLdID = l.id
                from GenLdItem i join GenericDoc g on i.DocID=g.id
                join GenLd l on l.[Date] = i.ItemDate and ( l.DocKind = g.DocKind or (l.DocKind = 1 and  g.DocKind = 3))
                where
                i.GenLdID <> l.id");
            }
            // An unnumbered item gets its position among its document's items, counted by ID.
            // Example: items with IDs 10, 12 and 15 in one document get RowNo 1, 2 and 3. The
            // count includes items that already had a RowNo.
            DBOpr.DoNonQuerySQL("update i1 set i1.RowNo=(select count(*)  from GenLdItem i2 where i2.DocID=i1.DocID and i2.ID<=i1.ID) from GenLdItem i1 where RowNo=0");

            //پر کردن فیلد آدرس و تلفن حسابهای بانکی با استفاده از مقادیر اشخاص شبکه کنترل
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "SubSb", "TelTest"))
            {
                // While the TelTest marker column exists, phone and address move from BankAccount
                // into SubSb, truncated to 50 and 500 characters.
                if (DBOpr.TableExist(HBFactory.Instance().Database, "BankAccount"))
                {
                    DBOpr.DoNonQuerySQL(@"update s set 
            s.Tel=SUBSTRING(isnull(b.Phone, ''), 1, 50) ,
            s.Address=SUBSTRING(isnull(b.Address, ''), 1, 500)
            from SubSb s inner join BankAccount b on s.id=b.id");
                    // The source columns are dropped right after the copy, so this block cannot
                    // run twice against the same data.
                    DBOpr.DoNonQuerySQL("alter table BankAccount drop column Phone");
                    DBOpr.DoNonQuerySQL("alter table BankAccount drop column Address");
                }



                // Person contact fields are copied only for SubSb rows with exactly one linked
                // Person. The left join on a second Person keeps rows where no other match was
                // found, so ambiguous links are skipped.
                if (DBOpr.TableExist(HBFactory.Instance().Database, "Person"))
                {
                    DBOpr.DoNonQuerySQL(@"update s set 
            s.Address=SUBSTRING(isnull(p.Address, ''), 1, 500),
            s.State=SUBSTRING(isnull(p.State, ''), 1, 50),
            s.City=SUBSTRING(isnull(p.City, ''), 1, 50),
            s.Tel=SUBSTRING(isnull(p.Tel, ''), 1, 50),
            s.Fax=SUBSTRING(isnull(p.Fax, ''), 1, 50),
            s.Mobile=SUBSTRING(isnull(p.Mobile, ''), 1, 50),
            s.Email=SUBSTRING(isnull(p.Email, ''), 1, 50),
            s.PostalCode=SUBSTRING(isnull(p.PostalCode, ''), 1, 15),
            s.SSN=SUBSTRING(isnull(p.SSN, ''), 1, 15)
            from SubSb s inner join Person p on s.id=p.SubSbID
            left outer join Person pp on s.id=pp.SubSbID and p.id <> pp.id
            where pp.id is null
        ");
                }
                // Dropping the marker makes the whole migration block above run at most once per
                // database.
                DBOpr.DoNonQuerySQL("alter table SubSb drop column TelTest");
            }

            // A null TTMSChapterType becomes 0, and a null TaxDeductionAmount becomes 0.
            DBOpr.DoNonQuerySQL("update account set TTMSChapterType=0 where TTMSChapterType is null");
            DBOpr.DoNonQuerySQL("update TTMSBase set TaxDeductionAmount = 0 where TaxDeductionAmount is null");
            //حذف بانک اطلاعاتی شهرها و استاني كه شبكه همگام استفاده ميكند
            if (DBOpr.TableExist(HBFactory.Instance().Database, "States"))
            {
                // The States table is dropped whenever it exists.
                DBOpr.DoNonQuerySQL("drop table States");
            }

            // کد مربوط به نوع ارز از پارامترهای سیستم دریافت و تعمیم داده می شود
            int currentCurrency = Instance().UseMultiCurrency ? (int)Instance().BaseCurrencyType : AppConfig.Instance(false).CultureIsFa ? 1 : 0;
            // The currency code is the base currency when multi-currency is on; otherwise it is 1
            // for a Persian culture and 0 for any other. For code 0 only null rows are filled,
            // because rows at 0 already hold the target. For a nonzero code, both null and 0 are
            // replaced.
            string set4type;
            set4type = currentCurrency == 0 ? string.Format("set CurrentCurrency = {0} where CurrentCurrency is null", currentCurrency)
                : string.Format("set CurrentCurrency = {0} where isnull(CurrentCurrency,0) = 0", currentCurrency);
            // Rows in the base currency get their currency amounts mirrored from Debit and Credit,
            // and ObjVer is bumped on each changed row. Example: with code 1, a row with Debit 500
            // and a null DebitCurrencyAmount gets 500 and ObjVer + 1. This must follow the
            // CurrentCurrency fill in the same batch, or newly filled rows would be missed.
            DBOpr.DoNonQuerySQL(string.Format(@"
                update SubSb set CurrencyType = 0 where CurrencyType  is null ;
                update Account set HasMultiCurrency = 0 where HasMultiCurrency  is null ;
                update GenericDoc {0};
                update GenLdItem {1};
                update GenLdItem set DebitCurrencyAmount = Debit, ObjVer = ObjVer + 1 where CurrentCurrency = {2} and isnull(DebitCurrencyAmount,0) <> Debit;
                update GenLdItem set CreditCurrencyAmount = Credit, ObjVer = ObjVer + 1 where CurrentCurrency = {3} and isnull(CreditCurrencyAmount,0) <> Credit;
            ", set4type, set4type, currentCurrency, currentCurrency));
            // JournalItem gets the same currency fill, but only when both the table and its
            // CurrentCurrency column exist.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "JournalItem") && DBOpr.FieldExist(HBFactory.Instance().Database, "JournalItem", "CurrentCurrency"))
            {
                DBOpr.DoNonQuerySQL(@"
                update JournalItem " + set4type + @";
            ");

            }

            // The RcvPay module tables get the same currency fill. Base-currency RcvPayDoc rows
            // then have BaseCurrencyAmount mirrored from Amount, with ObjVer bumped.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "RcvPay"))
            {
                DBOpr.DoNonQuerySQL(string.Format(@"
                update RcvSbjItem {0};
                update PaySbjItem {1};
                update RcvPayDoc {2};
                update RcvPayDoc set BaseCurrencyAmount = Amount, ObjVer = ObjVer + 1 where CurrentCurrency = {3} and isnull(BaseCurrencyAmount,0) <> Amount;
            ", set4type, set4type, set4type, currentCurrency));
            }
        }
    }
}
