/*
 * Registers the purchase subsystem's permission tree with the access manager, and loads purchase
 * documents for printing. DefineActions builds a hierarchy: one root node, four group nodes
 * (settings, base info, operations, reports), and under them per-entity or per-document nodes
 * whose children are single permissions such as view, insert, edit, delete, print and confirm.
 * Along the way it runs SQL against the Action table to rename or re-parent existing rows, and
 * deletes one named action. These steps sit between the creation calls, so their order matters.
 * Configuration flags decide whether some branches are created at all. RptPrintPurchaseDocsData
 * loads documents by id through one read-only session.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Resource;
using System;
using System.Collections.Generic;
using Solvorio.Good;
using Solvorio.Person;
using DataTable = System.Data.DataTable;
using Solvorio.Treasury;

namespace Solvorio.Purchase
{
    /// <summary>
    /// Manage class for purchase.
    /// </summary>
    public partial class CPurchaseMgr
    {
        /// <summary>
        /// Returns without creating anything when UseChabok is on or UsePurchase is off. Otherwise
        /// every action below hangs, directly or through a group, from the root made first. Root,
        /// group and document nodes pass false as the last argument, while most leaf permissions
        /// omit it, so follow that pattern when adding nodes.
        /// </summary>
        private void DefineActions()
        {
            if (AppConfig.Instance().UseChabok) return;
            if (!AppConfig.Instance().UsePurchase) return;

            AccessMgr xAccessMgr = AccessMgr.Instance();
            // Creates the subsystem's administrator role before any action exists, using the same
            // translated caption as the root node.
            xAccessMgr.CreateAdminRole(CPurchaseMgr.SUBSYSTEM, "خريد".Translate());

            #region root
            // The root has a null parent, and SUBSYSTEM serves as both its subsystem and its name.
            CAction xRootAction = xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, CPurchaseMgr.SUBSYSTEM, "خريد".Translate(), null, false);

            // These four group nodes are held in variables because every later section attaches
            // its nodes to one of them, so they must be created before those sections run.
            CAction xSettingsAction = xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "PURCHASESETTINGS", "تنظيمات".Translate(), xRootAction, false);
            CAction xBaseInfoAction = xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "PURCHASEBASEINFO", "اطلاعات پايه".Translate(), xRootAction, false);
            CAction xOperationRootAction = xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "PURCHASEOPERATION", "عمليات".Translate(), xRootAction, false);
            CAction xReportAction = xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "PURCHASEREPORT", "گزارشات".Translate(), xRootAction, false);
            #endregion

            #region define operation
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "DEFINE_PURCHASEACCOUNTSETTINGS", "تنظيم حسابها".Translate(), xSettingsAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "DEFINE_PURCHASEDOCPRINTSETTINGS", "تنظيم چاپ فاكتور".Translate(), xSettingsAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "DEFINE_PURCHASEDOCCOMPANYINFO", "تنظيم اطلاعات شركت".Translate(), xSettingsAction); 
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "DEFINE_PURCHASEREPORTFOOTER", "تعريف زيرنويس گزارشات".Translate(), xSettingsAction);
            #endregion

            #region doc ap xref
            // Child permission names are DOC_NAME with a verb prefix (VIEW_, EDIT_), the
            // convention used for every document and entity node below.
            CAction xDocAPXRefAction = xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, CPurchaseApxRef.DOC_NAME, "اقلام ذيل فاكتور خريد خريد".Translate(), xBaseInfoAction, false);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "VIEW_" + CPurchaseApxRef.DOC_NAME, "مشاهده اقلام ذيل فاكتور خريد خريد".Translate(), xDocAPXRefAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "EDIT_" + CPurchaseApxRef.DOC_NAME, "ويرايش اقلام ذيل فاكتور خريد خريد".Translate(), xDocAPXRefAction);
            #endregion

            #region define Good
            CAction xGoodAction = xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, CPurchaseMgr.GOOD_DB_ENTITY, "كالا".Translate(), xBaseInfoAction, false);
            // Holds the VIEW_ name only for the next call; the sibling permissions build the same
            // kind of name inline.
            string sr = "VIEW_" + CPurchaseMgr.GOOD_DB_ENTITY;
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, sr, "مشاهده كالا".Translate(), xGoodAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "INSERT_" + CPurchaseMgr.GOOD_DB_ENTITY, "ايجاد كالا".Translate(), xGoodAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "EDIT_" + CPurchaseMgr.GOOD_DB_ENTITY, "ويرايش كالا".Translate(), xGoodAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "MERGE_" + CPurchaseMgr.GOOD_DB_ENTITY, "تلفيق كالا".Translate(), xGoodAction);
            #endregion

            #region define Vendor
            // Gets the manager through AccessMgr.Instance() again rather than xAccessMgr, which
            // came from the same accessor. The group node is named VENDOR while its child
            // permissions use the IVENDOR form.
            CAction xVendorAction = AccessMgr.Instance().CreateAction(CPurchaseMgr.SUBSYSTEM, "VENDOR", "فروشنده".Translate(), xBaseInfoAction, false);
            // Collapses the two older price-edit names into EDITPRC_IVENDOR. It runs before the
            // suffix rename below and before the IVENDOR permissions are created.
            DBOpr.DoNonQuerySQL("Update Action Set Name='EDITPRC_IVENDOR' Where Name In ('EDIT_VENDOR_PRC', 'EDIT_IVENDOR_PRC')");
            // In SQL LIKE the underscore matches any single character, so rows already named like
            // VIEW_IVENDOR also match. Replace leaves them unchanged because they don't contain
            // "_VENDOR", while VIEW_VENDOR becomes VIEW_IVENDOR. The bare name VENDOR doesn't
            // match, because the pattern needs at least one character before VENDOR.
            DBOpr.DoNonQuerySQL("Update Action Set Name=Replace(Name, '_VENDOR', '_IVENDOR') Where Name Like '%_VENDOR'");
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "VIEW_IVENDOR", "مشاهده فروشنده".Translate(), xVendorAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "INSERT_IVENDOR", "ايجاد فروشنده".Translate(), xVendorAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "EDIT_IVENDOR", "ويرايش فروشنده".Translate(), xVendorAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "EDITPRC_IVENDOR", "ويرايش اطلاعات مالي فروشنده".Translate(), xVendorAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "MERGE_IVENDOR", "تلفيق فروشنده".Translate(), xVendorAction);
            #endregion

            #region define Agent
            // The purchase-agent branch is created only when UsePurchaseAgent is true. When it is
            // false, this method creates no agent permissions.
            if (UsePurchaseAgent)
            {
                CAction xAgentAction = xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "PURCHASEAGENT", "كارپرداز".Translate(), xBaseInfoAction, false);
                xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "VIEW_IPURCHASEAGENT", "مشاهده كارپرداز".Translate(), xAgentAction);
                xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "INSERT_IPURCHASEAGENT", "ايجاد كارپرداز".Translate(), xAgentAction);
                xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "EDIT_IPURCHASEAGENT", "ويرايش كارپرداز".Translate(), xAgentAction);
                xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "MERGE_IPURCHASEAGENT", "تلفيق دو كارپرداز".Translate(), xAgentAction);
            }
            #endregion

            #region define invoice
            // The node caption is PurchaseInvoiceTitle itself. Each child caption formats that
            // title into the {0} slot of a translated template.
            CAction xInvoiceAction = xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, CPurchaseInvoice.DOC_NAME, PurchaseInvoiceTitle, xOperationRootAction, false);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "INSERT_" + CPurchaseInvoice.DOC_NAME, "تعريف {0} جديد".Translate(PurchaseInvoiceTitle), xInvoiceAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "VIEW_" + CPurchaseInvoice.DOC_NAME, "مشاهده {0}".Translate(PurchaseInvoiceTitle), xInvoiceAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "EDIT_" + CPurchaseInvoice.DOC_NAME, "ويرايش {0}".Translate(PurchaseInvoiceTitle), xInvoiceAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "DELETE_" + CPurchaseInvoice.DOC_NAME, "حذف {0}".Translate(PurchaseInvoiceTitle), xInvoiceAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "PRINT_" + CPurchaseInvoice.DOC_NAME, "چاپ {0}".Translate(PurchaseInvoiceTitle), xInvoiceAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "CONFIRM_" + CPurchaseInvoice.DOC_NAME, "تاييد {0}".Translate(PurchaseInvoiceTitle), xInvoiceAction);
            // The edit-after-confirm permission exists only when UseEditByPencil is set. It passes
            // true as the flag and a translated description as an extra final argument.
            if (CKernelMgr.Instance().UseEditByPencil)
                xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "EDIT_CONFIRMED_" + CPurchaseInvoice.DOC_NAME
                    , "ويرايش فاكتور خريد تاييد شده".Translate(), xInvoiceAction, true
                    , "ويرايش قيمت، مقدار، كارپرداز، فروشنده، كالا در فاكتور خريد".Translate());

            // Deletes any action named PURCHASEINVOICE2. The null check skips Delete when the
            // lookup finds nothing, so repeated runs are harmless here.
            CAction xInvoice2Action = CAction.GetByName("PURCHASEINVOICE2");
            if (xInvoice2Action != null)
                xInvoice2Action.Delete();
            #endregion

            #region define reject invoice
            // Reject invoices get the same six verb permissions as invoices, but no
            // edit-after-confirm permission.
            CAction xRejectInvoiceAction = xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, CPurchaseRejectInvoice.DOC_NAME, PurchaseRejectInvoiceTitle, xOperationRootAction, false);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "INSERT_" + CPurchaseRejectInvoice.DOC_NAME, "تعريف {0} جديد".Translate(PurchaseRejectInvoiceTitle), xRejectInvoiceAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "VIEW_" + CPurchaseRejectInvoice.DOC_NAME, "مشاهده {0}".Translate(PurchaseRejectInvoiceTitle), xRejectInvoiceAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "EDIT_" + CPurchaseRejectInvoice.DOC_NAME, "ويرايش {0}".Translate(PurchaseRejectInvoiceTitle), xRejectInvoiceAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "DELETE_" + CPurchaseRejectInvoice.DOC_NAME, "حذف {0}".Translate(PurchaseRejectInvoiceTitle), xRejectInvoiceAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "PRINT_" + CPurchaseRejectInvoice.DOC_NAME, "چاپ {0}".Translate(PurchaseRejectInvoiceTitle), xRejectInvoiceAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "CONFIRM_" + CPurchaseRejectInvoice.DOC_NAME, "تاييد {0}".Translate(PurchaseRejectInvoiceTitle), xRejectInvoiceAction);

            #endregion

            #region define inquiry
            // Inquiries follow the same six-permission pattern under the operations group.
            CAction xInquiryAction = xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, CPurchaseInquiry.DOC_NAME, PurchaseInquiryTitle, xOperationRootAction, false);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "INSERT_" + CPurchaseInquiry.DOC_NAME, "تعريف {0} جديد".Translate(PurchaseInquiryTitle), xInquiryAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "VIEW_" + CPurchaseInquiry.DOC_NAME, "مشاهده {0}".Translate(PurchaseInquiryTitle), xInquiryAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "EDIT_" + CPurchaseInquiry.DOC_NAME, "ويرايش {0}".Translate(PurchaseInquiryTitle), xInquiryAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "DELETE_" + CPurchaseInquiry.DOC_NAME, "حذف {0}".Translate(PurchaseInquiryTitle), xInquiryAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "PRINT_" + CPurchaseInquiry.DOC_NAME, "چاپ {0}".Translate(PurchaseInquiryTitle), xInquiryAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "CONFIRM_" + CPurchaseInquiry.DOC_NAME, "تاييد {0}".Translate(PurchaseInquiryTitle), xInquiryAction);
            #endregion

            #region define po
            CAction xPurchaseOrderAction = xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, CPurchaseOrder.DOC_NAME, PurchaseOrderTitle, xOperationRootAction, false);
            // Moves any row named PURCHASEORDER under the operations group, building the statement
            // from that group's ID. It runs after the group node exists, because it needs the
            // group's ID.
            DBOpr.DoNonQuerySQL("update action set parentid=" + xOperationRootAction.ID.ToString() + " where [name]='PURCHASEORDER'");
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "INSERT_" + CPurchaseOrder.DOC_NAME, "تعريف {0} جديد".Translate(PurchaseOrderTitle), xPurchaseOrderAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "VIEW_" + CPurchaseOrder.DOC_NAME, "مشاهده {0}".Translate(PurchaseOrderTitle), xPurchaseOrderAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "EDIT_" + CPurchaseOrder.DOC_NAME, "ويرايش {0}".Translate(PurchaseOrderTitle), xPurchaseOrderAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "DELETE_" + CPurchaseOrder.DOC_NAME, "حذف {0}".Translate(PurchaseOrderTitle), xPurchaseOrderAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "PRINT_" + CPurchaseOrder.DOC_NAME, "چاپ {0}".Translate(PurchaseOrderTitle), xPurchaseOrderAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "CONFIRM_" + CPurchaseOrder.DOC_NAME, "تاييد {0}".Translate(PurchaseOrderTitle), xPurchaseOrderAction);
            // Unlike the invoice version, this call passes an extra name string,
            // CHANGED_PURCHASEDOCITEMS_PRICEORQTY, ahead of the caption.
            if (CKernelMgr.Instance().UseEditByPencil)
                xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "EDIT_CONFIRMED_" + CPurchaseOrder.DOC_NAME
                    , "CHANGED_PURCHASEDOCITEMS_PRICEORQTY", "ويرايش سفارش خريد تاييد شده".Translate(), xPurchaseOrderAction, true
                    , "ويرايش قيمت، مقدار، كارپرداز، فروشنده، كالا در سفارش خريد".Translate());
            #endregion

            #region define receipt
            // The request and compliment branch is created only when UseInventory is enabled.
            if (AppConfig.Instance().UseInventory)
            {
                // This node takes its subsystem and name from CPurchaseReqCompliment, upper-cased,
                // instead of SUBSYSTEM. It also passes a fixed second name string before the
                // title.
                CAction xPurchaseReceiptCompAction = xAccessMgr.CreateAction(CPurchaseReqCompliment.LOG_SYSTEM.ToUpper()
                    , CPurchaseReqCompliment.DOC_TYPE.ToUpper()
                    , "PURCHASEREQUESTCOMPLIMENT"
                    , CPurchaseReqCompliment.DOC_TYPE_TITLE
                     , xOperationRootAction, false);
                // The children read SubSystem, Name and Caption back from the created node, so
                // they share its subsystem, and their names follow its upper-cased name.
                xAccessMgr.CreateAction(xPurchaseReceiptCompAction.SubSystem, "VIEW_" + xPurchaseReceiptCompAction.Name, "VIEW_PURCHASEREQUESTCOMPLIMENT", "مشاهده {0}".Translate(xPurchaseReceiptCompAction.Caption), xPurchaseReceiptCompAction);
                xAccessMgr.CreateAction(xPurchaseReceiptCompAction.SubSystem, "INSERT_" + xPurchaseReceiptCompAction.Name, "INSERT_PURCHASEREQUESTCOMPLIMENT", "صدور {0}".Translate(xPurchaseReceiptCompAction.Caption), xPurchaseReceiptCompAction);
                xAccessMgr.CreateAction(xPurchaseReceiptCompAction.SubSystem, "EDIT_" + xPurchaseReceiptCompAction.Name, "EDIT_PURCHASEREQUESTCOMPLIMENT", "اصلاح {0}".Translate(xPurchaseReceiptCompAction.Caption), xPurchaseReceiptCompAction);
                // This is the only child here with the EDITCONFIRMED_ prefix (no underscore
                // between EDIT and CONFIRMED) and without a second name string.
                xAccessMgr.CreateAction(xPurchaseReceiptCompAction.SubSystem, "EDITCONFIRMED_" + xPurchaseReceiptCompAction.Name, "اصلاح بعد از تاييد {0}".Translate(xPurchaseReceiptCompAction.Caption), xPurchaseReceiptCompAction);
                xAccessMgr.CreateAction(xPurchaseReceiptCompAction.SubSystem, "DELETE_" + xPurchaseReceiptCompAction.Name, "DELETE_PURCHASEREQUESTCOMPLIMENT", "حذف {0}".Translate(xPurchaseReceiptCompAction.Caption), xPurchaseReceiptCompAction);
                xAccessMgr.CreateAction(xPurchaseReceiptCompAction.SubSystem, "PRINT_" + xPurchaseReceiptCompAction.Name, "PRINT_PURCHASEREQUESTCOMPLIMENT", "چاپ {0}".Translate(xPurchaseReceiptCompAction.Caption), xPurchaseReceiptCompAction);
                xAccessMgr.CreateAction(xPurchaseReceiptCompAction.SubSystem, "CONFIRM_" + xPurchaseReceiptCompAction.Name, "CONFIRM_PURCHASEREQUESTCOMPLIMENT", "تاييد {0}".Translate(xPurchaseReceiptCompAction.Caption), xPurchaseReceiptCompAction);

                // The variable is reused for a second node in SUBSYSTEM named PURCHASEREQUEST,
                // captioned with CInvReqIn's title. It gets only view and print permissions.
                xPurchaseReceiptCompAction = xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "PURCHASEREQUEST", CInvReqIn.DOC_TYPE_TITLE, xOperationRootAction, false);
                xAccessMgr.CreateAction(xPurchaseReceiptCompAction.SubSystem, "VIEW_" + xPurchaseReceiptCompAction.Name, "مشاهده {0}".Translate(xPurchaseReceiptCompAction.Caption), xPurchaseReceiptCompAction);
                xAccessMgr.CreateAction(xPurchaseReceiptCompAction.SubSystem, "PRINT_" + xPurchaseReceiptCompAction.Name, "چاپ {0}".Translate(xPurchaseReceiptCompAction.Caption), xPurchaseReceiptCompAction);
            }
            #endregion

            #region define commands
            // Command permissions attach directly to the operations group and have no children.
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "PURCHASE_REARRANGEDOCNO", "مرتب سازي شماره رويدادها".Translate(), xOperationRootAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "IMPORT_EXPORT_PURCHASEDOCS", "انتقال و خواندن فاكتور از طريق فايل اكسل".Translate(), xOperationRootAction);
            #endregion

            #region define purchase report
            // Report permissions are leaves under the reports group. Each name is fixed text
            // rather than a prefix plus DOC_NAME.
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "REPORT_PURCHASEGOODS", "ليست درختي كالاها".Translate(), xReportAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "REPORT_PURCHASEGOODREVIEW", "مرور خريد كالا".Translate(), xReportAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "REPORT_PURCHASEVENDORREVIEW", "مرور فروشنده".Translate(), xReportAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "REPORT_PURCHASEPRICE", "چاپ ليست قيمت".Translate(), xReportAction);
            // Two report captions append PurchaseOrderTitle to a translated prefix instead of
            // formatting it into a {0} slot.
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "REPORT_PURCHASEORDER", "گزارش ".Translate() + PurchaseOrderTitle, xReportAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "REPORT_PURCHASE", "گزارش خريد".Translate(), xReportAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "REPORT_PURCHASEGOOD", "گزارش خريد كالا".Translate(), xReportAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "REPORT_REJECTPURCHASE", "گزارش برگشت از خريد".Translate(), xReportAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "REPORT_REJECTPURCHASEGOOD", "گزارش برگشت از خريد كالا".Translate(), xReportAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "REPORT_PURCHASEORDERSTATUS", "گزارش وضعيت ".Translate() + PurchaseOrderTitle, xReportAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "REPORT_PURCHASEORDERGOODINCONTROL", "گزارش كنترل سفارش و رسيد و فاكتور خريد".Translate(), xReportAction); 
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "REPORT_VENDORBILL", "صورتحساب فروشنده ".Translate(), xReportAction);

            #region Chart
            // Chart permissions sit under the same reports group and use mixed-case names, unlike
            // the upper-case names above.
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "PurchaseMonth_Chart", "نمودار مقايسه ي ماهانه ي خريد كالا".Translate(), xReportAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "PurchaseGood_Chart", "نمودار مقايسه ي خريد  كالاها".Translate(), xReportAction);
            xAccessMgr.CreateAction(CPurchaseMgr.SUBSYSTEM, "PurchaseVendor_Chart", "نمودار مقايسه ي خريد از فروشندگان".Translate(), xReportAction);
            #endregion

            #endregion
        }

        #region Report
        /// <summary>
        /// Loads each requested purchase document by id for printing and returns them in the order
        /// the ids were given. Returns null, not an empty list, when the list is null or empty, so
        /// callers must check for null before iterating.
        /// </summary>
        public IList<CAbstractPurchaseDoc> RptPrintPurchaseDocsData(IList<int> xPurchaseDocIdList)
        {
            if (xPurchaseDocIdList == null || xPurchaseDocIdList.Count == 0)
                return null;

            IList<CAbstractPurchaseDoc> xPurchaseDocs = new List<CAbstractPurchaseDoc>();
            // One read-only session is shared by every load in the loop, so it is opened once and
            // closed once.
            DBSession xDBSession = new DBSession(readOnly: true);
            try
            {
                // Ids are loaded one by one without removing repeats. An id listed twice is loaded
                // twice and appears twice in the result.
                foreach (int xPurchaseDocId in xPurchaseDocIdList)
                {
                    // Each document is read as CPurchaseDocBase, a CAbstractPurchaseDoc.
                    CPurchaseDocBase xPurchaseDoc = CPersistable.GetX<CPurchaseDocBase>(xDBSession, xPurchaseDocId);
                    xPurchaseDocs.Add(xPurchaseDoc);
                }
            }
            finally
            {
                // The finally block closes the session even when a load throws, and it checks
                // IsOpen first, so a session that is already closed isn't closed again. The
                // exception still reaches the caller.
                if (xDBSession.Session.IsOpen)
                    xDBSession.Close();
            }
            // The list is returned only after the session is closed. Anything a caller reads from
            // these documents later happens outside that session.
            return xPurchaseDocs;
        }
        #endregion
    }
}
