/*
 * Models a Bijak, referred to here as a waybill, for a distributor. It groups distribution
 * invoices and reject invoices and drives the inventory, receipt and ledger documents tied to it.
 * CreateInvoices turns the waybill's sale orders into invoices, and Send confirms them. Summaries
 * over the invoices, net of rejects, feed the goods-out issue document and the return
 * reconciliation in GetRejectGoods. Generated inventory documents are found by RefDoc,
 * IsSystemObj, type and kind, so a rerun clears and refills the same document. GetRejectGoods and
 * UpdateGoodOutInvDoc rely on goodOutInvDoc, which only GetXX loads. UndoOperation moves the
 * status back.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.SibGood;
using Solvorio.Tree;
using Solvorio.Treasury;
using NHibernate;
using NHibernate.Classic;
using NHibernate.Criterion;
using NHibernate.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Solvorio.Distrib
{
    /// <summary>
    /// Keeps two status fields: BijakStatus, declared here, and DocStatus, inherited from CFinDoc.
    /// Most transitions set both, but Closing and the Close-to-Confirm step of UndoOperation change
    /// only BijakStatus. So code that reads one of them cannot assume the other matches.
    /// </summary>
    public class CBijak : CFinDoc
    {
        /// <summary>
        /// Waybill-specific lifecycle state. GenerateGenLdItems compares it against Close, Observe
        /// compares it against Observed, and UndoOperation switches on it, so the relative order of
        /// the enum members matters.
        /// </summary>
        public EBijakStatus BijakStatus { get => bijakStatus; set => bijakStatus = value; }
        private EBijakStatus bijakStatus;

        /// <summary>
        /// Display text comes from the enum member's description through CalrenorOther, the same
        /// lookup GetBijakStatusTextValues uses for its list.
        /// </summary>
        public string BijakStatusTitle => CalrenorOther.GetEnumDescription(typeof(EBijakStatus), bijakStatus);

        public IPerson Distributor { get => distributor; set => distributor = value; }

        private IPerson distributor;

        /// <summary>
        /// Null when no distributor is set, instead of throwing.
        /// </summary>
        public string DistributorName { get => distributor?.Name; }

        /// <summary>
        /// The co-distributor is only stored and shown. No method in this class reads it.
        /// </summary>
        public IPerson CoDistributor { get => coDistributor; set => coDistributor = value; }

        private IPerson coDistributor;

        public string CoDistributorName { get => coDistributor?.Name; }

        /// <summary>
        /// New starts this as an empty BindingSet. AddInvoice and RemoveInvoice keep each invoice's
        /// Bijak back-reference in step with membership. TotalWeight, the summaries, Send and the
        /// basket methods all iterate this set and need it to be non-null.
        /// </summary>
        public ISet<CDistribInvoice> Invoices { get; set; }
        public ISet<CDistribRejectInvoice> RejectInvoices { get; set; }

        /// <summary>
        /// DeleteInvoice clears this when the deleted invoice has the same ID, so the waybill never
        /// points at a deleted basket invoice.
        /// </summary>
        public CDistribInvoice BasketInvoice { get; set; }

        public override string DocType => "Bijak";
        public override string DocTypeTitle => "بيجک".Translate();

        /// <summary>
        /// GenerateGenLdItems fills these from the sums of received payments that refer to this
        /// waybill. When that method returns early, they keep whatever value they held before.
        /// </summary>
        public double TotalCashAmount { get; set; }
        public double TotalChqAmount { get; set; }

        /// <summary>
        /// Each read opens a short-lived session, runs the sale-order query and closes the session
        /// in the finally block, even if the query throws. Reading it in a loop repeats the
        /// database query every time.
        /// </summary>
        public int SaleOrdersCount
        {
            get
            {
                DBSession s = new DBSession(false, true);
                try { return GetSaleOrders(s).Count; }
                finally { s.Close(); }
            }
        }

        /// <summary>
        /// Counts only this waybill's sale orders that no distribution invoice refers to through
        /// RefDoc, which are the ones CreateInvoices would still turn into invoices.
        /// </summary>
        public int SaleOrdersWithoutInvoiceCount
        {
            get
            {
                DBSession s = new DBSession(false, true);
                try { return GetSaleOrders(s, true).Count; }
                finally { s.Close(); }
            }
        }

        public override decimal Vald0 { get => base.Vald0; set => base.Vald0 = value; }

        /// <summary>
        /// Sums the persisted weight stored on each invoice rather than recomputing from items. The
        /// Invoices set must not be null here.
        /// </summary>
        public double TotalWeight => Invoices.Sum((item) => item.PersistTotalWeight);
        /// <summary>
        /// Save copies TotalWeight into this value just before persisting, so it reflects the
        /// invoice set at the last save.
        /// </summary>
        public double PersistTotalWeight { get; set; }

        /// <summary>
        /// Set only by GetXX, to the first system issue document of the configured goods-out kind.
        /// On instances loaded any other way it stays null, which makes GetRejectGoods return an
        /// empty list and UpdateGoodOutInvDoc do nothing.
        /// </summary>
        private CInvDoc goodOutInvDoc;

        /// <summary>
        /// Builds one text/value pair per EBijakStatus member, in the order Enum.GetValues returns
        /// them, with the enum's description as the text. Useful for binding a status picker.
        /// </summary>
        public static List<TextValue> GetBijakStatusTextValues()
        {
            List<TextValue> l = new List<TextValue>();
            foreach (object en in Enum.GetValues(typeof(EBijakStatus)))
                l.Add(new TextValue(CalrenorOther.GetEnumDescription(typeof(EBijakStatus), en), en));
            return l;
        }

        /// <summary>
        /// Creates an unsaved waybill in Draft for both status fields. The document number comes
        /// from the kernel manager through the ref parameters, and the date is today's Shamsi date.
        /// Both invoice sets start empty, so methods that iterate them work before the first save.
        /// </summary>
        public static CBijak New()
        {
            CBijak doc = new CBijak { bijakStatus = EBijakStatus.Draft, DocStatus = EDocStatus.Draft };
            int no = 0;
            string xNoInc = null;
            CKernelMgr.Instance().GetDocNoDocDate(doc, ref no, ref xNoInc, false);
            doc.DocNo = no;
            doc.DocDate = CalrenorDateTime.ShamsiToday();
            doc.Invoices = new BindingSet<CDistribInvoice>();
            doc.RejectInvoices = new BindingSet<CDistribRejectInvoice>();
            return doc;
        }


        /// <summary>
        /// After the base loading step, gets an enumerator from each invoice set and resets it. The
        /// null-conditional skips a set that was never assigned.
        /// </summary>
        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            Invoices?.GetEnumerator().Reset();
            RejectInvoices?.GetEnumerator().Reset();
        }

        /// <summary>
        /// Loads only the waybill itself in its own session and closes that session. Use GetXX when
        /// invoices, reject invoices and goodOutInvDoc are needed.
        /// </summary>
        public static CBijak GetX(int id)
        {
            DBSession dbs = new DBSession(false, true);
            CBijak doc = Get<CBijak>(dbs, id);
            dbs.Close();
            return doc;
        }

        /// <summary>
        /// Loads the waybill in a dedicated session and calls OnGetX on every invoice and reject
        /// invoice, then loads the goods-out issue document, all before the session closes. After
        /// closing, both sets are converted to sortable sets, ordered by DocNo ascending, and
        /// further sorting is turned off so that order is kept.
        /// </summary>
        public static CBijak GetXX(int id)
        {
            DBSession dbs = new DBSession(false, true);
            CBijak doc = GetX<CBijak>(dbs, id);
            doc.Invoices.ForEach(x => x.OnGetX(dbs.Session));
            doc.RejectInvoices.ForEach(x => x.OnGetX(dbs.Session));
            // Takes the first system issue document of the goods-out kind configured in
            // CDistribMgr. It is null when CreateGoodOutInvDoc has never run for this waybill.
            doc.goodOutInvDoc = doc.GetInvDoc(EInvDocType.IssueGood, CDistribMgr.Instance().DistribGoodOutKindID, dbs);
            doc.goodOutInvDoc?.OnGetX(dbs.Session);
            dbs.Close();
            var sortable1 = BindingSet<CDistribInvoice>.ConvertFrom(doc.Invoices);
            sortable1.ApplySort("DocNo", ListSortDirection.Ascending);
            sortable1.AllowSorting = false;
            var sortable2 = BindingSet<CDistribRejectInvoice>.ConvertFrom(doc.RejectInvoices);
            sortable2.ApplySort("DocNo", ListSortDirection.Ascending);
            sortable2.AllowSorting = false;
            return doc;
        }
        /// <summary>
        /// Returns this waybill's sale orders ordered by document date, then number. With
        /// xWithoutInvoice, orders already used as the RefDoc of a distribution invoice are
        /// excluded. This is the filter that keeps CreateInvoices from invoicing the same order
        /// twice.
        /// </summary>
        public IList<CDistribSaleOrder> GetSaleOrders(DBSession dbs, bool xWithoutInvoice = false)
        {
            string condition = Condition.MakeNumeric("{0}.Bijak.ID", ID);
            if (xWithoutInvoice)
                condition = Condition.Merge(condition, Condition.MakeIn(" {0}.ID not", "Select di.GenericDoc.RefDoc.ID From CDistribInvoice di Where di.GenericDoc.RefDoc!=null"));
            // The ordering is appended after any merged condition, so it must stay the last part
            // of the string.
            condition += " Order By {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo";
            return GetList<CDistribSaleOrder>(dbs, condition);
        }

        /// <summary>
        /// Returns the items of this waybill's sale orders only; the class discriminator filters
        /// out other sale document types. Items are ordered by order date, order number and row
        /// number. It reads the database, so unsaved changes are not included.
        /// </summary>
        public IList<CSaleDocItem> GetSaleOrderItems(DBSession dbs)
        {
            string hql = "From CSaleDocItem o "
                        + "Where o.SaleDoc.Bijak.ID=" + this.ID + " and o.SaleDoc.class=" + CSaleMgr.SaleDocTypeFactory.SaleOrderType
                        + " Order By o.SaleDoc.GenericDoc.DocDate, o.SaleDoc.GenericDoc.DocNo, o.RowNo";
            return dbs.GetList<CSaleDocItem>(hql);
        }

        /// <summary>
        /// Queries saved invoices by their Bijak link and orders them by date and number. Unlike
        /// the Invoices property, this ignores in-memory additions that have not been saved yet.
        /// </summary>
        public IList<CDistribInvoice> GetInvoices(DBSession dbs)
        {
            string hql = "From CDistribInvoice o "
                        + "Where o.Bijak.ID=" + this.ID
                        + " Order By o.GenericDoc.DocDate, o.GenericDoc.DocNo";
            return dbs.GetList<CDistribInvoice>(hql);
        }

        /// <summary>
        /// Same as GetInvoices, but for reject invoices linked to this waybill.
        /// </summary>
        public IList<CDistribRejectInvoice> GetRejectInvoices(DBSession dbs)
        {
            string hql = "From CDistribRejectInvoice o "
                        + "Where o.Bijak.ID=" + this.ID
                        + " Order By o.GenericDoc.DocDate, o.GenericDoc.DocNo";
            return dbs.GetList<CDistribRejectInvoice>(hql);
        }

        /// <summary>
        /// Creates the invoice type from the sale document factory. The cast assumes that type is
        /// CDistribInvoice or derives from it.
        /// </summary>
        public CDistribInvoice NewInvoice(IPerson customer = null, DBSession dbs = null)
        {
            return (CDistribInvoice)NewSaleDoc(CSaleMgr.SaleDocTypeFactory.InvoiceType, customer, dbs);
        }

        public CDistribRejectInvoice NewRejectInvoice(IPerson customer = null, DBSession dbs = null)
        {
            return (CDistribRejectInvoice)NewSaleDoc(CSaleMgr.SaleDocTypeFactory.RejectInvoiceType, customer, dbs);
        }

        /// <summary>
        /// Creates a sale document of the given type, using the session when one is passed. It
        /// copies the waybill's date and writes a comment made of the fixed reference prefix, DocNo
        /// and the waybill's comments. A customer also sets the delivery address. The result is not
        /// attached to the waybill; AddInvoice or AddRejectInvoice does that.
        /// </summary>
        public CAbstractSaleDoc NewSaleDoc(Type SaleDocType, IPerson customer = null, DBSession dbs = null)
        {
            CAbstractSaleDoc doc = dbs == null ? CAbstractSaleDoc.NewSaleDoc(SaleDocType) : CAbstractSaleDoc.NewSaleDoc(SaleDocType, (DBSession)dbs);
            if (customer != null)
            {
                doc.Customer = customer;
                doc.DeliveryAddress = customer.Address;
            }
            doc.DocDate = DocDate;
            doc.Comments = "مرجع: بيجک " + DocNo + " " + Comments;
            return doc;
        }

        /// <summary>
        /// Counts the returnable packing goods in one invoice. Each item whose packing has a
        /// PackingGood adds its PackCount to one line per packing good ID. For example, two items
        /// of 3 and 5 packs in the same packing good give a single line with Qty 8. Idle invoices
        /// yield an empty list, and SubSb comes from the invoice's customer.
        /// </summary>
        public List<CSummarizeGoodItem> GetBasketItemsForCustomer(CDistribInvoice invoice)
        {
            List<CSummarizeGoodItem> list = new List<CSummarizeGoodItem>();
            if (invoice.IsIdle)
                return list;
            foreach (CSaleDocItem docItem in invoice.Items)
            {
                if (docItem.Packing != null && docItem.Packing.PackingGood != null)
                {
                    CSummarizeGoodItem item = null;
                    foreach (CSummarizeGoodItem item2 in list)
                    {
                        if (item2.Good.ID == docItem.Packing.PackingGood.ID)
                        {
                            item = item2;
                            break;
                        }
                    }
                    if (item == null)
                    {
                        item = new CSummarizeGoodItem();
                        item.Good = docItem.Packing.PackingGood;
                        item.SubSb = invoice.Customer.SubSb;
                        list.Add(item);
                    }
                    // The unit is reassigned on every match, but always from the same packing
                    // good, so it does not change.
                    item.Unit = docItem.Packing.PackingGood.Unit;
                    item.Qty += (double)docItem.PackCount;
                }
            }
            return list;
        }

        /// <summary>
        /// Estimates whole packing goods for the distributor across all active invoices. A map of
        /// good ID to a packing with a PackingGood is loaded first. Then the base Qty of items that
        /// have no packing of their own is summed per packing good. Finally each sum is rounded up
        /// to whole packs.
        /// </summary>
        public List<CSummarizeGoodItem> GetBasketItemsForDistributor()
        {
            Dictionary<int, CPacking> packings = new Dictionary<int, CPacking>();
            DBSession dbs = new DBSession(false, true);
            // If a good has more than one packing with a packing good, the last one returned
            // is used.
            foreach (object[] o in dbs.GetList("Select distinct g.ID, p From IGood g, CPacking p Where p in elements(g.Packings) And Not (p.PackingGood is Null)"))
                packings[Convert.ToInt32(o[0])] = (CPacking)o[1];
            dbs.Close();
            List<CSummarizeGoodItem> list = new List<CSummarizeGoodItem>();
            foreach (CDistribInvoice invoice in Invoices)
            {
                if (invoice.IsIdle)
                    continue;
                foreach (CSaleDocItem docItem in invoice.Items)
                {
                    // Items that already carry a packing are skipped. Only items whose good has a
                    // packing good recorded in the map are counted.
                    if (docItem.Packing == null)
                    {
                        CPacking packing = null;
                        if (packings.ContainsKey(docItem.Good.ID))
                        {
                            packing = packings[docItem.Good.ID];
                            CSummarizeGoodItem item = null;
                            foreach (CSummarizeGoodItem item2 in list)
                            {
                                if (item2.Good.ID == packing.PackingGood.ID)
                                {
                                    item = item2;
                                    break;
                                }
                            }
                            if (item == null)
                            {
                                item = new CSummarizeGoodItem();
                                list.Add(item);
                                item.Packing = packing;
                                item.Good = packing.PackingGood;
                                item.Unit = packing.PackingGood.Unit;
                                // SubSb is taken from the distributor, so Distributor must be set
                                // when any line is created.
                                item.SubSb = distributor.SubSb;
                            }
                            item.Qty += docItem.Qty;
                        }
                    }
                }
            }
            // Converts base quantity to whole packs, rounding up. For example, with QtyInVase 4
            // and VaseInPack 6 a pack holds 24: a Qty of 25 has a remainder of 1, truncates to 1
            // and becomes 2, while a Qty of 24 gives exactly 1. The packing is cleared, so only
            // the good identifies each returned line.
            List<CSummarizeGoodItem> toRemove = new List<CSummarizeGoodItem>();
            foreach (CSummarizeGoodItem item in list)
            {
                CPacking packing = item.Packing;
                item.Packing = null;
                double qtyInPack = packing.QtyInVase * packing.VaseInPack;
                bool hasRemainder = item.Qty % qtyInPack > 0;
                item.Qty = (int)(item.Qty / qtyInPack);
                if (hasRemainder)
                    item.Qty++;
                if (item.Qty == 0)
                    toRemove.Add(item);
            }
            // Zero-quantity lines are removed after the loop, because removing them while
            // enumerating the list would invalidate the enumerator.
            foreach (CSummarizeGoodItem item in toRemove)
                list.Remove(item);
            return list;
        }

        /// <summary>
        /// Returns the goods that act as the packing good of any packing defined on a good in this
        /// waybill's invoice items. It uses the good's packings, not the packing chosen on the
        /// item.
        /// </summary>
        public IList<IGood> GetBaskets()
        {
            string condition = Condition.MakeNumeric("i.Bijak.ID", ID);
            condition = Condition.MakeIn("{0}.ID", "select p.PackingGood.ID From CDistribInvoice i join i.Items ii join ii.Good.Packings p where " + condition);
            return GetList<IGood>(condition);
        }

        /// <summary>
        /// Returns the customers of this waybill's saved distribution invoices through the customer
        /// factory. If MakeNumeric gives an empty condition, no Where clause is added and customers
        /// of all distribution invoices are returned.
        /// </summary>
        public IList<IPerson> GetCustomers()
        {
            string select = "Select i.Customer.ID from CDistribInvoice i ";
            string bijakCondition = Condition.MakeNumeric("i.Bijak.ID", ID);
            if (!CalrenorOther.Empty(bijakCondition))
                select += " Where " + bijakCondition;
            string condition = Condition.MakeIn("{0}.ID", select);
            return CPersonMgr.GetFactory<ICustomer>().GetBizList(condition);
        }

        /// <summary>
        /// Links the invoice to this waybill and adds it to the set. The reference comment is
        /// written only when the comments are null or do not already contain the prefix, so adding
        /// the same invoice again does not stack prefixes.
        /// </summary>
        public void AddInvoice(CDistribInvoice invoice)
        {
            invoice.Bijak = this;
            if (invoice.Comments == null || !invoice.Comments.Contains("مرجع: بيجک "))
                invoice.Comments = "مرجع: بيجک " + DocNo + " " + Comments;
            Invoices.Add(invoice);
        }

        /// <summary>
        /// Unlinks and removes in memory only. Nothing is saved or deleted here.
        /// </summary>
        public void RemoveInvoice(CDistribInvoice invoice)
        {
            invoice.Bijak = null;
            Invoices.Remove(invoice);
        }

        /// <summary>
        /// Removes the invoice and clears BasketInvoice if it was that invoice. It then saves the
        /// waybill without the invoice before deleting the invoice. If the invoice came from a sale
        /// order, that order is reloaded in the same session and unlinked from the waybill.
        /// </summary>
        public void DeleteInvoice(CDistribInvoice invoice, DBSession dbs)
        {
            RemoveInvoice(invoice);
            if (BasketInvoice != null && invoice.ID == BasketInvoice.ID)
                BasketInvoice = null;
            Save(dbs);
            invoice.Delete(dbs);
            if (invoice.HasSaleOrder)
            {
                CDistribSaleOrder order = Get<CDistribSaleOrder>(dbs, invoice.RefSaleOrder.ID);
                order.Bijak = null;
                order.Save(dbs);
            }
        }

        /// <summary>
        /// Mirrors AddInvoice without touching comments; CreateRejectInvoice writes the reference
        /// comment itself.
        /// </summary>
        public void AddRejectInvoice(CDistribRejectInvoice rejectInvoice)
        {
            rejectInvoice.Bijak = this;
            RejectInvoices.Add(rejectInvoice);
        }

        public void RemoveRejectInvoice(CDistribRejectInvoice rejectInvoice)
        {
            rejectInvoice.Bijak = null;
            RejectInvoices.Remove(rejectInvoice);
        }

        /// <summary>
        /// Unlike DeleteInvoice, this does not save the waybill after removing the reject invoice.
        /// </summary>
        public void DeleteRejectInvoice(CDistribRejectInvoice rejectInvoice, DBSession dbs)
        {
            RemoveRejectInvoice(rejectInvoice);
            rejectInvoice.Delete(dbs);
        }

        /// <summary>
        /// Creates one invoice for each of this waybill's sale orders that has no invoice yet, by
        /// copying the order. The invoice takes the waybill's date and, for each packing good,
        /// appends a space, the good's name, a colon and the pack count to its comments. The
        /// invoice is saved and attached, and the waybill is saved last. Running it again only
        /// picks up orders that are still uninvoiced.
        /// </summary>
        public void CreateInvoices(DBSession dbs)
        {
            foreach (CDistribSaleOrder order in GetSaleOrders(dbs, true))
            {
                CDistribInvoice invoice = (CDistribInvoice)CSaleMgr.CopyGoodDoc(dbs, order, CSaleMgr.SaleDocTypeFactory.InvoiceType, true);
                invoice.DocDate = DocDate;
                foreach (CSummarizeGoodItem item in GetBasketItemsForCustomer(invoice))
                    invoice.Comments += " " + item.Good.Name + ":" + item.Qty;
                invoice.Save(dbs);
                AddInvoice(invoice);
            }
            Save(dbs);
        }

        /// <summary>
        /// Always throws on failure, whatever asException says, and returns null when everything
        /// passes. It requires a nonzero DocNo, a date and a current fiscal year. It also requires
        /// that no other document of this class has the same DocNo with a date inside that year's
        /// start and end dates.
        /// </summary>
        public override string Validate(DBSession dbs, bool asException = true)
        {
            if (DocNo == 0)
                throw new Exception("شماره ".Translate() + DocTypeTitle + " وارد نشده است".Translate());
            if (CalrenorOther.Empty(DocDate))
                throw new Exception("تاريخ ".Translate() + DocTypeTitle + " وارد نشده است".Translate());
            CFYear year = CKernelMgr.Instance().CurrentYear;
            if (year == null)
                throw new Exception("سال مالي ".Translate() + DocTypeTitle + " وجود ندارد".Translate());
            // GetType() is concatenated into the query as the class name, and SetMaxResults(1)
            // limits the duplicate check to fetching at most one ID.
            if (dbs.Session.CreateQuery("Select d.ID From " + GetType() + " d "
                + "Where d.ID<>" + ID + " And d.GenericDoc.DocNo=" + DocNo
                + " And d.GenericDoc.DocDate Between '" + year.StartDate + "' And '" + year.EndDate + "'"
                ).SetMaxResults(1).UniqueResult() != null)
                throw new Exception("شماره ".Translate() + DocTypeTitle + " تکراري است".Translate());
            return null;
        }

        public override LifecycleVeto OnDelete(ISession s)
        {
            return base.OnDelete(s);
        }

        /// <summary>
        /// Runs in a fixed order. First it deletes every inventory document whose RefDoc is this
        /// waybill, system-made or not. Then it deletes the waybill's invoices. Then it unlinks its
        /// sale orders and moves them back to draft. The waybill itself is deleted last through the
        /// base class.
        /// </summary>
        public override int Delete(DBSession xDbs)
        {
            foreach (CInvDoc invDoc in CPersistable.GetList<CInvDoc>(xDbs, "{0}.GenericDoc.RefDoc=" + ID))
                invDoc.Delete(xDbs);
            foreach (CDistribInvoice docItem in CPersistable.GetList<CDistribInvoice>(xDbs, "{0}.Bijak.ID=" + ID))
                docItem.Delete(xDbs);
            foreach (CDistribSaleOrder docItem in CPersistable.GetList<CDistribSaleOrder>(xDbs, "{0}.Bijak.ID=" + ID))
            {
                docItem.Bijak = null;
                docItem.DownToDraft(xDbs, false);
            }
            return base.Delete(xDbs);
        }

        /// <summary>
        /// Returns only system-made inventory documents that refer to this waybill and have the
        /// given type, compared by the enum's integer value. IsNull turns a missing IsSystemObj
        /// into 0, so those documents are excluded. A null kindID matches all kinds.
        /// </summary>
        public IList<CInvDoc> GetInvDocs(EInvDocType xInvDocType, int? kindID, DBSession dbs)
        {
            return CPersistable.GetList<CInvDoc>(dbs, "{0}.GenericDoc.RefDoc.ID=" + ID
                + " And {0}.InvDocType=" + Convert.ToString((int)xInvDocType)
                + (!kindID.HasValue ? "" : " And {0}.InvDocKind.ID=" + kindID)
                + " And IsNull({0}.IsSystemObj, 0)=1");
        }

        /// <summary>
        /// Returns the system-made receipts whose RefDoc is this waybill, with the same IsSystemObj
        /// rule as GetInvDocs.
        /// </summary>
        public IList<CRcv> GetRcvs(DBSession dbs)
        {
            return CPersistable.GetList<CRcv>(dbs, "{0}.GenericDoc.RefDoc.ID=" + ID
              + " And IsNull({0}.IsSystemObj, 0)=1");
        }

        /// <summary>
        /// Returns the first matching document, or null when there is none. Callers use this to
        /// reuse an existing generated document instead of creating a second one.
        /// </summary>
        public CInvDoc GetInvDoc(EInvDocType type, int kindID, DBSession dbs)
        {
            var docs = GetInvDocs(type, kindID, dbs);
            if (docs.Count > 0)
                return docs[0];
            return null;
        }

        /// <summary>
        /// Nets quantities per good and packing pair: invoice lines add, reject invoice lines
        /// subtract, and idle documents are skipped. For example, 10 invoiced and 3 rejected in the
        /// same packing give Qty 7, while a good that appears only in rejects gives a negative
        /// line. RowNo follows first appearance, so after sorting it need not be in sequence.
        /// </summary>
        public List<CSummarizeGoodItem> GetSummarizedItems()
        {
            List<CSummarizeGoodItem> result = new List<CSummarizeGoodItem>();
            int rowNo = 0;
            foreach (CAbstractSaleDoc invoice in Invoices)
            {
                if (invoice.IsIdle)
                    continue;
                foreach (CSaleDocItem docItem in invoice.Items)
                {
                    CSummarizeGoodItem item = null;
                    foreach (CSummarizeGoodItem item2 in result)
                    {
                        if (item2.Good.ID == docItem.Good.ID && item2.PackingID == docItem.PackingID)
                        {
                            item = item2;
                            break;
                        }
                    }
                    if (item == null)
                    {
                        item = new CSummarizeGoodItem { RowNo = ++rowNo, Good = docItem.Good, Unit = docItem.Unit, Packing = docItem.Packing };
                        result.Add(item);
                    }
                    item.Qty += docItem.Qty;
                    item.PackCount += docItem.PackCount;
                    item.Weight += docItem.Weight;
                    item.Amount += docItem.Amount;
                }
            }
            foreach (CDistribRejectInvoice invoice in RejectInvoices)
            {
                if (invoice.IsIdle)
                    continue;
                foreach (CSaleDocItem docItem in invoice.Items)
                {
                    CSummarizeGoodItem item = null;
                    foreach (CSummarizeGoodItem item2 in result)
                    {
                        if (item2.Good.ID == docItem.Good.ID && item2.PackingID == docItem.PackingID)
                        {
                            item = item2;
                            break;
                        }
                    }
                    if (item == null)
                    {
                        item = new CSummarizeGoodItem { RowNo = ++rowNo, Good = docItem.Good, Unit = docItem.Unit, Packing = docItem.Packing };
                        result.Add(item);
                    }
                    item.Qty -= docItem.Qty;
                    item.PackCount -= docItem.PackCount;
                    item.Weight -= docItem.Weight;
                    item.Amount -= docItem.Amount;
                }
            }
            // Codes are compared as strings, so "10" sorts before "9". Ties are broken by
            // PackingID.
            result.Sort((x1, x2) => { int i = x1.Good.Code.ToString().CompareTo(x2.Good.Code.ToString()); if (i != 0) return i; return x1.PackingID.CompareTo(x2.PackingID); });
            return result;
        }

        /// <summary>
        /// Like GetSummarizedItems, but with one line per good regardless of packing. It also
        /// tracks gross InvoiceQty and RejectInvoiceQty. For example, 10 invoiced in packing A, 5
        /// in packing B and 3 rejected give Qty 12, InvoiceQty 15, RejectInvoiceQty 3 and a null
        /// Packing.
        /// </summary>
        public List<CSummarizeGoodItem> GetSummarizedItemsByGood()
        {
            List<CSummarizeGoodItem> result = new List<CSummarizeGoodItem>();
            int rowNo = 0;
            foreach (CAbstractSaleDoc invoice in Invoices)
            {
                if (invoice.IsIdle)
                    continue;
                foreach (CSaleDocItem docItem in invoice.Items)
                {
                    CSummarizeGoodItem item = null;
                    foreach (CSummarizeGoodItem item2 in result)
                    {
                        if (item2.Good.ID == docItem.Good.ID)
                        {
                            item = item2;
                            break;
                        }
                    }
                    if (item == null)
                    {
                        item = new CSummarizeGoodItem { RowNo = ++rowNo, Good = docItem.Good, Unit = docItem.Unit, Packing = docItem.Packing };
                        result.Add(item);
                    }
                    // A line's packing is kept only while every item shares it. Once cleared it
                    // stays null, because this branch only ever assigns null.
                    if (item.PackingID != docItem.PackingID)
                        item.Packing = null;
                    item.Qty += docItem.Qty;
                    item.InvoiceQty += docItem.Qty;
                    item.PackCount += docItem.PackCount;
                    item.Weight += docItem.Weight;
                    item.Amount += docItem.Amount;
                }
            }
            foreach (CDistribRejectInvoice invoice in RejectInvoices)
            {
                if (invoice.IsIdle)
                    continue;
                foreach (CSaleDocItem docItem in invoice.Items)
                {
                    CSummarizeGoodItem item = null;
                    foreach (CSummarizeGoodItem item2 in result)
                    {
                        if (item2.Good.ID == docItem.Good.ID)
                        {
                            item = item2;
                            break;
                        }
                    }
                    if (item == null)
                    {
                        item = new CSummarizeGoodItem { RowNo = ++rowNo, Good = docItem.Good, Unit = docItem.Unit, Packing = docItem.Packing };
                        result.Add(item);
                    }
                    if (item.PackingID != docItem.PackingID)
                        item.Packing = null;
                    item.Qty -= docItem.Qty;
                    item.RejectInvoiceQty += docItem.Qty;
                    item.PackCount -= docItem.PackCount;
                    item.Weight -= docItem.Weight;
                    item.Amount -= docItem.Amount;
                }
            }
            result.Sort((x1, x2) => { int i = x1.Good.Code.ToString().CompareTo(x2.Good.Code.ToString()); if (i != 0) return i; return x1.PackingID.CompareTo(x2.PackingID); });
            return result;
        }

        /// <summary>
        /// Refuses a waybill with no invoices. Otherwise it confirms each invoice in the caller's
        /// session, sets both status fields to Confirm and saves; nothing is committed here.
        /// </summary>
        public void Send(DBSession dbs)
        {
            if (Invoices.Count == 0)
                throw new Exception("بيجک فاکتور ندارد. بيجک را ويرايش و فاکتور(هاي) آنرا ايجاد کنيد");
            foreach (CDistribInvoice invoice in Invoices)
                invoice.UpToConfirm(dbs, false);
            BijakStatus = EBijakStatus.Confirm;
            this.DocStatus = EDocStatus.Confirm;
            Save(dbs);
        }

        /// <summary>
        /// Moves only BijakStatus to Closing, in its own session, and commits. DocStatus keeps its
        /// previous value. It calls the session's Save with this instance rather than this class's
        /// Save(dbs).
        /// </summary>
        public void Closing()
        {
            DBSession dbs = new DBSession(false, true);
            BijakStatus = EBijakStatus.Closing;
            dbs.Save(this);
            dbs.Commit();
        }

        /// <summary>
        /// Builds the goods-out issue document in the configured product stock from
        /// GetSummarizedItemsByGood, so quantities are net of rejects. Existing documents of this
        /// kind are first emptied and moved back to quantity draft. The first one is then reused,
        /// or a new system document linked to this waybill is created. Lines are refilled, and the
        /// document is saved and quantity-confirmed. The result is not stored in goodOutInvDoc.
        /// </summary>
        public CInvDoc CreateGoodOutInvDoc(DBSession dbs)
        {
            CInvDocKind kind = Get<CInvDocKind>(dbs, CDistribMgr.Instance().DistribGoodOutKindID);
            if (kind == null)
                throw new CException("نوع حواله تجميعي انبار در تنظيمات سيستم مشخص نشده است");
            CStock stock = Get<CStock>(dbs, Param.GetIntParam("DistribStock1ID", true));
            if (stock == null)
                throw new CException("انبار محصولات در تنظيمات سيستم مويرگي تعريف نشده است");
            deleteOldInvDocItems(EInvDocType.IssueGood, kind.ID, dbs);
            CInvDoc doc = GetInvDoc(EInvDocType.IssueGood, kind.ID, dbs);
            if (doc == null)
            {
                doc = CInvDoc.New(EInvDocType.IssueGood, stock, dbs.Session, null, false);
                doc.RefDoc = GenericDoc;
                doc.IsSystemObj = true;
            }
            else
                doc.Items.Clear();
            doc.InvDocKind = kind;
            doc.DocDate = DocDate;
            doc.Comments = doc.QtyComments = DocDescription;
            foreach (CSummarizeGoodItem summaryItem in GetSummarizedItemsByGood())
            {
                // A good that the inventory system does not know stops the whole build, after
                // earlier lines were already added to the unsaved document.
                if (!CInvGood.IsInvGood(dbs, summaryItem.Good))
                    throw new CException("کالاي " + summaryItem.Good.CodeName + " در سيستم انبار تعريف نشده است");
                CInvDocItem docItem = doc.NewItem();
                doc.Items.Add(docItem);
                docItem.Good = summaryItem.Good;
                docItem.Unit = summaryItem.Unit;
                docItem.Packing = summaryItem.Packing;
                docItem.InputQty = summaryItem.Qty;
                docItem.Qty = summaryItem.Qty;
                // PackCount is truncated to an int, so 2.5 packs become 2.
                docItem.PackCount = (int)summaryItem.PackCount;
                docItem.calcQty();
            }
            doc.Save(dbs);
            doc.UpToQtyConfirm(dbs, false);
            return doc;
        }

        /// <summary>
        /// Same steps as CreateGoodOutInvDoc, but for the basket issue kind and basket stock. The
        /// lines come from the caller, typically GetBasketItemsForDistributor, and each line keeps
        /// its own SubSb.
        /// </summary>
        public CInvDoc CreateBasketGoodOutInvDoc(List<CSummarizeGoodItem> list, DBSession dbs)
        {
            CInvDocKind kind = Get<CInvDocKind>(dbs, CDistribMgr.Instance().DistribBasketGoodOutKindID);
            if (kind == null)
                throw new CException("نوع حواله سبد اماني در تنظيمات سيستم مشخص نشده است");
            CStock stock = Get<CStock>(dbs, Param.GetIntParam("DistribBasketStockID", true));
            if (stock == null)
                throw new CException("انبار سبدها در تنظيمات سيستم مويرگي تعريف نشده است");
            deleteOldInvDocItems(EInvDocType.IssueGood, kind.ID, dbs);
            CInvDoc doc = GetInvDoc(EInvDocType.IssueGood, kind.ID, dbs);
            if (doc == null)
            {
                doc = CInvDoc.New(EInvDocType.IssueGood, stock, dbs.Session, null, false);
                doc.RefDoc = GenericDoc;
                doc.IsSystemObj = true;
            }
            else
                doc.Items.Clear();
            doc.InvDocKind = kind;
            doc.DocDate = DocDate;
            doc.Comments = doc.QtyComments = "حواله سبد " + DocDescription;
            foreach (CSummarizeGoodItem basketItem in list)
            {
                if (!CInvGood.IsInvGood(dbs, basketItem.Good))
                    throw new CException("کالاي " + basketItem.Good.CodeName + " در سيستم انبار تعريف نشده است");
                CInvDocItem docItem = doc.NewItem();
                doc.Items.Add(docItem);
                docItem.SubSb = basketItem.SubSb;
                docItem.Good = basketItem.Good;
                docItem.Unit = basketItem.Unit;
                docItem.Packing = basketItem.Packing;
                docItem.InputQty = basketItem.Qty;
                docItem.Qty = basketItem.Qty;
                docItem.PackCount = (int)basketItem.PackCount;
                docItem.calcQty();
            }
            doc.Save(dbs);
            doc.UpToQtyConfirm(dbs, false);
            return doc;
        }

        /// <summary>
        /// The receipt counterpart of CreateBasketGoodOutInvDoc. It uses the basket receipt kind
        /// and ReceiptGood type and the same basket stock.
        /// </summary>
        public CInvDoc CreateBasketGoodInInvDoc(List<CSummarizeGoodItem> list, DBSession dbs)
        {
            CInvDocKind kind = Get<CInvDocKind>(dbs, CDistribMgr.Instance().DistribBasketGoodInKindID);
            if (kind == null)
                throw new CException("نوع رسيد سبد اماني در تنظيمات سيستم مشخص نشده است");
            CStock stock = Get<CStock>(dbs, Param.GetIntParam("DistribBasketStockID", true));
            if (stock == null)
                throw new CException("انبار سبدها در تنظيمات سيستم مويرگي تعريف نشده است");
            deleteOldInvDocItems(EInvDocType.ReceiptGood, kind.ID, dbs);
            CInvDoc doc = GetInvDoc(EInvDocType.ReceiptGood, kind.ID, dbs);
            if (doc == null)
            {
                doc = CInvDoc.New(EInvDocType.ReceiptGood, stock, dbs.Session, null, false);
                doc.RefDoc = GenericDoc;
                doc.IsSystemObj = true;
            }
            else
                doc.Items.Clear();
            doc.InvDocKind = kind;
            doc.DocDate = DocDate;
            doc.Comments = doc.QtyComments = "رسيد سبد " + DocDescription;
            foreach (CSummarizeGoodItem basketItem in list)
            {
                if (!CInvGood.IsInvGood(dbs, basketItem.Good))
                    throw new CException("کالاي " + basketItem.Good.CodeName + " در سيستم انبار تعريف نشده است");
                CInvDocItem docItem = doc.NewItem();
                doc.Items.Add(docItem);
                docItem.SubSb = basketItem.SubSb;
                docItem.Good = basketItem.Good;
                docItem.Unit = basketItem.Unit;
                docItem.Packing = basketItem.Packing;
                docItem.InputQty = basketItem.Qty;
                docItem.Qty = basketItem.Qty;
                docItem.PackCount = (int)basketItem.PackCount;
                docItem.calcQty();
            }
            doc.Save(dbs);
            doc.UpToQtyConfirm(dbs, false);
            return doc;
        }

        /// <summary>
        /// Creates, saves and attaches one reject invoice for a customer, with one line per
        /// returned good. Unlike NewSaleDoc, it does not set a delivery address. Tax is switched
        /// off before the totals are calculated.
        /// </summary>
        public void CreateRejectInvoice(IPerson customer, IList<CRejectGoodItem> rejectItems, DBSession dbs)
        {
            CDistribRejectInvoice rejectInvoice = (CDistribRejectInvoice)CAbstractSaleDoc.NewSaleDoc(CSaleMgr.SaleDocTypeFactory.RejectInvoiceType, dbs);
            rejectInvoice.DocDate = DocDate;
            rejectInvoice.Customer = customer;
            rejectInvoice.Comments = "مرجع: بيجک " + DocNo + " " + Comments;
            foreach (CRejectGoodItem rejectItem in rejectItems)
            {
                CSaleDocItem item = rejectInvoice.NewItem();
                item.Good = rejectItem.Good;
                item.Unit = rejectItem.Unit;
                // The rejected quantity is entered both as the input quantity and as the pack
                // count before calcQty(true) derives the remaining quantities.
                item.InputQty = item.PackCount = rejectItem.RejectQty;
                item.DiscountType = rejectItem.DiscountType;
                item.ItemDiscount = rejectItem.Discount;
                item.UnitAmount = rejectItem.UnitAmount;
                item.calcQty(true);
                rejectInvoice.Items.Add(item);
            }
            rejectInvoice.HasTax = false;
            rejectInvoice.CalcTotalTaxAmount();
            rejectInvoice.Save(dbs);
            AddRejectInvoice(rejectInvoice);
        }

        /// <summary>
        /// Reconciles goods issued against goods invoiced, per good, to show what came back. For a
        /// good on the issue document: InitialRejectQty = RejectInvoiceQty + (GoodOut −
        /// InvoiceQty). For example, 100 issued, 80 invoiced and 5 rejected give 25. It needs
        /// goodOutInvDoc, so it returns an empty list unless the waybill was loaded with GetXX.
        /// </summary>
        public IList<CRejectGoodItem> GetRejectGoods(DBSession dbs)
        {
            List<CRejectGoodItem> rejectGoods = new List<CRejectGoodItem>();
            if (goodOutInvDoc == null)
                return rejectGoods;
            List<CSummarizeGoodItem> list = GetSummarizedItemsByGood();
            Dictionary<int, CRejectGoodItem> helper = new Dictionary<int, CRejectGoodItem>();
            foreach (CInvDocItem item in goodOutInvDoc.Items)
            {
                // Several issue lines for the same good are summed into one reconciliation row,
                // and its packing is dropped because the lines may differ.
                if (helper.ContainsKey(item.Good.ID))
                {
                    helper[item.Good.ID].GoodOut += item.Qty;
                    helper[item.Good.ID].Packing = null;
                }
                else
                {
                    CRejectGoodItem rejectItem = new CRejectGoodItem { Good = item.Good, Unit = item.Unit, Packing = item.Packing, GoodOut = item.Qty };
                    helper.Add(item.Good.ID, rejectItem);
                    rejectGoods.Add(rejectItem);
                }
            }
            // Goods on the issue document that were never invoiced keep InvoiceQty and
            // RejectInvoiceQty at 0, so their InitialRejectQty becomes the whole GoodOut.
            foreach (CRejectGoodItem rejectItem in rejectGoods)
            {
                foreach (CSummarizeGoodItem item in list)
                {
                    if (item.Good.ID == rejectItem.Good.ID)
                    {
                        if (item.PackingID != rejectItem.PackingID)
                            rejectItem.Packing = null;
                        rejectItem.InvoiceQty = item.InvoiceQty;
                        rejectItem.RejectInvoiceQty = item.RejectInvoiceQty;
                        // When more was invoiced than issued, GoodOut is raised to the invoiced
                        // amount. For example, 50 issued, 60 invoiced and 5 rejected give GoodOut
                        // 60 and InitialRejectQty 5.
                        rejectItem.GoodOut = Math.Max(rejectItem.GoodOut, rejectItem.InvoiceQty);
                    }
                }
            }
            foreach (CRejectGoodItem rejectItem in rejectGoods)
            {
                rejectItem.InitialRejectQty = rejectItem.RejectInvoiceQty + (rejectItem.GoodOut - rejectItem.InvoiceQty);
            }
            // Goods invoiced but missing from the issue document get a row from the net figures.
            // For example, 10 invoiced and 3 rejected give GoodOut 7 and InitialRejectQty 0, while
            // 10 invoiced and 12 rejected give GoodOut 0 and InitialRejectQty 2.
            foreach (CSummarizeGoodItem item in list)
            {
                bool hadIt = false;
                foreach (CInvDocItem docItem in goodOutInvDoc.Items)
                {
                    if (item.Good.ID == docItem.Good.ID)
                        hadIt = true;
                }
                if (!hadIt)
                    rejectGoods.Add(new CRejectGoodItem
                    {
                        Good = item.Good,
                        Unit = item.Unit,
                        Packing = item.Packing,
                        InitialRejectQty = item.InvoiceQty < item.RejectInvoiceQty ? -(item.InvoiceQty - item.RejectInvoiceQty) : 0,
                        GoodOut = item.InvoiceQty > item.RejectInvoiceQty ? item.InvoiceQty - item.RejectInvoiceQty : 0,
                        InvoiceQty = item.InvoiceQty,
                        RejectInvoiceQty = item.RejectInvoiceQty
                    });
            }
            // Rows are numbered 1, 2, 3 and so on in list order: issue-document goods first, then
            // the added ones.
            int row = 0;
            foreach (CRejectGoodItem item in rejectGoods)
                item.RowNo = ++row;
            return rejectGoods;
        }

        /// <summary>
        /// Does not delete documents. Each matching system document has its items cleared, is saved
        /// and is then moved back to quantity draft. The final Flush writes these changes to the
        /// database before the caller looks the document up again and refills it.
        /// </summary>
        private void deleteOldInvDocItems(EInvDocType type, int kindId, DBSession dbs)
        {
            foreach (CInvDoc invDoc in GetInvDocs(type, kindId, dbs))
            {
                if (invDoc != null)
                {
                    invDoc.Items.Clear();
                    invDoc.Save(dbs);
                    invDoc.DownToQtyDraft(dbs);
                }
            }
            dbs.Session.Flush();
        }

        /// <summary>
        /// Each matching receipt is unlinked from the waybill and then deleted, and the Flush
        /// writes the deletions to the database before returning.
        /// </summary>
        private void deleteOldRcvs(DBSession dbs)
        {
            foreach (CRcv rcv in GetRcvs(dbs))
            {
                if (rcv != null)
                {
                    rcv.RefDoc = null;
                    rcv.Delete(dbs);
                }
            }
            dbs.Session.Flush();
        }

        /// <summary>
        /// Rewrites the loaded goods-out issue document from the reconciliation's GoodOut figures.
        /// The document goes back to quantity draft and is flushed before its items are replaced.
        /// Rows with GoodOut 0 are skipped. The document is then saved and quantity-confirmed. It
        /// does nothing unless the waybill was loaded with GetXX.
        /// </summary>
        public void UpdateGoodOutInvDoc(IList<CRejectGoodItem> rejectGoods, DBSession dbs)
        {
            if (goodOutInvDoc == null)
                return;
            goodOutInvDoc.DownToQtyDraft(dbs);
            dbs.Session.Flush();
            goodOutInvDoc.Items.Clear();
            foreach (CRejectGoodItem rejectItem in rejectGoods)
            {
                if (rejectItem.GoodOut == 0)
                    continue;
                if (!CInvGood.IsInvGood(dbs, rejectItem.Good))
                    throw new CException("کالاي " + rejectItem.Good.CodeName + " در سيستم انبار تعريف نشده است");
                CInvDocItem docItem = goodOutInvDoc.NewItem();
                goodOutInvDoc.Items.Add(docItem);
                docItem.Good = rejectItem.Good;
                docItem.Unit = rejectItem.Unit;
                docItem.Packing = rejectItem.Packing;
                docItem.InputQty = rejectItem.GoodOut;
                docItem.calcQty();
            }
            goodOutInvDoc.Save(dbs);
            goodOutInvDoc.UpToQtyConfirm(dbs, false);
        }

        /// <summary>
        /// Creates or refills two receipts from the reconciliation: GoodIn1 goes to the product
        /// stock under the healthy kind, and GoodIn2 goes to the waste stock under the waste kind.
        /// All kinds and stocks must be configured even if one side has no lines. A new document is
        /// created only when a positive quantity appears. An existing document is saved and
        /// confirmed even if it ends up empty.
        /// </summary>
        public void CreateGoodInInvDocs(IList<CRejectGoodItem> rejectGoods, DBSession dbs)
        {
            if (rejectGoods == null || rejectGoods.Count == 0)
                return;
            CInvDocKind healthyKind = Get<CInvDocKind>(dbs, CDistribMgr.Instance().DistribGoodIn1KindID);
            if (healthyKind == null)
                throw new CException("نوع رسيد برگشت از توزيع سالم در تنظيمات سيستم مشخص نشده است");
            CInvDocKind wasteKind = Get<CInvDocKind>(dbs, CDistribMgr.Instance().DistribGoodIn2KindID);
            if (wasteKind == null)
                throw new CException("نوع رسيد برگشت از توزيع ضايعات انبار در تنظيمات سيستم مشخص نشده است");
            CStock productStock = Get<CStock>(dbs, Param.GetIntParam("DistribStock1ID", true));
            if (productStock == null)
                throw new CException("انبار محصولات در تنظيمات سيستم مويرگي تعريف نشده است");
            CStock wasteStock = Get<CStock>(dbs, Param.GetIntParam("DistribStock2ID", true));
            if (wasteStock == null)
                throw new CException("انبار ضايعات در تنظيمات سيستم مويرگي تعريف نشده است");
            deleteOldInvDocItems(EInvDocType.ReceiptGood, healthyKind.ID, dbs);
            deleteOldInvDocItems(EInvDocType.ReceiptGood, wasteKind.ID, dbs);
            CInvDoc healthyDoc = GetInvDoc(EInvDocType.ReceiptGood, healthyKind.ID, dbs);
            CInvDoc wasteDoc = GetInvDoc(EInvDocType.ReceiptGood, wasteKind.ID, dbs);
            foreach (CRejectGoodItem rejectItem in rejectGoods)
            {
                if (rejectItem.GoodIn1 > 0)
                {
                    if (healthyDoc == null)
                    {
                        healthyDoc = CInvDoc.New(EInvDocType.ReceiptGood, productStock, dbs.Session, null, false);
                        healthyDoc.InvDocKind = healthyKind;
                        healthyDoc.RefDoc = GenericDoc;
                        healthyDoc.IsSystemObj = true;
                    }
                    // Comments and date are refreshed only when a positive line is added, so a
                    // reused document with no such line keeps its earlier values.
                    healthyDoc.Comments = healthyDoc.QtyComments = DocDescription;
                    healthyDoc.DocDate = DocDate;
                    CInvDocItem docItem = healthyDoc.NewItem();
                    docItem.Good = rejectItem.Good;
                    docItem.Unit = rejectItem.Unit;
                    docItem.Packing = rejectItem.Packing;
                    docItem.InputQty = docItem.PackCount = rejectItem.GoodIn1;
                    docItem.calcQty();
                    // Needs Distributor to be set; every return line is booked against the
                    // distributor's SubSb.
                    docItem.SubSb = Distributor.SubSb;
                    healthyDoc.Items.Add(docItem);
                }
            }
            if (healthyDoc != null)
            {
                healthyDoc.Save(dbs);
                healthyDoc.UpToQtyConfirm(dbs, false);
            }
            foreach (CRejectGoodItem rejectItem in rejectGoods)
            {
                if (rejectItem.GoodIn2 > 0)
                {
                    if (wasteDoc == null)
                    {
                        wasteDoc = CInvDoc.New(EInvDocType.ReceiptGood, wasteStock, dbs.Session, null, false);
                        wasteDoc.InvDocKind = wasteKind;
                        wasteDoc.RefDoc = GenericDoc;
                        wasteDoc.IsSystemObj = true;
                    }
                    wasteDoc.DocDate = DocDate;
                    wasteDoc.Comments = wasteDoc.QtyComments = DocDescription;
                    CInvDocItem docItem = wasteDoc.NewItem();
                    docItem.Good = rejectItem.Good;
                    // Like healthy-return lines, waste lines are passed through calcQty.
                    docItem.InputQty = docItem.PackCount = rejectItem.GoodIn2;
                    docItem.Unit = rejectItem.Unit;
                    docItem.Packing = rejectItem.Packing;
                    docItem.calcQty();
                    docItem.SubSb = Distributor.SubSb;
                    wasteDoc.Items.Add(docItem);
                }
            }
            if (wasteDoc != null)
            {
                wasteDoc.Save(dbs);
                wasteDoc.UpToQtyConfirm(dbs, false);
            }
        }

        /// <summary>
        /// Loads a fresh copy of the waybill in a new session and marks it Observed in both status
        /// fields. It then moves its invoices, reject invoices, receipt-type inventory documents
        /// and receipts up to Observed, and commits once. This instance's own status fields are
        /// left unchanged, and issue documents are not included.
        /// </summary>
        public void Observe()
        {
            // A waybill already observed is left unchanged.
            if (BijakStatus >= EBijakStatus.Observed)
                return;
            DBSession dbs = new DBSession(false, true);
            CBijak bijak = Get<CBijak>(dbs, ID);
            bijak.BijakStatus = EBijakStatus.Observed;
            bijak.DocStatus = EDocStatus.Observed;
            bijak.Save(dbs);
            foreach (CDistribInvoice invoice in bijak.Invoices)
                invoice.UpToObserved(dbs);
            foreach (CDistribRejectInvoice rejectInvoice in bijak.RejectInvoices)
                rejectInvoice.UpToObserved(dbs);
            foreach (CInvDoc invDoc in bijak.GetInvDocs(EInvDocType.ReceiptGood, null, dbs))
                invDoc.UpToObserved(dbs);
            foreach (CRcv rcv in bijak.GetRcvs(dbs))
                rcv.UpToObserved(dbs);
            dbs.Commit();
        }

        /// <summary>
        /// Reverses the last stage according to BijakStatus. Confirm or Closing goes to Draft,
        /// Observed goes to Close, and Close goes to Confirm; other statuses do nothing. Each
        /// branch commits only after all its checks pass, and the finally block closes the session
        /// if it is still open.
        /// </summary>
        public void UndoOperation()
        {
            DBSession dbs = new DBSession(false, true);
            try
            {
                CBijak bijak;
                switch (BijakStatus)
                {
                    // This instance is set to Draft before the checks run, so it already reads
                    // Draft in memory if a check then throws. Invoices past Confirm block the
                    // undo, and confirmed invoices are forced back to draft.
                    case EBijakStatus.Confirm:
                    case EBijakStatus.Closing:
                        BijakStatus = EBijakStatus.Draft;
                        DocStatus = EDocStatus.Draft;
                        foreach (CDistribInvoice invoice in Invoices)
                        {
                            if (invoice.DocStatus > EDocStatus.Confirm)
                                throw new Exception(invoice.DocDescription + " در وضعيت " + invoice.DocStatusTitle + " است و قابل برگشت به پيش نويس نيست");
                            if (invoice.DocStatus == EDocStatus.Confirm)
                                invoice.ForcedDownToDraft(dbs);
                        }
                        // Checks every issue document linked to the waybill, of any kind, but then
                        // empties only the goods-out kind's document.
                        foreach (CInvDoc invDoc in GetInvDocs(EInvDocType.IssueGood, null, dbs))
                        {
                            if (invDoc.DocStatus > EDocStatus.Confirm)
                                throw new Exception(string.Format("{0} در وضعيت {1} است و قابل حذف نمي باشد", invDoc.DocDescription, invDoc.DocStatusTitle));
                        }
                        deleteOldInvDocItems(EInvDocType.IssueGood, CDistribMgr.Instance().DistribGoodOutKindID, dbs);
                        bijak = Get<CBijak>(dbs, ID);
                        bijak.BijakStatus = EBijakStatus.Draft;
                        bijak.DocStatus = EDocStatus.Draft;
                        bijak.Save(dbs);
                        dbs.Commit();
                        break;
                    // Reverses Observe: the stored waybill becomes Close with DocStatus Confirm,
                    // and the same related documents are moved down to Confirm.
                    case EBijakStatus.Observed:
                        bijak = Get<CBijak>(dbs, ID);
                        bijak.BijakStatus = EBijakStatus.Close;
                        bijak.DocStatus = EDocStatus.Confirm;
                        bijak.Save(dbs);
                        foreach (CDistribInvoice invoice in bijak.Invoices)
                            invoice.DownToConfirm(dbs);
                        foreach (CDistribRejectInvoice rejectInvoice in bijak.RejectInvoices)
                            rejectInvoice.DownToConfirm(dbs);
                        foreach (CInvDoc invDoc in bijak.GetInvDocs(EInvDocType.ReceiptGood, null, dbs))
                            invDoc.DownToConfirm(dbs);
                        foreach (CRcv rcv in bijak.GetRcvs(dbs))
                            rcv.DownToConfirm(dbs);
                        dbs.Commit();
                        break;
                    // Undoes the closing step. The four generated receipt and basket documents are
                    // emptied, receipts linked to the waybill are deleted, and reject invoices are
                    // deleted. The stored waybill goes back to BijakStatus Confirm while its
                    // DocStatus is left as it was.
                    case EBijakStatus.Close:
                        foreach (CInvDoc invDoc in GetInvDocs(EInvDocType.ReceiptGood, null, dbs))
                        {
                            if (invDoc.DocStatus > EDocStatus.Confirm)
                                throw new Exception(string.Format("{0} در وضعيت {1} است و قابل حذف نمي باشد", invDoc.DocDescription, invDoc.DocStatusTitle));
                        }
                        deleteOldInvDocItems(EInvDocType.ReceiptGood, CDistribMgr.Instance().DistribGoodIn1KindID, dbs);
                        deleteOldInvDocItems(EInvDocType.ReceiptGood, CDistribMgr.Instance().DistribGoodIn2KindID, dbs);
                        deleteOldInvDocItems(EInvDocType.IssueGood, CDistribMgr.Instance().DistribBasketGoodOutKindID, dbs);
                        deleteOldInvDocItems(EInvDocType.ReceiptGood, CDistribMgr.Instance().DistribBasketGoodInKindID, dbs);
                        foreach (CRcv rcv in GetRcvs(dbs))
                        {
                            if (rcv.DocStatus > EDocStatus.Confirm)
                                throw new Exception(string.Format("{0} در وضعيت {1} است و قابل حذف نمي باشد", rcv.DocDescription, rcv.DocStatusTitle));
                            foreach (CRcvPayDoc payDoc in rcv.DocItems)
                            {
                                CChq chq = payDoc as CChq;
                                if (chq == null)
                                    continue;
                                // A cheque whose latest event document is anything other than this
                                // receipt has already been used elsewhere, so deleting the receipt
                                // is refused.
                                IFinDoc lastEventDoc = CKernelMgr.Instance().GetLastRcvEventDoc(chq, dbs, false);
                                if (lastEventDoc != null && lastEventDoc.ID != rcv.ID)
                                    throw new Exception(string.Format("چك {0} در {1} در وضعيت {2} ميباشد و غير قابل حذف ميباشد", chq.Dsc, rcv.DocDescription, chq.StatusText));
                            }
                        }
                        deleteOldRcvs(dbs);
                        foreach (CDistribRejectInvoice rejectInvoice in RejectInvoices)
                        {
                            if (rejectInvoice.DocStatus > EDocStatus.Confirm)
                                throw new Exception(rejectInvoice.DocDescription + " در وضعيت " + rejectInvoice.DocStatusTitle + " است و قابل حذف نيست");
                            if (rejectInvoice.DocStatus == EDocStatus.Confirm)
                                rejectInvoice.ForcedDownToDraft(dbs);
                            rejectInvoice.Delete(dbs);
                        }
                        bijak = Get<CBijak>(dbs, ID);
                        bijak.BijakStatus = EBijakStatus.Confirm;
                        bijak.Save(dbs);
                        dbs.Commit();
                        break;
                }
            }
            finally
            {
                if (dbs.Session.IsOpen)
                    dbs.Close();
            }
        }

        /// <summary>
        /// dbs must not be null: the hook call tolerates null, but dbs.Session is read
        /// unconditionally on the following lines. The steps run in this order: customization hook,
        /// weight snapshot, ledger lines, then base save.
        /// </summary>
        public override void Save(DBSession dbs)
        {
            try
            {
                CKernelMgr.HandleBizCustomization.Handle(this, "CBijak.Save", null, dbs?.Session);
                PersistTotalWeight = TotalWeight;
                GenerateGenLdItems(dbs.Session);
                base.Save(dbs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rebuilds the distributor's commission ledger lines. Existing lines are kept once
        /// DocStatus's numeric value is 3 or more. Otherwise the list is cleared and refilled only
        /// for a closed waybill with a nonzero commission rate. The commission is cash percentage /
        /// 100 × received cash plus cheque percentage / 100 × received cheques.
        /// </summary>
        public override void GenerateGenLdItems(ISession s)
        {
            if (GenLdItems.Count > 0 && (int)this.DocStatus >= 3)
                return;
            GenLdItems.Clear();
            // Commission lines are only generated once the waybill is closed (Close or a later
            // status). Before that, the list is left empty because it was cleared just above.
            if (BijakStatus < EBijakStatus.Close)
                return;
            if (CDistribMgr.Instance().DistributorCashPercentage == 0 && CDistribMgr.Instance().DistributorChqPercentage == 0)
                return;
            double? amount = Get<double?, CRcvPayDocGeneral>(new QueryParam()
            {
                Select = "sum({0}.Amount)",
                Condition = Condition.Merge(
                    Condition.MakeBitMask<ERcvPayMethodSide>("{0}.Method.Side", ERcvPayMethodSide.Rcv),
                    Condition.MakeNumeric("{0}.GenericDoc.RefDoc", this.ID)
                )
            });
            TotalCashAmount = Convert.ToDouble(amount);
            amount = Get<double?, CRcvPayDocDueable>(new QueryParam()
            {
                Select = "sum({0}.Amount)",
                Condition = Condition.Merge(
                    Condition.MakeBitMask<ERcvPayMethodSide>("{0}.Method.Side", ERcvPayMethodSide.Rcv),
                    Condition.MakeBitMask<ERcvPayMethodType>("{0}.Method.MethodType", ERcvPayMethodType.Chq),
                    Condition.MakeNumeric("{0}.GenericDoc.RefDoc", this.ID)
                )
            });
            TotalChqAmount = Convert.ToDouble(amount);
            double totalAmount =
                CDistribMgr.Instance().DistributorCashPercentage / 100 * TotalCashAmount +
                CDistribMgr.Instance().DistributorChqPercentage / 100 * TotalChqAmount;
            if (totalAmount <= 0)
                return;
            // A credit line and a debit line for the same amount, both against the distributor's
            // SubSb, so the pair balances.
            AddGenLdItem(s, CDistribMgr.Instance().DistributorCreditAccount, null, null, null, Distributor.SubSb, 0, totalAmount, Comments);
            AddGenLdItem(s, CDistribMgr.Instance().DistributorDebitAccount, null, null, null, Distributor.SubSb, totalAmount, 0, Comments);
        }
    }
}
