/*
 * Upgrades treasury database data and schema, and exposes the treasury settings. UpdateSchema runs
 * a series of one-off data fixes. Most of them are guarded by table or column existence checks, so
 * a repeated run skips work that is already done. Its last step moves each PayPermit's amount and
 * dimension columns into a new PayPermitItem row and then drops those columns. The properties read
 * and write the Param store, or UserParam for per-user cheque-printer choices. Booleans are stored
 * as "1" or "0" and IDs as integers.
 */
using System;
using System.Linq.Expressions;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Report;
using Solvorio.Resource;
using NHibernate;
using NHibernate.Util;
using System.Linq;

namespace Solvorio.Treasury
{
//{CSNT<CTreasuryMgr>
    public partial class CTreasuryMgr
    {
        public void CreateSchema()
        {
        }

        /// <summary>
        /// Steps run in a fixed order and each is guarded separately. A database at any earlier
        /// stage is brought forward, and steps already done are skipped. DefineActions and the
        /// account-linking steps run on every call.
        /// </summary>
        public void UpdateSchema()
        {
            // AccessControl Actions for Kernel Package
            DefineActions();

            //////////////////////
            if (DBOpr.TableExist(HBFactory.Instance().Database, "PayPermit"))
            {
                // Only inserts the UsePayPermit row when none exists, so an existing choice is
                // kept. The default is '1' if PayPermit already holds any row and '0' otherwise.
                DBOpr.DoNonQuerySQL("\r\n                declare \r\n\t                @UsePayPermit int\r\n                begin\r\n\t                select @UsePayPermit=PValue from Param where PKey='UsePayPermit'\r\n\t                if(@UsePayPermit is null)\r\n\t                begin\r\n\t\t                insert into Param (PKey, PValue) select 'UsePayPermit', case when\r\n\t\t                exists(select * from PayPermit) then '1' else '0' end\r\n\t                end\r\n                end\r\n                ");
            }

            /////////////////////////
            if (DBOpr.TableExist(HBFactory.Instance().Database, "RcvChqEvent"))
            {
                // Sets the IDGuide class name for cheque events by event type, RE here and RF in
                // the next statement. The "ClassName is null" filter means rows that already have
                // a class are left untouched and reruns change nothing.
                DBOpr.DoNonQuerySQL(
                    "update i set i.ClassName='Solvorio.Treasury.CChqReturn' from IDGuide i inner join RcvChqEvent e on i.ID=e.id where e.EventType='RE' and i.ClassName is null");
                DBOpr.DoNonQuerySQL(
                    "update i set i.ClassName='Solvorio.Treasury.CChqRefund' from IDGuide i inner join RcvChqEvent e on i.ID=e.id where e.EventType='RF' and i.ClassName is null");
            }

            /////////////////////////
            if (DBOpr.TableExist(HBFactory.Instance().Database, "PayChqEvent"))
            {
                // Normalises blank or null pay-cheque event types to 'D', so later code sees one
                // value for both cases.
                DBOpr.DoNonQuerySQL(
                    "Update PayChqEvent Set EventType='D' Where EventType=''or EventType is Null");
            }

            ////////////////////////////////////
            try
            {
                // Attaches every CBankAccount to the account named by the kernel's BankAccountID
                // via AddSubSb. Any exception, such as a missing account, is swallowed so the rest
                // of the upgrade still runs.
                CAccount bankAccount = CPersistable.GetX<CAccount>(CKernelMgr.Instance().BankAccountID);

                if (bankAccount != null)
                    foreach (CBankAccount b in CPersistable.GetList<CBankAccount>("", false))
                        bankAccount.AddSubSb(b);
            }
            catch
            {
            }

            ////////////////////////
            try
            {
                // Same pattern as the bank step: every CCash is attached to the kernel's cash
                // account, and a failure here does not stop the upgrade.
                CAccount cashAccount = CPersistable.GetX<CAccount>(CKernelMgr.Instance().CashAccountID);
                if (cashAccount != null)
                    foreach (CCash b in CPersistable.GetList<CCash>("", false))
                        cashAccount.AddSubSb(b);
            }
            catch
            {
            }

            /////////////////////////
            // assemblyname حذف کردن فیلد
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "PaySbj", "AssemblyName"))
            {
                // Folds the assembly name into the stored type names before the column is dropped.
                // For example, assemblyname 'X' with class 'CFoo' and UI 'UFoo' becomes 'X.CFoo'
                // and 'XWin.UFoo'. Rows with a null assemblyname keep their values.
                DBOpr.DoNonQuerySQL("Update PaySbj Set PaySubjectClass=assemblyname+'.'+PaySubjectClass ,PaySubjectUI=assemblyname+'Win.'+PaySubjectUI where assemblyname is not null");
                // Must follow the update above, because the update reads this column. Once it is
                // dropped, the FieldExist guard stops the step from running again.
                DBOpr.DoNonQuerySQL("Alter Table PaySbj Drop Column AssemblyName");
 
            }
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "RcvSbj", "AssemblyName"))
            {
                // RcvSbj gets the same merge as PaySbj, then its AssemblyName column is dropped in
                // the same order.
                DBOpr.DoNonQuerySQL("Update RcvSbj Set PaySubjectClass=assemblyname+'.'+PaySubjectClass , PaySubjectUI=assemblyname+'Win.'+PaySubjectUI  where assemblyname is not null");
                DBOpr.DoNonQuerySQL("Alter Table RcvSbj Drop Column AssemblyName");
            }

            //پرداخت کنندگان های قدیمیPayDoc در‌دیتای تکمیل
            if (Param.GetParam("ShowDeliveryOfChq", true).Empty())
            {
                 // Runs only when Empty() reports the stored value as empty. Going through the
                 // setter writes "0", so the parameter is no longer empty and this block does not
                 // repeat.
                 ShowDeliveryOfChq = false;
                 // Marks every existing cheque payment document as not delivered, matching the
                 // delivery display that was just turned off.
                 DBOpr.DoNonQuerySQL("Update RcvPayDoc  Set WasDelivered=0  Where RcvPayType = 'PayChq'");
            }

            /////////////////////////
            // TPayPermit به TPaySbjItem انتقال مجموعه ارتباطی از
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "PayPermit", "SbjID"))
            {
                // Items are created only when permits exist and no items exist yet, so a rerun
                // after a partial failure does not duplicate them. New IDs start above the current
                // IDGuide maximum. With max(id) = 500, @maxid is 501 and the first permit by id
                // gets item id 502. Each item copies its permit's Amount and dimensions with
                // ItemNo 1 and ObjVer 1. The new IDs are registered in IDGuide with
                // identity_insert enabled.
                if (DBOpr.GetRecordCount("Paypermit") > 0 && DBOpr.GetRecordCount("PayPermitItem") == 0)
                {
                    // افزودن جدول نمایانگر مجموعه تعداد قابل پرداخت
                    // به این جدول منتقل می شوند PayPermit تمامی سطرهای ورودی جدول 
                    // ایجاد آیتم می شودPaypermit و به ازای هر 
                    // افزودن به جدول شناسه ها
                    DBOpr.DoNonQuerySQL(@"
                    declare @idmap table  (pid int not null, pIid int not null ); 
                    declare @maxid as int 

                    set @maxid=(select max(id) from idguide)+1;
                    insert into @idmap select id as pid, @maxid+row_number() OVER (order by id asc) as pIid from PayPermit ;

                    -- ايجاد كردن ايتم ها
                    insert into PayPermitItem 
                        (id, ObjVer, ItemNo, Amount, PayPermitID, SubSbID, CenterID, ProjectID, PlaceID, SbjID)
                            select idg.pIid as id, 1 as ObjVer, 1 as ItemNo, p.Amount, p.id as PayPermitID,
		                    p.SubSbID, p.CenterID, p.ProjectID, p.PlaceID, p.SbjID
                            from @idmap idg, PayPermit p
		                    where idg.pid = p.id ;

                    -- افزودن به IDGuide
                    set identity_insert IDGuide on
                    insert into IDGuide (id, ClassName, CreateDate) 
                        select idg.pIid as id, 'Solvorio.Treasury.CPayPermitItem' as ClassName, GETDATE() as CreateDate
                        from @idmap idg;
                    set identity_insert IDGuide off ");
                }

                // This must run before PaySbjItem.PayPermitID is dropped below. Each permit
                // received exactly one item above, so each PaySbjItem row is matched to a single
                // PayPermitItem id.
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "PaySbjItem", "PayPermitID"))
                {
                    // قدیمی خطاهای PaySbjItem رفع
                    DBOpr.DoNonQuerySQL(@"
                    -- ابديت كردن PaySbjItem
                    update psi set psi.SubjDocID = ppi.id
                    from PaySbjItem psi join PayPermitItem ppi on (psi.PayPermitID = ppi.PayPermitID);");
                    if (DBOpr.FieldExist(HBFactory.Instance().Database, "PayPermit", "Amount"))
                    {
                        // Copies the permit's Amount into SaveAmount and sums its PaySbjItem
                        // amounts into SavePaidAmount. A permit with no payment items gets NULL
                        // from SUM. This must run before PayPermit.Amount is dropped.
                        DBOpr.DoNonQuerySQL(@"
                    -- ابديت كردن SaveAmount , SavePaidAmount
                    update pp set pp.SaveAmount = pp.Amount, SavePaidAmount = (select sum(psi.Amount) from PaySbjItem psi where psi.PayPermitID = pp.id)
                    from PayPermit pp;");
                    }
                }

                if (DBOpr.FieldExist(HBFactory.Instance().Database, "PaySbjItem", "PayPermitID"))
                {
                    // Dropped only after both statements above have read it.
                    DBOpr.DoNonQuerySQL("alter table PaySbjItem drop column PayPermitID; ");
                }

                if (DBOpr.FieldExist(HBFactory.Instance().Database, "PayPermit", "Amount"))
                {
                    // Amount now lives in PayPermitItem and SaveAmount, so the permit column is
                    // removed.
                    DBOpr.DoNonQuerySQL("alter table PayPermit drop column Amount;");
                }

                if (DBOpr.FieldExist(HBFactory.Instance().Database, "PayPermit", "SubjDocID"))
                {
                    DBOpr.DoNonQuerySQL("alter table PayPermit drop column SubjDocID;");
                }

                if (DBOpr.FieldExist(HBFactory.Instance().Database, "PayPermit", "CenterID"))
                {
                    DBOpr.DoNonQuerySQL("alter table PayPermit drop column CenterID;");
                }

                if (DBOpr.FieldExist(HBFactory.Instance().Database, "PayPermit", "PlaceID"))
                {
                    DBOpr.DoNonQuerySQL("alter table PayPermit drop column PlaceID;");
                }

                if (DBOpr.FieldExist(HBFactory.Instance().Database, "PayPermit", "ProjectID"))
                {
                    DBOpr.DoNonQuerySQL("alter table PayPermit drop column ProjectID;");
                }

                if (DBOpr.FieldExist(HBFactory.Instance().Database, "PayPermit", "SbjID"))
                {
                    // SbjID is dropped last because its presence gates this whole block. While any
                    // earlier drop is still pending, the next run re-enters the block.
                    DBOpr.DoNonQuerySQL("alter table PayPermit drop column SbjID;");
                }
            }
        }

        public bool ShowDeliveryOfChq
        {
            // Convert.ToBoolean on the stored integer treats any non-zero value as true. The
            // setter writes "1" or "0".
            get { return (Convert.ToBoolean(Param.GetIntParam("ShowDeliveryOfChq", true))); }
            set { Param.SetParam("ShowDeliveryOfChq", (value == true) ? "1" : "0"); }
        }

        public bool ControlPayPermitIBNO
        {
            // Stored and read like ShowDeliveryOfChq: non-zero means on, and the setter writes "1"
            // or "0".
            get { return (Convert.ToBoolean(Param.GetIntParam("ControlPayPermitIBNO", true))); }
            set { Param.SetParam("ControlPayPermitIBNO", (value == true) ? "1" : "0"); }
        }

        public CAccount PrePayAccount
        {
            get
            {
                // Reads the account through the cached parameter lookup keyed by PrePayAccountID,
                // the same key the ID property writes.
                return Param.GetCachedParam<CAccount>("PrePayAccountID", false);
            }
            set
            {
                // The setter stores only the ID. Assigning null stores 0.
                PrePayAccountID = (value == null) ? 0 : value.ID;
            }
        }

        public int PrePayAccountID
        {
            get { return Param.GetIntParam("PrePayAccountID", true); }
            set { Param.SetParam("PrePayAccountID", value.ToString()); }
        }

        public CAccount PreRcvAccount
        {
            get
            {
                // Same key-sharing pattern as PrePayAccount, using PreRcvAccountID.
                return Param.GetCachedParam<CAccount>("PreRcvAccountID", false);
            }
            set
            {
                PreRcvAccountID = (value == null) ? 0 : value.ID;
            }
        }

        public int PreRcvAccountID
        {
            get { return Param.GetIntParam("PreRcvAccountID", true); }
            set { Param.SetParam("PreRcvAccountID", value.ToString()); }
        }

        // بانک-انتقال,حساب تنظیم
        public CPaySbj BankSbj
        {
            get
            {
                // An ID of zero or below, including an unset parameter, throws with a translated
                // message naming BankSbj_ID instead of loading an object.
                int sbjId = Param.GetIntParam("BankSbj_ID", true);
                if (sbjId <= 0)
                    throw new Exception("پارامتر اوليه سيستم جهت  تعيين كانورت اطلاعات انتقال بانك به صندوق مشخص نشده است. اين پارامتر داراي كد BankSbj_ID مي باشد.".Translate());
                return (CPaySbj) CPersistable.Get(typeof (CPaySbj), sbjId);
            }
        }

        // تنظیم حساب صندوق
        public CPaySbj CashSbj
        {
            get
            {
                // Same validation as BankSbj, applied to CashSbj_ID.
                int sbjId = Param.GetIntParam("CashSbj_ID", true);
                if (sbjId <= 0)
                    throw new Exception("پارامتر اوليه سيستم جهت  تعيين كانورت اطلاعات انتقال بانك به صندوق مشخص نشده است. اين پارامتر داراي كد CashSbj_ID مي باشد.".Translate());
                return (CPaySbj) CPersistable.Get(typeof (CPaySbj), sbjId);
            }
        }

        // بانک-انتقال,جوی تنظیم شناسه
        public int BankSbjID
        {
            get
            {
                // Same check as BankSbj, but returns the raw ID without loading the entity.
                int sbjId = Param.GetIntParam("BankSbj_ID", true);
                if (sbjId <= 0)
                    throw new Exception("پارامتر اوليه سيستم جهت  تعيين كانورت اطلاعات انتقال بانك به صندوق مشخص نشده است. اين پارامتر داراي كد BankSbj_ID مي باشد.".Translate());
                return sbjId;
            }
        }

        // تنظیم شناسه صندوق حساب
        public int CashSbjID
        {
            get
            {
                // Returns the validated CashSbj_ID without loading the subject.
                int sbjId = Param.GetIntParam("CashSbj_ID", true);
                if (sbjId <= 0)
                    throw new Exception("پارامتر اوليه سيستم جهت  تعيين كانورت اطلاعات انتقال بانك به صندوق مشخص نشده است. اين پارامتر داراي كد CashSbj_ID مي باشد.".Translate());
                return sbjId;
            }
        }

        // نقدی عملیات
        public ECashOpr CashOpr
        {
            get
            {
                // Starts as SingleCash. It switches to MultiCash only when the kernel cash account
                // exists and has sub-accounts. A null account or any exception leaves SingleCash.
                var cr = ECashOpr.SingleCash;
                try
                {
                    if (CKernelMgr.Instance().CashAccount?.HasSubSb ?? false)
                        cr = ECashOpr.MultiCash;
                }
                catch (Exception)
                {

                }

                return cr;
            }
        }

        public CRcvPayMethod CurrentPayChqMethod
        {
            get
            {
                // Loads the payment method whose ID is stored under CurrentPayChqMethod.
                return (CPersistable.Get<CRcvPayMethod>(Param.GetIntParam("CurrentPayChqMethod", true)));
            }
        }

        // شبحی از ردیف تازه باردریف شعبه را کپی کند
        public bool NewRowCopySbj
        {
            // Any stored value above zero counts as true. The setter writes 1 or 0.
            get { return Param.GetIntParam("NewRowCopySbj", true) > 0; }
            set { Param.SetParam("NewRowCopySbj", (value ? 1 : 0).ToString()); }
        }

        public string ChqPrinter
        {
            // This is the system-wide printer. ChqPrinterForUser stores a per-user value under the
            // same key name in UserParam.
            get { return Param.GetParam("ChqPrinter", true); }
            set { Param.SetParam("ChqPrinter", value); }
        }

        public bool ChqPrintHorizental
        {
            // Any stored value above zero selects horizontal cheque printing for the whole system.
            get { return Param.GetIntParam("ChqPrintHorizental", true) > 0; }
            set { Param.SetParam("ChqPrintHorizental", (value ? 1 : 0).ToString()); }
        }

        public string ChqPrinterForUser
        {
            // This is the per-user counterpart of ChqPrinter, read from and written to UserParam.
            get { return UserParam.GetUserParam("ChqPrinter"); }
            set { UserParam.SetUserParam("ChqPrinter", value); }
        }

        public bool ChqPrintHorizentalForUser
        {
            // The per-user horizontal flag is on for any value above zero, independent of
            // ChqPrintHorizental.
            get { return UserParam.GetUserIntParam("ChqPrintHorizental") > 0; }
            set { UserParam.SetUserParam("ChqPrintHorizental", (value ? 1 : 0).ToString()); }
        }

        public bool IgnorePrintRcvNo
        {
            get
            {
                // Non-zero means receipt numbers are skipped when printing. The setter writes "1"
                // or "0".
                return
                    (Convert.ToBoolean(Param.GetIntParam("IgnorePrintRcvNo", true)));
            }
            set { Param.SetParam("IgnorePrintRcvNo", (value == true) ? "1" : "0"); }
        }

        public bool IgnorePrintPayNo
        {
            get
            {
                // Same encoding as IgnorePrintRcvNo, applied to payment numbers.
                return
                    (Convert.ToBoolean(Param.GetIntParam("IgnorePrintPayNo", true)));
            }
            set { Param.SetParam("IgnorePrintPayNo", (value == true) ? "1" : "0"); }
        }

        /// <summary>
        /// CashOpr returns these values: SingleCash by default, MultiCash when the cash account has
        /// sub-accounts.
        /// </summary>
        public enum ECashOpr
        {
            SingleCash,
            MultiCash
        }

        // پرداخت سند در خروجی تغسیلی حسابها
        public bool PrintPayDscSubSb
        {
            // Non-zero enables the payment description in the sub-account output. The setter
            // writes "1" or "0".
            get { return (Convert.ToBoolean(Param.GetIntParam("PrintPayDscSubSb", true))); }
            set { Param.SetParam("PrintPayDscSubSb", (value == true) ? "1" : "0"); }
        }

        // دریافت سند در خروجی تغسیلی حسابها
        public bool PrintRcvDscSubSb
        {
            // Receipt-side counterpart of PrintPayDscSubSb, with the same "1"/"0" encoding.
            get { return (Convert.ToBoolean(Param.GetIntParam("PrintRcvDscSubSb", true))); }
            set { Param.SetParam("PrintRcvDscSubSb", (value == true) ? "1" : "0"); }
        }

        /// <summary>
        /// CalrenorOther.Val parses the stored string, and any value above zero turns on the newer
        /// cheque print path.
        /// </summary>
        public bool ChqPrintNewVersion { get { return CalrenorOther.Val(Param.GetParam("ChqPrintNewVersion", true)) > 0; } }
    }

//}CSNT<CTreasuryMgr>
}
