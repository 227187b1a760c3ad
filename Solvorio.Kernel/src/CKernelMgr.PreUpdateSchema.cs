/*
 * Migrates an older SQL Server database to the current layout, using the DBOpr helper against the
 * database from HBFactory. Most steps first test with TableExist or FieldExist whether the old
 * table or column is still there, then add, fill, rename or drop. The last change in each step
 * turns its own test false, so a later call skips steps that are already done. A few updates have
 * no guard and run on every call. The steps run in a fixed order because later ones read the
 * tables and columns that earlier ones renamed or filled, such as SubSb after BankAccount is
 * merged into it, and RcvPayMethod after Method is renamed.
 */
using Solvorio.Common;
using NHibernate.Persister.Entity;
using System;
using System.Linq;
using System.IO;
using NHibernate;
using Solvorio.Resource;
using Newtonsoft.Json;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr 
    {
        #region PreUpdate
        /// <summary>
        /// Runs every migration step in one pass with no transaction, so a failing statement stops
        /// the method and leaves the earlier steps applied. Steps that only add missing columns
        /// pick up where a failed run stopped, because each one tests first.
        /// </summary>
        public void PreUpdateSchema()
        {
            // While CurrencyRate still has FromDate, each rate row without a GenericDoc row gets
            // one with the same ID. DocNo is numbered by FromDate, so the earliest rate gets 1 and
            // the next 2. DocDate copies FromDate and the creator is the BaseUser whose login is
            // admin. The Not In filter stops a second insert for IDs that already have a
            // GenericDoc row. Dropping FromDate afterwards makes this test false on later calls.
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "CurrencyRate", "FromDate"))
            {
                // FromDate
                DBOpr.DoNonQuerySQL($@"Insert Into GenericDoc(ID, Objver, DocNo, DocDate, ClassName, DocStatus, CreatorID, DocKind, DocType, ObjType) Select ID, 1, Row_Number() Over(Order By FromDate), FromDate, 'Solvorio.Kernel.CCurrencyRate', 2, (Select ID From BaseUser Where LoginName='admin'), 1, 'CurrencyRate', 1 From CurrencyRate Where ID Not In (Select g.ID From GenericDoc g)");
                DBOpr.DropColumn("CurrencyRate", "FromDate");
            }
            // An existing BankAccount table means bank accounts have not yet been merged into
            // SubSb. Each of the four related tables has its constraints dropped only if it
            // exists, so a database that lacks some of them still migrates.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "BankAccount"))
            {
                if(DBOpr.TableExist(HBFactory.Instance().Database, "BankTransactionItem"))
                {
                    DBOpr.DropConstraints(HBFactory.Instance().Database, "BankTransactionItem");
                }
                if (DBOpr.TableExist(HBFactory.Instance().Database, "ChqDeck"))
                {
                    DBOpr.DropConstraints(HBFactory.Instance().Database, "ChqDeck");
                }
                if (DBOpr.TableExist(HBFactory.Instance().Database, "PosDevice"))
                {
                    DBOpr.DropConstraints(HBFactory.Instance().Database, "PosDevice");
                }
                if (DBOpr.TableExist(HBFactory.Instance().Database, "BankBill"))
                {
                    DBOpr.DropConstraints(HBFactory.Instance().Database, "BankBill");
                }

                // Each bank column is added only when it is absent, so a run that stopped part way
                // can add the rest.
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SubSb", "Branch"))
                {
                    DBOpr.AddColumn("SubSb", "Branch", "nvarchar(200) null");
                }
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SubSb", "AccountNo"))
                {
                    DBOpr.AddColumn("SubSb", "AccountNo", "nvarchar(200) null");
                }
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SubSb", "AccountType"))
                {
                    DBOpr.AddColumn("SubSb", "AccountType", "int null");
                }
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SubSb", "SupportID"))
                {
                    DBOpr.AddColumn("SubSb", "SupportID", "int null");
                }
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SubSb", "BankAccountOwner"))
                {
                    DBOpr.AddColumn("SubSb", "BankAccountOwner", "nvarchar(80) null");
                }
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SubSb", "BankTypeID"))
                {
                    DBOpr.AddColumn("SubSb", "BankTypeID", "int null");
                }
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SubSb", "IsDefault"))
                {
                    DBOpr.AddColumn("SubSb", "IsDefault", "bit null");
                }
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SubSb", "dscrm"))
                {
                    DBOpr.AddColumn("SubSb", "dscrm", "nvarchar(20) null");
                }
                // BankAccount rows share their ID with a SubSb row. This join copies the bank
                // fields onto that SubSb row and leaves SubSb rows without a matching ID
                // unchanged.
                DBOpr.DoNonQuerySQL(@"Update s Set s.Branch=b.Branch, 
                    s.AccountNo=b.AccountNo, s.AccountType=b.AccountType,
                    s.SupportID=b.SupportID, s.BankAccountOwner=b.BankAccountOwner,
                    s.BankTypeID=b.BankTypeID, s.IsDefault=b.IsDefault From SubSb s, BankAccount b Where s.ID=b.ID");
                // Bank rows are marked 'ba', then any row whose dscrm is still null or empty is
                // marked 'ss'.
                DBOpr.DoNonQuerySQL(@"Update SubSb Set dscrm='ba' Where ID In (Select ID From BankAccount)");
                DBOpr.DoNonQuerySQL(@"Update SubSb Set dscrm='ss' Where IsNull(dscrm,'')=''");
                DBOpr.DropConstraints(HBFactory.Instance().Database, "BankAccount");
                // The table is renamed, not dropped, so its data stays under XxOldBankAccount.
                // Because the name BankAccount is gone, the test for this block is false on later
                // calls.
                DBOpr.DoNonQuerySQL($@"EXEC sp_rename    @objname = 'BankAccount',    @newname = 'XxOldBankAccount'");
            }
            // Runs on every call. Only rows whose dscrm holds exactly that class name are changed
            // to 'ca'. A null dscrm becomes '' and does not match.
            DBOpr.DoNonQuerySQL($@"Update SubSb Set dscrm='ca' Where IsNull(dscrm,'')='Solvorio.Treasury.CCash'");
            // Runs on every call and removes ledger items that belong to no document.
            DBOpr.DoNonQuerySQL("delete from genlditem where docid is null");
            // Template that fills a materialized Path column for a table that holds a ParentID
            // tree, with {0} replaced by the table name. Roots get "id/". Each pass of the loop
            // then fills every row whose parent already has a Path and whose own Path is still
            // null, and the loop stops when a pass finds none. For example, root 5 gets "5/", its
            // child 9 gets "5/9/" and grandchild 12 gets "5/9/12/". Rows whose parent chain never
            // reaches a root keep a null Path. The script must not contain any other brace,
            // because string.Format would read it as a placeholder.
            string sScript = @"declare
                @id int,
                @cnt int,
                @cpath nvarchar(255),
                @ppath nvarchar(255)
                begin
                set @id=0
                update {0} set [path]=convert(nvarchar, id)+'/' where parentid is null
                while(1=1)
                begin
                select @cnt=count(c.id) from {0} c inner join {0} p on c.parentid=p.id and c.[Path] is null and p.[Path] is not null
                if(@cnt <= 0 )
                break
           		update c set c.[Path]=p.[Path]+convert(varchar,c.id)+'/' from {0} c inner join {0} p on c.parentid=p.id and c.[Path] is null and p.[Path] is not null
                end
                end";
            // The Path column replaces the separate AccountTree table. The old table is dropped
            // together with its constraints, then Path is added and filled from ParentID. Account,
            // SubSb, Place and Center each follow this same pattern.
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Account", "Path"))
            {
                if (DBOpr.TableExist(HBFactory.Instance().Database, "AccountTree"))
                {
                    DBOpr.DropConstraints(HBFactory.Instance().Database, "AccountTree");
                    DBOpr.DoNonQuerySQL("Drop Table AccountTree");
                }
                DBOpr.AddColumn("Account", "Path", "nvarchar(255)");
                DBOpr.DoNonQuerySQL(string.Format(sScript, "Account"));
            }
            // When dscrm is new on Account, every existing row is set to 'b'.
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Account", "dscrm"))
            {
                DBOpr.AddColumn("Account", "dscrm", "nvarchar(50)");
                DBOpr.DoNonQuerySQL("update Account set dscrm='b'");
            }
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SubSb", "Path"))
            {
                if (DBOpr.TableExist(HBFactory.Instance().Database, "SubSbTree"))
                {
                    DBOpr.DropConstraints(HBFactory.Instance().Database, "SubSbTree");
                    DBOpr.DoNonQuerySQL("Drop Table SubSbTree");
                }
                DBOpr.AddColumn("SubSb", "Path", "nvarchar(255)");
                DBOpr.DoNonQuerySQL(string.Format(sScript, "SubSb"));
            }
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Place", "Path"))
            {
                if (DBOpr.TableExist(HBFactory.Instance().Database, "PlaceTree"))
                {
                    DBOpr.DropConstraints(HBFactory.Instance().Database, "PlaceTree");
                    DBOpr.DoNonQuerySQL("Drop Table PlaceTree");
                }
                DBOpr.AddColumn("Place", "Path", "nvarchar(255)");
                DBOpr.DoNonQuerySQL(string.Format(sScript, "Place"));
            }
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "Place", "dscrm"))
            {
                // Place loses its dscrm column on any call where the column is present.
                DBOpr.DoNonQuerySQL("alter table Place drop column dscrm");
            }
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Center", "Path"))
            {
                if (DBOpr.TableExist(HBFactory.Instance().Database, "CenterTree"))
                {
                    DBOpr.DropConstraints(HBFactory.Instance().Database, "CenterTree");
                    DBOpr.DoNonQuerySQL("Drop Table CenterTree");
                }
                DBOpr.AddColumn("Center", "Path", "nvarchar(255)");
                DBOpr.DoNonQuerySQL(string.Format(sScript, "Center"));
            }
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Center", "dscrm"))
            {
                DBOpr.AddColumn("Center", "dscrm", "nvarchar(50)");
                DBOpr.DoNonQuerySQL("update Center set dscrm='b'");
            }

            // .Net uses 'Key' KeyWord. Change is needed on cases that DataItem has more than one PrimaryKey.
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "Param", "Key"))
            {
                DBOpr.DoNonQuerySQL("EXEC sp_rename 'Param.Key', 'PKey', 'column'");
            }

            // Each rename runs only while the old column name exists, so on a repeat call it is
            // skipped rather than failing.
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "Param", "Value"))
            {
                DBOpr.DoNonQuerySQL("EXEC sp_rename 'Param.Value', 'PValue', 'column'");
            }

            // Lists the tables that have a Code column with a stored size of 4 bytes in the
            // database.
            var lstFldk = DBOpr.ExecuteQuery("select distinct t.name from sys.columns c,sys.tables t where c.name='Code' and c.max_length=4 and t.object_id=c.object_id", false);
            bool bExist = false;
            // bExist becomes true when one of those tables is mapped in the NHibernate
            // configuration with a Code column of type Int64. Table names are compared
            // case-insensitively. The break checks stop the search after the first match, because
            // a single match decides the outcome.
            foreach(System.Object[] rowJi in lstFldk)
            {
                if (bExist) { break; }
                foreach (NHibernate.Mapping.PersistentClass persistentClass in HBFactory.Instance().Config.ClassMappings)
                {
                    if (bExist) { break; }
                    if (persistentClass.Table.Name.ToLower() == Convert.ToString(rowJi[0]).ToLower())
                    {
                        foreach (NHibernate.Mapping.Column colm in persistentClass.Table.ColumnIterator)
                        {
                            if (colm.Name.ToLower() == "code" && colm.Value.Type.Name == "Int64")
                            {
                                bExist = true;
                            }
                        }
                    }
                }
            }
            if (bExist)
            {
            // When the mapping expects Int64 but the database column is 4 bytes, every
            // non-primary-key index that covers a Code column is removed, on all tables and not
            // only the matched one. Indexes that back a constraint can only go through ALTER TABLE
            // … DROP CONSTRAINT, so that is tried first, then DROP INDEX. If both fail, the error
            // is ignored.
            foreach(object[] row in DBOpr.ExecuteQuery(@"select t.name as tname, i.name as iname
                 from sys.tables t
                inner join sys.indexes i on i.object_id = t.object_id
                inner join sys.index_columns ic on ic.object_id = t.object_id
	                inner join sys.columns c on c.object_id = t.object_id and
		                ic.column_id = c.column_id
                where i.index_id > 0    
                and i.type in (1, 2) -- clustered & nonclustered only
                and i.is_primary_key = 0 -- do not include PK indexes
                and c.name='Code'", false))
                {
                    try
                        {
                        DBOpr.DoNonQuerySQL("alter table "+Convert.ToString(row[0])+" drop constraint "+Convert.ToString(row[1]));
                        }
                        catch
                        {
                        try
                        {
                        DBOpr.DoNonQuerySQL("drop index "+Convert.ToString(row[1])+" on "+Convert.ToString(row[0]));
                        }
                        catch
                        {
                        }
                        }
                }
            }

            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "SubSb", "Tel"))
            {
                DBOpr.AddColumn("SubSb", "TelTest", "varchar(1)");
            }
            // The new EditorID starts as the document's CreatorID.
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "GenericDoc", "EditorID"))
            {
                DBOpr.AddColumn("GenericDoc", "EditorID", "int");
                DBOpr.DoNonQuerySQL("update GenericDoc set EditorID=CreatorID");
            }

            // SubSb FName LName
            if(DBOpr.FieldExist(HBFactory.Instance().Database , "SubSb" , "PersonType") && !DBOpr.FieldExist(HBFactory.Instance().Database, "SubSb", "FName") && !DBOpr.FieldExist(HBFactory.Instance().Database, "SubSb", "LName"))
            {
                // The expressions split Name at its first space. For 'Ali Reza', CharIndex gives
                // 4, so FName is 'Ali' and LName is ' Reza', with the leading space kept. This
                // block runs only while SubSb has PersonType and has neither name column.
                DBOpr.AddColumn("SubSb", "FName", "nvarchar(255)");
                DBOpr.AddColumn("SubSb", "LName", "nvarchar(255)");
                DBOpr.DoNonQuerySQL("update SubSb set FName = Substring(Name , 0 , Charindex(' ' , Name)) , LName = Substring(SubSb.Name , Charindex(' ' , Name) , LEN(Name)) where SubSb.PersonType =" + (int)ESubSbPersonType.Real + " And LEN(FName) > 0 and LEN(LName) > 0");
            }

            // Turns the chapter number into a bit flag: chapter 1 becomes 1 and chapter 3 becomes
            // POWER(2,2) = 4. Rows with chapter 0, a negative chapter or null keep a null
            // TTMSChapterType. The old column is dropped after that, so this step runs once.
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Account", "TTMSChapterType") && DBOpr.FieldExist(HBFactory.Instance().Database, "Account", "TTMSChapter"))
            {
                DBOpr.AddColumn("Account", "TTMSChapterType", "int");
                DBOpr.DoNonQuerySQL("update account set TTMSChapterType = POWER(2,TTMSChapter -1) where TTMSChapter > 0");
                DBOpr.DoNonQuerySQL("alter table Account drop column TTMSChapter");
            }
            // update db for rec and complete ttms object
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "TTMSBase", "IsNotInSeasonReport"))
            {
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "JournalItem", "TTMSID"))
                {
                    DBOpr.AddColumn("JournalItem", "NoTTMS", "bit");
                    // Journal items linked to a TTMS row marked IsNotInSeasonReport lose that link
                    // and get NoTTMS = 1. Because isnull maps a null TTMSID to 0, such items can
                    // only match a TTMSBase row whose id is 0.
                    DBOpr.DoNonQuerySQL(@"update ji set ji.TTMSID = null, ji.NoTTMS = 1
                    from 
                    JournalItem ji join TTMSBase t on(isnull(ji.TTMSID, 0) = t.id)
                    where isnull(t.IsNotInSeasonReport, 0) = 1");
                }
                // IsReported about TTMS
                DBOpr.DoNonQuerySQL(@"update t set 
                    t.IsReported = case 
                        when g.DocType in('Invoice', 'RejectInvoice', 'PurchaseInvoice', 'PurchaseRejectInvoice') then 
                        (case 
	                        when t.IsNotInSeasonReport = 1 then 0 
	                        when t.IsNotInSeasonReport = 0 then 1
	                        else 0 end)
                        else 0 end
                    from 
                    TTMSBase as t 
                    left join GenericDoc as g on (t.DocID = g.id) ");

                // The column is dropped only after IsReported has been derived from it. For
                // invoice and reject-invoice document types, IsReported is 1 exactly when
                // IsNotInSeasonReport was 0. Every other row, including TTMS rows without a
                // GenericDoc (left join), gets 0.
                DBOpr.DoNonQuerySQL("alter table TTMSBase drop column IsNotInSeasonReport");
            }
            // Journal items are unlinked before the DocKind = 2 records are deleted, so no item
            // points at a deleted row. NoTTMS is set to 1 only for the listed use types and to 0
            // for all others. A null DocKind counts as 1, so those rows are kept. NoTTMS is added
            // here only when the IsNotInSeasonReport step above has not added it.
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "TTMSBase", "DocKind") && DBOpr.FieldExist(HBFactory.Instance().Database, "JournalItem", "TTMSID"))
            {
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "JournalItem", "NoTTMS"))
                {
                    DBOpr.AddColumn("JournalItem", "NoTTMS", "bit");
                }
                int[] arrTTMSUseType = new int[]{(int)ETTMSJournalItemsUseType.NoTTMSByUser, (int)ETTMSJournalItemsUseType.NoTTMSByUser ,(int)ETTMSJournalItemsUseType.NoTTMSByUser , (int)ETTMSJournalItemsUseType.NoTTMSByUser , (int)ETTMSJournalItemsUseType.NoTTMSByUser , (int)ETTMSJournalItemsUseType.NoTTMSByUser};
                DBOpr.DoNonQuerySQL(@"update  ji set ji.TTMSID = null, ji.NoTTMS = case when isnull(ji.TTMSUseType, 0) in ("+ string.Join(", " , arrTTMSUseType)+@") then 1 else 0 end from JournalItem ji join TTMSBase t on(isnull(ji.TTMSID, 0) = t.id) where isnull(t.DocKind, 1) = 2 and isNull(ji.NoTTMS, 0)= 0 ");
                DBOpr.DoNonQuerySQL(@"delete from TTMSBase where isnull(DocKind, 1) = 2 ");
                // Dropping DocKind makes the test for this block false on later calls, so the
                // unlinking and deletion happen once.
                DBOpr.DoNonQuerySQL("alter table TTMSBase drop column DocKind");
            }

            // Runs only while neither flag exists. PayTaxToll is 1 when Tax or Toll is positive.
            // Null amounts fail the comparison and give 0.
            if(DBOpr.TableExist(HBFactory.Instance().Database , "TTMSBase") && !DBOpr.FieldExist(HBFactory.Instance().Database , "TTMSBase" , "PayTaxToll") && !DBOpr.FieldExist(HBFactory.Instance().Database, "TTMSBase", "IncludeTaxToll"))
            {
                DBOpr.AddColumn("TTMSBase", "IncludeTaxToll", "bit");
                DBOpr.AddColumn("TTMSBase", "PayTaxToll", "bit");
                DBOpr.DoNonQuerySQL($"update TTMSBase set PayTaxToll = case when Tax > 0 or Toll > 0 then 1 else 0 end ");

                // IsReturned := PaymentType = ReveresePayment
                DBOpr.DoNonQuerySQL($"update ttms set ttms.IsReturned=1 From TTMSBase ttms where isNull(ttms.ExportSaleType,0)={(int)ECTTMSExportSaleType.BackSaleWithoutCustomsDeclaration} or isNull(ttms.ImportPurchaseType,0)={(int)ECTTMSImportPurchaseType.BackPurchaseWithoutCustomsDeclaration} or isNull(ttms.PaymentSubject,0)={(int)ECTTMSPaymentSubject.RentBack}");
                // The enum is interpolated by name, not by number, so TTMS_Type is compared as
                // text against the member name.
                DBOpr.DoNonQuerySQL($"delete from TTMSBase where TTMS_Type='{ETTMSContractType.ContractIn}'");
            }

            // Runs on every call once both flags exist. It sets IncludeTaxToll on Journal
            // documents whose TTMS row pays tax or toll, and a repeat run changes nothing new.
            if(DBOpr.FieldExist(HBFactory.Instance().Database , "TTMSBase" , "PayTaxToll") && DBOpr.FieldExist(HBFactory.Instance().Database , "TTMSBase" , "IncludeTaxToll")){
                DBOpr.DoNonQuerySQL(@"update ttms set ttms.IncludeTaxToll = 1 
                    From TTMSBase as ttms join GenericDoc g on (g.id = ttms.DocID)
                    where isNull(ttms.PayTaxToll, 0)=1 and g.DocType = 'Journal'");
            }

            if (DBOpr.FieldExist(HBFactory.Instance().Database, "TTMSBase", "TaxDeductionAmount"))
            {
                // Runs on every call and turns null deduction amounts into 0.
                DBOpr.DoNonQuerySQL("update TTMSBase set TaxDeductionAmount = 0 where TaxDeductionAmount is null");
            }



            if(!DBOpr.FieldExist(HBFactory.Instance().Database , "TaxTollRate" , "AggrigatePercent"))
            {
                DBOpr.AddColumn("TaxTollRate", "AggrigatePercent", "float");
                // Only rows with a positive AggrigateAmount get 100. All other rows keep a null
                // AggrigatePercent.
                DBOpr.DoNonQuerySQL("update TaxTollRate set AggrigatePercent= 100 where IsNull(AggrigateAmount , 0) > 0");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "CurrencyRate") && DBOpr.FieldExist(HBFactory.Instance().Database, "CurrencyRate", "CurrencyID"))
            {
                // Constraints are dropped first, because SQL Server refuses to drop a column that
                // a constraint still depends on.
                DBOpr.DropConstraints(HBFactory.Instance().Database, "CurrencyRate");
                DBOpr.DropColumn(HBFactory.Instance().Database, "CurrencyRate", "CurrencyID");
            }
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "RcvPayDoc", "DocCurrencyAmount"))
            {
                DBOpr.AddColumn("RcvPayDoc", "DocCurrencyAmount", "float");
                // Existing documents start with DocCurrencyAmount equal to Amount.
                DBOpr.DoNonQuerySQL($"update RcvPayDoc set DocCurrencyAmount=Amount");
            }

            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "ReportFooter", "ReportFooterLocation"))
            {
                DBOpr.AddColumn("ReportFooter", "ReportFooterLocation", "int");
                DBOpr.DoNonQuerySQL($"update ReportFooter set " +
                    $"ReportFooterLocation = { (int)EReportFooterLocation.EndOfReport } " +
                    $"where " +
                    $" ReportName in ('Rcv','Pay') and isnull(ReportFooterLocation,0)=0");
                // This second update sets every row still at 0 or null to the same EndOfReport
                // value. After both updates, every row has EndOfReport.
                DBOpr.DoNonQuerySQL($"update ReportFooter set " +
                    $"ReportFooterLocation = { (int)EReportFooterLocation.EndOfReport } " +
                    $"where " +
                    $"isnull(ReportFooterLocation,0)=0");
            }
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "GenericDoc", "GenLdRefNo"))
            {
                DBOpr.AddColumn("GenericDoc", "GenLdRefNo", "int");
                var sScr = "update GenericDoc";
                // When UseGenNo is positive, GenLdRefNo copies each document's GenNo. Otherwise
                // every row gets 0.
                if(UseGenNo > 0)
                {
                    sScr += " set GenLdRefNo = GenNo";
                }
                else
                {
                    sScr += " set GenLdRefNo = 0";
                }
                DBOpr.DoNonQuerySQL(sScr);
            }
            if(DBOpr.TableExist(HBFactory.Instance().Database , "Account") && !DBOpr.FieldExist(HBFactory.Instance().Database, "Account" , "LedgerID"))
            {
                DBOpr.AddColumn("Account", "LedgerID", "int");
            }
            if(!DBOpr.FieldExist(HBFactory.Instance().Database, "GenericDoc", "SubSbID"))
            {
                DBOpr.AddColumn("GenericDoc", "SubSbID", "int");
            }

            // GenericDoc.SubSbID is filled from whichever document table shares the GenericDoc ID.
            // Apart from Contract, each update fills only rows that are still null, so the first
            // table in this order that supplies a value keeps it.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "RcvPay"))
            {
                DBOpr.DoNonQuerySQL($"Update g Set g.SubSbID=d.SubSbID From GenericDoc g inner join RcvPay d on d.ID=g.ID where g.SubSbID is null and d.SubSbID is not null");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "InvDoc"))
            {
                DBOpr.DoNonQuerySQL($"Update g Set g.SubSbID=d.SubSbID From GenericDoc g inner join InvDoc d on d.ID=g.ID where g.SubSbID is null and d.SubSbID is not null");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "Factor"))
            {
                // Factor and PreFactor give no SubSb themselves, so the value comes from the
                // Person row of their CustomerID.
                DBOpr.DoNonQuerySQL($"Update g Set g.SubSbID=p.SubSbID From GenericDoc g, Factor d, Person p Where d.ID=g.ID And p.ID=d.CustomerID and g.SubSbID is null");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "PreFactor"))
            {
                DBOpr.DoNonQuerySQL($"Update g Set g.SubSbID=p.SubSbID From GenericDoc g, PreFactor d, Person p Where d.ID=g.ID And p.ID=d.CustomerID and g.SubSbID is null");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDoc"))
            {
                try
                {
                    // The party is the agent when agentisdebited is 1, and the customer otherwise.
                    // Any error from this update is ignored and the method continues.
                    DBOpr.DoNonQuerySQL($"Update g Set g.SubSbID=p.SubSbID From GenericDoc g, SaleDoc d, Person p Where d.ID=g.ID And p.ID=case when isnull(agentisdebited, 0)=1 then d.AgentID else d.CustomerID end and g.SubSbID is null and p.SubSbID is not null");
                }
                catch
                {
                }
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseDoc"))
            {
                // PurchaseDoc.SubSbID is renamed to CustomSubSbID once, after its constraints are
                // dropped. The update below then prefers that custom value and falls back to the
                // vendor's Person SubSb.
                if(!DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDoc", "CustomSubSbID"))
                {
                    DBOpr.DropConstraints(HBFactory.Instance().Database, "PurchaseDoc");
                    DBOpr.DoNonQuerySQL("sp_rename 'PurchaseDoc.SubSbID', 'CustomSubSbID', 'COLUMN'");
                }
                DBOpr.DoNonQuerySQL($"Update g Set g.SubSbID=IsNull(d.CustomSubSbID, p.SubSbID) From GenericDoc g, PurchaseDoc d, Person p Where d.ID=g.ID And p.ID=d.VendorID and g.SubSbID is null and IsNull(d.CustomSubSbID, p.SubSbID) is not null");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "Contract") && DBOpr.FieldExist(HBFactory.Instance().Database, "Contract", "SubSbID"))
            {
                // Unlike the steps above, this overwrites any existing SubSbID for contract
                // documents whose contract has one.
                DBOpr.DoNonQuerySQL($"Update g Set g.SubSbID=d.SubSbID From GenericDoc g inner join Contract d on d.ID=g.ID where d.SubSbID is not null");
                if (DBOpr.TableExist(HBFactory.Instance().Database, "ContractBill"))
                {
                    // A contract bill takes the SubSbID of the contract that its RefDocID points
                    // to.
                    DBOpr.DoNonQuerySQL($"Update g Set g.SubSbID=c.SubSbID From GenericDoc g, Contract c, ContractBill b Where b.ID=g.ID And g.RefDocID=c.ID and g.SubSbID is null and c.SubSbID is not null");
                }
            }



            //Domain Migration

            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "RcvPayDoc", "DocID") && DBOpr.FieldExist(HBFactory.Instance().Database, "RcvPayDoc", "RcvPayID"))
            {
                // DocAmount becomes the sum of Debit over the document's GenLdItem rows. Documents
                // without items get null here, which the unguarded update after this block turns
                // into 0.
                DBOpr.DropConstraints(HBFactory.Instance().Database, "RcvPayDoc");
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "GenericDoc", "DocAmount"))
                {
                    DBOpr.AddColumn("GenericDoc", "DocAmount", "float");
                }
                DBOpr.DoNonQuerySQL("Update g Set g.DocAmount=(Select Sum(gi.Debit) From GenLdItem gi Where gi.DocID=g.ID) From GenericDoc g");
                // REPLACE changes the namespace part, so 'Solvorio.Treasury.CBank' becomes
                // 'Solvorio.Kernel.CBank'. The same class list is applied to IDGuide below, and
                // the two lists must stay identical so both tables use matching names.
                DBOpr.DoNonQuerySQL("Update GenericDoc Set ClassName=REPLACE(ClassName, 'Treasury', 'Kernel') Where ClassName In " +
                    "('Solvorio.Treasury.CBank', " +
                    "'Solvorio.Treasury.CBankAccount', " +
                    "'Solvorio.Treasury.CBankTransactionItem', " +
                    "'Solvorio.Treasury.CChqConfig', " +
                    "'Solvorio.Treasury.CChqDeck', " +
                    "'Solvorio.Treasury.CMethod', " +
                    "'Solvorio.Treasury.CRcvMethod', " +
                    "'Solvorio.Treasury.CPayMethod', " +
                    "'Solvorio.Treasury.CPayChqEvent', " +
                    "'Solvorio.Treasury.CPayChqDraw', " +
                    "'Solvorio.Treasury.CPayChqCancel', " +
                    "'Solvorio.Treasury.CRcvChqEvent', " +
                    "'Solvorio.Treasury.CChqTransfer', " +
                    "'Solvorio.Treasury.CChqCollect', " +
                    "'Solvorio.Treasury.CChqCashCollect', " +
                    "'Solvorio.Treasury.CChqReject', " +
                    "'Solvorio.Treasury.CChqRefund', " +
                    "'Solvorio.Treasury.CChqReturn', " +
                    "'Solvorio.Treasury.CRcvPayDoc', " +
                    "'Solvorio.Treasury.CRcvDoc', " +
                    "'Solvorio.Treasury.CRcvDocGeneral', " +
                    "'Solvorio.Treasury.CRcvChq', " +
                    "'Solvorio.Treasury.CPayDoc', " +
                    "'Solvorio.Treasury.CPayDocGeneral', " +
                    "'Solvorio.Treasury.CPayChqBase', " +
                    "'Solvorio.Treasury.CPayChq', " +
                    "'Solvorio.Treasury.CSpentChq')");
                DBOpr.DoNonQuerySQL("Update IDGuide Set ClassName=REPLACE(ClassName, 'Treasury', 'Kernel') Where ClassName In " +
                    "('Solvorio.Treasury.CBank', " +
                    "'Solvorio.Treasury.CBankAccount', " +
                    "'Solvorio.Treasury.CBankTransactionItem', " +
                    "'Solvorio.Treasury.CChqConfig', " +
                    "'Solvorio.Treasury.CChqDeck', " +
                    "'Solvorio.Treasury.CMethod', " +
                    "'Solvorio.Treasury.CRcvMethod', " +
                    "'Solvorio.Treasury.CPayMethod', " +
                    "'Solvorio.Treasury.CPayChqEvent', " +
                    "'Solvorio.Treasury.CPayChqDraw', " +
                    "'Solvorio.Treasury.CPayChqCancel', " +
                    "'Solvorio.Treasury.CRcvChqEvent', " +
                    "'Solvorio.Treasury.CChqTransfer', " +
                    "'Solvorio.Treasury.CChqCollect', " +
                    "'Solvorio.Treasury.CChqCashCollect', " +
                    "'Solvorio.Treasury.CChqReject', " +
                    "'Solvorio.Treasury.CChqRefund', " +
                    "'Solvorio.Treasury.CChqReturn', " +
                    "'Solvorio.Treasury.CRcvPayDoc', " +
                    "'Solvorio.Treasury.CRcvDoc', " +
                    "'Solvorio.Treasury.CRcvDocGeneral', " +
                    "'Solvorio.Treasury.CRcvChq', " +
                    "'Solvorio.Treasury.CPayDoc', " +
                    "'Solvorio.Treasury.CPayDocGeneral', " +
                    "'Solvorio.Treasury.CPayChqBase', " +
                    "'Solvorio.Treasury.CPayChq', " +
                    "'Solvorio.Treasury.CSpentChq')");
                // The rename is the last step, so a failure earlier in the block leaves the test
                // true and the block runs again on the next call.
                DBOpr.DoNonQuerySQL("sp_rename 'RcvPayDoc.RcvPayID', 'DocID', 'COLUMN'");
            }
            // Runs on every call, so no GenericDoc row is left with a null DocAmount.
            DBOpr.DoNonQuerySQL("Update GenericDoc Set DocAmount=0 where DocAmount is null");


            // This part must run after renameing RcvPayDoc.RcvPayID to RcvPayDoc.DocID
            if (DBOpr.TableExist(HBFactory.Instance().Database, "ReportInfo") && !DBOpr.FieldExist(HBFactory.Instance().Database, "ReportInfo", "ViewName"))
            {
                // Each report stores its view name directly, then the ReportViewID link and the
                // ReportView table are removed. Constraints on both tables are dropped first so
                // that the column and the table can be dropped.
                DBOpr.AddColumn("ReportInfo", "ViewName", "nvarchar(50)");
                DBOpr.DoNonQuerySQL("Update ReportInfo Set ViewName = (Select Name From ReportView Where ID=ReportViewID)");
                DBOpr.DropConstraints(HBFactory.Instance().Database, "ReportInfo");
                DBOpr.DropConstraints(HBFactory.Instance().Database, "ReportView");
                DBOpr.DropColumn("ReportInfo", "ReportViewID");
                DBOpr.DoNonQuerySQL("Drop Table ReportView");
            }
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "TransferDataItem", "ImportDataID"))
            {
                // If the new column does not exist yet, the old one is simply renamed. If both
                // exist, the values are copied into TransferDataID and the old column is dropped.
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "TransferDataItem", "TransferDataID"))
                {
                    DBOpr.DoNonQuerySQL("sp_rename 'TransferDataItem.ImportDataID', 'TransferDataID'");
                }
                else
                {
                    DBOpr.DoNonQuerySQL("Update TransferDataItem Set TransferDataID=ImportDataID");
                    DBOpr.DropColumn("TransferDataItem", "ImportDataID");
                }
            }

            if (DBOpr.FieldExist(HBFactory.Instance().Database, "Method", "PaymentType"))
            {
                // The old MethodType column is moved aside to Method_Type before PaymentType takes
                // the name MethodType. The order matters, because SQL Server cannot rename a
                // column onto a name that is already in use.
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Method", "Method_Type") && DBOpr.FieldExist(HBFactory.Instance().Database, "Method", "MethodType"))
                {
                    DBOpr.DoNonQuerySQL($"EXEC sp_rename    @objname = 'Method.MethodType',    @newname = 'Method_Type'");
                }
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Method", "MethodType"))
                {
                    DBOpr.DoNonQuerySQL($"EXEC sp_rename    @objname = 'Method.PaymentType',    @newname = 'MethodType'");
                }
                DBOpr.DoNonQuerySQL($"update Method set {nameof(CRcvPayMethod.MethodType)}=0 where {nameof(CRcvPayMethod.MethodType)} in (1,4)");
                // For methods of type 0, each RcvPayDoc gets RcvPayType from the method's
                // Method_Type text when it is the Rcv or Pay enum name. Because the CASE has no
                // ELSE, any other text sets RcvPayType to null.
                DBOpr.DoNonQuerySQL($@"update r set r.RcvPayType = case 
				                        when m.Method_Type = '{ERcvPayType.Rcv}' then '{ERcvPayType.Rcv}' 
				                        when m.Method_Type = '{ERcvPayType.Pay}' then '{ERcvPayType.Pay}' 
				                        end 
	                        from RcvPayDoc r inner join Method m on r.MethodID=m.id where m.{nameof(CRcvPayMethod.MethodType)}=0");
                DBOpr.DropColumn(HBFactory.Instance().Database, "Method", "PaymentType");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "Method"))
            {
                // After this rename the Method table no longer exists, so the rename is skipped on
                // later calls. DropTriger on RcvPayMethod runs on every call.
                DBOpr.DoNonQuerySQL($"EXEC sp_rename    @objname = 'Method',    @newname = 'RcvPayMethod'");
            }
            DBOpr.DropTriger("RcvPayMethod");

            if (DBOpr.FieldExist(HBFactory.Instance().Database, "RcvPayMethod", "Method_Type"))
            {
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "RcvPayMethod", "Side"))
                {
                    // Method_Type is renamed to Side only when Side does not exist yet. Once
                    // renamed, the test above is false on later calls, and Side's 'Rcv' and 'Pay'
                    // text is replaced by the codes 1 and 2.
                    DBOpr.DoNonQuerySQL($"EXEC sp_rename    @objname = 'RcvPayMethod.Method_Type',    @newname = 'Side'");
                }
                DBOpr.DoNonQuerySQL($"update RcvPayMethod set {nameof(CRcvPayMethod.Side)}=1 where Side='Rcv'");
                DBOpr.DoNonQuerySQL($"update RcvPayMethod set {nameof(CRcvPayMethod.Side)}=2 where Side='Pay'");

                // The old MethodType codes are mapped in a single UPDATE, so each CASE reads the
                // value from before the update, and a code produced by one branch is not mapped
                // again by another. Codes not listed stay unchanged.
                DBOpr.DoNonQuerySQL($"update m set MethodType = case \r\n                    when m.MethodType = 0 then {(int)ERcvPayMethodType.General}\r\n                    when m.MethodType = 3 then {(int)ERcvPayMethodType.Chq}\r\n                    when m.MethodType = 5 then {(int)ERcvPayMethodType.SpentChq}\r\n                    when m.MethodType = 6 then {(int)ERcvPayMethodType.PromissoryNote}\r\n                    when m.MethodType = 7 then {(int)ERcvPayMethodType.BankNote}\r\n\t                else MethodType \r\n                    end\r\n                from RcvPayMethod m");
                // RcvPayType is derived from the new MethodType together with Side. The first
                // matching WHEN wins, and rows that match none keep their current RcvPayType.
                DBOpr.DoNonQuerySQL($"update d set RcvPayType = case \r\n                    when m.MethodType in ({(int)ERcvPayMethodType.General}) then 'Gen'\r\n                    when m.MethodType in (2,{(int)ERcvPayMethodType.SpentChq}) and m.{nameof(CRcvPayMethod.Side)}={(int)ERcvPayMethodSide.Rcv} then 'Chq'\r\n                    when m.MethodType in (2,{(int)ERcvPayMethodType.SpentChq}) and m.{nameof(CRcvPayMethod.Side)}={(int)ERcvPayMethodSide.Pay} then 'PayChq'\r\n                    when m.MethodType in ({(int)ERcvPayMethodType.Chq}) and m.{nameof(CRcvPayMethod.Side)}={(int)ERcvPayMethodSide.Pay} then 'SpentChq'\r\n                    when m.MethodType in ({(int)ERcvPayMethodType.PromissoryNote}) then 'PNote'\r\n                    when m.MethodType in ({(int)ERcvPayMethodType.BankNote})  then 'BNote'\r\n\t                else RcvPayType \r\n                    end\r\n                from RcvPayDoc d join RcvPayMethod m on d.MethodID=m.id");
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "RcvPayDoc", "BondStatus"))
                {
                    // BondStatus fills Status only where Status is null. Then BondStatus is
                    // dropped.
                    DBOpr.DoNonQuerySQL($"update RcvPayDoc set {nameof(CRcvPayDocDueable.Status)} = BondStatus where {nameof(CRcvPayDocDueable.Status)} is null and BondStatus is not null");
                    DBOpr.DropColumn("RcvPayDoc", "BondStatus");
                }
                // ePngStatus.Adopted = 1
                DBOpr.DoNonQuerySQL($"update RcvPayDoc set Status = {1} where Status is null");
                // Remaps Status per method type and side in one statement, so a value produced by
                // one branch is not remapped by another. For example, MethodType 8, Side 1 and
                // Status 2 gives 1024. Combinations that are not listed keep their Status.
                DBOpr.DoNonQuerySQL("update d set Status = case \r\n                    when m.MethodType in (8) and m.Side=1 and d.Status=2 then 1024\r\n                    when m.MethodType in (8) and m.Side=1 and d.Status=4 then 256\r\n                    when m.MethodType in (2) and m.Side=2 and d.Status=16 then 1\r\n                    when m.MethodType in (2) and m.Side=2 and d.Status=32 then 4\r\n                    when m.MethodType in (2) and m.Side=2 and d.Status=64 then 1024\r\n                    when m.MethodType in (8) and m.Side=2 and d.Status=16 then 1\r\n                    when m.MethodType in (8) and m.Side=2 and d.Status=32 then 1024\r\n                    when m.MethodType in (16,32) and d.Status=2 then 1024\r\n                    when m.MethodType in (16,32) and d.Status=4 then 256\r\n\t                else Status \r\n                    end\r\n                from RcvPayDoc d join RcvPayMethod m on d.MethodID=m.id");
                // Bank details come from the bank-account SubSb row behind the document's cheque
                // deck. The left join gives a null Bank when the account has no matching bank
                // type.
                DBOpr.DoNonQuerySQL(@"update d set Bank=bt.Name, 
                    Branch=b.Branch, 
                    AccountNo=b.AccountNo
                from RcvPayDoc d join ChqDeck cd on d.ChqDeckID=cd.id 
                    join SubSb b on cd.BankAccountID=b.id left join Bank bt on b.BankTypeID=bt.id");
            }


            // Ensure that WasDelivered field has no null value
            DBOpr.DoNonQuerySQL(@"update RcvPayDoc set WasDelivered = 0 where WasDelivered is null");
        }
        #endregion
    }
}
