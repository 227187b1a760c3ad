/*
 * Builds the tree of access-control actions for the accounting kernel, registering each action
 * through AccessMgr.CreateAction and passing the returned CAction as the parent of its children.
 * Configuration picks the shape: below the Peyvand system level a small tree holds one root and
 * one accounting node, while other levels get a security subtree and a full BOOK subtree. The
 * UseCenter, UseProject, UsePlace and UseMultiCurrency flags add or leave out whole branches.
 * Direct SQL updates run between registrations to rename stored action names and repoint
 * permissions, so their order against the CreateAction calls matters.
 */
using Microsoft.Win32;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Data.SqlClient;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Report;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
    {
        #region Business Methods
        /// <summary>
        /// Grouping nodes are created first and kept in locals so their leaves can be hung under
        /// them. Leaf actions pass true as the last argument, while grouping nodes omit it.
        /// </summary>
        void DefineActions()
        {
            AccessMgr accessMgr = AccessMgr.Instance();
            // SystemLevel is compared by enum order, so any level below Peyvand takes this branch
            // and skips the rest of the method.
            if (AppConfig.Instance().SystemLevel < AppConfig.ECalrenorSystemLevel.Peyvand)
            {
                // The chosen name serves as both the group and the root action name, and the
                // accounting child gets "_BOOK" appended; with UseChabok set, the root is "CHABOK"
                // and its child is "CHABOK_BOOK".
                string name = AppConfig.Instance().UseChabok ? "CHABOK" : "ASAN";
                CAction action = accessMgr.CreateAction(name, name, AppConfig.Instance().UseChabok ? "چابك".Translate() : "ئاسان".Translate(), null, false, "");
                CAction actDoc = accessMgr.CreateAction(name, name + "_BOOK", "حسابداري".Translate(), action);
                if (UseMultiCurrency)
                {
                    // In this branch the currency-rate action is filed under the root's group
                    // name, not under "BOOK" as at the matching call further down.
                    accessMgr.CreateAction(name, "DEFINE_CURRENCY_RATE", "تعريف نرخ ارز".Translate(), actDoc, true);
                }
            }
            else
            {
                CAction actSecurity = accessMgr.CreateAction("ACCESSCONTROL", "SECURITY", "امنيت".Translate());
                accessMgr.CreateAction("ACCESSCONTROL", "MODIFY_CONFIRMED_ATTACHMENTS",
                    "ويرايش پيوستهاي مستندات تاييد شده".Translate(), actSecurity, true);
                accessMgr.CreateAction("ACCESSCONTROL", "MODIFY_OBSERVED_ATTACHMENTS",
                    "ويرايش پيوستهاي مستندات تاييد و رسيدگي شده".Translate(), actSecurity, true);
                accessMgr.CreateAction("ACCESSCONTROL", "DENY_VIEW_ATTACHMENTS",
                    "عدم دسترسي به پيوستهاي مستندات".Translate(), actSecurity, true);
                // UsedDocKind is tested as an integer here and as a bit mask below, so a value of
                // 1 adds neither document-kind action nor the permission remap.
                if (AccessMgr.Instance().UsedDocKind > 1)
                {
                    CAction actOtherKind = accessMgr.CreateAction("ACCESSCONTROL", "ACCESS_DOCKIND", "دسترسي به مستندات شعبه دو".Translate(), actSecurity, true);
                    if ((AccessMgr.Instance().UsedDocKind & (int)EDocKind.Three) > 0)
                        accessMgr.CreateAction("ACCESSCONTROL", "ACCESS_DOCKIND3", "دسترسي به مستندات شعبه سه".Translate(), actSecurity, true);
                    // This has to follow the creation of actOtherKind, because its ID is spliced
                    // into the statement. Every permission row whose action name ends in INVOICE2
                    // or KIND2, or equals VIEW_INVOICE_KIND, is pointed at that action instead.
                    DBOpr.DoNonQuerySQL("update permission set actionid=" + actOtherKind.ID + " where actionid in (select id from action where name like '%INVOICE2' Or name like '%KIND2' Or name = 'VIEW_INVOICE_KIND')");
                }
                CAction actBook = accessMgr.CreateAction("BOOK", "BOOK", "حسابداري".Translate());
                CAction actBase = accessMgr.CreateAction("BOOK", "BOOK_BASEINFO", "اطلاعات پايه".Translate(), actBook);
                CAction actAccount = accessMgr.CreateAction("BOOK", "ACCOUNT", "حساب معين".Translate(), actBase);
                // The rename runs before EDIT_ACCOUNT is requested, so any stored row still called
                // DEFINE_ACCOUNT already carries the new name when that action is created two
                // lines later. The same rename-then-create order repeats for SUBSB, CENTER,
                // PROJECT and PLACE.
                DBOpr.DoNonQuerySQL("Update Action Set [Name]='EDIT_ACCOUNT' Where Name='DEFINE_ACCOUNT'");
                accessMgr.CreateAction("BOOK", "VIEW_ACCOUNT", "نمايش حساب معين".Translate(), actAccount, true);
                accessMgr.CreateAction("BOOK", "INSERT_ACCOUNT", "ايجاد حساب معين".Translate(), actAccount, true);
                accessMgr.CreateAction("BOOK", "EDIT_ACCOUNT", "ويرايش حساب معين".Translate(), actAccount, true);
                // actAccount is reused as the parent of each optional subtree, and every block
                // reassigns it before adding VIEW, INSERT and EDIT children. A block that left
                // this out would hang its leaves under the previous subtree.
                actAccount = accessMgr.CreateAction("BOOK", "SUBSB", "حساب تفصيلي".Translate(), actBase);
                DBOpr.DoNonQuerySQL("Update Action Set [Name]='EDIT_SUBSB' Where Name='DEFINE_SUBSB'");
                accessMgr.CreateAction("BOOK", "VIEW_SUBSB", "نمايش حساب تفصيلي".Translate(), actAccount, true);
                accessMgr.CreateAction("BOOK", "INSERT_SUBSB", "ايجاد حساب تفصيلي".Translate(), actAccount, true);
                accessMgr.CreateAction("BOOK", "EDIT_SUBSB", "ويرايش حساب تفصيلي".Translate(), actAccount, true);
                // Each optional dimension appears twice, once here under base info and once under
                // operations for its merge action, and both places check the same flag.
                if (this.UseCenter)
                {
                    actAccount = accessMgr.CreateAction("BOOK", "CENTER", "مركزهزينه".Translate(), actBase);
                    DBOpr.DoNonQuerySQL("Update Action Set [Name]='EDIT_CENTER' Where Name='DEFINE_CENTER'");
                    accessMgr.CreateAction("BOOK", "VIEW_CENTER", "نمايش مركزهزينه".Translate(), actAccount, true);
                    accessMgr.CreateAction("BOOK", "INSERT_CENTER", "ايجاد مركزهزينه".Translate(), actAccount, true);
                    accessMgr.CreateAction("BOOK", "EDIT_CENTER", "ويرايش مركزهزينه".Translate(), actAccount, true);
                }
                if (this.UseProject)
                {
                    actAccount = accessMgr.CreateAction("BOOK", "PROJECT", "پروژه".Translate(), actBase);
                    DBOpr.DoNonQuerySQL("Update Action Set [Name]='EDIT_PROJECT' Where Name='DEFINE_PROJECT'");
                    // The caption is built from two separately translated pieces, a verb prefix
                    // ending in a space plus the noun, rather than from one translated phrase.
                    accessMgr.CreateAction("BOOK", "VIEW_PROJECT", "نمايش ".Translate() +  "پروژه".Translate(), actAccount, true);
                    accessMgr.CreateAction("BOOK", "INSERT_PROJECT", "ايجاد ".Translate() +  "پروژه".Translate(), actAccount, true);
                    accessMgr.CreateAction("BOOK", "EDIT_PROJECT", "ويرايش ".Translate() +   "پروژه".Translate(), actAccount, true);
                }
                if (this.UsePlace)
                {
                    actAccount = accessMgr.CreateAction("BOOK", "PLACE", "محل".Translate(), actBase);
                    DBOpr.DoNonQuerySQL("Update Action Set [Name]='EDIT_PLACE' Where Name='DEFINE_PLACE'");
                    accessMgr.CreateAction("BOOK", "VIEW_PLACE", "نمايش محل".Translate(), actAccount, true);
                    accessMgr.CreateAction("BOOK", "INSERT_PLACE", "ايجاد محل".Translate(), actAccount, true);
                    accessMgr.CreateAction("BOOK", "EDIT_PLACE", "ويرايش محل".Translate(), actAccount, true);
                }
                if (this.UseMultiCurrency)
                {
                    // This is the BOOK-group counterpart of the currency-rate action, parented
                    // under base info instead of the accounting node.
                    accessMgr.CreateAction("BOOK", "DEFINE_CURRENCY_RATE", "تعريف نرخ ارز".Translate(), actBase, true);
                }

                accessMgr.CreateAction("BOOK", "DEFINE_YEAR", "تعريف سال‌هاي مالي".Translate(), actBase, true);
                // actOpr collects the operational leaves; the merge actions that follow are gated
                // by the same flags as the base-info subtrees above.
                CAction actOpr = accessMgr.CreateAction("BOOK", "BOOK_OPR", "عمليات".Translate(), actBook);
                accessMgr.CreateAction("BOOK", "MERGE_ACCOUNT", "تلفيق دو حساب معين".Translate(), actOpr, true);
                accessMgr.CreateAction("BOOK", "MERGE_SUBSB", "تلفيق دو حساب تفصيلي".Translate(), actOpr, true);
                if (this.UseCenter)
                {
                    accessMgr.CreateAction("BOOK", "MERGE_CENTER", "تلفيق دو ".Translate() + "مركزهزينه".Translate(), actOpr, true);
                }
                if (this.UseProject)
                {
                    accessMgr.CreateAction("BOOK", "MERGE_PROJECT", "تلفيق دو ".Translate() + "پروژه".Translate(), actOpr, true);
                }
                if (this.UsePlace)
                {
                    accessMgr.CreateAction("BOOK", "MERGE_PLACE", "تلفيق دو ".Translate() + "محل".Translate(), actOpr, true);
                }
                accessMgr.CreateAction("BOOK", "VIEW_GENLD", "مشاهده اسناد".Translate(), actOpr, true);
                // EVENTS is a grouping node under operations, so only its view and review leaves
                // sit one level deeper. The following APRV_GENDOC goes back to actOpr.
                CAction actGenDoc = accessMgr.CreateAction("BOOK", "EVENTS", "رويدادهاي مالي".Translate(), actOpr);
                accessMgr.CreateAction("BOOK", "VIEW_GENDOC", "مشاهده رويدادها".Translate(), actGenDoc, true);
                accessMgr.CreateAction("BOOK", "OBS_GENDOC", "رسيدگي رويدادها".Translate(), actGenDoc, true);
                accessMgr.CreateAction("BOOK", "APRV_GENDOC", "قطعي يا قفل كردن دوره".Translate(), actOpr, true);
                accessMgr.CreateAction("BOOK", "ARRANGE_GENLDNOS", "تخصيص يا مرتب سازي شماره اسناد".Translate(), actOpr, true);
                accessMgr.CreateAction("BOOK", "CLOSE_ACCOUNTS", "بستن حساب‌ها".Translate(), actOpr, true);
                accessMgr.CreateAction("BOOK", "OPENCLOSING", "صدور افتاحيه و اختتاميه".Translate(), actOpr, true);
                // Reports and configuration are two more direct children of actBook. Their leaves
                // are created unconditionally whenever this branch runs.
                CAction actReport = accessMgr.CreateAction("BOOK", "FIN_RPT", "گزارشات".Translate(), actBook);
                accessMgr.CreateAction("BOOK", "RPT_ACC_TURNS", "دفاتر و گردش حسابها".Translate(), actReport, true);
                accessMgr.CreateAction("BOOK", "RPT_BRIEF", "خلاصه اسناد".Translate(), actReport, true);
                accessMgr.CreateAction("BOOK", "RPT_KERNEL_CTRL", "گزارشات كنترلي".Translate(), actReport, true);
                accessMgr.CreateAction("BOOK", "RPT_FINREPS", "صورت‌هاي مالي".Translate(), actReport, true);
                accessMgr.CreateAction("BOOK", "BookACC_Chart", "نمودار مقايسه‌ي ماهانه‌ي گردش حساب".Translate(), actReport, true);
                CAction actConfig = accessMgr.CreateAction("BOOK", "CONFIG", "تنظيمات".Translate(), actBook);
                accessMgr.CreateAction("BOOK", "KERNEL_PARAM", "تنظيمات سيستم حسابداري".Translate(), actConfig, true);
                accessMgr.CreateAction("BOOK", "DEFINE_FINREPS", "تعريف صورت‌هاي مالي".Translate(), actConfig, true);
                accessMgr.CreateAction("BOOK", "DEFINE_CLOSING", "تعاريف بستن حساب‌ها".Translate(), actConfig, true);
                accessMgr.CreateAction("BOOK", "DEFINE_CALENDAR", "تقويم".Translate(), actConfig, true);
                accessMgr.CreateAction("BOOK", "DEFINE_BOOK_REPORT_FOOTER", "تعريف زيرنويس گزارشات حسابداري".Translate(), actConfig, true);
            }
        }        
        #endregion
    }
}
