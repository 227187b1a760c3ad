/*
 * Builds the treasury module's permission tree by registering actions with the access manager
 * singleton. Each child is attached to a CAction returned by an earlier CreateAction call, so
 * every parent must be created before its children. The configured system level picks the tree.
 * Below the daily-work level, a small tree is registered under a CHABOK or ASAN sub-system and the
 * method returns early. Otherwise an admin role and the full TREASURY tree are created, with some
 * branches added only when class flags or a Persian culture allow them.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Resource;
using ESystemLevel = Solvorio.Common.AppConfig.ECalrenorSystemLevel;

namespace Solvorio.Treasury
{
    /// <summary>
    /// شرايط تعريف عمليات
    /// </summary>
    public partial class CTreasuryMgr
    {
        /// <summary>
        /// تعريف اعمال دريافت و پرداخت
        /// </summary>
        private void DefineActions()
        {

            // The same manager instance is used for every registration, and actionRcv and
            // actionPay are declared here because both branches assign them.
            AccessMgr mgr = AccessMgr.Instance();
            CAction actionRcv, actionPay;
            // This compares the enum values in their declared order, so every level that sorts
            // before e_sl_DailyWork gets the reduced tree and skips the admin role created further
            // down.
            if (AppConfig.Instance().SystemLevel < ESystemLevel.e_sl_DailyWork)
            {
                // The sub-system is chosen once from UseChabok and serves both as the root
                // action's sub-system and as its name, so the group names below derive from it.
                // For example, with UseChabok false the root is ASAN and its groups are
                // ASAN_BASEINFO and ASAN_TREASURY.
                string subSystem = AppConfig.Instance().UseChabok ? "CHABOK" : "ASAN";
                // The root has a null parent. Its caption follows the same UseChabok flag as the
                // sub-system string, so the two always agree.
                CAction actionTreasurySrvices = mgr.CreateAction(subSystem, subSystem, AppConfig.Instance().UseChabok ? "چابك".Translate() : "نكسون لايت".Translate(), null);
                CAction actionTreBaseInfo = mgr.CreateAction(subSystem, subSystem + "_BASEINFO", "اطلاعات پايه".Translate(), actionTreasurySrvices);
                // Only bank-account definition is offered under base info at this level. The same
                // name is registered again in the full tree with an extra "!" argument.
                mgr.CreateAction(subSystem, "DEFINE_BANKACC", "تعريف حسابهاي بانكي".Translate(), actionTreBaseInfo);
                CAction actionTreOperation = mgr.CreateAction(subSystem, subSystem + "_TREASURY", "دريافت و پرداخت".Translate(), actionTreasurySrvices);
                // The five-argument overload puts an extra string before the caption. The
                // sub-system is read back from the root action instead of the local variable, and
                // the document type constant is upper-cased to form the name.
                actionRcv = mgr.CreateAction(actionTreasurySrvices.SubSystem, CRcv.DOC_TYPE.ToUpper(),
                    "TRSRY_Opr_RCV", CRcv.DOC_TYPE_TITLE, actionTreOperation);
                // Child names are the parent's Name with a verb prefix, so a parent named ABC
                // yields VIEW_ABC, CREATE_ABC, COPY_ABC, EDIT_ABC, DEL_ABC and DENY_NONTODAY_ABC.
                // Each caption passes the parent's Caption as the argument for the template's {0}
                // placeholder.
                mgr.CreateAction(actionRcv.SubSystem, "VIEW_" + actionRcv.Name, "مشاهده {0}".Translate(actionRcv.Caption), actionRcv);
                mgr.CreateAction(actionRcv.SubSystem, "CREATE_" + actionRcv.Name, "صدور {0}".Translate(actionRcv.Caption), actionRcv);
                mgr.CreateAction(actionRcv.SubSystem, "COPY_" + actionRcv.Name, "كپي {0}".Translate(actionRcv.Caption), actionRcv);
                mgr.CreateAction(actionRcv.SubSystem, "EDIT_" + actionRcv.Name, "اصلاح {0}".Translate(actionRcv.Caption), actionRcv);
                mgr.CreateAction(actionRcv.SubSystem, "DEL_" + actionRcv.Name, "حذف {0}".Translate(actionRcv.Caption), actionRcv);
                // Unlike its siblings, this call also uses the five-argument form. Its extra
                // string is built from the parent's Name with a different prefix than the action
                // name itself.
                mgr.CreateAction(actionRcv.SubSystem, "DENY_NONTODAY_" + actionRcv.Name, "DENY_TODAY_" + actionRcv.Name, "فقط ثبت روزانه {0}".Translate(actionRcv.Caption), actionRcv);


                // Payments mirror the receipt block exactly, with the same six children, and sit
                // under the same operations group.
                actionPay = mgr.CreateAction(actionTreasurySrvices.SubSystem, CPay.DOC_TYPE.ToUpper(),
                    "TRSRY_Opr_PAY", CPay.DOC_TYPE_TITLE, actionTreOperation);
                mgr.CreateAction(actionPay.SubSystem, "VIEW_" + actionPay.Name, "مشاهده {0}".Translate(actionPay.Caption), actionPay);
                mgr.CreateAction(actionPay.SubSystem, "CREATE_" + actionPay.Name, "صدور {0}".Translate(actionPay.Caption), actionPay);
                mgr.CreateAction(actionPay.SubSystem, "COPY_" + actionPay.Name, "كپي {0}".Translate(actionPay.Caption), actionPay);
                mgr.CreateAction(actionPay.SubSystem, "EDIT_" + actionPay.Name, "اصلاح {0}".Translate(actionPay.Caption), actionPay);
                mgr.CreateAction(actionPay.SubSystem, "DEL_" + actionPay.Name, "حذف {0}".Translate(actionPay.Caption), actionPay);
                mgr.CreateAction(actionPay.SubSystem, "DENY_NONTODAY_" + actionPay.Name, "DENY_TODAY_" + actionPay.Name, "فقط ثبت روزانه {0}".Translate(actionPay.Caption), actionPay);

                // At this level, cheque viewing and the reports are placed directly under the
                // operations group. In the full tree the same names sit under their own cheque and
                // report groups.
                mgr.CreateAction(subSystem, "VIEW_CHQ", "مشاهده عمليات چك".Translate(), actionTreOperation);
                mgr.CreateAction(subSystem, "RPT_CASHTRANSFER", "گردش بانک و صندوق".Translate(), actionTreOperation);

                mgr.CreateAction(subSystem, "RPT_RCVRECIEPT", "گزارش دريافت ها".Translate(), actionTreOperation);
                mgr.CreateAction(subSystem, "RPT_PAYRULE", "گزارش پرداخت ها".Translate(), actionTreOperation);
                // The early return keeps the two trees exclusive. Without it, the reduced tree and
                // the full TREASURY tree would both be registered.
                return;
            }
            // Only the full tree gets an admin role, and it is created before any TREASURY action
            // is registered.
            AccessMgr.Instance().CreateAdminRole("TREASURY", "دريافت پرداخت".Translate());
            CAction actionTreasury = mgr.CreateAction("TREASURY", "TREASURY", "دريافت و پرداخت".Translate(), null);
            // Base-info entries that follow hang from this node, while operations and reports hang
            // from separate children of the root.
            CAction actionTreBaseInfo1 = mgr.CreateAction("TREASURY", "TRSRY_BASEINFO", "اطلاعات پايه".Translate(), actionTreasury);

            mgr.CreateAction("TREASURY", "DEFINE_RCVSBJ", "تعريف موضوعات دريافت".Translate(), actionTreBaseInfo1);
            mgr.CreateAction("TREASURY", "MERGE_RCVSBJ", "تلفيق موضوعات دريافت".Translate(), actionTreBaseInfo1);
            mgr.CreateAction("TREASURY", "DEFINE_PAYSBJ", "تعريف موضوعات پرداخت".Translate(), actionTreBaseInfo1);
            mgr.CreateAction("TREASURY", "MERGE_PAYSBJ", "تلفيق موضوعات پرداخت".Translate(), actionTreBaseInfo1);

            // Caption literals are passed to Translate verbatim, so their trailing or doubled
            // spaces are part of the text it receives.
            mgr.CreateAction("TREASURY", "DEFINE_RCVMETHOD", "تعريف روشهاي دريافت ".Translate(), actionTreBaseInfo1);
            mgr.CreateAction("TREASURY", "DEFINE_PAYMETHOD", "تعريف روشهاي  پرداخت".Translate(), actionTreBaseInfo1);

            mgr.CreateAction("TREASURY", "DEFINE_BANK", "تعريف بانك ها".Translate(), actionTreBaseInfo1);
            // Of all the base-info entries, only this one uses the five-argument overload.
            mgr.CreateAction("TREASURY", "DEFINE_BANKACC", "!", "تعريف حسابهاي بانكي".Translate(), actionTreBaseInfo1);
            mgr.CreateAction("TREASURY", "DEFINE_TREASURYSETTINGS", "تنظيمات سيستم دريافت و پرداخت".Translate(), actionTreBaseInfo1);
            mgr.CreateAction("TREASURY", "DEFINE_CHQCFG", "پيكربندي دسته چك".Translate(), actionTreBaseInfo1);
            mgr.CreateAction("TREASURY", "DEFINE_CHQDECK", "تعريف دسته چك".Translate(), actionTreBaseInfo1);
            mgr.CreateAction("TREASURY", "DEFINE_CASHNAMES", "تعريف صندوق".Translate(), actionTreBaseInfo1);
            mgr.CreateAction("TREASURY", "DEFINE_BONDUSAGE", "تعريف كاربرد تضامين".Translate(), actionTreBaseInfo1);
            mgr.CreateAction("TREASURY", "DEFINE_TREASURY_REPORT_FOOTER", "تعريف زيرنويس گزارشات دريافت و پرداخت".Translate(), actionTreBaseInfo1);
            CAction actionOperation = mgr.CreateAction("TREASURY", "TRSRY_Opration", "عمليات".Translate(), actionTreasury);

            // Here the sub-system comes from CRcvPay.LOG_SYSTEM rather than from "TREASURY", and
            // every child below reads it back through actionRcv.SubSystem. As a result the whole
            // receipt subtree shares one sub-system.
            actionRcv = mgr.CreateAction(CRcvPay.LOG_SYSTEM.ToUpper(), CRcv.DOC_TYPE.ToUpper(),
                "!TRSRY_Opr_RCV", CRcv.DOC_TYPE_TITLE, actionOperation);
            // In the full tree, each receipt child passes "!" as its extra argument, while in the
            // reduced tree it uses the four-argument form.
            mgr.CreateAction(actionRcv.SubSystem, "VIEW_" + actionRcv.Name, "!", "مشاهده {0}".Translate(actionRcv.Caption), actionRcv);
            mgr.CreateAction(actionRcv.SubSystem, "CREATE_" + actionRcv.Name, "!", "صدور {0}".Translate(actionRcv.Caption), actionRcv);
            mgr.CreateAction(actionRcv.SubSystem, "COPY_" + actionRcv.Name, "!", "كپي {0}".Translate(actionRcv.Caption), actionRcv);
            mgr.CreateAction(actionRcv.SubSystem, "EDIT_" + actionRcv.Name, "!", "اصلاح {0}".Translate(actionRcv.Caption), actionRcv);
            mgr.CreateAction(actionRcv.SubSystem, "DEL_" + actionRcv.Name, "!", "حذف {0}".Translate(actionRcv.Caption), actionRcv);
            // The extra string is prefixed with "!" here but not in the reduced tree.
            mgr.CreateAction(actionRcv.SubSystem, "DENY_NONTODAY_" + actionRcv.Name, "!DENY_TODAY_" + actionRcv.Name, "فقط ثبت روزانه {0}".Translate(actionRcv.Caption), actionRcv);
            // A confirm action exists only in the full tree, and its extra argument names a
            // receipt report action.
            mgr.CreateAction(actionRcv.SubSystem, "CONFIRM_" + actionRcv.Name, "CONFIRM_RCVRECIEPT", "تاييد {0}".Translate(actionRcv.Caption), actionRcv);
            // Pay permits are registered only when UsePayPermit is set. They take their sub-system
            // from CPayPermit.LOG_SYSTEM and get no COPY_ or DENY_NONTODAY_ children.
            if (UsePayPermit)
            {
                CAction actionPayPermit = mgr.CreateAction(CPayPermit.LOG_SYSTEM.ToUpper(), CPayPermit.DOC_TYPE.ToUpper(),
                                    "TRSRY_Opr_PAYPERMIT", CPayPermit.DOC_TYPE_TITLE, actionOperation);
                mgr.CreateAction(actionPayPermit.SubSystem, "VIEW_" + actionPayPermit.Name, "مشاهده {0}".Translate(actionPayPermit.Caption), actionPayPermit);
                mgr.CreateAction(actionPayPermit.SubSystem, "CREATE_" + actionPayPermit.Name, "صدور {0}".Translate(actionPayPermit.Caption), actionPayPermit);
                mgr.CreateAction(actionPayPermit.SubSystem, "EDIT_" + actionPayPermit.Name, "اصلاح {0}".Translate(actionPayPermit.Caption), actionPayPermit);
                mgr.CreateAction(actionPayPermit.SubSystem, "DEL_" + actionPayPermit.Name, "حذف {0}".Translate(actionPayPermit.Caption), actionPayPermit);
                mgr.CreateAction(actionPayPermit.SubSystem, "CONFIRM_" + actionPayPermit.Name, "تاييد {0}".Translate(actionPayPermit.Caption), actionPayPermit);
            }
            // Credit documents follow the same pattern under UseCreditDoc, with their own
            // LOG_SYSTEM. They also get no copy or same-day-only children.
            if (UseCreditDoc)
            {
                CAction actionCreditDoc = mgr.CreateAction(CCreditDoc.LOG_SYSTEM.ToUpper(), CCreditDoc.DOC_TYPE.ToUpper(),
                                    "TRSRY_Opr_CREDITDOC", CCreditDoc.DOC_TYPE_TITLE, actionOperation);
                mgr.CreateAction(actionCreditDoc.SubSystem, "VIEW_" + actionCreditDoc.Name, "مشاهده {0}".Translate(actionCreditDoc.Caption), actionCreditDoc);
                mgr.CreateAction(actionCreditDoc.SubSystem, "CREATE_" + actionCreditDoc.Name, "صدور {0}".Translate(actionCreditDoc.Caption), actionCreditDoc);
                mgr.CreateAction(actionCreditDoc.SubSystem, "EDIT_" + actionCreditDoc.Name, "اصلاح {0}".Translate(actionCreditDoc.Caption), actionCreditDoc);
                mgr.CreateAction(actionCreditDoc.SubSystem, "DEL_" + actionCreditDoc.Name, "حذف {0}".Translate(actionCreditDoc.Caption), actionCreditDoc);
                mgr.CreateAction(actionCreditDoc.SubSystem, "CONFIRM_" + actionCreditDoc.Name, "تاييد {0}".Translate(actionCreditDoc.Caption), actionCreditDoc);
            }

            // Payments share the receipt sub-system CRcvPay.LOG_SYSTEM, so receipts and payments
            // fall under one sub-system even though the payment type comes from CPay.
            actionPay = mgr.CreateAction(CRcvPay.LOG_SYSTEM.ToUpper(), CPay.DOC_TYPE.ToUpper(),
                "!TRSRY_Opr_PAY", CPay.DOC_TYPE_TITLE, actionOperation);
            mgr.CreateAction(actionPay.SubSystem, "VIEW_" + actionPay.Name, "!", "مشاهده {0}".Translate(actionPay.Caption), actionPay);
            mgr.CreateAction(actionPay.SubSystem, "CREATE_" + actionPay.Name, "!", "صدور {0}".Translate(actionPay.Caption), actionPay);
            mgr.CreateAction(actionPay.SubSystem, "COPY_" + actionPay.Name, "!", "كپي {0}".Translate(actionPay.Caption), actionPay);
            mgr.CreateAction(actionPay.SubSystem, "EDIT_" + actionPay.Name, "!", "اصلاح {0}".Translate(actionPay.Caption), actionPay);
            mgr.CreateAction(actionPay.SubSystem, "DEL_" + actionPay.Name, "!", "حذف {0}".Translate(actionPay.Caption), actionPay);
            mgr.CreateAction(actionPay.SubSystem, "DENY_NONTODAY_" + actionPay.Name, "!DENY_TODAY_" + actionPay.Name, "فقط ثبت روزانه {0}".Translate(actionPay.Caption), actionPay);
            // This parallels the receipt confirm action, with a payment report action name as its
            // extra argument.
            mgr.CreateAction(actionPay.SubSystem, "CONFIRM_" + actionPay.Name, "CONFIRM_PAYRULE", "تاييد {0}".Translate(actionPay.Caption), actionPay);

            // Bank and cash transfers use fixed names instead of names derived from a parent. They
            // also add a balancing action that the document blocks above do not have.
            CAction actionBankCashTransfer = mgr.CreateAction("TREASURY", "TRSRY_Opr_BANKCASHTRANS", "انتقال بانك و صندوق".Translate(), actionOperation);
            mgr.CreateAction("TREASURY", "VIEW_BANKCASH", "مشاهده انتقال بانك و صندوق".Translate(), actionBankCashTransfer);
            mgr.CreateAction("TREASURY", "CREATE_BANKCASH", "صدورانتقال بانك و صندوق".Translate(), actionBankCashTransfer);
            mgr.CreateAction("TREASURY", "EDIT_BANKCASH", "اصلاح انتقال بانك و صندوق".Translate(), actionBankCashTransfer);
            mgr.CreateAction("TREASURY", "DEL_BANKCASH", "حذف انتقال بانك و صندوق".Translate(), actionBankCashTransfer);
            mgr.CreateAction("TREASURY", "REMAIN_BANKCASH", "مانده گيري بانك و صندوق".Translate(), actionBankCashTransfer);
            mgr.CreateAction("TREASURY", "CONFIRM_TRANSFER", "تاييد انتقال بانك و صندوق ".Translate(), actionBankCashTransfer);


            // Bank statements and cheque operations exist only when CultureIsFa is set. Otherwise
            // VIEW_CHQ, which the reduced tree always registers, is missing from the full tree.
            if (AppConfig.Instance().CultureIsFa)
            {
                CAction actionBankBill = mgr.CreateAction("TREASURY", "TRSRY_Opr_BANKBILL", "صورتحساب بانك".Translate(), actionOperation);
                mgr.CreateAction("TREASURY", "VIEW_BANKBILL", "مشاهده صورتحساب بانك".Translate(), actionBankBill);
                mgr.CreateAction("TREASURY", "CREATE_BANKBILL", "صدور صورتحساب بانك".Translate(), actionBankBill);
                mgr.CreateAction("TREASURY", "EDIT_BANKBILL", "اصلاح صورتحساب بانك".Translate(), actionBankBill);
                mgr.CreateAction("TREASURY", "DEL_BANKBILL", "حذف صورتحساب بانك".Translate(), actionBankBill);

                CAction actionCheque = mgr.CreateAction("TREASURY", "TRSRY_Opr_CHQ", "عمليات چك".Translate(), actionOperation);
                // Within the cheque group, only VIEW_CHQ passes the extra "!" argument.
                mgr.CreateAction("TREASURY", "VIEW_CHQ", "!", "مشاهده عمليات چك".Translate(), actionCheque);
                mgr.CreateAction("TREASURY", "CREATE_CHQ", " انجام عمليات چك".Translate(), actionCheque);
                mgr.CreateAction("TREASURY", "EDIT_CHQ", "ويرايش عمليات چك".Translate(), actionCheque);
                mgr.CreateAction("TREASURY", "DEL_CHQ", "حذف عمليات چك".Translate(), actionCheque);
                mgr.CreateAction("TREASURY", "CONFIRM_CHQ", "تاييد عمليات چك ".Translate(), actionCheque);
            }
            // These two maintenance actions hang directly from the operations group, not from any
            // document group.
            mgr.CreateAction("TREASURY", "TRASURY_CHANGERCVPAYACCOUNTS", "تغيير اجزاء حساب در رسيد دريافت و پرداخت".Translate(), actionOperation);
            mgr.CreateAction("TREASURY", "TREASURY_REARRANGEDOCNO", "مرتب سازي شماره رويدادها".Translate(), actionOperation);


            //گزارشات دريافت و پرداخت 
            CAction actionReports = mgr.CreateAction("TREASURY", "TRSRY_REPORT", "گزارشات".Translate(), actionTreasury);
            // The base-data reports are grouped under a child of the reports node rather than
            // hanging from the reports node directly.
            CAction actionBase = mgr.CreateAction("TREASURY", "TRSRY_RPT_BASICRCVPAY", "اطلاعات پايه دريافت وپرداخت".Translate(), actionReports);
            mgr.CreateAction("TREASURY", "RPT_BANKACCOUNT", "حسابهاي بانكي".Translate(), actionBase);
            mgr.CreateAction("TREASURY", "RPT_CHQDECK", "دسته چكها".Translate(), actionBase);
            mgr.CreateAction("TREASURY", "RPT_RCVSBJ", "موضوعات دريافت".Translate(), actionBase);
            mgr.CreateAction("TREASURY", "RPT_RCVMETHOD", "روشهاي دريافت".Translate(), actionBase);
            mgr.CreateAction("TREASURY", "RPT_ARCRCVSBJ", " آماري موضوعات دريافت".Translate(), actionBase);
            mgr.CreateAction("TREASURY", "RPT_PAYSBJ", "موضوعات پرداخت".Translate(), actionBase);
            mgr.CreateAction("TREASURY", "RPT_PAYMETHOD", "روشهاي پرداخت".Translate(), actionBase);
            mgr.CreateAction("TREASURY", "RPT_ARCPAYSBJ", "آماري موضوعات پرداخت".Translate(), actionBase);

            // Cheque reports share the same culture condition as the cheque operations, so both
            // appear together or not at all.
            if (AppConfig.Instance().CultureIsFa)
            {

                CAction actionChq = mgr.CreateAction("TREASURY", "RPT_CHQ", "گزارش هاي چك".Translate(), actionReports);
                mgr.CreateAction("TREASURY", "RPT_CHQTRANS", "واگذاري چك".Translate(), actionChq);
                mgr.CreateAction("TREASURY", "RPT_CHQCOLLECT", "وصول چك".Translate(), actionChq);
                mgr.CreateAction("TREASURY", "RPT_CHQREJECT", "برگشت چك".Translate(), actionChq);
                mgr.CreateAction("TREASURY", "RPT_BANKCOLLECT", "گزارش اسناد وصولي نزد بانك ها".Translate(), actionChq);
                mgr.CreateAction("TREASURY", "RPT_CHQDUE", "گزارش چكهاي سررسيد شده".Translate(), actionChq);
                mgr.CreateAction("TREASURY", "RPT_CHQDRAW", "برداشت ازحسابهاي بانكي".Translate(), actionChq);
                mgr.CreateAction("TREASURY", "RPT_CHQInCashToDate", "چك هاي نزد صندوق تا تاريخ".Translate(), actionChq);

            }

            // These three report names also appear in the reduced tree. Here they carry the extra
            // "!" argument and sit under the reports group.
            mgr.CreateAction("TREASURY", "RPT_RCVRECIEPT", "!", "رسيدهاي دريافت".Translate(), actionReports);
            mgr.CreateAction("TREASURY", "RPT_PAYRULE", "!", "رسيدهاي پرداخت".Translate(), actionReports);
            mgr.CreateAction("TREASURY", "RPT_CASHTRANSFER", "!", "گزارش انتقالات بانك و صندوق".Translate(), actionReports);
            mgr.CreateAction("TREASURY", "RPT_BANKACCOUNT_TURN", " گزارش گردش بانك ها ".Translate(), actionReports);
            mgr.CreateAction("TREASURY", "RPT_BANKACCOUNT_DAILY_CASH", "گزارش وضعيت نقدينگي روزانه بانك\u200Cها".Translate(), actionReports);
            // RPT_OddsBank is added only under the same Persian-culture condition as the cheque
            // features, and it is the last registration in the full tree.
            if (AppConfig.Instance().CultureIsFa)
            {
                mgr.CreateAction("TREASURY", "RPT_OddsBank", "گزارش مغايرت بانكي".Translate(), actionReports);
            }

        }
    }
}
