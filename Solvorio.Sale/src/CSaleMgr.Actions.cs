/*
 * Registers the sale module's access-control data: one admin role, a tree of actions (permissions)
 * under four groups, clean-up of old action rows, and copying of sale documents. DefineActions
 * calls the AccessMgr singleton to create each action under a parent CAction it returned earlier,
 * so parents must be created before their children. Runs direct SQL against the action table to
 * re-parent or rename rows, and deletes rows looked up by name. Configuration flags on this
 * manager and on the good, kernel and market managers decide which branches exist. CopyGoodDoc
 * runs a document copy inside a database session.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Resource;
using System;

namespace Solvorio.Sale {
    public partial class CSaleMgr {

        /// <summary>
        /// Builds the sale permission tree top-down. Root SALE has four children: settings
        /// (action1), base info (action2), operations (action3) and reports (action4). Group nodes
        /// are created without the trailing bool argument; leaf actions pass true. Each group
        /// variable is then used as the parent of its own leaves.
        /// </summary>
        private void DefineActions()
        {
            // When the UseChabok configuration flag is set, nothing below runs: no role, action,
            // SQL update or delete.
            if (AppConfig.Instance().UseChabok) return;
            // BEGIN WITH "SALE"
            AccessMgr mgr = AccessMgr.Instance();
            // The role and every action below use the module key "SALE" as their first argument.
            // Display titles go through Translate, so labels follow the active language.
            mgr.CreateAdminRole("SALE", "فروش".Translate());
            // The root has a null parent; action0 is passed as parent to the four group nodes that
            // follow.
            CAction action0 = mgr.CreateAction("SALE", "SALE", "فروش".Translate(), null);
            CAction action1 = mgr.CreateAction("SALE", "SALESETTINGS", "تنظيمات".Translate(), action0);
            CAction action2 = mgr.CreateAction("SALE", "SALEBASEINFO", "اطلاعات پايه".Translate(), action0);
            CAction action3 = mgr.CreateAction("SALE", "SALEOPERATION", "عمليات".Translate(), action0);
            CAction action4 = mgr.CreateAction("SALE", "SALEREPORT", "گزارشات".Translate(), action0);
            // The four settings leaves hang off action1; their variables are not kept because
            // nothing is nested under them.
            mgr.CreateAction("SALE", "DEFINE_SALEACCOUNTSETTINGS", "تنظيم حسابها".Translate(), action1, true);
            mgr.CreateAction("SALE", "DEFINE_SALEDOCPRINTSETTINGS", "تنظيم چاپ فاكتور".Translate(), action1, true);
            mgr.CreateAction("SALE", "DEFINE_SALEDOCCOMPANYINFO", "تنظيم اطلاعات شركت".Translate(), action1, true);
            mgr.CreateAction("SALE", "DEFINE_SALEREPORTFOOTER", "تعريف زيرنويس گزارشات".Translate(), action1, true);
            // - BEGIN WITH "SALE\SALEBASEINFO"
            CAction action5 = mgr.CreateAction("SALE", "APXREF", "اقلام ذيل فاكتور".Translate(), action2);
            // Forces the parentid column of any row named APXREF to the base-info group's ID,
            // whatever parent it held before. The same pattern repeats for SALEGOOD, SALEPRICE,
            // CUSTOMER, AGENT and the operation documents.
            DBOpr.DoNonQuerySQL($"update action set parentid={action2.ID} where [name]='APXREF'");
            // Looks up an action row by name and deletes it. The null-conditional call means a
            // name that is not found is skipped without error, so running this again after the
            // delete does nothing.
            CAction insApxRef = CAction.GetByName("INSERT_APXREF");
            insApxRef?.Delete();
            mgr.CreateAction("SALE", "VIEW_APXREF", "مشاهده اقلام ذيل فاكتور".Translate(), action5, true);
            mgr.CreateAction("SALE", "EDIT_APXREF", "ويرايش اقلام ذيل فاكتور".Translate(), action5, true);
            CAction delApXRef = CAction.GetByName("DELETE_APXREF");
            delApXRef?.Delete();
            // >>END WITH OF "SALE\SALEBASEINFO\APXREF"
            CAction action6 = mgr.CreateAction("SALE", "SALEGOOD", "كالا".Translate(), action2);
            DBOpr.DoNonQuerySQL($"update action set parentid={action2.ID} where [name]='SALEGOOD'");
            mgr.CreateAction("SALE", "VIEW_SALEGOOD", "مشاهده كالا".Translate(), action6, true);
            mgr.CreateAction("SALE", "INSERT_SALEGOOD", "ايجاد كالا".Translate(), action6, true);
            mgr.CreateAction("SALE", "EDIT_SALEGOOD", "ويرايش كالا".Translate(), action6, true);
            mgr.CreateAction("SALE", "MERGE_SALEGOOD", "تلفيق كالا".Translate(), action6, true);
            // Same lookup-and-delete pattern: the goods node keeps view, insert, edit and merge
            // leaves, and any row named DELETE_SALEGOOD is removed.
            CAction delSaleGood = CAction.GetByName("DELETE_SALEGOOD");
            delSaleGood?.Delete();
            // - BEGIN WITH "SALE\SALEBASEINFO\SALEPRICE"
            CAction action7 = mgr.CreateAction("SALE", "SALEPRICE", "ليست قيمت".Translate(), action2);
            DBOpr.DoNonQuerySQL($"update action set parentid={action2.ID} where [name]='SALEPRICE'");
            // The price-list node ends with only view and edit leaves; INSERT_SALEPRICE and
            // DELETE_SALEPRICE rows are deleted if present.
            CAction insSalePrice = CAction.GetByName("INSERT_SALEPRICE");
            insSalePrice?.Delete();
            mgr.CreateAction("SALE", "VIEW_SALEPRICE", "مشاهده ليست قيمت".Translate(), action7, true);
            mgr.CreateAction("SALE", "EDIT_SALEPRICE", "ويرايش ليست قيمت".Translate(), action7, true);
            CAction delSalePrice = CAction.GetByName("DELETE_SALEPRICE");
            delSalePrice?.Delete();
            // >>END WITH OF "SALE\SALEBASEINFO\SALEPRICE"
            if(CGoodMgr.Instance().UseCostPrice)
            {
                // - BEGIN WITH "SALE\SALEBASEINFO\COSTPRICE"
                CAction action72 = mgr.CreateAction("SALE", "COSTPRICE", "ليست بهاي تمام شده".Translate(), action2);
                mgr.CreateAction("SALE", "VIEW_COSTPRICE", "مشاهده ليست بهاي تمام شده".Translate(), action72, true);
                mgr.CreateAction("SALE", "EDIT_COSTPRICE", "ويرايش ليست بهاي تمام شده".Translate(), action72, true);
                // >>END WITH OF "SALE\SALEBASEINFO\COSTPRICE"
            }
            // - BEGIN WITH "SALE\SALEBASEINFO\CUSTOMER"
            CAction action8 = mgr.CreateAction("SALE", "CUSTOMER", "مشتري".Translate(), action2);
            // Moves any CUSTOMER row under the base-info group before its leaves are renamed and
            // created.
            DBOpr.DoNonQuerySQL($"update action set parentid={action2.ID} where [name]='CUSTOMER'");
            // Must run before the general rename on the next line. Names ending in _PRC do not end
            // in _CUSTOMER, so the next statement would not reach them. Both the old and the
            // partly renamed spelling map to EDITPRC_ICUSTOMER.
            DBOpr.DoNonQuerySQL("Update Action Set Name='EDITPRC_ICUSTOMER' Where Name In ('EDIT_CUSTOMER_PRC', 'EDIT_ICUSTOMER_PRC')");
            // In LIKE, the underscore matches any single character, so the filter accepts any name
            // of at least nine characters ending in CUSTOMER. Replace is literal, though.
            // VIEW_CUSTOMER becomes VIEW_ICUSTOMER, while VIEW_ICUSTOMER contains no "_CUSTOMER"
            // substring and stays as it is, so a repeated run changes nothing more.
            DBOpr.DoNonQuerySQL("Update Action Set Name=Replace(Name, '_CUSTOMER', '_ICUSTOMER') Where Name Like '%_CUSTOMER'");
            // These creations come after the renames, so any existing rows with the old names
            // already carry the new ones when these calls are made.
            mgr.CreateAction("SALE", "VIEW_ICUSTOMER", "مشاهده مشتري".Translate(), action8, true);
            mgr.CreateAction("SALE", "INSERT_ICUSTOMER", "ايجاد مشتري".Translate(), action8, true);
            mgr.CreateAction("SALE", "EDIT_ICUSTOMER", "ويرايش مشتري".Translate(), action8, true);
            mgr.CreateAction("SALE", "EDITPRC_ICUSTOMER", "ويرايش اطلاعات مالي مشتري".Translate(), action8, true);
            mgr.CreateAction("SALE", "MERGE_ICUSTOMER", "تلفيق مشتري".Translate(), action8, true);
            // >>END WITH OF "SALE\SALEBASEINFO\CUSTOMER"
            if(UseSaleAgent)
            {
                // - BEGIN WITH "SALE\SALEBASEINFO\AGENT"
                CAction action9 = mgr.CreateAction("SALE", "AGENT", "عامل فروش".Translate(), action2);
                // Runs only with UseSaleAgent. It re-parents AGENT and then renames names ending
                // in _AGENT to _ISALEAGENT, as the customer block does; e.g. VIEW_AGENT becomes
                // VIEW_ISALEAGENT.
                DBOpr.DoNonQuerySQL($"update action set parentid={action2.ID} where [name]='AGENT'");
                DBOpr.DoNonQuerySQL("Update Action Set Name=Replace(Name, '_AGENT', '_ISALEAGENT') Where Name Like '%_AGENT'");
                mgr.CreateAction("SALE", "VIEW_ISALEAGENT", "مشاهده عامل فروش".Translate(), action9, true);
                mgr.CreateAction("SALE", "INSERT_ISALEAGENT", "ايجاد عامل فروش".Translate(), action9, true);
                mgr.CreateAction("SALE", "EDIT_ISALEAGENT", "ويرايش عامل فروش".Translate(), action9, true);
                mgr.CreateAction("SALE", "MERGE_ISALEAGENT", "تلفيق دو عامل فروش".Translate(), action9, true);
                // >>END WITH OF "SALE\SALEBASEINFO\AGENT"
            }    
            // - BEGIN WITH "SALE\INVOICE"
            CAction action10 = mgr.CreateAction("SALE", "INVOICE", InvoiceTitle, action3);
            // Cash reports are attached to the report group (action4), not to the invoice node.
            // They exist only when CMarketMgr.UseWpfForm is true.
            if (CMarketMgr.UseWpfForm) mgr.CreateAction("SALE", "REPORT_MARKETCASH", "گزارشات صندوق".Translate(), action4, true);
            DBOpr.DoNonQuerySQL($"update action set parentid={action3.ID} where [name]='INVOICE'");
            // The document-kind title is passed to Translate as a format argument filling {0}. The
            // same leaf set (insert, copy, view, edit, delete, void, print, confirm) repeats for
            // each operation document using its own title property.
            mgr.CreateAction("SALE", "INSERT_INVOICE", "تعريف {0} جديد".Translate(InvoiceTitle), action10, true);
            mgr.CreateAction("SALE", "COPY_INVOICE", "كپي {0} جديد".Translate(InvoiceTitle), action10, true);
            mgr.CreateAction("SALE", "VIEW_INVOICE", "مشاهده {0}".Translate(InvoiceTitle), action10, true);
            mgr.CreateAction("SALE", "EDIT_INVOICE", "ويرايش {0}".Translate(InvoiceTitle), action10, true);
            mgr.CreateAction("SALE", "ADDITEM_INVOICE", "اضافه كردن اقلام {0}".Translate(InvoiceTitle), action10, true);
            mgr.CreateAction("SALE", "DELETE_INVOICE", "حذف {0}".Translate(InvoiceTitle), action10, true);
            mgr.CreateAction("SALE", "IDLE_INVOICE", "ابطال {0}".Translate(InvoiceTitle), action10, true);
            mgr.CreateAction("SALE", "PRINT_INVOICE", "چاپ {0}".Translate(InvoiceTitle), action10, true);
            mgr.CreateAction("SALE", "CONFIRM_INVOICE", "تاييد {0}".Translate(InvoiceTitle), action10, true);
            // Editing an already confirmed invoice is offered only when the kernel manager's
            // UseEditByPencil flag is on. This overload takes an extra trailing description string
            // after the bool.
            if (CKernelMgr.Instance().UseEditByPencil)
            {
                mgr.CreateAction("SALE", "EDIT_CONFIRMED_INVOICE", 
                    "ويرايش فاكتور فروش تاييد شده".Translate(),
                    action10, true,
                    "ويرايش قيمت، مقدار، عامل فروش، مشتري، كالا در فاكتور فروش".Translate());
            }
            // Removes four old action names tied to the invoice area. Each one is deleted only if
            // a row with that name is found.
            CAction delInvoice2 = CAction.GetByName("INVOICE2");
            delInvoice2?.Delete();
            CAction delViewInvoiceKind = CAction.GetByName("VIEW_INVOICE_KIND");
            delViewInvoiceKind?.Delete();
            CAction delViewKind2 = CAction.GetByName("VIEW_KIND2");
            delViewKind2?.Delete();
            CAction delSaleBondUsage = CAction.GetByName("SALE_DEF_SALEBONDUSAGE");
            delSaleBondUsage?.Delete();
            // >>END WITH OF "SALE\INVOICE"
            // - BEGIN WITH "SALE\REJECTINVOICE"
            CAction action15 = mgr.CreateAction("SALE", "REJECTINVOICE", RejectInvoiceTitle, action3);
            // Return invoices sit under the operations group, with the same re-parent-then-create
            // order as invoices but without an add-item leaf.
            DBOpr.DoNonQuerySQL($"update action set parentid={action3.ID} where [name]='REJECTINVOICE'");
            mgr.CreateAction("SALE", "INSERT_REJECTINVOICE", "تعريف {0} جديد".Translate(RejectInvoiceTitle), action15, true);
            mgr.CreateAction("SALE", "COPY_REJECTINVOICE", "كپي {0} جديد".Translate(RejectInvoiceTitle), action15, true);
            mgr.CreateAction("SALE", "VIEW_REJECTINVOICE", "مشاهده {0}".Translate(RejectInvoiceTitle), action15, true);
            mgr.CreateAction("SALE", "EDIT_REJECTINVOICE", "ويرايش {0}".Translate(RejectInvoiceTitle), action15, true);
            mgr.CreateAction("SALE", "DELETE_REJECTINVOICE", "حذف {0}".Translate(RejectInvoiceTitle), action15, true);
            mgr.CreateAction("SALE", "IDLE_REJECTINVOICE", "ابطال {0}".Translate(RejectInvoiceTitle), action15, true);
            mgr.CreateAction("SALE", "PRINT_REJECTINVOICE", "چاپ {0}".Translate(RejectInvoiceTitle), action15, true);
            mgr.CreateAction("SALE", "CONFIRM_REJECTINVOICE", "تاييد {0}".Translate(RejectInvoiceTitle), action15, true);
            // >>END WITH OF "SALE\REJECTINVOICE"
            // - BEGIN WITH "SALE\PROFORMA"
            CAction action12 = mgr.CreateAction("SALE", "PROFORMA", ProformaTitle, action3);
            // Proforma uses the same eight-leaf pattern, titled by ProformaTitle.
            DBOpr.DoNonQuerySQL($"update action set parentid={action3.ID} where [name]='PROFORMA'");
            mgr.CreateAction("SALE", "INSERT_PROFORMA", "تعريف {0} جديد".Translate(ProformaTitle), action12, true);
            mgr.CreateAction("SALE", "COPY_PROFORMA", "كپي {0} جديد".Translate(ProformaTitle), action12, true);
            mgr.CreateAction("SALE", "VIEW_PROFORMA", "مشاهده {0}".Translate(ProformaTitle), action12, true);
            mgr.CreateAction("SALE", "EDIT_PROFORMA", "ويرايش {0}".Translate(ProformaTitle), action12, true);
            mgr.CreateAction("SALE", "DELETE_PROFORMA", "حذف {0}".Translate(ProformaTitle), action12, true);
            mgr.CreateAction("SALE", "IDLE_PROFORMA", "ابطال {0}".Translate(ProformaTitle), action12, true);
            mgr.CreateAction("SALE", "PRINT_PROFORMA", "چاپ {0}".Translate(ProformaTitle), action12, true);
            mgr.CreateAction("SALE", "CONFIRM_PROFORMA", "تاييد {0}".Translate(ProformaTitle), action12, true);
            // >>END WITH OF "SALE\PROFORMA"
            // - BEGIN WITH "SALE\SALEORDER"
            CAction action13 = mgr.CreateAction("SALE", "SALEORDER", SaleOrderTitle, action3);
            // Sale orders follow the same pattern, titled by SaleOrderTitle.
            DBOpr.DoNonQuerySQL($"update action set parentid={action3.ID} where [name]='SALEORDER'");
            mgr.CreateAction("SALE", "INSERT_SALEORDER", "تعريف {0} جديد".Translate(SaleOrderTitle), action13, true);
            mgr.CreateAction("SALE", "COPY_SALEORDER", "كپي {0} جديد".Translate(SaleOrderTitle), action13, true);
            mgr.CreateAction("SALE", "VIEW_SALEORDER", "مشاهده {0}".Translate(SaleOrderTitle), action13, true);
            mgr.CreateAction("SALE", "EDIT_SALEORDER", "ويرايش {0}".Translate(SaleOrderTitle), action13, true);
            mgr.CreateAction("SALE", "DELETE_SALEORDER", "حذف {0}".Translate(SaleOrderTitle), action13, true);
            mgr.CreateAction("SALE", "IDLE_SALEORDER", "ابطال {0}".Translate(SaleOrderTitle), action13, true);
            mgr.CreateAction("SALE", "PRINT_SALEORDER", "چاپ {0}".Translate(SaleOrderTitle), action13, true);
            mgr.CreateAction("SALE", "CONFIRM_SALEORDER", "تاييد {0}".Translate(SaleOrderTitle), action13, true);
            if (CKernelMgr.Instance().UseEditByPencil)
            {
                // Unlike the invoice variant, this call passes an extra string after the action
                // name, ahead of the title. So it reaches a different CreateAction overload, still
                // gated by UseEditByPencil.
                mgr.CreateAction("SALE", "EDIT_CONFIRMED_SALEORDER",
                    "CHANGED_SALEDOCITEMS_PRICEORQTY",
                    "ويرايش سفارش فروش تاييد شده".Translate(),
                    action13, true,
                    "ويرايش قيمت، مقدار، عامل فروش، مشتري، كالا در سفارش فروش".Translate());
            }
            // >>END WITH OF "SALE\SALEORDER"
            if (UseSaleDeliveryPermit)
            {
                // - BEGIN WITH "SALE\DELIVERYPERMIT"
                CAction action14 = mgr.CreateAction("SALE", "DELIVERYPERMIT", DeliveryPermitTitle, action3);
                // Delivery permits have no copy leaf. This whole branch exists only when
                // UseSaleDeliveryPermit is true.
                mgr.CreateAction("SALE", "INSERT_DELIVERYPERMIT", "تعريف {0} جديد".Translate(DeliveryPermitTitle), action14, true);
                mgr.CreateAction("SALE", "VIEW_DELIVERYPERMIT", "مشاهده {0}".Translate(DeliveryPermitTitle), action14, true);
                mgr.CreateAction("SALE", "EDIT_DELIVERYPERMIT", "ويرايش {0}".Translate(DeliveryPermitTitle), action14, true);
                mgr.CreateAction("SALE", "DELETE_DELIVERYPERMIT", "حذف {0}".Translate(DeliveryPermitTitle), action14, true);
                mgr.CreateAction("SALE", "IDLE_DELIVERYPERMIT", "ابطال {0}".Translate(DeliveryPermitTitle), action14, true);
                mgr.CreateAction("SALE", "PRINT_DELIVERYPERMIT", "چاپ {0}".Translate(DeliveryPermitTitle), action14, true);
                mgr.CreateAction("SALE", "CONFIRM_DELIVERYPERMIT", "تاييد {0}".Translate(DeliveryPermitTitle), action14, true);
                // >>END WITH OF "SALE\DELIVERYPERMIT"
            }
            // The delivery-sheet branch adds two report leaves under its own node besides the
            // usual operations.
            if (UseSaleDeliverySheet)
            {
                // - BEGIN WITH "SALE\DELIVERYSHEET"
                CAction action16 = mgr.CreateAction("SALE", "DELIVERYSHEET", DeliverySheetTitle, action3);
                DBOpr.DoNonQuerySQL($"update action set parentid={action3.ID} where [name]='DELIVERYSHEET'");
                mgr.CreateAction("SALE", "INSERT_DELIVERYSHEET", "تعريف {0} جديد".Translate(DeliverySheetTitle), action16, true);
                mgr.CreateAction("SALE", "VIEW_DELIVERYSHEET", "مشاهده {0}".Translate(DeliverySheetTitle), action16, true);
                mgr.CreateAction("SALE", "EDIT_DELIVERYSHEET", "ويرايش {0}".Translate(DeliverySheetTitle), action16, true);
                mgr.CreateAction("SALE", "DELETE_DELIVERYSHEET", "حذف {0}".Translate(DeliverySheetTitle), action16, true);
                mgr.CreateAction("SALE", "IDLE_DELIVERYSHEET", "ابطال {0}".Translate(DeliverySheetTitle), action16, true);
                mgr.CreateAction("SALE", "PRINT_DELIVERYSHEET", "چاپ {0}".Translate(DeliverySheetTitle), action16, true);
                mgr.CreateAction("SALE", "CONFIRM_DELIVERYSHEET", "تاييد {0}".Translate(DeliverySheetTitle), action16, true);
                mgr.CreateAction("SALE", "REPORT_DELIVERYSHEET", "گزارش {0}".Translate(DeliverySheetTitle), action16, true);
                mgr.CreateAction("SALE", "REPORT_DELIVERYGOOD", "گزارش تحويل كالا".Translate(), action16, true);
                // >>END WITH OF "SALE\DELIVERYSHEET"
            }
            // A document-number rearrange action attached directly to the operations group,
            // outside any document node.
            mgr.CreateAction("SALE", "SALE_REARRANGEDOCNO", 
                "مرتب سازي شماره رويدادها".Translate(), 
                action3, true);
            // Bank-guarantee actions exist only when UseSaleBond is true. The
            // SALE_DEF_SALEBONDUSAGE row deleted earlier is removed regardless of this flag.
            if (UseSaleBond)
            {
                // - BEGIN WITH "SALE\SALEBOND"
                CAction action121 = mgr.CreateAction("SALE", "SALEBOND", "ضمانت نامه بانكي".Translate(), action3);
                // Titles here are built by concatenating separately translated pieces, not with a
                // {0} format string, so word order follows the pieces' order.
                mgr.CreateAction("SALE", "INSERT_SALEBOND", "تعريف ".Translate() + "ضمانت نامه بانكي".Translate() + " جديد".Translate(), action121, true);
                mgr.CreateAction("SALE", "VIEW_SALEBOND", "مشاهده ".Translate() + "ضمانت نامه بانكي".Translate(), action121, true);
                mgr.CreateAction("SALE", "EDIT_SALEBOND", "ويرايش ".Translate() + "ضمانت نامه بانكي".Translate(), action121, true);
                mgr.CreateAction("SALE", "DELETE_SALEBOND", "حذف ".Translate() + "ضمانت نامه بانكي".Translate(), action121, true);
                mgr.CreateAction("SALE", "RELEASE_SALEBOND", "آزاد كردن ".Translate() + "ضمانت نامه بانكي".Translate(), action121, true);
                mgr.CreateAction("SALE", "OBSOLETE_SALEBOND", "باطل كردن ".Translate() + "ضمانت نامه بانكي".Translate(), action121, true);
                // >>END WITH OF "SALE\SaleBond"  
            }
            // Excel import/export of sale documents is a single leaf under operations, created on
            // every run that passes the opening check.
            mgr.CreateAction("SALE", "IMPORT_EXPORT_SALEDOCS", "انتقال و خواندن فاكتور از طريق فايل اكسل".Translate(), action3, true);
            // - BEGIN WITH "SALE\SALEREPORT"
            mgr.CreateAction("SALE", "REPORT_SALEGOODS", "ليست درختي كالاها".Translate(), action4, true);
            // Review reports for goods and customers are always created; the agent review below
            // depends on UseSaleAgent.
            mgr.CreateAction("SALE", "REPORT_SALEGOODREVIEW", "مرور فروش كالا".Translate(), action4, true);
            mgr.CreateAction("SALE", "REPORT_SALECUSTOMERREVIEW", "مرور مشتري".Translate(), action4, true);
            if (UseSaleAgent)
            {
                mgr.CreateAction("SALE", "REPORT_SALEAGENTREVIEW", "مرور عوامل فروش".Translate(), action4, true);
            }
            // Report titles for proforma, sale order and order status prepend a translated prefix
            // to the runtime title properties.
            mgr.CreateAction("SALE", "REPORT_SALEPRICE", "چاپ ليست قيمت".Translate(), action4, true);
            mgr.CreateAction("SALE", "REPORT_PROFORMA", "گزارش ".Translate() + ProformaTitle, action4, true);
            mgr.CreateAction("SALE", "REPORT_SALEORDER", "گزارش ".Translate() + SaleOrderTitle, action4, true);
            if (UseSaleDeliverySheet)
            {
                mgr.CreateAction("SALE", "REPORT_DELIVERYSHEET", "گزارش ".Translate() + DeliverySheetTitle, action4, true);
            }
            // Sale and return reports, for documents and for goods, are created unconditionally
            // under action4.
            mgr.CreateAction("SALE", "REPORT_SALE", "گزارش فروش".Translate(), action4, true);
            mgr.CreateAction("SALE", "REPORT_SALEGOOD", "گزارش فروش كالا".Translate(), action4, true);
            mgr.CreateAction("SALE", "REPORT_REJECTSALE", "گزارش برگشت از فروش".Translate(), action4, true);
            mgr.CreateAction("SALE", "REPORT_REJECTSALEGOOD", "گزارش برگشت از فروش كالا".Translate(), action4, true);
            mgr.CreateAction("SALE", "REPORT_SALEORDERSTATUS", "گزارش وضعيت ".Translate() + SaleOrderTitle, action4, true);
            // Customer account turnover and customer statement reports also attach to the report
            // group.
            mgr.CreateAction("SALE", "REPORT_CUSTOMERBILL", "گردش حساب مشتري".Translate(), action4, true);
            mgr.CreateAction("SALE", "REPORT_PERSONSALE", "صورتحساب مشتري".Translate(), action4, true);
            // - BEGIN WITH "SALE\SALEREPORT\ACTION_CHARTS"
            mgr.CreateAction("SALE", "SaleMonth_Chart", "نمودار مقايسه ي ماهانه ي فروش كالا".Translate(), action4, true);
            // Chart actions are plain leaves of the report group; no separate chart node is
            // created.
            mgr.CreateAction("SALE", "SaleGood_Chart", "نمودار مقايسه ي فروش  كالاها".Translate(), action4, true);
            mgr.CreateAction("SALE", "SaleCustomer_Chart", "نمودار مقايسه ي فروش  به مشتريان".Translate(), action4, true);
            // The agent chart, like the agent review report and the agent base-info branch,
            // appears only when UseSaleAgent is true.
            if (UseSaleAgent)
                mgr.CreateAction("SALE", "SaleAgent_Chart", "نمودار مقايسه ي فروش عوامل فروش".Translate(), action4, true);
            // >>END WITH OF "SALE\SALEREPORT\ACTION_CHARTS"
            // >>END WITH OF "SALE\SALEREPORT"
            // >>END WITH OF "SALE"
        }

        /// <summary>
        /// Copies a goods document reference into a new sale document of dstType, returned as
        /// CAbstractSaleDoc. By default it keeps the source as the reference document and leaves
        /// docKind and xTaxGovInp unset.
        /// </summary>
        public static CAbstractSaleDoc CopyGoodDoc(IGoodDocRef src, Type dstType, bool asRefDoc = true, EDocKind? docKind = null, ETaxGovDocInp? xTaxGovInp = null) {
            // Opens a database session through CalrenorOther.RunWithDBSession with withTransaction
            // set to true. It forwards every argument unchanged to the overload that takes the
            // session, and returns that overload's result.
            return CalrenorOther.RunWithDBSession(dbs => CopyGoodDoc(dbs, src, dstType, asRefDoc, docKind, xTaxGovInp), withTransaction: true);
        }

    }
}
