/*
 * Purchase order document type that, when its vendor changes, rebinds itself to that vendor's
 * inquiry for the originating purchase request and reshapes its items to match that inquiry.
 */
using Solvorio.Common;
using Solvorio.Resource;
using System;
using System.Collections.Generic;

namespace Solvorio.Purchase
{
    public class CPurchaseOrder : CPurchaseDocBase
    {
        public override string DocTypeTitle { get { return CPurchaseMgr.PurchaseOrderTitle; } }
        public override string PluralDocTypeTitle { get { return CPurchaseMgr.PurchaseOrdersTitle; } }
        public static string DOC_TYPE { get { return "PurchaseOrder"; } }
        /// <summary>
        /// Upper-case form of DOC_TYPE, here PURCHASEORDER.
        /// </summary>
        public static string DOC_NAME => DOC_TYPE.ToUpper();
        public override string LatinDocTypeTitle { get { return DOC_TYPE; } }
        /// <summary>
        /// The originating request is RefDoc's parent or, when that parent is an inquiry, the
        /// parent of the inquiry's own RefDoc. Only a request with inquiries triggers rebinding:
        /// RefDoc becomes this vendor's inquiry for that request, and a missing inquiry raises an
        /// error.
        /// </summary>
        public override void OnVendorChanged()
        {
            base.OnVendorChanged();
            if (Vendor == null) return;
            CPurchaseReq source = null;
            if (this.RefDoc?.ParentDoc is CPurchaseReq)
            {
                source = (CPurchaseReq)this.RefDoc.ParentDoc;
            }
            if (this.RefDoc?.ParentDoc is CPurchaseInquiry)
            {
                source = this.RefDoc?.RefDoc?.ParentDoc as CPurchaseReq;
            }
            if (source != null && source.PurchaseInquiryCount > 0)
            {
                var dbs = new DBSession(false, true);
                CPurchaseInquiry pi = CPersistable.Get<CPurchaseInquiry>(dbs, "{0}.GenericDoc.RefDoc=" + source.ID.ToString() + " And {0}.Vendor.ID=" + Vendor.ID.ToString());
                this.RefDoc = pi?.GenericDoc;
                if (this.RefDoc == null)
                    throw new Exception("استعلام براي فروشنده " + this.VendorName + " يافت نشد");
                // Inquiry items missing from the order, matched by good and unit, are copied in;
                // matching order items keep their own values.
                foreach (CPurchaseDocItem item in pi.Items)
                {
                    var fItem = this.FindItem(item.Good, item.Unit);
                    if (fItem == null)
                    {
                        CPurchaseDocItem newItem = this.NewItem();
                        item.CopyTo(newItem);
                        this.Items.Add(newItem);
                    }
                }
                dbs.Close();

                // Order items with no match in the inquiry are collected first and removed
                // afterwards, not during the enumeration of Items.
                var del = new List<CPurchaseDocItem>();
                foreach (CPurchaseDocItem item in this.Items)
                {
                    var fItem = pi.FindItem(item.Good, item.Unit);
                    if (fItem == null)
                        del.Add(item);
                }
                foreach (CPurchaseDocItem item in del)
                    this.RemoveItem(item);
            }
        }
    }
}
