/*
 * Builds a sale document from a source goods document and fills it through the shared goods copy
 * routine, which calls the two sale callbacks here for header and item fields. After that generic
 * copy, a return invoice made from an invoice with a cashier and a header discount spreads that
 * discount over its items. A delivery permit keeps only the items that still have available order
 * quantity. Tax totals are then recalculated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NHibernate.Criterion;

using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.AccessControl;
using Solvorio.Good;
using Solvorio.Resource;
using Solvorio.Person;
using Solvorio.Market;
using Solvorio.Inventory;

namespace Solvorio.Sale{
    /// <summary>
    /// کلاس مدیریتی اصلی ماژول فروش
    /// </summary>
    public partial class CSaleMgr {
        public static CAbstractSaleDoc CopyGoodDoc(DBSession dbs,
            IGoodDocRef src,
            System.Type dstType,
            bool asRefDoc = true,
            EDocKind? docKind = null,
            ETaxGovDocInp? xTaxGovInp = null) {
            // When a delivery sheet is turned into an invoice and the sheet already has an invoice
            // id above zero, that existing invoice is loaded and returned, and no new document is
            // created.
            if (dstType == SaleDocTypeFactory.InvoiceType && src is CDeliverySheet) {
                CDeliverySheet sheet = src as CDeliverySheet;
                if (sheet.InvoiceID != null && sheet.InvoiceID > 0) {
                    return CKernelMgr.Instance().LoadDoc((int)sheet.InvoiceID, true) as CAbstractSaleDoc;
                }
            }
            // Document kind comes from the source when it is a financial document, otherwise from
            // docKind. Tax input mode comes from the source when it is a sale document, otherwise
            // from xTaxGovInp.
            CAbstractSaleDoc dst = CAbstractSaleDoc.NewSaleDoc(dstType, dbs, src is IFinDoc? ((IFinDoc)src).DocKind:docKind,src is CAbstractSaleDoc? ((CAbstractSaleDoc)src).TaxInp:xTaxGovInp);
            CopyGoodDoc(dbs,src, dst,asRefDoc);
            return dst;
        }

        /// <summary>
        /// انجام کپی سند کالا
        /// </summary>
        public static void CopyGoodDoc(DBSession dbs, IGoodDocRef src, IGoodDocRef dst, bool asRefDoc = true) {
            // A private session is opened only when the caller passes none, and the finally block
            // closes only that private one.
            DBSession dbs2 = (dbs == null ? new DBSession(true, true) : dbs);
            try
            {
                // The two sale callbacks are handed in so the generic goods copy also fills
                // sale-specific header and item fields.
                CGoodMgr.CopyGoodDoc(dbs2, src, dst, asRefDoc, asRefDoc, true,true, CopyDocExraAction, CopyItemExraAction);
                if (dst is CRejectInvoice) {
                    CRejectInvoice bi = (CRejectInvoice)dst;
                    if (src is CInvoice && ((CInvoice)src).Discount > 0 && ((CInvoice)src).Cashier != null)// اگر تخفیف کلی از کالی‌پرداز آمده باشد و فاکتور برگشت هم داشته باشیم از این تخفیف باید کم شود
                    {
                        double lineTotal = bi.Items.Sum(i => i.Amount);
                        double spread = 0;
                        // Every item except the last gets a truncated share of the invoice
                        // discount in proportion to its Amount. The last item gets the remainder,
                        // so the shares add up exactly. For example, a discount of 100 over
                        // amounts 1, 1 and 1 gives 33, 33, then 100 - 66 = 34. Each item's own
                        // discount is added on top.
                        for (int j = 0; j < bi.Items.Count; j++)
                        {
                            CSaleDocItem item = bi.Items.ElementAt(j);
                            double lineDiscount = item.DiscountAmount;
                            double itemAmount = item.Amount;
                            item.DiscountType = EDiscountType.ByUnits;
                            if (j < bi.Items.Count - 1)
                            {
                                double share = Math.Truncate(((CInvoice)src).Discount * itemAmount / lineTotal);
                                spread += share;
                                item.PackOrUnitDiscount = share + lineDiscount;
                            }
                            else
                            {
                                item.PackOrUnitDiscount = ((CInvoice)src).Discount - spread + lineDiscount;
                                break;
                            }
                        }
                        // The header discount is cleared because it now lives in the item
                        // discounts.
                        bi.Discount = 0;
                    }
                }
                if (dst is CDeliveryPermit)
                {
                    CDeliveryPermit itemd = dst as CDeliveryPermit;
                    //فقط سفارش هایی را انتخاب کند که مقدار موجودی در آن باشد
                    var recs = itemd.GetAvailableOrdersQty();
                    var removeItems =
                        new List<Solvorio.Sale.CSaleDocItem>();
                    foreach (var itemr in itemd.Items)
                    {
                        if (recs.ContainsKey(itemr))
                        {
                            var q = recs[itemr][0];
                            // The quantity is used as is when the item's unit equals the good's
                            // base unit; otherwise it is multiplied by UnitRatio.
                            itemr.PackCount = itemr.InputQty = itemr.Unit.ID == itemr.Good.Unit.ID ? q : q * itemr.Good.UnitRatio;
                            itemr.ItemDiscount = (double)recs[itemr][1];
                            itemr.calcQty(true);
                            if (itemr.Qty <= 0)
                            {
                                removeItems.Add(itemr);
                            }
                        }
                        else
                        {
                            // Items with no available order entry are dropped.
                            removeItems.Add(itemr);
                        }
                    }
                    // Removal happens after the loop, because changing Items during the foreach
                    // would break the enumeration.
                    foreach (var itemr in removeItems)
                    {
                        itemd.Items.Remove(itemr);
                    }
                    // The header discount is taken from the first entry's third value.
                    if (recs.Any())
                        itemd.Discount = recs.FirstOrDefault().Value[2];
                }
                // Tax is recomputed after the item amounts and discounts have changed.
                if (dst is CAbstractSaleDoc) {
                    ((CAbstractSaleDoc)dst).CalcTotalTaxAmount();
                }
            }
            finally
            {
                if (dbs == null)
                    dbs2.Close();
            }
        }

        public static void CopyDocExraAction(DBSession dbs, IGoodDocRef src, IGoodDocRef dst, bool asRefDoc = true) {
            if (dst is CAbstractSaleDoc) {
                CAbstractSaleDoc adst = dst as CAbstractSaleDoc;
                // With asRefDoc, the hint is replaced by a reference line naming the source, and
                // the source's own hint is appended below it.
                if (asRefDoc)
                    adst.Hint = ("مرجع: {0}".Translate(src != null? src.DocDescription : null)) + Environment.NewLine;
                if (src is CAbstractSaleDoc)
                {
                    CAbstractSaleDoc asrc = src as CAbstractSaleDoc;
                    adst.Hint += asrc.Hint;
                    adst.TaxInp = asrc.TaxInp;
                    adst.SalePrice = asrc.SalePrice;
                    adst.Cashier = (asrc.Cashier);
                    adst.Comments = asrc.Comments;
                    adst.DeliveryAddress = asrc.DeliveryAddress;
                    adst.Customer = asrc.Customer;
                    adst.DeliveryAddress = asrc.DeliveryAddress;
                    if (CSaleMgr.UseSaleAgent)
                    {
                        adst.Agent = asrc.Agent;
                        adst.AgentIsDebited = asrc.AgentIsDebited;
                    }
                    // The header discount is copied only when the tax input mode is not Exclusive.
                    if (adst.TaxInp != ETaxGovDocInp.Exclusive)
                        adst.Discount = asrc.Discount;
                    adst.HasTax = asrc.HasTax;
                    foreach (var item in asrc.Apxes) {
                        adst.AddApx(item.ApxRef, item.Amount);
                    }
                    // CopyTo runs after the explicit assignments.
                    asrc.CopyTo(adst);
                }
            }
        }

        public static void CopyItemExraAction(IGoodDocRefItem srci, IGoodDocRefItem dsti, bool asRefDoc) {
            if (srci is CSaleDocItem) {
                CSaleDocItem si = srci as CSaleDocItem;
                if (dsti is CSaleDocItem) {
                    CSaleDocItem di = dsti as CSaleDocItem;
                    di.UnitAmount = si.UnitAmount;
                    di.Volume = si.Volume;
                    di.Weight = si.Weight;
                    di.DiscountType = si.DiscountType;
                    di.ItemDiscount = si.ItemDiscount;
                    // Making, benefit and commission amounts are copied only when both documents
                    // use Exclusive tax input.
                    if (di.SaleDoc.TaxInp == ETaxGovDocInp.Exclusive && si.SaleDoc.TaxInp == ETaxGovDocInp.Exclusive)
                    {
                        di.MakingAmount = si.MakingAmount;
                        di.BenefitAmount = si.BenefitAmount;
                        di.CommissionAmount = si.CommissionAmount;
                    }
                    si.CopyTo(di);
                    // The item is linked to the source document's id.
                    if (asRefDoc)
                        di.RefDocID = si.SaleDoc.ID;
                }
            }
            // Quantity is recalculated for every sale-item destination, even when the source item
            // is not a sale item.
            if (dsti is CSaleDocItem) {
                ((CSaleDocItem)dsti).calcQty(true);
            }
        }
    }
}
