/*
 * Moves person data out of separate Customer, Vendor and WheatSupplier tables and their trees into
 * the shared Person and PersonTree tables, using raw SQL Server statements run through DBOpr and,
 * for the SubSb step, a DBSession's NHibernate session. PreUpdateSchema has to run first: while
 * the old tables still exist, it drops constraints on each dependent table and rewrites stored
 * Customer, Vendor and WheatSupplier ids into Person ids. UpdateSchema then copies the old columns
 * onto Person and rebuilds each tree in PersonTree with fresh IdGuide ids. It renames each of the
 * six migrated tables with an XxOld prefix so later runs skip them. After that it rebuilds tree
 * paths, splits persons who are both vendor and customer, and fills missing SubSb ids from
 * parameters.
 */
using Solvorio.Common;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using System;
using System.Collections.Generic;

namespace Solvorio.SibPerson {
    /// <summary>
    /// Holds the person migration steps and keeps no state besides the shared instance, so what
    /// each method does depends only on what the database currently contains.
    /// </summary>
    public class CSibPersonMgr{
        /// <summary>
        /// Set lazily by Instance and returned to every later caller; nothing resets it.
        /// </summary>
        private static CSibPersonMgr instance = null;

        /// <summary>
        /// Declares no configuration parameters: the list stays empty, so callers get a zero-length
        /// array rather than null.
        /// </summary>
        public static ParamConfig[] GetParams()
        {
            List<ParamConfig> configs = new List<ParamConfig>();
            return configs.ToArray();
        }
        public void PreUpdateSchema() {
            #region Customer
            // Every block in this region needs the old Customer table under its original name.
            // Once UpdateSchema renames it, the whole region does nothing.
            bool bOldCustomerExists = DBOpr.TableExist(HBFactory.Instance().Database, "Customer");
            if (bOldCustomerExists && DBOpr.TableExist(HBFactory.Instance().Database, "CustomerTree"))
            {
                // Constraints are dropped before the rewrite because afterwards BizRefID holds
                // Person ids, not Customer ids. For example, a leaf with BizRefID 7 whose Customer
                // row 7 has PersonID 42 ends up with 42. Rows with no matching Customer keep their
                // value.
                DBOpr.DropConstraints(HBFactory.Instance().Database, "CustomerTree");
                DBOpr.DoNonQuerySQL(@"Update t Set t.BizRefID=c.PersonID From CustomerTree t, Customer c Where t.BizRefID=c.ID");
            }
            if (bOldCustomerExists && DBOpr.TableExist(HBFactory.Instance().Database, "SaleDoc"))
            {
                // Sale documents get the same CustomerID rewrite, and the tables that follow
                // repeat this pattern one table at a time.
                DBOpr.DropConstraints(HBFactory.Instance().Database, "SaleDoc");
                DBOpr.DoNonQuerySQL(@"Update sd Set sd.CustomerID=c.PersonID From SaleDoc sd, Customer c Where sd.CustomerID=c.ID");
            }
            if (bOldCustomerExists && DBOpr.TableExist(HBFactory.Instance().Database, "Contract"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "Contract");
                DBOpr.DoNonQuerySQL(@"Update sd Set sd.CustomerID=c.PersonID From Contract sd, Customer c Where sd.CustomerID=c.ID");
            }
            if (bOldCustomerExists && DBOpr.TableExist(HBFactory.Instance().Database, "PortPermitItem"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "PortPermitItem");
                DBOpr.DoNonQuerySQL(@"Update sd Set sd.CustomerID=c.PersonID From PortPermitItem sd, Customer c Where sd.CustomerID=c.ID");
            }
            if (bOldCustomerExists && DBOpr.TableExist(HBFactory.Instance().Database, "StoringWheatDocExport"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "StoringWheatDocExport");
                DBOpr.DoNonQuerySQL(@"Update sd Set sd.CustomerID=c.PersonID From StoringWheatDocExport sd, Customer c Where sd.CustomerID=c.ID");
            }
            if (bOldCustomerExists && DBOpr.TableExist(HBFactory.Instance().Database, "MotherOrder"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "MotherOrder");
                DBOpr.DoNonQuerySQL(@"Update sd Set sd.CustomerID=c.PersonID From MotherOrder sd, Customer c Where sd.CustomerID=c.ID");
            }
            // These three checks test for the CustomerID column rather than the table, so a table
            // that exists without that column is left alone.
            if (bOldCustomerExists && DBOpr.FieldExist(HBFactory.Instance().Database, "WheatDoc", "CustomerID"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "WheatDoc");
                DBOpr.DoNonQuerySQL(@"Update pd Set pd.CustomerID=c.PersonID From WheatDoc pd, Customer c Where pd.CustomerID=c.ID");
            }
            if (bOldCustomerExists && DBOpr.FieldExist(HBFactory.Instance().Database, "PreFactor", "CustomerID"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "PreFactor");
                DBOpr.DoNonQuerySQL(@"Update pd Set pd.CustomerID=c.PersonID From PreFactor pd, Customer c Where pd.CustomerID=c.ID");
            }
            if (bOldCustomerExists && DBOpr.FieldExist(HBFactory.Instance().Database, "Factor", "CustomerID"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "Factor");
                DBOpr.DoNonQuerySQL(@"Update pd Set pd.CustomerID=c.PersonID From Factor pd, Customer c Where pd.CustomerID=c.ID");
            }
            // Constraints on Customer itself are dropped last, after every referencing table has
            // been rewritten while the Customer rows were still there to join against.
            if (bOldCustomerExists)
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "Customer");
            }
            #endregion
            #region Vendor
            // Same scheme for Vendor: tree leaves and purchase documents switch from Vendor ids to
            // that vendor's Person id.
            bool bOldVendorExists = DBOpr.TableExist(HBFactory.Instance().Database, "Vendor");
            if (bOldVendorExists && DBOpr.TableExist(HBFactory.Instance().Database, "VendorTree"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "VendorTree");
                DBOpr.DoNonQuerySQL(@"Update t Set t.BizRefID=v.PersonID From VendorTree t, Vendor v Where t.BizRefID=v.ID");
            }
            if (bOldVendorExists && DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseDoc"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "PurchaseDoc");
                DBOpr.DoNonQuerySQL(@"Update pd Set pd.VendorID=v.PersonID From PurchaseDoc pd, Vendor v Where pd.VendorID=v.ID");
            }
            if (bOldVendorExists)
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "Vendor");
            }

            #endregion
            #region WheatSupplier
            // Same scheme for WheatSupplier, across its tree and every document table that stores
            // a wheat supplier id.
            bool bOldWheatSupplierExists = DBOpr.TableExist(HBFactory.Instance().Database, "WheatSupplier");
            if (bOldWheatSupplierExists && DBOpr.TableExist(HBFactory.Instance().Database, "WheatSupplierTree"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "WheatSupplierTree");
                DBOpr.DoNonQuerySQL(@"Update t Set t.BizRefID=v.PersonID From WheatSupplierTree t, WheatSupplier v Where t.BizRefID=v.ID");
            }
            // BagInvDoc must have both the table and its WheatSupplierID column before the rewrite
            // runs.
            if (bOldWheatSupplierExists && DBOpr.TableExist(HBFactory.Instance().Database, "BagInvDoc") && DBOpr.FieldExist(HBFactory.Instance().Database, "BagInvDoc", "WheatSupplierID"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "BagInvDoc");
                DBOpr.DoNonQuerySQL(@"Update pd Set pd.WheatSupplierID=v.PersonID From BagInvDoc pd, WheatSupplier v Where pd.WheatSupplierID=v.ID");
            }
            if (bOldWheatSupplierExists && DBOpr.TableExist(HBFactory.Instance().Database, "StoringWheatDocExport"))
            {
                // The Customer region can also touch this table; that block rewrote CustomerID,
                // while this one rewrites WheatSupplierID.
                DBOpr.DropConstraints(HBFactory.Instance().Database, "StoringWheatDocExport");
                DBOpr.DoNonQuerySQL(@"Update pd Set pd.WheatSupplierID=v.PersonID From StoringWheatDocExport pd, WheatSupplier v Where pd.WheatSupplierID=v.ID");
            }
            if (bOldWheatSupplierExists && DBOpr.TableExist(HBFactory.Instance().Database, "WheatRcvDoc"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "WheatRcvDoc");
                DBOpr.DoNonQuerySQL(@"Update pd Set pd.WheatSupplierID=v.PersonID From WheatRcvDoc pd, WheatSupplier v Where pd.WheatSupplierID=v.ID");
            }
            if (bOldWheatSupplierExists && DBOpr.TableExist(HBFactory.Instance().Database, "WheatDoc"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "WheatDoc");
                DBOpr.DoNonQuerySQL(@"Update pd Set pd.WheatSupplierID=v.PersonID From WheatDoc pd, WheatSupplier v Where pd.WheatSupplierID=v.ID");
            }
            if (bOldWheatSupplierExists && DBOpr.TableExist(HBFactory.Instance().Database, "Cargo"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "Cargo");
                // Cargo keeps the reference in PersonID, which at this point still holds a
                // WheatSupplier id and is mapped to that supplier's Person id.
                DBOpr.DoNonQuerySQL(@"Update pd Set pd.PersonID=v.PersonID From Cargo pd, WheatSupplier v Where pd.PersonID=v.ID");
            }
            // Checked by its WheatSupplierID column, like the column checks in the Customer
            // region.
            if (bOldWheatSupplierExists && DBOpr.FieldExist(HBFactory.Instance().Database, "PortPermitItem", "WheatSupplierID"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "PortPermitItem");
                DBOpr.DoNonQuerySQL(@"Update pd Set pd.WheatSupplierID=v.PersonID From PortPermitItem pd, WheatSupplier v Where pd.WheatSupplierID=v.ID");
            }
            if (bOldWheatSupplierExists)
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "WheatSupplier");
            }
            #endregion

        }
        /// <summary>
        /// Must run after PreUpdateSchema. Each region acts only while its old table still has its
        /// original name and renames that table at the end. A second run therefore skips the
        /// migrations and the path rebuild, and repeats only the split check and the SubSb fill.
        /// </summary>
        public void UpdateSchema()
        {
            // Set by any tree migration and read by the path rebuild further down.
            bool bNeedStoreFunction = false;

            #region Customer
            if (DBOpr.TableExist(HBFactory.Instance().Database, "Customer"))
            {
                // Copies the customer fields onto the Person row that its PersonID points to and
                // marks that row as 'Person'. Customers with no matching Person row are not
                // carried over.
                DBOpr.DoNonQuerySQL("Update p Set p.Person_Type='Person', p.IsIdle=c.IsIdle, p.Code=c.Code, p.AccountNo=c.AccountNo, p.CreditAmount=c.CreditAmount, p.DiscountPercent=c.DiscountPercent, p.Comments=c.Comments, p.DeliveryAddress=c.DeliveryAddress From Person p, Customer c Where p.ID=c.PersonID");
                // Each optional column below is copied only where this database has it.
                // Customer_Type, when present, overrides the 'Person' type set just above, so it
                // must come after that update.
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "Customer", "Customer_Type"))
                {
                    DBOpr.DoNonQuerySQL("Update p Set p.Person_Type=c.Customer_Type From Person p, Customer c Where p.ID=c.PersonID");
                }
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "Customer", "CookingType"))
                {
                    // Fields that only customers have go into Person's generic slots. CookingType,
                    // BakeryCode, IdentificationCode, LicenseNo and LicenseExpireDate fill Vals0
                    // to Vals4, and IsRural fills Valb0.
                    DBOpr.DoNonQuerySQL("Update p Set p.Vals0=c.CookingType From Person p, Customer c Where p.ID=c.PersonID");
                }
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "Customer", "BakeryCode"))
                {
                    DBOpr.DoNonQuerySQL("Update p Set p.Vals1=c.BakeryCode From Person p, Customer c Where p.ID=c.PersonID");
                }
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "Customer", "IdentificationCode"))
                {
                    DBOpr.DoNonQuerySQL("Update p Set p.Vals2=c.IdentificationCode From Person p, Customer c Where p.ID=c.PersonID");
                }
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "Customer", "LicenseNo"))
                {
                    DBOpr.DoNonQuerySQL("Update p Set p.Vals3=c.LicenseNo From Person p, Customer c Where p.ID=c.PersonID");
                }
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "Customer", "LicenseExpireDate"))
                {
                    DBOpr.DoNonQuerySQL("Update p Set p.Vals4=c.LicenseExpireDate From Person p, Customer c Where p.ID=c.PersonID");
                }
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "Customer", "IsRural"))
                {
                    DBOpr.DoNonQuerySQL("Update p Set p.Valb0=c.IsRural From Person p, Customer c Where p.ID=c.PersonID");
                }
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "Customer", "SubscriptionNo"))
                {
                    DBOpr.DoNonQuerySQL("Update p Set p.SubscriptionNo=c.SubscriptionNo From Person p, Customer c Where p.ID=c.PersonID");
                }
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "Customer", "WorkTypeID"))
                {
                    DBOpr.DoNonQuerySQL("Update p Set p.WorkTypeID=c.WorkTypeID From Person p, Customer c Where p.ID=c.PersonID");
                }
                // Replaces the stored market customer id with that customer's Person id, so it
                // must run before the rename. If no Customer row has that id, the subquery yields
                // NULL and PValue becomes NULL.
                DBOpr.DoNonQuerySQL("Update Param Set PValue = (Select PersonID From Customer Where id = PValue) Where PKey = 'MarketCustomerID'");
                // Renaming instead of dropping keeps the data: the sale price step below reads
                // XxOldCustomer, and the new name stops this region from running again.
                DBOpr.DoNonQuerySQL("EXEC sp_rename    @objname = 'Customer',    @newname = 'XxOldCustomer'");

            }
            // Moves the customer hierarchy into PersonTree in one SQL batch. The orphan filter
            // relies on BizRefID already holding Person ids from PreUpdateSchema. Leaves whose
            // BizRefID matches no Person are not copied, but they still get a map entry and an
            // IdGuide row. The three group and node ids kept in Param are remapped from old to new
            // tree ids, and the table is renamed last.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "CustomerTree"))
            {
                // New ids start past the current IdGuide maximum. With max(id) 500, @maxid is 501
                // and ROW_NUMBER starts at 1, so the old rows in id order get 502, 503 and so on,
                // inserted with identity_insert on. Parents are linked through the map. A root's
                // null parent becomes 0, which matches no entry unless an old row has id 0, so
                // roots keep a null parentid. Paths stay null until the rebuild below.
                DBOpr.DoNonQuerySQL(
                @"
				declare @idmap table  ( oldid int not null, id int not null,  isleaf bit ); 
				declare @maxid as int 
				set @maxid=(select max(id) from idguide)+1
				insert into @idmap select id as oldid, @maxid+row_number() OVER (order by id asc) as id, case when bizrefid is null then 0 else 1 end as isleaf from customertree 
				set identity_insert idguide on
				insert into  idguide(id, classname, createdate) select id, case isleaf when 0 then 'Solvorio.SibPerson.CCustomerNode' else 'Solvorio.SibPerson.CCustomerLeaf' end,getdate() from @idmap
				set identity_insert idguide off

                insert into persontree(id, objver, node_type, name, path, isidle, code, comments, parentid, bizrefid, persontype, subsbid)
                select idg.id, objver, t.Node_Type, name, null, isidle, code, comments, null, bizrefid, persontype, subsbid 
                from @idmap idg, CustomerTree t where idg.oldid=t.id and t.id not in (select id from CustomerTree where node_type='CustomerLeaf' and isnull(bizrefid,0) not in (select id from person))

                update t set t.parentid=tt.parentid from persontree t,
                (select idg1.id as id, idg2.id as parentid from @idmap idg1, @idmap idg2, customertree ogt where idg1.oldid=ogt.id and idg2.oldid=isnull(ogt.parentid,0)) tt 
                where t.id=tt.id

                Update Param Set PValue=(Select id From @idmap Where oldid=PValue) Where PKey='GhaleCustomerGroupID'
                Update Param Set PValue=(Select id From @idmap Where oldid=PValue) Where PKey='GhaleFreeCustomerGroupID'
                Update Param Set PValue=(Select id From @idmap Where oldid=PValue) Where PKey='MarketCustomerNodeID'
            
                EXEC sp_rename    @objname = 'CustomerTree',    @newname = 'XxOldCustomerTree'");

                // fill customersaleprice from the old customers
                if (DBOpr.TableExist(HBFactory.Instance().Database, "CustomerSalePrice") && DBOpr.TableExist(HBFactory.Instance().Database, "XxOldCustomer"))
                {
                    // Each old customer with a sale price gets a CustomerSalePrice row that reuses
                    // the old customer id. The row is tied to the first PersonTree row whose
                    // BizRefID equals that customer's PersonID, with no ordering among several
                    // matches; if there is none, the node id is NULL.
                    DBOpr.DoNonQuerySQL(@"Insert into CustomerSalePrice(id, objver, customernodeid, salepriceid) select id, 1, (select top 1 id from persontree where bizrefid=personid), salepriceid from XxOldCustomer where salepriceid is not null");
                }
                
                bNeedStoreFunction = true;
            }

            #endregion

            #region Vendor
            // Same field copy for vendors, followed by the rename that stops this region from
            // running again.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "Vendor"))
            {
                // The Person type depends on AppConfig's UseChabok flag: 'SibPerson' when set,
                // otherwise 'Vendor'. Vendors carry DebitAmount where customers carry
                // CreditAmount.
                DBOpr.DoNonQuerySQL(@"Update p Set p.Person_Type='" + ((AppConfig.Instance().UseChabok) ? "SibPerson" : "Vendor") + "', p.IsIdle=v.IsIdle, p.Code=v.Code, p.AccountNo=v.AccountNo, p.DebitAmount=v.DebitAmount, p.DiscountPercent=v.DiscountPercent, p.Comments=v.Comments From Person p, Vendor v Where p.ID=v.PersonID");
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "Vendor", "ActivityField"))
                {
                    DBOpr.DoNonQuerySQL(@"Update p Set p.ActivityField=v.ActivityField From Person p, Vendor v Where p.ID=v.PersonID");
                }
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "Vendor", "IsForeign"))
                {
                    DBOpr.DoNonQuerySQL(@"Update p Set p.IsForeign=v.IsForeign From Person p, Vendor v Where p.ID=v.PersonID");
                }
                DBOpr.DoNonQuerySQL("EXEC sp_rename    @objname = 'Vendor',    @newname = 'XxOldVendor'");
            }


            // Same batch as the customer tree, with vendor class names and no Param ids to remap.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "VendorTree"))
            {
                DBOpr.DoNonQuerySQL(
                @"
				declare @idmap table  ( oldid int not null, id int not null,  isleaf bit ); 
				declare @maxid as int 
				set @maxid=(select max(id) from idguide)+1
				insert into @idmap select id as oldid, @maxid+row_number() OVER (order by id asc) as id, case when bizrefid is null then 0 else 1 end as isleaf from vendortree 
				set identity_insert idguide on
				insert into  idguide(id, classname, createdate) select id, case isleaf when 0 then 'Solvorio.SibPerson.CVendorNode' else 'Solvorio.SibPerson.CVendorLeaf' end,getdate() from @idmap
				set identity_insert idguide off

                insert into persontree(id, objver, node_type, name, path, isidle, code, comments, parentid, bizrefid, persontype, subsbid)
                select idg.id, objver, t.Node_Type, name, null, isidle, code, comments, null, bizrefid, persontype, subsbid
                from @idmap idg, VendorTree t where idg.oldid=t.id and t.id not in (select id from VendorTree where node_type='VendorLeaf' and isnull(bizrefid,0) not in (select id from person))

                update t set t.parentid=tt.parentid from persontree t,
                (select idg1.id as id, idg2.id as parentid from @idmap idg1, @idmap idg2, vendortree ogt where idg1.oldid=ogt.id and idg2.oldid=isnull(ogt.parentid,0)) tt 
                where t.id=tt.id
            
                EXEC sp_rename    @objname = 'VendorTree',    @newname = 'XxOldVendorTree'
");
                bNeedStoreFunction = true;
            }

            #endregion
            #region WheatSupplier
            // Wheat suppliers become Persons typed 'Vendor' whatever UseChabok says, so they join
            // the vendor side.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "WheatSupplier"))
            {
                DBOpr.DoNonQuerySQL(@"Update p Set p.Person_Type='Vendor', p.IsIdle=v.IsIdle, p.Code=v.Code, p.AccountNo=v.AccountNo, p.DiscountPercent=v.DiscountPercent, p.Comments=v.Comments From Person p, WheatSupplier v Where p.ID=v.PersonID");
                DBOpr.DoNonQuerySQL("EXEC sp_rename    @objname = 'WheatSupplier',    @newname = 'XxOldWheatSupplier'");
            }


            if (DBOpr.TableExist(HBFactory.Instance().Database, "WheatSupplierTree"))
            {
                // Merges wheat supplier nodes into the vendor hierarchy. IdGuide gets vendor class
                // names, 'WheatSupplierNode' becomes 'VendorNode', and any other node type becomes
                // 'VendorLeaf'. Id mapping, orphan filtering and parent linking work as in the
                // customer tree.
                DBOpr.DoNonQuerySQL(
                 @"
				declare @idmap table  ( oldid int not null, id int not null,  isleaf bit ); 
				declare @maxid as int 
				set @maxid=(select max(id) from idguide)+1
				insert into @idmap select id as oldid, @maxid+row_number() OVER (order by id asc) as id, case when bizrefid is null then 0 else 1 end as isleaf from WheatSupplierTree 
				set identity_insert idguide on
				insert into  idguide(id, classname, createdate) select id, case isleaf when 0 then 'Solvorio.SibPerson.CVendorNode' else 'Solvorio.SibPerson.CVendorLeaf' end,getdate() from @idmap
				set identity_insert idguide off

                insert into persontree(id, objver, node_type, name, path, isidle, code, comments, parentid, bizrefid, persontype, subsbid)
                select idg.id, objver, case t.Node_Type when 'WheatSupplierNode' then 'VendorNode' else 'VendorLeaf' end, name, null, isidle, code, comments, null, bizrefid, persontype, subsbid
                from @idmap idg, WheatSupplierTree t where idg.oldid = t.id and t.id not in (select id from WheatSupplierTree where node_type='WheatSupplierLeaf' and isnull(bizrefid,0) not in (select id from person))

                update t set t.parentid = tt.parentid from persontree t,
                (select idg1.id as id, idg2.id as parentid from @idmap idg1, @idmap idg2, WheatSupplierTree ogt where idg1.oldid = ogt.id and idg2.oldid = isnull(ogt.parentid, 0)) tt
                     where t.id = tt.id

                EXEC sp_rename    @objname = 'WheatSupplierTree',    @newname = 'XxOldWheatSupplierTree'");

                bNeedStoreFunction = true;
            }
            #endregion
            #region Path
            // Rebuilds Path over the whole PersonTree, including rows from earlier runs. Each root
            // is reset to 'id/', then each pass fills every child with a null path whose parent
            // already has one. With root 502 and child 503, the first pass gives '502/503/'. The
            // loop stops when a pass finds no such child. Children that already had a path keep
            // it, and nodes never reached from a root keep a null path.
            if (bNeedStoreFunction)
            {
                DBOpr.DoNonQuerySQL(
@"declare
                @id int,
                @cnt int,
                @cpath nvarchar(255),
                @ppath nvarchar(255)
                begin
                set @id=0
                update persontree set [path]=convert(nvarchar, id)+'/' where parentid is null
                while(1=1)
                begin
                select @cnt=count(c.id) from persontree c inner join persontree p on c.parentid=p.id and c.[Path] is null and p.[Path] is not null
                if(@cnt <= 0 )
                break
           		update c set c.[Path]=p.[Path]+convert(varchar,c.id)+'/' from persontree c inner join persontree p on c.parentid=p.id and c.[Path] is null and p.[Path] is not null
                end
                end");
            }

            #endregion

            #region Vendor and Customer
            // Looks for any Person referenced by both a VendorLeaf and a CustomerLeaf.
            // GetSqlScaler gives null when there is none, and the split is then skipped.
            if (DBOpr.GetSqlScaler("select top 1 id from person where id in (select bizrefid from PersonTree where Node_Type='VendorLeaf') and  id in (select bizrefid from PersonTree where Node_Type='CustomerLeaf')") != null)
            {
                // Splits each such Person. The original keeps its id as the customer and is
                // retyped 'FlourCustomer'. A copy gets a new id past the IdGuide maximum, is typed
                // 'Vendor' and gets a CVendor IdGuide entry. Vendor leaves and the listed wheat
                // supplier columns are repointed to the copy; Weighing and Cargo move only rows
                // whose good has GoodType 2. Afterwards no Person is shared, so later runs skip
                // this block.
                DBOpr.DoNonQuerySQL(
                    @"declare @idmap table  ( oldid int not null, id int not null ); 
                    declare @maxid as int 
                    set @maxid=(select max(id) from idguide)+1
                    insert into @idmap select id as oldid, @maxid+row_number() OVER (order by id asc) as id from person where id in (select bizrefid from PersonTree where Node_Type='VendorLeaf') and  id in (select bizrefid from PersonTree where Node_Type='CustomerLeaf')
                    set identity_insert idguide on
                    insert into  idguide(id, classname, createdate) select id, 'Solvorio.SibPerson.CVendor', getdate() from @idmap
                    set identity_insert idguide off
  
                    update person set person_type='FlourCustomer' where id in 
                    (select oldid from @idmap)

                    insert into person (id,objver,address,state,city,tel,fax,mobile,email,postalcode,subsbid,person_type,BirthDate,DadName,FName,LName,Gender,SSN,title,IdNo,RegisterPlace,IsForeign,CompanyName,OrgType,Activity,RegisterDate,RegisterNo,ChiefName,ChiefTel,CommercialManagerName,CommercialManagerTel,OperationManagerName,OperationManagerTel,FinancialManagerName,FinancialManagerTel,HCForoushandeType1Code,HCKharidarType1Code,TelCode,EconomicalCode,PersonType,IsIdle,Code,Comments,AccountNo,DiscountPercent,CreditAmount,DebitAmount,ActivityField,CookingType,BakeryCode)
                    select idm.id,objver,address,state,city,tel,fax,mobile,email,postalcode,subsbid,'Vendor',BirthDate,DadName,FName,LName,Gender,SSN,title,IdNo,RegisterPlace,IsForeign,CompanyName,OrgType,Activity,RegisterDate,RegisterNo,ChiefName,ChiefTel,CommercialManagerName,CommercialManagerTel,OperationManagerName,OperationManagerTel,FinancialManagerName,FinancialManagerTel,HCForoushandeType1Code,HCKharidarType1Code,TelCode,EconomicalCode,PersonType,IsIdle,Code,Comments,AccountNo,DiscountPercent,CreditAmount,DebitAmount,ActivityField,CookingType,BakeryCode
                    from person p, @idmap idm where p.id=idm.oldid

                    IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[PersonTree]') AND type in (N'U'))  
                    BEGIN 
	                    update t set t.BizRefID=idm.id From PersonTree t, @idmap idm Where t.BizRefID=idm.oldid and t.Node_Type='VendorLeaf'
                    END
                    IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[BagInvDoc]') AND type in (N'U'))  
                    BEGIN 
	                    update t set t.WheatSupplierID=idm.id From BagInvDoc t, @idmap idm Where t.WheatSupplierID=idm.oldid
                    END
                    IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[WheatDoc]') AND type in (N'U'))  
                    BEGIN 
	                    update t set t.WheatSupplierID=idm.id From WheatDoc t, @idmap idm Where t.WheatSupplierID=idm.oldid
                    END
                    IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[WheatRcvDoc]') AND type in (N'U'))  
                    BEGIN 
	                    update t set t.WheatSupplierID=idm.id From WheatRcvDoc t, @idmap idm Where t.WheatSupplierID=idm.oldid
                    END
                    IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[StoringWheatDocExport]') AND type in (N'U'))  
                    BEGIN 
	                    update t set t.WheatSupplierID=idm.id From StoringWheatDocExport t, @idmap idm Where t.WheatSupplierID=idm.oldid
                    END
                    IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[Weighing]') AND type in (N'U'))  
                    BEGIN 
	                    update t set t.PersonID=idm.id From Weighing t, @idmap idm Where t.PersonID=idm.oldid and t.GoodID in (Select g.ID From Good g Where g.GoodType=2)
                    END
                    IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[Cargo]') AND type in (N'U'))  
                    BEGIN 
	                    update t set t.PersonID=idm.id From Cargo t, @idmap idm Where t.PersonID=idm.oldid and t.GoodID in (Select g.ID From Good g Where g.GoodType=2)
                    END");
            }
            #endregion

            #region fill sibprssubsb from param if null
            // Each SubSb fill uses its own DBSession and commits only when its update ran. On
            // failure the session is rolled back and the error is rethrown wrapped with a fixed
            // message, keeping the original as the inner exception.
            DBSession sess = new DBSession(false, true);
            try
            {
                // A zero parameter means none is set. The id is used only if it names a SubSb row
                // flagged as a leaf, with a null IsLeaf counting as not a leaf. Every customer
                // node and leaf without a SubSbID then gets it.
                int shouldBeFilledGrpSubSbID = Param.GetIntParam("CustomerGrpSubSbID", true);
                if (shouldBeFilledGrpSubSbID != 0 && DBOpr.GetSqlScaler("Select top 1 ID From SubSb Where ID=" + shouldBeFilledGrpSubSbID.ToString() + " And IsNull(IsLeaf,0)=1") != null)
                {
                    sess.Session.CreateSQLQuery(@" update PersonTree set SubSbID="
                        + shouldBeFilledGrpSubSbID.ToString() + @" where Node_Type In ('CustomerNode', 'CustomerLeaf') And SubSbID is Null")
                  .ExecuteUpdate();


                    sess.Commit();
                }

            }
            catch (Exception ex)
            {
                sess.Rollback();
                throw new Exception("به روز كردن گروه تفصيلي از روي پارامتر گروه تفصيلي با خطا مواجه شد", ex);
            }
            // A fresh session for the vendor step: a customer failure has already thrown before
            // this point, and a vendor failure cannot undo the committed customer update.
            sess = new DBSession(false, true);
            try
            {
                // The vendor id is applied whenever it is nonzero; unlike the customer step, it is
                // not checked against SubSb first.
                if (Param.GetIntParam("VendorGrpSubSbID", true) != 0)
                {
                    string shouldBeFilledGrpSubSbID = Param.GetIntParam("VendorGrpSubSbID", true).ToString();
                    sess.Session.CreateSQLQuery(@" update PersonTree set SubSbID='"
                        + shouldBeFilledGrpSubSbID + @"' where Node_Type In ('VendorNode', 'VendorLeaf') And SubSbID is Null")
                  .ExecuteUpdate();


                    sess.Commit();
                }

            }
            catch (Exception ex)
            {
                sess.Rollback();
                throw new Exception("به روز كردن گروه تفصيلي از روي پارامتر گروه تفصيلي با خطا مواجه شد", ex);
            }

            #endregion
        }

        /// <summary>
        /// Does nothing, so calling it after UpdateSchema has no effect.
        /// </summary>
        public void PostUpdateSchema()
        {
        }
        /// <summary>
        /// Does nothing; no tables are created here.
        /// </summary>
        public void CreateSchema()
        {
        }

        /// <summary>
        /// Returns the stored instance when it is set. Otherwise it builds one under the
        /// CalrenorOther.CalrenorLockObject lock, stores it and returns it.
        /// </summary>
        public static CSibPersonMgr Instance()
        {
            if (instance != null){
                return instance;
            }
            else{
                lock (CalrenorOther.CalrenorLockObject){
                    return instance = new CSibPersonMgr();
                }
            }
        }
    }
}
