/*
 * Wires the inventory module into the kernel and migrates its database. The static constructor
 * runs only when inventory is enabled in AppConfig; it chains a business handler and, on every
 * session start, registers a good-tree query task. The protected constructor runs once through
 * Instance() and registers the inventory document types, report footers and report views.
 * PreUpdateSchema applies table, column and constraint changes with raw SQL, while UpdateSchema
 * repairs existing rows, partly through NHibernate sessions. The remaining methods check the
 * current stock, can block renumbering of draft documents, and look up a good's latest unit
 * amount.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using NHibernate;

using Solvorio.Tree;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Good;
using Solvorio.AccessControl;

using Solvorio.Report;
using Newtonsoft.Json;
using System.Linq;
using System.Linq.Expressions;
using Solvorio.Resource;

using CalrenorExtensionMethods = Solvorio.Resource.CalrenorExtensionMethods;
namespace Solvorio.Inventory
{
    public partial class CInventoryMgr : IMgr
    {
        /// <summary>
        /// Runs once per process before the type is first used. When UseInventory is off it returns
        /// at once, so neither the business handler nor the query task is ever registered.
        /// </summary>
        static CInventoryMgr()
        {
            if (!AppConfig.Instance(false).UseInventory) return;

            CKernelMgr.SetNextBizCustomizeHandler(new InventoryBizHandler());

            // The handler runs on each SessionStarted event, so the "InvGoodTree" task is
            // registered again in every session. The task loads the user's good tree and casts
            // each item to IGoodNode, passing the node, leaf and biz types and CStock with it.
            AccessMgr.Instance().SessionStarted +=
                delegate(Object s, EventArgs e)
                {
                    HBFactory.Instance().RegisterQueryTask(
                        new QueryTask<IGoodNode>("InvGoodTree",
                        dbs => GoodFactory.GetTreeListForUser(dbs, null, null, false).Cast<IGoodNode>().ToList(),
                        GoodFactory.NodeType, GoodFactory.LeafType,
                        GoodFactory.BizType, typeof(CStock)));
                };
        }

        /// <summary>
        /// Only reachable through Instance(), so these registrations happen once per created
        /// instance.
        /// </summary>
        protected CInventoryMgr()
        {

            // Attaches an empty handler, so the event always has at least one subscriber.
            CurrentStockChanged +=
                delegate(Object s, EventArgs e)
                {
                };

            // GoodIn and GoodOut are both CInvDoc; each is registered with a prototype carrying
            // its InvDocType and a factory lambda that creates a new document of that type.
            CKernelMgr.Instance().RegisterDocInfo(
                new CInvDoc { InvDocType = EInvDocType.GoodIn },
                () => CInvDoc.New(EInvDocType.GoodIn, null, null, false));

            CKernelMgr.Instance().RegisterDocInfo(
                new CInvDoc { InvDocType = EInvDocType.GoodOut },
                () => CInvDoc.New(EInvDocType.GoodOut, null, null, false));

            CKernelMgr.Instance().RegisterDocInfo(
                () => CInvPricing.New());

            // Requests are registered by the type key from InvDocTypeFactory instead of by a
            // prototype object.
            CKernelMgr.Instance().RegisterDocInfo(
                 InvDocTypeFactory.InvReqInType,
                () => CInvReqBase.New(InvDocTypeFactory.InvReqInType, null, false));
       
            CKernelMgr.Instance().RegisterDocInfo(
                 InvDocTypeFactory.InvReqOutType,
                () => CInvReqBase.New(InvDocTypeFactory.InvReqOutType, null, false));

            // The factory's own document and reference registrations run after the built-in types
            // above.
            InvDocTypeFactory.RegisterDocInfos();
            InvDocTypeFactory.RegisterGoodDocRefInfos();

            RegisterReportFooter();
            RegisterReportViews();

        }

        /// <summary>
        /// Registers six footers in the "INVENTORY" group. Document report names join a prefix to
        /// the enum name, e.g. "rptInvDocQty" + GoodOut gives "rptInvDocQtyGoodOut". Request
        /// footers use "InvReq.GenericDoc" items and document footers use "InvDoc.GenericDoc".
        /// </summary>
        public void RegisterReportFooter()
        {
            Solvorio.Common.CReportFooter.Register("INVENTORY",
                "rptInvReqIn", CalrenorExtensionMethods.Translate("درخواست خريد كالا"), 
                "--------", Solvorio.Common.CReportFooter.GeneralFooterItems("InvReq.GenericDoc"));
            Solvorio.Common.CReportFooter.Register("INVENTORY",
                "rptInvReqOut", CalrenorExtensionMethods.Translate("درخواست كالا از انبار"), 
                "--------", Solvorio.Common.CReportFooter.GeneralFooterItems("InvReq.GenericDoc"));
            Solvorio.Common.CReportFooter.Register("INVENTORY",
                "rptInvDocPrc" + EInvDocType.GoodIn.ToString(), CalrenorExtensionMethods.Translate("رسيد ريالي انبار"),
                "--------", Solvorio.Common.CReportFooter.GeneralFooterItems("InvDoc.GenericDoc"));
            Solvorio.Common.CReportFooter.Register("INVENTORY",
                "rptInvDocPrc" + EInvDocType.GoodOut.ToString(), CalrenorExtensionMethods.Translate("حواله ريالي انبار"),
                "--------", Solvorio.Common.CReportFooter.GeneralFooterItems("InvDoc.GenericDoc"));
            Solvorio.Common.CReportFooter.Register("INVENTORY",
                "rptInvDocQty" + EInvDocType.GoodIn.ToString(), CalrenorExtensionMethods.Translate("رسيد مقداري انبار"),
                "--------", Solvorio.Common.CReportFooter.GeneralFooterItems("InvDoc.GenericDoc"));
            Solvorio.Common.CReportFooter.Register("INVENTORY",
                "rptInvDocQty" + EInvDocType.GoodOut.ToString(), CalrenorExtensionMethods.Translate("حواله مقداري انبار"),
                "--------", Solvorio.Common.CReportFooter.GeneralFooterItems("InvDoc.GenericDoc"));
        }


        #region schema

        /// <summary>
        /// Structural migration done with raw SQL, mostly guarded by existence checks or by the
        /// result of AddColumn. It reads Instance().InvPricingGoodOutDoc, so calling it creates the
        /// manager and runs the constructor's registrations.
        /// </summary>
        public static void PreUpdateSchema()
        {
            string dbName = HBFactory.Instance().Database;
            DBOpr.DropConstraints(dbName, "GoodGroupStock");
            DBOpr.DropConstraints(dbName, "Good");
            DBOpr.DropConstraints(dbName, "InvDocItem");
            DBOpr.DropConstraints(dbName, "InvDoc");

            // Each backfill runs only when AddColumn returns true, which ties the copy to the run
            // that creates the column. Order matters: Qty copies InputQty, so InputQty must be
            // filled first. Example: QtyIn 5, QtyOut 0 gives InputQty 5 and then Qty 5.
            if (DBOpr.AddColumn("InvDocItem", "InputQty", "FLOAT NULL")) 
                DBOpr.DoNonQuerySQL("UPDATE InvDocItem SET InputQty = QtyIn+QtyOut");
            if (DBOpr.AddColumn("InvDocItem", "Qty", "FLOAT NULL")) 
                DBOpr.DoNonQuerySQL("UPDATE InvDocItem SET Qty = InputQty");
            if (DBOpr.AddColumn("InvDocItem", "UnitID", "INT NULL")) 
                DBOpr.DoNonQuerySQL("UPDATE InvDocItem SET UnitID = IGood.UnitID from InvDocItem join IGood on InvDocItem.GoodID=IGood.ID");

            //<< 12080821-2: DocRef > InvReq 
            if (DBOpr.TableExist(HBFactory.Instance().Database, "InvDocRef") && !DBOpr.TableExist(HBFactory.Instance().Database, "InvReq"))
            {
                // Runs only while the old InvDocRef table exists and InvReq does not, so once the
                // renames succeed, later runs skip this block. The item table is renamed first,
                // then the header, then the item's foreign-key column.
                DBOpr.DoNonQuerySQL("exec sp_rename invdocrefitem, InvReqItem");
                DBOpr.DoNonQuerySQL("exec sp_rename InvDocRef, InvReq");
                DBOpr.DoNonQuerySQL("exec sp_rename 'invreqitem.invdocrefid' , 'InvReqID', 'COLUMN'");
                // The report-footer renames sit in an empty catch, so a failure there does not
                // stop the rest of the rename.
                try
                {
                    DBOpr.DoNonQuerySQL("update reportfooter set reportname='rptInvReqIn',xmlfooteritems=replace(xmlfooteritems,'InvDocRef.GenericDoc','InvReq.GenericDoc') Where reportname='rptInvDocRefGoodIn'");
                    DBOpr.DoNonQuerySQL("update reportfooter set reportname='rptInvReqOut',xmlfooteritems=replace(xmlfooteritems,'InvDocRef.GenericDoc','InvReq.GenericDoc') Where reportname='rptInvDocRefGoodOut'");
                }
                catch { }
                // The specific IN and OUT replacements must run before the generic one. Otherwise
                // 'INVDOCREF_IN' would become 'INVREQ_IN' instead of 'INVREQIN'.
                DBOpr.DoNonQuerySQL("update action set name=replace(name,'INVDOCREF_IN','INVREQIN') Where name like '%INVDOCREF_IN%'");
                DBOpr.DoNonQuerySQL("update action set name=replace(name,'INVDOCREF_OUT','INVREQOUT') Where name like '%INVDOCREF_OUT%'");
                DBOpr.DoNonQuerySQL("update action set name=replace(name,'INVDOCREF','INVREQ') Where name like '%INVDOCREF%'");

                // The new discriminator is filled from the old InvDocType: 1 becomes 'GoodIn' and
                // 2 becomes 'GoodOut'. The IDGuide class names below follow the same split.
                DBOpr.AddColumn("InvReq", "InvReq_Type", "nvarchar(50)");

                if (DBOpr.FieldExist(HBFactory.Instance().Database, "InvReq", "InvDocType"))
                {
                    DBOpr.DoNonQuerySQL("Update InvReq Set InvReq_Type='GoodIn' Where InvDocType=1");
                    DBOpr.DoNonQuerySQL("Update InvReq Set InvReq_Type='GoodOut' Where InvDocType=2");

                    DBOpr.DoNonQuerySQL("Update IDGuide Set ClassName='Solvorio.Inventory.CInvReqIn' Where ID In (Select ID From InvReq Where InvDocType=1)");
                    DBOpr.DoNonQuerySQL("Update IDGuide Set ClassName='Solvorio.Inventory.CInvReqOut' Where ID In (Select ID From InvReq Where InvDocType=2)");
                }
            }

            if (DBOpr.FieldExist(HBFactory.Instance().Database, "GenericDoc", "DocType"))
            {
                DBOpr.DoNonQuerySQL("update genericdoc set doctype='" + "InvReqIn" + "' Where doctype='GoodInReq'");
                DBOpr.DoNonQuerySQL("update genericdoc set doctype='" + "InvReqOut" + "' Where doctype='GoodOutReq'");
            }

            // GenericDoc class names are set only if the old InvDocType column still exists to
            // choose between CInvReqIn and CInvReqOut.
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "GenericDoc", "ClassName") && DBOpr.FieldExist(HBFactory.Instance().Database, "InvReq", "InvDocType"))
            {
                DBOpr.DoNonQuerySQL("Update GenericDoc Set ClassName='Solvorio.Inventory.CInvReqIn' Where ID In (Select ID From InvReq Where InvDocType=1)");
                DBOpr.DoNonQuerySQL("Update GenericDoc Set ClassName='Solvorio.Inventory.CInvReqOut' Where ID In (Select ID From InvReq Where InvDocType=2)");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "InvDocKindBizTypes"))
            {
                DBOpr.DoNonQuerySQL("Update InvDocKindBizTypes Set BizType='" + "InvReqIn" + "' Where BizType='GoodInReq'");
                DBOpr.DoNonQuerySQL("Update InvDocKindBizTypes Set BizType='" + "InvReqOut" + "' Where BizType='GoodOutReq'");
            }
            //>>
            DBOpr.DropConstraints(dbName, "InvReqItem");
            DBOpr.DropConstraints(dbName, "InvReq");


            // Same one-time backfill as for InvDocItem, applied to the renamed request items.
            if (DBOpr.AddColumn("InvReqItem", "InputQty", "FLOAT NULL"))
                DBOpr.DoNonQuerySQL("UPDATE InvReqItem SET InputQty = QtyIn+QtyOut");
            if (DBOpr.AddColumn("InvReqItem", "Qty", "FLOAT NULL"))
                DBOpr.DoNonQuerySQL("UPDATE InvReqItem SET Qty = InputQty");
            if (DBOpr.AddColumn("InvReqItem", "UnitID", "INT NULL"))
                DBOpr.DoNonQuerySQL("UPDATE InvReqItem SET UnitID = IGood.UnitID from InvReqItem join IGood on InvReqItem.GoodID=IGood.ID");

            // Seeds QtyComments from the GenericDoc comments of each document.
            if (DBOpr.AddColumn("InvDoc", "QtyComments", "nvarchar(255)"))
                DBOpr.DoNonQuerySQL("UPDATE InvDoc SET QtyComments = GenericDoc.Comments from InvDoc join GenericDoc on InvDoc.ID = GenericDoc.ID");

            // Pricing rows that have no GenericDoc row get one inserted, numbered within the year
            // of their PricingDate.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "InvPricing"))
            {
                string sqlStr;

                sqlStr = "select c.ID, c.ObjVer, c.PricingDate";
                sqlStr += " from InvPricing c where c.ID not in (select ID from GenericDoc) order by c.ID";

                IList rs = DBOpr.ExecuteQuery(sqlStr, false);
                if (rs.Count > 0)
                {
                    SqlSession dbs = new SqlSession();

                    int d = 0; int pricingYear = 0;
                    foreach (object[] fields in rs)
                    {
                        // The year is the first four characters of PricingDate, or 0 when the date
                        // is empty. Numbering restarts only when the year differs from the
                        // previous row's. Rows come in ID order, so years A, A, B, A get DocNo 1,
                        // 2, 1, 1.
                        var pYear = CalrenorOther.Empty(fields[2].ToString())
                            ? 0 : CalrenorOther.Val(fields[2].ToString().Substring(0, 4));
                        if (pricingYear != pYear) { d = 0; pricingYear = pYear; }

                        d += 1;

                        // Inserted with docstatus 2 and a translated comment. Single quotes in the
                        // date and the comment are doubled to keep the SQL literal intact.
                        sqlStr = "insert into genericdoc(id,objver,DocDate,docno,docstatus,comments)";
                        sqlStr = sqlStr + " values (" + fields[0].ToString();
                        sqlStr = sqlStr + " ," + fields[1].ToString();
                        sqlStr = sqlStr + " ,'" + fields[2].ToString().Replace("'", "''") + "'";
                        sqlStr = sqlStr + " ," + d.ToString();
                        sqlStr += " ,2";
                        sqlStr = sqlStr + ", '" + CalrenorExtensionMethods.Translate("قيمت گذاري حواله هاي انبار").Replace("'", "''") + "'";
                        sqlStr += ")";

                        // Every insert goes through one SqlSession and is committed once after the
                        // loop.
                        dbs.ExecuteNonQuerySQL(sqlStr);
                    }

                    dbs.Commit();
                } // if (rs.Count. ...

                // With InvPricingGoodOutDoc enabled, the migration stops with a CException when
                // any GenLdItem already belongs to a GoodOut document.
                if (Instance().InvPricingGoodOutDoc)
                {
                    if (DBOpr.ExecuteQuery("select top 1 ID from GenLdItem where DocID in (select ID from InvDoc where InvDocType = "
                            + ((int)EInvDocType.GoodOut).ToString() + ")", false).Count > 0)
                        throw new CException("Invalid Param PricingGoodOutDoc with existing InvGoodOut GenLdItems" + CalrenorOther.newline
                            + CalrenorExtensionMethods.Translate("لطفا با بخش پشتيباني شركت آلفا تماس بگيريد"));
                }
            }
            // Fills the new DocDate column from the GenericDoc that each pricing item's InvDocID
            // points to.
            if (DBOpr.AddColumn("InvPricingItem", "DocDate", "nvarchar(255)"))
                DBOpr.DoNonQuerySQL("UPDATE InvPricingItem SET InvPricingItem.DocDate = GenericDoc.DocDate from GenericDoc where InvPricingItem.InvDocID = GenericDoc.ID");

            if (DBOpr.TableExist(HBFactory.Instance().Database, "InvPricingItem"))
                DBOpr.DropConstraints(HBFactory.Instance().Database, "InvPricingItem");

            // Guarded by FieldExist rather than by AddColumn's result. Each document gets the sum
            // of its items' Qty; a document with no items gets NULL, since SUM over no rows is
            // NULL.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "InvDoc") &&
                !DBOpr.FieldExist(HBFactory.Instance().Database, "InvDoc", "PersistTotalQty"))
            {
                DBOpr.AddColumn("InvDoc", "PersistTotalQty", "float");
                DBOpr.DoNonQuerySQL("Update sd Set sd.PersistTotalQty=(Select Sum(i.Qty) From InvDocItem i Where i.InvDocID=sd.ID) From InvDoc sd");
            }
            
            if (DBOpr.TableExist(HBFactory.Instance().Database, "InvReq") &&
                !DBOpr.FieldExist(HBFactory.Instance().Database, "InvReq", "PersistTotalQty"))
            {
                DBOpr.AddColumn("InvReq", "PersistTotalQty", "float");
                DBOpr.DoNonQuerySQL("Update sd Set sd.PersistTotalQty=(Select Sum(i.Qty) From InvReqItem i Where i.InvReqID=sd.ID) From InvReq sd");
            }

            // When GoodGroupID is still present, it is dropped if InvDocKindID already exists;
            // otherwise it is renamed to InvDocKindID.
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "InvDocKindStock", "GoodGroupID")) {
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "InvDocKindStock", "InvDocKindID")) {
                    DBOpr.DoNonQuerySQL("Alter Table InvDocKindStock Drop Column GoodGroupID");
                }
                else {
                    DBOpr.DoNonQuerySQL("exec sp_rename 'InvDocKindStock.GoodGroupID', 'InvDocKindID', 'COLUMN'");
                }
            }

            // Existing document kinds default to copying data from their reference.
            if (DBOpr.AddColumn("InvDocKind", "CopyDataFromRef", "BIT")) 
                DBOpr.DoNonQuerySQL("UPDATE InvDocKind SET CopyDataFromRef = 1");
        }

        /// <summary>
        /// Data repair that runs after PreUpdateSchema's structural changes. Most steps are written
        /// so that rerunning finds nothing left to change.
        /// </summary>
        public void UpdateSchema()
        {
            // Actions are defined before any data is touched.
            DefineActions();
            DBOpr.DoNonQuerySQL("UPDATE IDGuide SET ClassName = 'Solvorio.Inventory.CInvDoc' Where ClassName='Solvorio.Book.CInvDoc'");
            // Draft documents (DocStatus 1) have QtyStatus capped at 2048. 2048 is the
            // quantity-confirmed status, which ReArrangePreCheck treats as not draft.
            DBOpr.DoNonQuerySQL("update i set i.QtyStatus = 2048 from InvDoc i inner join GenericDoc g on i.id=g.id where g.DocStatus=1 and i.QtyStatus > 2048");

            string dbName = HBFactory.Instance().Database;
            // Runs only while the legacy QtyIn column exists. It selects rows where InputQty is
            // null or 0 but QtyIn+QtyOut is not 0. InputQty is updated last because upCond tests
            // it; setting it first would leave the later updates with no rows to match. Any
            // exception in this block is swallowed.
            if (DBOpr.FieldExist(dbName, "InvDocItem", "QtyIn")) {
                try {
                    string upCond = "where isnull(InputQty,0) = 0 and (QtyIn+QtyOut) <> 0";
                    // The count is taken first so the three updates run only when matching rows
                    // exist.
                    if (Convert.ToInt32(DBOpr.GetSqlScaler("select count(*) from InvDocItem " + upCond)) > 0) {
                        DBOpr.DoNonQuerySQL("UPDATE InvDocItem SET UnitID = IGood.UnitID from InvDocItem join IGood on InvDocItem.GoodID=IGood.ID " + upCond);
                        DBOpr.DoNonQuerySQL("UPDATE InvDocItem SET Qty = QtyIn+QtyOut " + upCond);
                        DBOpr.DoNonQuerySQL("UPDATE InvDocItem SET InputQty = QtyIn+QtyOut " + upCond);
                    }
                    // The request items get the same repair, but only if InvReqItem also still has
                    // QtyIn.
                    if (DBOpr.FieldExist(dbName, "InvReqItem", "QtyIn") && Convert.ToInt32(DBOpr.GetSqlScaler("select count(*) from InvReqItem " + upCond)) > 0) {
                        DBOpr.DoNonQuerySQL("UPDATE InvReqItem SET UnitID = IGood.UnitID from InvReqItem join IGood on InvReqItem.GoodID=IGood.ID " + upCond);
                        DBOpr.DoNonQuerySQL("UPDATE InvReqItem SET Qty = QtyIn+QtyOut " + upCond);
                        DBOpr.DoNonQuerySQL("UPDATE InvReqItem SET InputQty = QtyIn+QtyOut " + upCond);
                    }
                } catch (Exception) { }
            } // if

            // Each stock with no UserGroup is saved again through CStock.Save.
            foreach (CStock stock in CStock.GetList())
            {
                if (stock.UserGroup == null) stock.Save();
            }

            // add default row numbers to invdoc items with no rowno
            DBSession dbSession0 = new DBSession(false, true);
            // Finds documents that have items but no item numbered 1, and renumbers them with
            // UpdateRowNos. The session is committed only when such documents exist and is closed
            // otherwise.
            string paramList0 = "select d from CInvDoc d where exists "
                                + "(select i.ID from CInvDocItem i where i.InvDoc.ID=d.ID) and not exists "
                                + "(select i.ID from CInvDocItem i where i.InvDoc.ID=d.ID and i.RowNo=1)";
            IList invDocs = dbSession0.GetList(paramList0);
            if (invDocs.Count > 0)
            {
                foreach (CInvDoc invDoc in invDocs)
                    invDoc.UpdateRowNos();
                dbSession0.Commit();
            }
            else { dbSession0.Close(); }
            // ~ UpdateRowNo

            // Add default general GoodLeaf to used goods
            DBSession dbSession = new DBSession(false, true);
            // Goods used in any inventory document or request item but not referenced by any leaf
            // each get a new leaf, created with a null parent, pointing to them.
            string paramList1 = "Select g From IGood g Where (g.ID In "
                                + "(Select i.Good.ID From CInvDocItem i) Or "
                                + "g.ID In (Select i.Good.ID From CInvReqItem i)) And "
                                + "g.ID Not In (Select l.BizRef.ID From " + GoodFactory.LeafType.ToString() + " l)";
            IList invGoods = dbSession.GetList(paramList1);
            if (invGoods.Count > 0)
            {
                foreach (IGood invGood in invGoods)
                {
                    IGoodLeaf invGoodLeaf = GoodFactory.NewLeaf(null, dbSession);
                    invGoodLeaf.BizRef = invGood;
                    dbSession.Save(invGoodLeaf);
                }
                dbSession.Commit();
            }
            else
            { dbSession.Close(); }
            // ~ Add default

            if (InvPricingGoodOutDoc) {
                // Retags pricing rows in GenericDoc and IDGuide as InvPricing when pricing of
                // GoodOut documents is enabled.
                DBOpr.DoNonQuerySQL("update GenericDoc set DocType='InvPricing', ClassName='Solvorio.Inventory.CInvPricing' where id in (select id from InvPricing)");
                DBOpr.DoNonQuerySQL("update IDGuide set ClassName='Solvorio.Inventory.CInvPricing' where id in (select id from InvPricing)");
            }

            // store plain good locations as a per-stock list
            DBSession dbSession2 = new DBSession(false, true);
            // Picks leaves whose good has a non-empty Location without '{', i.e. plain text and
            // not the JSON written below. This makes reruns skip goods already converted. Leaves
            // are grouped by parent node ID, with 0 for leaves that have no parent.
            var leafGroups = dbSession2.GetList<IInvGoodLeaf>("Select l From " + GoodFactory.LeafType?.ToString()
                    + " l Where IsNull(l.BizRef.Location, '')<>'' And Not l.BizRef.Location Like '%{%'")
                .GroupBy(l => ((IBizObject)l.Parent)?.ID ?? 0);
            foreach (var leafGroup in leafGroups)
            {
                // Collects the IDs of stocks attached to any node whose Path is a prefix of the
                // group's parent node path, i.e. to that node or one of its ancestors.
                var stockIDs = CPersistable.GetList<int>(dbSession2, new QueryParam
                {
                    Select = "s.ID",
                    From = GoodFactory.NodeType?.ToString() + " ivn join ivn.Stocks s",
                    Condition = string.Format("exists (select n.ID from {0} n where n.ID={1} and n.Path like ivn.Path+'%')",
                        GoodFactory.NodeType, leafGroup.Key)
                }, true).Distinct();
                // If no stock is found, the goods in this group keep their plain-text location.
                if (!stockIDs.Any()) continue;
                // The group is copied with ToList before goods are changed and saved.
                foreach (IInvGoodLeaf leaf in leafGroup.ToList())
                {
                    ((IInvGood)leaf.BizRef).Location = JsonConvert.SerializeObject(stockIDs.Select(sID =>
                    {
                        ViewModel stockLocation = new ViewModel();
                        stockLocation.Add("StockID", sID);
                        stockLocation.Add("Location", ((IInvGood)leaf.BizRef).Location);
                        return stockLocation;
                    }));
                    dbSession2.Save(leaf.BizRef);
                }
            }
            // Every converted good is saved in one session and committed together.
            dbSession2.Commit();

            if (UseInvTax) {
                // With inventory tax on, recomputes amount as round(InputQty*UnitAmount,2) where
                // the unit amount and the tax amount are nonzero and the stored amount differs.
                // Example: InputQty 3 and UnitAmount 2.5 set amount to 7.5.
                DBOpr.DoNonQuerySQL("update InvDocItem set amount = round(InputQty*UnitAmount,2)\r\n"
                    + "                               where isnull(UnitAmount,0) <> 0 \r\n"
                    + "                               and round(amount,2)<>round(InputQty*UnitAmount,2) \r\n"
                    + "                               and isnull(TaxAndTollAmount,0) <> 0");
            }

            // Replaces NULL flags on document kinds with 0.
            DBOpr.DoNonQuerySQL("update InvDocKind set  HasCenter=ISNULL(HasCenter, 0) , HasProject=ISNULL(HasProject, 0) , HasReceiver=ISNULL(HasReceiver, 0),   PricingByRef=ISNULL(PricingByRef , 0)");

            if (CGoodMgr.Instance().UsePacking) {
                // Qty is filled from InputQty before PackCount copies Qty, so items without
                // packing end with PackCount equal to their quantity.
                DBOpr.DoNonQuerySQL("update InvDocItem set Qty = InputQty where isnull(Qty,0)=0");
                DBOpr.DoNonQuerySQL("update InvDocItem set PackCount = Qty where isnull(PackCount,0)=0 and PackingID is null");
                DBOpr.DoNonQuerySQL("update InvReqItem set Qty = InputQty where isnull(Qty,0)=0");
                DBOpr.DoNonQuerySQL("update InvReqItem set PackCount = Qty where isnull(PackCount,0)=0 and PackingID is null");
            }

            // Copies the header AccountID to each item's Account2ID, then drops the column. The
            // field check keeps this to a single run.
            if (DBOpr.FieldExist(dbName, "InvDoc", "AccountID")) {
                DBOpr.DoNonQuerySQL("update i set i.Account2ID = d.AccountID  from InvDoc d  join InvDocItem i on i.InvDocID = d.id  where d.AccountID is not null");
                DBOpr.DoNonQuerySQL("Alter Table InvDoc Drop Column AccountID");
            }

            // Fills a missing InvDocID on pricing items from the document item they reference.
            DBOpr.DoNonQuerySQL("update pitem set pitem.InvDocID = item.InvDocID from InvPricingItem pitem, InvDocItem item"
                + " where pitem.InvDocItemID = item.ID"
                + " and pitem.InvDocID is null");

            // for versions <= 1.10.720, briefs might be stored as -1,0,1 in config; make brief by default
            if (Param.GetIntParam("BriefInvGenLds", true) > 0) {
                // Any positive stored value turns on both brief flags. The old parameter is then
                // deleted, so this conversion runs only once.
                BriefGenLdsInvGoodIn = true;
                BriefGenLdsInvGoodOut = true;
            }
            Param.DelParam("BriefInvGenLds");
        }


        public void CreateSchema()
        {
        }

        private static CInventoryMgr instance;
        /// <summary>
        /// Returns the cached manager when set; otherwise it creates one under the shared lock.
        /// Creation runs the constructor's registrations.
        /// </summary>
        public static CInventoryMgr Instance()
        {
            if (instance != null) return instance;
            lock (CalrenorOther.CalrenorLockObject) {
                return instance = new CInventoryMgr();
            }
        }

        // GoodFactory and InvDocTypeFactory: CInventoryMgr.Settings.cs holds them.
        private static IInvGoodFactory goodFactory;
        private static IInvDocTypeFactory invDocTypeFactory;
        
        private static Object invDocViewFactory;

        #endregion schema

        // CurrentStock, UseInvTax, InvPricingGoodOutDoc and BriefGenLdsInvGoodIn/Out: CInventoryMgr.Settings.cs holds them.

        #region invStocks
        public Tuple<bool, string> CheckCurrentStock()
        {
            // Returns (false, translated message) when no current stock is set, and (true, null)
            // otherwise.
            if (CurrentStock == null)
                return Tuple.Create(false,  CalrenorExtensionMethods.Translate("انبار جاري نامشخص است"));
            else
                return Tuple.Create(true, (string)null);
        }
        /// <summary>
        /// Item1 is tested first, so CurrentStock.SynchFolder is read only when a stock is set. A
        /// stock with an empty SynchFolder gives false with a message naming the stock; otherwise
        /// the first check's result is returned unchanged.
        /// </summary>
        public Tuple<bool, string> CheckCurrentStockHasSychSetting()
        {
            var checkStock = CheckCurrentStock();
            if (checkStock.Item1 && CalrenorOther.Empty(CurrentStock.SynchFolder))
                return Tuple.Create(false,  CalrenorExtensionMethods.Translate("در تعريف انبار {0} تنظيمات انتقال اطلاعات انجام نشده است", CurrentStock.Name));
            else return checkStock;
        }

        #endregion invStocks

        /// <summary>
        /// Renumbering of draft inventory documents is cancelled, with an exception, when any
        /// document at or after fromDoc's number in its range has the quantity-confirmed
        /// QtyStatus 2048.
        /// </summary>
        public void ReArrangePreCheck(IFinDoc fromDoc, bool draftOnly, CancelEventArgs e)
        {
            // Only draft-only renumbering of CInvDoc is checked; every other call returns without
            // effect.
            if (fromDoc is CInvDoc && draftOnly)
            {
                // Searches the document's number range for any CInvDoc numbered at or after
                // fromDoc with QtyStatus 2048. Example: renumbering from 10 while document 12 has
                // 2048 sets e.Cancel and then throws.
                if (CPersistable.Exist<CInvDoc>(Condition.Merge("{0}.GenericDoc.DocNo >= " + fromDoc.DocNo.ToString(), fromDoc.DocNoRangeCondition,
                                                    "{0}.QtyStatus=" + Convert.ToString(2048)),
                                                    null))
                {
                    e.Cancel = true;
                    throw new Exception(CalrenorExtensionMethods.Translate("حداقل يك رويداد بعد از شماره داده شده با وضعيت غير پيش نويس وجود دارد"));
                }
            }
        }

        /// <summary>
        /// Unit amount taken from received (GoodIn) documents; the GoodOut variant below differs
        /// only in the type passed.
        /// </summary>
        public double CalcUnitAmountByInvIn(NHibernate.ISession s, string xDate, int xGoodID, int xBarcodeID)
        {
            return CalcUnitAmount(s, xDate, xGoodID, xBarcodeID, (int)EInvDocType.GoodIn);
        }

        public double CalcUnitAmountByInvOut(NHibernate.ISession s, string xDate, int xGoodID, int xBarcodeID)
        {
            return CalcUnitAmount(s, xDate, xGoodID, xBarcodeID, (int)EInvDocType.GoodOut);
        }

        /// <summary>
        /// Aggregation للواحد محاسبه 
        /// از آخرين حواله حداقل تاييد شده آن كالا  گرفتني است    
        /// لذا  روزهاي بعد از موجودي صفر نيز لحاظ بشود 
        /// لذا از فاكتور استفاده نمي شود  
        /// </summary>
        /// <param name="xDate"></param>
        /// <param name="xGoodID"></param>
        /// <param name="xBarcodeID"></param>
        /// <param name="xInvDocType"></param>
        public double CalcUnitAmount(NHibernate.ISession s, string xDate, int xGoodID, int xBarcodeID, int xInvDocType)
        {
            // At least one of the good ID and the barcode ID must be positive.
            if (xGoodID <= 0 && xBarcodeID <= 0)
                throw new Exception(CalrenorExtensionMethods.Translate("شناسه كالا نامشخص است!"));
            // Takes UnitAmount from the first item when sorted by document date, then item ID,
            // both descending. Only documents with DocStatus at least 2, the requested InvDocType
            // and a DocDate condition built with xDate are searched. A positive barcode matches
            // Batch; otherwise the good must match with no batch. Example: good 15 with barcode 0
            // searches batchless items of good 15.
            double? retVal = CPersistable.Get<double?, CInvDocItem>(s, new QueryParam
            {
                Select = ("{0}.UnitAmount"),
                Condition = Condition.Merge(Condition.MakeNumericGreaterThanOrEqual(
                        "{0}.InvDoc.GenericDoc.DocStatus", 2)
                    , Condition.MakeNumeric("{0}.InvDoc.InvDocType", xInvDocType)
                    , Condition.Make("{0}.InvDoc.GenericDoc.DocDate", string.Empty, xDate)
                    , xBarcodeID > 0 ? Condition.MakeNumeric("{0}.Batch", xBarcodeID) :
                                       Condition.Merge(Condition.MakeNumeric("{0}.Good", xGoodID), "{0}.Batch is null")
                    ) + " order by {0}.InvDoc.GenericDoc.DocDate desc, {0}.ID desc"
            });
            // Both a missing value and a zero count as not found. The message names the pair as
            // "good-barcode", e.g. "15-0", with the date.
            if (retVal == null || retVal == 0)
                throw new Exception(CalrenorExtensionMethods.Translate("بهاي واحد كالا انبار با شناسه " +
                    "{0} تا تاريخ {1} يافته نشد!", string.Format("{0}-{1}", xGoodID, xBarcodeID), xDate));
            return retVal.Value;
        }
    }
}
