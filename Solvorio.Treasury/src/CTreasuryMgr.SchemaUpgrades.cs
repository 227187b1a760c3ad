/*
 * Migrates a treasury SQL Server database in place, step by step, through the shared DBOpr helpers
 * against the database named by HBFactory. Most steps are guarded by table, column or row checks,
 * so a step whose target layout already exists is skipped on a later run. The order of steps
 * matters. The cheque unification creates RcvChqEvent and PayChqEvent, which the class-name fixes
 * and the BankTransactionItem step read later. The Subject split creates PaySbj and RcvSbj, which
 * the IsForceDetail step extends. Late steps switch from raw SQL to loading CRcvSbjItem,
 * CPaySbjItem and CRcvPayDoc objects and saving them one at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Messenger;
using System.Reflection;
using Solvorio.Resource;
using Solvorio.Kernel;

namespace Solvorio.Treasury
{
    public partial class CTreasuryMgr
    {
        /// <summary>
        /// Runs every migration in sequence. Each region reads tables or columns that earlier
        /// regions may have created, renamed or dropped, so regions should not be reordered without
        /// checking those dependencies.
        /// </summary>
        public static void PreUpdateSchema()
        {
            // Caches the database name for the first regions. Later regions fetch it again from
            // HBFactory.
            string db = HBFactory.Instance().Database;

            // GetSqlScaler yields null when the query returns no row, so this block runs only if
            // at least one Bank id is negative. For example, a Bank row with id -5 becomes 5,
            // along with every column that refers to it.
            if (DBOpr.GetSqlScaler("Select Top 1 id From Bank Where id<0") != null)
            {
                // Each returned SFKey names a table and field tied to Bank's key. Constraints go
                // first so that rewriting key values does not trip the relationships.
                SFKey[] keys = DBOpr.GetPKeys(db, "Bank");
                DBOpr.DropConstraints(db, "Bank");
                foreach (SFKey fkey in keys)
                {
                    // Negates only negative values in the referencing column. Positive references
                    // are left alone, which matches the Bank update below.
                    DBOpr.DropConstraints(db, fkey.table);
                    DBOpr.DoNonQuerySQL(
                        "Update " + fkey.table + " Set " + fkey.field +
                        "=-" + fkey.field + " where " + fkey.field + "<0"
                    );
                }
                // Bank itself is flipped last, after every referencing column already holds the
                // positive value.
                DBOpr.DoNonQuerySQL("Update Bank Set id=-id where id<0");
            }

            #region Unify Chq tables: ChqEvent, RcvPayDoc, RcvChqEvent, etc
            // Runs the cheque unification once. After it, Chq is dropped and RcvChqEvent exists,
            // so this test is false on any later call.
            if (DBOpr.TableExist(db, "Chq") && !DBOpr.TableExist(db, "RcvChqEvent") )
            {
                // Constraints on the tables being altered or dropped are removed first, because
                // the new columns, the SELECT INTO statements and the DROP TABLE statements below
                // would otherwise be blocked.
                DBOpr.DropConstraints(db, "Chq");
                DBOpr.DropConstraints(db, "ChqEvent");
                DBOpr.DropConstraints(db, "CashTransfer");
                DBOpr.DropConstraints(db, "RcvPayDoc");
                
                // RcvPayDoc needs some extra fields for supporting chequs and cash aggregation
                DBOpr.AddColumn("RcvPayDoc", "Status", "int");            // Moved from chq
                DBOpr.AddColumn("RcvPayDoc", "DueDate", "nvarchar(10)");  // Moved from chq
                // These columns receive cheque details copied from Chq further down, before Chq is
                // dropped.
                DBOpr.AddColumn("RcvPayDoc", "Bank", "nvarchar(50)");
                DBOpr.AddColumn("RcvPayDoc", "Branch", "nvarchar(50)");
                DBOpr.AddColumn("RcvPayDoc", "AccountNo", "nvarchar(50)");
                DBOpr.AddColumn("RcvPayDoc", "ChqDeckID", "int");
                DBOpr.AddColumn("RcvPayDoc", "BranchCode", "nvarchar(20)");
                DBOpr.AddColumn("RcvPayDoc", "Reciever", "nvarchar(250)");

                // RcvChqEvent
                DBOpr.DoNonQuerySQL(@"Select E.id, case 
					                        when ChqEventType = 2 then 'T'
					                        when ChqEventType = 4 then 'C'
					                        when ChqEventType = 8 then 'R'
					                        when ChqEventType = 64 then 'CC'
				                            end as EventType, 1 as ObjVer, E.SubSbID as SubSbID, R.ID as ChqId
	                        into RcvChqEvent 
	                        From ChqEvent E inner join RcvPayDoc R on E.ChqID = R.ChqID and ChqEventType in (2,4,8,64,128)");
                
                // PayChqEvent
                DBOpr.DoNonQuerySQL(@"Select E.id, case 
					                        when ChqEventType = 32 then 'D'
				                         end as EventType, 1 as ObjVer, E.SubSbID as SubSbID, R.ID as ChqId
	                        into PayChqEvent 
	                        From ChqEvent E inner join RcvPayDoc R on E.ChqID = R.ChqID and ChqEventType in (32)");
                
                // Runs after the two SELECT INTO statements, which join on RcvPayDoc.ChqID and so
                // need it still filled. It splits the generic 'Rcv' and 'Pay' types by the joined
                // Method.MethodType; CASE takes the first matching branch. For example, a 'Rcv'
                // row whose method has MethodType 2 becomes 'RcvChq'. Rows with no MethodID fall
                // back on SubSbID: set means BankCash, null means Cash. The branch for a null
                // MethodID with a ChqID has no RcvPayType test and sits before the Pay fallbacks,
                // so such rows become 'PayChq'.
                DBOpr.DoNonQuerySQL(@"update r set r.RcvPayType = case 
					                        when r.RcvPayType = 'Rcv' and m.MethodType = 0 then 'RcvCash' 
					                        when r.RcvPayType = 'Rcv' and m.MethodType = 1 then 'RcvBankCash' 
					                        when r.RcvPayType = 'Rcv' and m.MethodType = 2 then 'RcvChq' 
					                        when r.RcvPayType = 'Rcv' and m.MethodType = 4 then 'RcvMisc' 
					                        when r.RcvPayType = 'Rcv' and r.MethodID is null and r.SubSbID Is not null then 'RcvBankCash'
					                        when r.RcvPayType = 'Rcv' and r.MethodID is null and r.SubSbID Is null then 'RcvCash' 

					                        when r.RcvPayType = 'Pay' and m.MethodType = 0 then 'PayCash' 
					                        when r.RcvPayType = 'Pay' and m.MethodType = 1 then 'PayBankCash' 
					                        when r.RcvPayType = 'Pay' and m.MethodType = 2 then 'PayChq' 
					                        when r.RcvPayType = 'Pay' and m.MethodType = 3 then 'SpentChq' 
					                        when r.RcvPayType = 'Pay' and m.MethodType = 4 then 'PayMisc' 
					                        when r.MethodID is null and r.ChqID is not null then 'PayChq'
					                        when r.RcvPayType = 'Pay' and r.MethodID is null and r.SubSbID Is not null then 'PayBankCash'
					                        when r.RcvPayType = 'Pay' and r.MethodID is null and r.SubSbID Is null then 'PayCash' 
					                        end 
	                        from RcvPayDoc r left outer join Method m on r.MethodID=m.id");
                
                // conevrt chequs spending to rcvChq spending 
                DBOpr.DoNonQuerySQL(@"Update sp set sp.ChqID=r.id 
                                        from RcvPayDoc sp inner join  RcvPayDoc r 
                                        on  sp.RcvPayType = 'SpentChq' and r.RcvPayType = 'RcvChq' and sp.ChqID=r.ChqID");

                // update RcvPayDoc elements with cheques 
                DBOpr.DoNonQuerySQL(@"update RcvPayDoc Set ChqID = null ,DocNo=Chq.ChqNo,Status=Chq.Status, DueDate=Chq.DueDate, Bank=Chq.Bank, Branch=Chq.Branch, AccountNo=Chq.AccountNo
	                                    From Chq Where Chq.ID = ChqID and RcvPayType = 'RcvChq'");
                // The spent-cheque step above repoints SpentChq rows from the Chq id to the
                // RcvPayDoc id of the received cheque; it has to run before the RcvChq statement
                // clears ChqID. The RcvChq statement copies details and clears ChqID in one pass,
                // because SET reads the joined Chq row before the change. PayChq rows take their
                // details here while ChqID still matches Chq.ID.
                DBOpr.DoNonQuerySQL(@"update RcvPayDoc Set DocNo=Chq.ChqNo,Status=Chq.Status, DueDate=Chq.DueDate, ChqDeckID = chq.ChqDeckID
	                                    From Chq Where Chq.ID = ChqID and RcvPayType = 'PayChq'");
                // PayChq rows lose ChqID only after the copy above, since that copy joins on it.
                DBOpr.DoNonQuerySQL(@"Update RcvPayDoc Set ChqID = null Where RcvPayType = 'PayChq'");


                // The old cheque tables are dropped only after every value they held has been
                // copied into RcvPayDoc and the event tables.
                DBOpr.DoNonQuerySQL(@"drop table Chq");
                DBOpr.DoNonQuerySQL(@"drop table ChqEvent");
                DBOpr.DoNonQuerySQL(@"drop table CashTransfer");
                // Subject gains a tree layout here: Dsc becomes Name, and parent, leaf, idle and
                // code columns are added. The split below tests for parentid, so after this block
                // the split takes its hierarchical branch.
                DBOpr.DoNonQuerySQL(@"EXEC sp_rename    @objname = 'Subject.Dsc',    @newname = 'Name'");
                DBOpr.AddColumn("Subject", "IsLeaf", "bit");
                DBOpr.AddColumn("Subject", "IsIdle", "bit");
                DBOpr.AddColumn("Subject", "parentid", "int");
                DBOpr.AddColumn("Subject", "Code", "int");
                // Existing subjects start as a flat list: every row is a leaf, not idle, with code
                // 0 and a null parent.
                DBOpr.DoNonQuerySQL("update Subject set IsLeaf=1, IsIdle=0, Code=0");
                // Transfer headers are reclassified as Pay.
                DBOpr.DoNonQuerySQL("Update RcvPay Set RcvPayType = 'Pay' Where RcvPayType = 'Transfer'");
            }
            #endregion

            #region CType decendency structure changes
            // Runs on every call, but the ClassName filter limits each update to rows not yet
            // converted, so repeats change nothing. It maps each event-type code in RcvChqEvent to
            // the class name IDGuide stores under the same ID; for example, an event with type 'C'
            // gets CChqCollect.
            DBOpr.DoNonQuerySQL("Update IDGuide Set ClassName='Solvorio.Treasury.CChqTransfer' Where ID in (Select ID from RcvChqEvent where EventType='T') and ClassName<>'Solvorio.Treasury.CChqTransfer'");
            DBOpr.DoNonQuerySQL("Update IDGuide Set ClassName='Solvorio.Treasury.CChqCollect' Where ID in (Select ID from RcvChqEvent where EventType='C') and ClassName<>'Solvorio.Treasury.CChqCollect'");
            DBOpr.DoNonQuerySQL("Update IDGuide Set ClassName='Solvorio.Treasury.CChqCashCollect' Where ID in (Select ID from RcvChqEvent where EventType='CC') and ClassName<>'Solvorio.Treasury.CChqCashCollect'");
            DBOpr.DoNonQuerySQL("Update IDGuide Set ClassName='Solvorio.Treasury.CChqReject' Where ID in (Select ID from RcvChqEvent where EventType='R') and ClassName<>'Solvorio.Treasury.CChqReject'");
            DBOpr.DoNonQuerySQL("Update IDGuide Set ClassName='Solvorio.Treasury.CChqRefund' Where ID in (Select ID from RcvChqEvent where EventType='RF') and ClassName<>'Solvorio.Treasury.CChqRefund'");
            DBOpr.DoNonQuerySQL("Update IDGuide Set ClassName='Solvorio.Treasury.CChqReturn' Where ID in (Select ID from RcvChqEvent where EventType='RE') and ClassName<>'Solvorio.Treasury.CChqReturn'");

            // Applies the same mapping to paid-cheque events, using the codes stored in
            // PayChqEvent.
            DBOpr.DoNonQuerySQL("Update IDGuide Set ClassName='Solvorio.Treasury.CPayChqDraw' Where ID in (Select ID from PayChqEvent where EventType='D') and ClassName<>'Solvorio.Treasury.CPayChqDraw'");
            DBOpr.DoNonQuerySQL("Update IDGuide Set ClassName='Solvorio.Treasury.CPayChqCancel' Where ID in (Select ID from PayChqEvent where EventType='C') and ClassName<>'Solvorio.Treasury.CPayChqCancel'");
            #endregion

            #region Sbj Separation
            // Splits Subject into PaySbj and RcvSbj by SbjType and then drops Subject, so once it
            // has run, this block is skipped.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "Subject"))
            {
                DBOpr.DropConstraints(HBFactory.Instance().Database, "Subject");

                #region PaySubject
                // SELECT INTO creates its target table, so an empty PaySbj left in place is
                // dropped first. A PaySbj that already holds rows is kept.
                if (DBOpr.TableExist(HBFactory.Instance().Database, "PaySbj") && Convert.ToInt32(DBOpr.GetSqlScaler("Select count(id) From PaySbj")) == 0)
                {
                    DBOpr.DoNonQuerySQL("Drop Table PaySbj");
                }
                // The parentid column exists only if the cheque unification block added it. Its
                // presence decides whether the tree columns are copied or filled with defaults.
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "subject", "parentid"))
                {
                    // Root rows, with a null parentid, get a Path of their own id followed by '/'.
                    // Every child starts with a null Path for the loop below to fill.
                    DBOpr.DoNonQuerySQL(@"select 
                        id, 
                        ObjVer, 
                        Name, 
                        case when parentid is null then convert(nvarchar(255),ID)+'/' else null end as Path,
                        IsLeaf, 
                        IsIdle, 
                        parentid, 
                        Code, 
                        AssemblyName, 
                        PaySubjectClass, 
                        PaySubjectUI, 
                        AccountID, 
                        SubSbID, 
                        CenterID,
                        convert(nvarchar(255),'') as Comments
                        into PaySbj
                        from subject
                        where SbjType='Pay'");
                    // Each pass fills Path for children whose parent already has one, so one pass
                    // covers one tree level and the loop stops when a pass finds nothing. For
                    // example, root 3 gets '3/' from the select; its child 7 gets '3/7/' on pass
                    // one, and grandchild 12 gets '3/7/12/' on pass two. Rows whose parent chain
                    // never reaches a root keep a null Path.
                    DBOpr.DoNonQuerySQL(@"declare
                        @id int,
                        @cnt int,
                        @cpath nvarchar(255),
                        @ppath nvarchar(255)
                    begin
                    set @id=0
                    while(1=1)
                        begin
                            select @cnt=count(c.id) from PaySbj c inner join PaySbj p on c.parentid=p.id and c.[Path] is null and p.[Path] is not null
                            if(@cnt <= 0 )
                                break
                		    update c set c.[Path]=p.[Path]+convert(varchar,c.id)+'/' from PaySbj c inner join PaySbj p on c.parentid=p.id and c.[Path] is null and p.[Path] is not null
                        end
                    end
                    ");
                }
                else
                {
                    // Flat layout: the old Dsc column is read as Name, and every row becomes an
                    // idle-free leaf with no parent, code 1 and a null Path.
                    DBOpr.DoNonQuerySQL(@"select 
                    id, 
                    ObjVer, 
                    dsc Name, 
                    convert(nvarchar(255),null) Path,
                    convert(bit, 1) IsLeaf, 
                    convert(bit, 0) IsIdle, 
                    convert(int, null) parentid, 
                    convert(int, 1) Code, 
                    AssemblyName, 
                    PaySubjectClass, 
                    PaySubjectUI, 
                    AccountID, 
                    SubSbID, 
                    CenterID,
                    convert(nvarchar(255),'') as Comments
                    into PaySbj
                    from subject
                    where SbjType='Pay'");
                }
                #endregion

                #region RcvSubject
                // Same empty-table drop as for PaySbj, because the SELECT INTO below creates
                // RcvSbj.
                if (DBOpr.TableExist(HBFactory.Instance().Database, "RcvSbj") && Convert.ToInt32(DBOpr.GetSqlScaler("Select count(id) From RcvSbj")) == 0)
                {
                    DBOpr.DoNonQuerySQL("Drop Table RcvSbj");
                }
                // Mirrors the PaySbj branch choice, selecting rows with SbjType 'Rcv'.
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "subject", "parentid"))
                {
                    // Roots get 'id/' as Path; children are left null for the level-by-level fill
                    // below.
                    DBOpr.DoNonQuerySQL(@"select 
                        id, 
                        ObjVer, 
                        Name, 
                        case when parentid is null then convert(nvarchar(255),ID)+'/' else null end as Path,
                        IsLeaf, 
                        IsIdle, 
                        parentid, 
                        Code, 
                        AssemblyName, 
                        PaySubjectClass, 
                        PaySubjectUI, 
                        AccountID, 
                        SubSbID, 
                        CenterID,
                        convert(nvarchar(255),'') as Comments
                        into RcvSbj
                        from subject
                        where SbjType='Rcv'");
                    // Same level-by-level Path fill as for PaySbj; the number of passes equals the
                    // tree depth.
                    DBOpr.DoNonQuerySQL(@"declare
                        @id int,
                        @cnt int,
                        @cpath nvarchar(255),
                        @ppath nvarchar(255)
                    begin
                    set @id=0
                    while(1=1)
                        begin
                            select @cnt=count(c.id) from RcvSbj c inner join RcvSbj p on c.parentid=p.id and c.[Path] is null and p.[Path] is not null
                            if(@cnt <= 0 )
                                break
                		    update c set c.[Path]=p.[Path]+convert(varchar,c.id)+'/' from RcvSbj c inner join RcvSbj p on c.parentid=p.id and c.[Path] is null and p.[Path] is not null
                        end
                    end");
                }
                else
                {
                    // Flat fallback for receive subjects, with the same defaults as the pay
                    // branch.
                    DBOpr.DoNonQuerySQL(@"select 
                    id, 
                    ObjVer, 
                    dsc Name, 
                    convert(nvarchar(255),null) Path,
                    convert(bit, 1) IsLeaf, 
                    convert(bit, 0) IsIdle, 
                    convert(int, null) parentid, 
                    convert(int, 1) Code, 
                    AssemblyName, 
                    PaySubjectClass, 
                    PaySubjectUI, 
                    AccountID, 
                    SubSbID, 
                    CenterID,
                    convert(nvarchar(255),'') as Comments
                    into RcvSbj
                    from subject
                    where SbjType='Rcv'");
                }
                #endregion

                // Constraints on the item tables are dropped as well as Subject's own, so that
                // references from PaySbjItem and RcvSbjItem do not block dropping Subject.
                DBOpr.DropConstraints(HBFactory.Instance().Database, "Subject");
                DBOpr.DropConstraints(HBFactory.Instance().Database, "PaySbjItem");
                DBOpr.DropConstraints(HBFactory.Instance().Database, "RcvSbjItem");
                // SubjectTree is dropped only when present.
                if (DBOpr.TableExist(HBFactory.Instance().Database, "SubjectTree"))
                {
                    DBOpr.DoNonQuerySQL(@"drop table SubjectTree");
                }
                DBOpr.DoNonQuerySQL(@"drop table Subject");
            }
            #endregion

            #region Remove PlaceID from RcvPay transactional item
            // Moves PlaceID from the RcvPay header onto every item and document row, then drops it
            // from RcvPay. Once the column is gone, this block is skipped.
            if (Solvorio.Common.DBOpr.FieldExist(Solvorio.Common.HBFactory.Instance().Database, "RcvPay", "PlaceID"))
            {
                if (!Solvorio.Common.DBOpr.FieldExist(Solvorio.Common.HBFactory.Instance().Database, "PaySbjItem", "PlaceID"))
                {
                    // Each target column is added only when missing. The copy after it runs either
                    // way, so a partly finished earlier run is completed.
                    Solvorio.Common.DBOpr.AddColumn("PaySbjItem", "placeID", "int");
                }
                // Item rows link to their header through rcvpayId. Every item receives its
                // header's placeid.
                Solvorio.Common.DBOpr.DoNonQuerySQL("Update sbj Set sbj.placeID=r.placeid from PaySbjItem as sbj ,rcvpay as r where sbj.rcvpayId=r.id ");
                if (!Solvorio.Common.DBOpr.FieldExist(Solvorio.Common.HBFactory.Instance().Database, "RcvSbjItem", "PlaceID"))
                {
                    Solvorio.Common.DBOpr.AddColumn("RcvSbjItem", "placeID", "int");
                }
                Solvorio.Common.DBOpr.DoNonQuerySQL("Update sbj Set sbj.placeID=r.placeid from RcvSbjItem as sbj ,rcvpay as r where sbj.rcvpayId=r.id ");
                if (!Solvorio.Common.DBOpr.FieldExist(Solvorio.Common.HBFactory.Instance().Database, "RcvPayDoc", "PlaceID"))
                {
                    Solvorio.Common.DBOpr.AddColumn("RcvPayDoc", "placeID", "int");
                }
                // Document rows link to their header through docId rather than rcvpayId.
                Solvorio.Common.DBOpr.DoNonQuerySQL("Update Doc Set Doc.placeID=r.placeid from RcvPayDoc as Doc ,rcvpay as r where Doc.docId=r.id ");

                // Constraints are dropped before the column, because a constraint that uses
                // PlaceID would block the ALTER.
                Solvorio.Common.DBOpr.DropConstraints(db, "RcvPay");
                Solvorio.Common.DBOpr.DoNonQuerySQL("Alter Table RcvPay Drop Column PlaceID");
            }
            #endregion

            #region convert transfer elements to rcv and pay movments

            // Collects the receive-side RcvPayDoc rows ('Rcv' followed by anything) of documents
            // whose IDGuide class is CTransfer. Only the count is used, as the guard below.
            ArrayList elements = Solvorio.Common.DBOpr.ExecuteQuery(@" select id from rcvpaydoc where docid 
                                 in(select r.id from rcvpay r ,
                                 idguide idg where r.id=idg.id 
                                 and idg.classname='Solvorio.Treasury.CTransfer')
                                 and rcvpaytype like 'Rcv'+'%' ",false);
            // Runs the transfer conversion only when PaySbjItem exists and at least one transfer
            // receive row remains. After the conversion, no CTransfer rows are left, so later runs
            // skip it.
            if (DBOpr.TableExist(db, "paysbjitem") && elements.Count >0)
            {
                    try
                    {

                        // Copies each transfer receive row whose method account equals the kernel
                        // bank account into PaySbjItem under the same id, posted to BankSbjID,
                        // with a fixed note appended to Comments. RcvPayId takes the row's DocID,
                        // so the item stays under the same header.
                        Solvorio.Common.DBOpr.DoNonQuerySQL(@"INSERT INTO paysbjitem (id, ObjVer, ItemNo, Amount, Comments, SbjID, RefDocID, SubjDocID, RcvPayId, SubSbID, CenterID, placeID)
                         select 
                        rcvdoc.id,  
                        rcvdoc.ObjVer, 
                        rcvdoc.ItemNo, 
                        rcvdoc.Amount,
                        rcvdoc.Comments+' تبديل از انتقال بانك و صندوق ', "
                        + CTreasuryMgr.Instance().BankSbjID + @" as SbjID,
                        NULL as RefDocID,
                        NULL as SubjDocID,
                        rcvdoc.DocID,
                        rcvdoc.SubSbID,
                        NULL as CenterID,
                        NULL as placeID
                         from rcvpaydoc rcvdoc ,method m
                        where docid in(select r.id from rcvpay r ,idguide idg where r.id=idg.id and idg.classname='Solvorio.Treasury.CTransfer')
                        and rcvdoc.rcvpaytype like 'Rcv'+'%'
                        and m.id=rcvdoc.methodid 
                        and m.accountid="
                        + CKernelMgr.Instance().BankAccountID);

                        // The copied ids keep their IDGuide entries but are re-labelled
                        // CPaySbjItem. This must run before the delete below, because the
                        // selection reads the rcvpaydoc rows being removed.
                        Solvorio.Common.DBOpr.DoNonQuerySQL("update idguide set ClassName='Solvorio.Treasury.CPaySbjItem'"
                        +" where id  in( select rcvdoc.id"
                        + @" from rcvpaydoc rcvdoc ,method m
                        where docid in(select r.id from rcvpay r ,idguide idg where r.id=idg.id and idg.classname='Solvorio.Treasury.CTransfer')
                        and rcvdoc.rcvpaytype like 'Rcv'+'%'
                        and m.id=rcvdoc.methodid 
                        and m.accountid="
                        + CKernelMgr.Instance().BankAccountID +" )" );

                        // Removes the source rows only after the insert and the class change have
                        // both used the same selection.
                        Solvorio.Common.DBOpr.DoNonQuerySQL(@"delete from rcvpaydoc 
                        where id  in( select rcvdoc.id
                            from rcvpaydoc rcvdoc ,method m
                        where docid in(select r.id from rcvpay r ,idguide idg where r.id=idg.id and idg.classname='Solvorio.Treasury.CTransfer')
                        and rcvdoc.rcvpaytype like 'Rcv'+'%'
                        and m.id=rcvdoc.methodid 
                        and m.accountid="
                        + CKernelMgr.Instance().BankAccountID + " )");

                
                        // Repeats the insert for rows whose method account is the kernel cash
                        // account, posting them to CashSbjID.
                        Solvorio.Common.DBOpr.DoNonQuerySQL(@"INSERT INTO paysbjitem (id, ObjVer, ItemNo, Amount, Comments, SbjID, RefDocID, SubjDocID, RcvPayId, SubSbID, CenterID, placeID)
                        select 
                        rcvdoc.id,  
                        rcvdoc.ObjVer, 
                        rcvdoc.ItemNo, 
                        rcvdoc.Amount,
                        rcvdoc.Comments+' تبديل از انتقال بانك و صندوق ',"
                        + CTreasuryMgr.Instance().CashSbjID +
                        @"as SbjID,
                        NULL as RefDocID,
                        NULL as SubjDocID,
                        rcvdoc.DocID,
                        rcvdoc.SubSbID,
                        NULL as CenterID,
                        NULL as placeID
                            from rcvpaydoc rcvdoc ,method m
                        where docid in(select r.id from rcvpay r ,idguide idg where r.id=idg.id and idg.classname='Solvorio.Treasury.CTransfer')
                        and rcvdoc.rcvpaytype like 'Rcv'+'%'
                        and m.id=rcvdoc.methodid 
                        and m.accountid= "
                        + CKernelMgr.Instance().CashAccountID);

                        // Re-labels the cash rows before their source rows are deleted, in the
                        // same order as for bank rows.
                        Solvorio.Common.DBOpr.DoNonQuerySQL(@"update idguide set ClassName='Solvorio.Treasury.CPaySbjItem'
                         where id  in( select rcvdoc.id
                        from rcvpaydoc rcvdoc ,method m
                        where docid
                        in(select r.id from rcvpay r ,idguide idg where r.id=idg.id and idg.classname='Solvorio.Treasury.CTransfer')
                        and rcvdoc.rcvpaytype like 'Rcv'+'%'
                        and m.id=rcvdoc.methodid 
                        and m.accountid="
                        + CKernelMgr.Instance().CashAccountID + " )");

                        // Deletes the cash source rows last, completing the insert, re-label and
                        // delete sequence.
                        Solvorio.Common.DBOpr.DoNonQuerySQL(@"delete from rcvpaydoc 
                        where id  in( select rcvdoc.id
                        from rcvpaydoc rcvdoc ,method m
                        where docid in(select r.id from rcvpay r ,idguide idg where r.id=idg.id and idg.classname='Solvorio.Treasury.CTransfer')
                        and rcvdoc.rcvpaytype like 'Rcv'+'%'
                        and m.id=rcvdoc.methodid 
                        and m.accountid="
                        + CKernelMgr.Instance().CashAccountID +" )");

                    #region Convert transfer docs to paydoc



                    // Turns each CTransfer header into a CPay, one per pass, starting from the
                    // smallest id. Its DocNo becomes one more than the highest CPay DocNo in the
                    // fiscal year containing its DocDate, and the old number is appended to
                    // Comments. Re-labelling it CPay removes it from the next count and makes its
                    // number part of the next maximum. For example, if the year's highest CPay
                    // number is 40, the first transfer gets 41 and the next one in that year gets
                    // 42.
                    Solvorio.Common.DBOpr.DoNonQuerySQL(@" declare
	                    @minid	int,
	                    @cnt int,
                        @DocDate nvarchar(20)
                    begin
	                    while(1=1)
	                    begin
		
                            select @cnt= count(*) from rcvpay as rp  ,idguide as idg
                            where rp.id=idg.id 
                            and  idg.classname='Solvorio.Treasury.CTransfer'
		                    select @minid = min(rp.id)from rcvpay as rp  ,idguide as idg
                            where rp.id=idg.id 
                            and  idg.classname='Solvorio.Treasury.CTransfer'
                            select @DocDate=docdate from genericdoc where id=@minid

		                    if(@cnt <= 0)
			                    break
		
		                    begin
	                        update genericdoc set comments= (comments +' كانورت انتقال بانك وصندوق ش س ق ' + str (docno))
                           , docno=
		                    (1+
                           (select max(gd.docno) from rcvpay as rp ,genericdoc as gd ,idguide as idg  ,fyear as fy
		                     where rp.id=idg.id and idg.id=gd.id   
		                    and idg.classname='Solvorio.Treasury.CPay'
		                    and (gd.docdate >= fy.startdate and gd.docdate <= fy.enddate)
		                    and (@DocDate>= fy.startdate and @DocDate <= fy.enddate)
		                    )
                            ) 
                            where id=@minid 

        
                            Update idguide Set ClassName = 'Solvorio.Treasury.CPay' Where id=@minid 
                             end
		                    end
		
	                    end    ");

                    // Clears any CTransfer IDGuide rows left over. The loop above only reaches
                    // those that join to RcvPay.
                    Solvorio.Common.DBOpr.DoNonQuerySQL(@"delete idguide where classname='Solvorio.Treasury.CTransfer'  ");

                    #endregion
                }

                catch (Exception ex)
                {
                    // Rethrows a new plain Exception that carries only the original message; the
                    // caught exception is not attached as an inner exception.
                    throw new Exception(ex.Message);
                }
                    #endregion
            }
            #region SaleBondUsage to BondUsage

            // Renames the table only while the old name still exists, so this runs once.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleBondUsage"))
            {
                DBOpr.DoNonQuerySQL(@"EXEC sp_rename 'SaleBondUsage', 'BondUsage'");
            }
            
            #endregion

            #region Bank Indexes

            // Adds the Bank Index columns as a group, testing only Index_DocNo. The update after
            // it runs on every call and sets any null index to 0, leaving existing values alone.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "Bank"))
            {
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Bank", "Index_DocNo"))
                {
                    DBOpr.AddColumn("Bank", "Index_DocNo", "int");
                    DBOpr.AddColumn("Bank", "Index_DocDate", "int");
                    DBOpr.AddColumn("Bank", "Index_Debit", "int");
                    DBOpr.AddColumn("Bank", "Index_Credit", "int");
                    DBOpr.AddColumn("Bank", "Index_Comment", "int");
                }

                DBOpr.DoNonQuerySQL(@"update Bank set
                Index_Comment = ISNULL(Index_Comment, 0),
                Index_DocNo = ISNULL(Index_DocNo, 0),
                Index_DocDate = ISNULL(Index_DocDate, 0),
                Index_Debit = ISNULL(Index_Debit, 0),
                Index_Credit = ISNULL(Index_Credit, 0)");

            }
            #endregion

            #region BankTransactionItem Tracking OneToMany

            // Replaces the single document link in BankTransactionItem with RelatedDocIDs. Its
            // presence marks the step as done.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "BankTransactionItem"))
            {
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "BankTransactionItem", "RelatedDocIDs"))
                {
                    DBOpr.AddColumn("BankTransactionItem", "RelatedDocIDs", "nvarchar(255) NULL");

                    // Older layout: RelID is copied as is, and RelID, RelClassName and RcvPayDocID
                    // are all removed.
                    if (DBOpr.FieldExist(HBFactory.Instance().Database, "BankTransactionItem", "RelID"))
                    {
                        DBOpr.DoNonQuerySQL(@"update BankTransactionItem set RelatedDocIDs = RelID");
                        DBOpr.DoNonQuerySQL(@"Alter table BankTransactionItem Drop Column RelID , RelClassName");
                        DBOpr.DropColumn("BankTransactionItem", "RcvPayDocID");
                    } 
                    else if (DBOpr.FieldExist(HBFactory.Instance().Database, "BankTransactionItem", "RcvPayDocID"))
                    {
                        // Prefers the RcvChqEvent whose ChqId equals the stored RcvPayDocID. For
                        // example, RcvPayDocID 50 with a received event id 900 on ChqId 50 gives
                        // '900'.
                        DBOpr.DoNonQuerySQL(@"update b set b.RelatedDocIDs = a.id
                                    from BankTransactionItem b 
                                    join RcvChqEvent a on (b.RcvPayDocID = a.ChqId)
                                    where b.RcvPayDocID is not null");
                        // Fills only rows still null after the received-event match, so a received
                        // event takes precedence over a paid one.
                        DBOpr.DoNonQuerySQL(@"update b set b.RelatedDocIDs = a.id
                                    from BankTransactionItem b 
                                    join PayChqEvent a on (b.RcvPayDocID = a.ChqId)
                                    where b.RcvPayDocID is not null and b.RelatedDocIDs is null");
                        // Rows that match neither event table keep their raw RcvPayDocID as the
                        // related id, before that column is dropped.
                        DBOpr.DoNonQuerySQL(@"update b set b.RelatedDocIDs = b.RcvPayDocID
                                    from BankTransactionItem b 
                                    where b.RcvPayDocID is not null and b.RelatedDocIDs is null");
                        DBOpr.DropColumn("BankTransactionItem", "RcvPayDocID");
                    }
                }
            }
            #endregion    

            #region Mark force detail chieldren as leaf
            // Sets IsForceDetail to 1 for subjects with a non-empty PaySubjectClass and to 0
            // otherwise; a null class counts as empty. Runs once, when the column is first added.
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "PaySbj", "IsForceDetail"))
            {
                DBOpr.AddColumn("PaySbj", "IsForceDetail", "bit");
                DBOpr.DoNonQuerySQL(@"Update PaySbj set IsForceDetail = case when isnull(PaySubjectClass, '') <> '' then 1 else 0 end ;");
            }
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "RcvSbj", "IsForceDetail"))
            {
                DBOpr.AddColumn("RcvSbj", "IsForceDetail", "bit");
                DBOpr.DoNonQuerySQL(@"Update RcvSbj set IsForceDetail = case when isnull(PaySubjectClass, '') <> '' then 1 else 0 end ;");
            }
            #endregion

            #region Add BaseCurrencyAmount to Treasury Temp Sbjs
            // The kernel base currency as an integer. Together with currency 0, it marks amounts
            // that need no conversion.
            int baseCurrency = (int)CKernelMgr.Instance().BaseCurrencyType;

            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "RcvSbjItem", "BaseCurrencyAmount"))
            {
                // Backfills only when AddColumn reports that it added the column. The doubled
                // braces format to '{0}', which is left for GetList to fill; with a base currency
                // of 1, the filter becomes '{0}.CurrentCurrency NOT IN (1,0)'. Each
                // foreign-currency item is recalculated and saved on its own; a failure shows an
                // alert and the loop goes on. The closing SQL then copies Amount for base-currency
                // and zero-currency rows.
                if (DBOpr.AddColumn("RcvSbjItem", "BaseCurrencyAmount", "float"))
                {
                    IList list;
                    list = CPersistable.GetList<CRcvSbjItem>(string.Format("{{0}}.CurrentCurrency NOT IN ({0},0)", baseCurrency), false);
                    foreach (CRcvSbjItem item in list)
                    {
                        try
                        {
                            item.CalcBaseCurrencyAmount();
                            item.Save();
                        }
                        catch (Exception x)
                        {
                            CMessengerMgr.Instance().ShowAlert(x.ToString().Translate(), AlertCloseOptions.CloseBoth);
                        }
                    }

                    DBOpr.DoNonQuerySQL(string.Format("UPDATE RcvSbjItem SET BaseCurrencyAmount = Amount WHERE CurrentCurrency in ({0},0)", baseCurrency));
                }
            }
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "PaySbjItem", "BaseCurrencyAmount"))
            {
                // Same backfill for pay items: foreign-currency rows go through
                // CalcBaseCurrencyAmount and Save, and the rest take Amount directly.
                if (DBOpr.AddColumn("PaySbjItem", "BaseCurrencyAmount", "float"))
                {
                    IList list;
                    list = CPersistable.GetList<CPaySbjItem>(string.Format("{{0}}.CurrentCurrency NOT IN ({0},0)", baseCurrency), false);
                    foreach (CPaySbjItem item in list)
                    {
                        try
                        {
                            item.CalcBaseCurrencyAmount();
                            item.Save();
                        }
                        catch (Exception x)
                        {
                            CMessengerMgr.Instance().ShowAlert(x.ToString().Translate(), AlertCloseOptions.CloseBoth);
                        }
                    }

                    DBOpr.DoNonQuerySQL(string.Format("UPDATE PaySbjItem SET BaseCurrencyAmount = Amount WHERE CurrentCurrency in ({0},0)", baseCurrency));
                }
            }
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "RcvPayDoc", "BaseCurrencyAmount"))
            {
                // Documents use CalcCurrencyAmounts, and Save is called through a CPersistable
                // cast. A document that fails to save is reported and skipped.
                if (DBOpr.AddColumn("RcvPayDoc", "BaseCurrencyAmount", "float"))
                {
                    IList list;
                    list = CPersistable.GetList<CRcvPayDoc>(string.Format("{{0}}.CurrentCurrency NOT IN ({0},0)", baseCurrency), false);
                    foreach (CRcvPayDoc item in list)
                    {
                        try
                        {
                            item.CalcCurrencyAmounts();
                            ((CPersistable)item).Save();
                        }
                        catch (Exception x)
                        {
                            CMessengerMgr.Instance().ShowAlert(x.ToString().Translate(), AlertCloseOptions.CloseBoth);
                        }
                    }
                    // Base-currency and zero-currency documents copy Amount, since their value is
                    // already in the base currency.
                    DBOpr.DoNonQuerySQL(string.Format("UPDATE RcvPayDoc SET BaseCurrencyAmount = Amount WHERE CurrentCurrency in ({0},0)", baseCurrency));
                }
            }
            #endregion

            #region Add LastPayDocDate to PayPermit
            // Sets each permit's LastPayDocDate to the latest DocDate among payment documents
            // whose items point, through SubjDocID, at one of the permit's items. MAX over no rows
            // is null, so isnull stores '' for permits with no payments.
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "PayPermit", "LastPayDocDate"))
            {
                DBOpr.AddColumn("PayPermit", "LastPayDocDate", "nvarchar(10)");
                DBOpr.DoNonQuerySQL(@"update pp set LastPayDocDate = (select isnull(max(psig.DocDate),'')  
                        from PayPermitItem ppi join PaySbjItem psi on psi.SubjDocID=ppi.ID 
                             join GenericDoc psig on psi.RcvPayID = psig.ID 
                        where ppi.PayPermitID=pp.id)
                    from PayPermit pp;");
            }
            #endregion

        }
    }
}
