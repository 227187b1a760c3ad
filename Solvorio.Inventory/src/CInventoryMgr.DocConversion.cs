/*
 * Converts goods documents, fetched through a caller-supplied list method, into inventory receipt
 * or issue documents and saves them in the given session. Source documents are filtered by kind
 * and stock, reloaded when their items cannot be enumerated, and flattened into
 * parent-document/item pairs. Those pairs may be filtered by good, expanded through bills of
 * materials and stripped of service goods. Every remaining good must be listed for the destination
 * stock. Items are then merged per good, batch and unit, into one document per source document or
 * into a single document.
 */
#region

using System;

using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Resource;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Good;
using NHibernate.Transform;

#endregion

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr : IMgr
    {
        public IList<CInvDoc> ConvertToInvDoc(NHibernate.ISession s, 
            CGoodDocRefInfo goodDocInfo, 
            string startDate, string endDate, string extCnd, IList<int> goodIDs,
            CInvDocKind sourceInvDocKind, CStock sourceStock, 
            EInvDocType destInvDocType, CInvDocKind destInvDocKind, CStock destStock,
            bool withPrc, bool perDoc, bool convertBomToGoods, bool useGoodUnit = false,
            bool setParentAsRefDoc = false)
        {

            // Permission is checked only for GoodIn and GoodOut destinations; any other
            // destination type passes without a check.
            if (destInvDocType == EInvDocType.GoodIn && !AccessMgr.Instance().IsPermitted("INSERT_INVDOCQTY_IN"))
                throw new Exception("عدم دسترسي ايجاد رسيد انبار".Translate());
            if (destInvDocType == EInvDocType.GoodOut && !AccessMgr.Instance().IsPermitted("INSERT_INVDOCQTY_OUT"))
                throw new Exception("عدم دسترسي ايجاد حواله انبار".Translate());

            // ListMethod yields a non-generic sequence, and Cast throws on an element that is not
            // an IGoodDocRef; a null result keeps docIDs null and is reported below as nothing
            // found.
            var docIDs = goodDocInfo.ListMethod(startDate, endDate, extCnd)?.Cast<IGoodDocRef>();

            // The runtime type of the first document decides both whether the kind and stock
            // filters apply and which entity type is reloaded further down.
            var firstObjType = docIDs?.FirstOrDefault()?.GetType();
            if (firstObjType != null && typeof(CInvDoc).IsAssignableFrom(firstObjType))
            {
                // The kind and stock filters apply only when the documents are CInvDoc; for any
                // other document type these two arguments are ignored.
                if (sourceInvDocKind != null)
                    docIDs = docIDs.Where(i => ((CInvDoc) i).InvDocKind.ID == sourceInvDocKind.ID);
                if (sourceStock != null)
                    docIDs = docIDs.Where(i => ((CInvDoc) i).Stock.ID == sourceStock.ID);
            }

            if (docIDs == null || !docIDs.Any())
                throw new Exception("موردي يافت نشد".Translate());

            var docs = new List<IGoodDocRef>();
            foreach (var doc in docIDs)
            {
                var newDoc = doc;
                // Resetting an enumerator over Items acts as a probe: if it throws, the document
                // is fetched again from s by its ID, using the first document's type.
                try
                {
                    newDoc.Items.GetEnumerator().Reset();
                }
                catch
                {
                    newDoc = (IGoodDocRef) DBSession.Get(s, firstObjType, doc.ID);
                    newDoc.Items.GetEnumerator().Reset();
                }

                docs.Add(newDoc);
            }

            // The reloaded documents replace the lazily filtered query, so later passes enumerate
            // this list instead of re-running the filters.
            docIDs = docs;
            var docsItems = docIDs.SelectMany(d => d.Items.Cast<IGoodDocRefItem>().Select(i => new { ParentDoc = d, Item = i }));

            if (goodIDs?.Any() == true)
                docsItems = docsItems.Where(i => goodIDs.Contains(i.Item.Good.ID));

            if (convertBomToGoods)
            {
                // Take(0).ToList() gives an empty list of the same anonymous pair type, so that
                // expanded pairs can be added to it.
                var newItems = docsItems.Take(0).ToList();
                foreach (var item in docsItems)
                {
                    var bomGoods = CGoodMgr.Instance().GetBomGoods(item.Item.Good);

                    if (bomGoods == null || bomGoods.Count() == 0)
                        newItems.Add(item);
                    else
                    {
                        var detail = item.Item;
                        var doc1 = item.ParentDoc;

                        // Each component quantity is scaled by the parent line's Qty; for example,
                        // a component Qty of 2 under a parent Qty of 3 gives InputQty and Qty 6.
                        // The parent Amount goes only to the first non-service component, because
                        // prc is then zeroed.
                        var factor = detail.Qty;
                        var prc = detail.Amount;
                        foreach (var bom in bomGoods.Where(bx => !bx.DetailGood.IsService))
                        {
                            detail = doc1.NewItem();
                            detail.Good = bom.DetailGood;
                            detail.Batch = bom.DetailBatch;
                            detail.InputQty = bom.Qty*factor;
                            detail.Qty = detail.InputQty;
                            detail.Unit = bom.Unit;
                            detail.Amount = prc;
                            newItems.Add(new { ParentDoc = doc1, Item = detail });
                            prc = 0;
                        }
                    }
                }

                docsItems = newItems;
            }

            // Service goods are dropped after BOM expansion, and ToList fixes the pair list for
            // the repeated passes that follow.
            docsItems = docsItems.Where(x => !x.Item.Good.IsService).ToList();
            
            if (!docsItems.Any())
                throw new Exception("موردي يافت نشد".Translate());

            // The error message names up to three goods missing from the destination stock and
            // adds an ellipsis when there are more than three.
            IList<IGood> stockGoods = Instance().GetGoods(destStock);
            var noAccessGoods = docsItems.Where(i => !stockGoods.Any(ii => ii.ID == i.Item.Good.ID)).Select(i => i.Item.Good).ToList();
            if (noAccessGoods.Any())
                throw new Exception("كالاي ".Translate() + noAccessGoods[0].CodeName 
                                                        + (noAccessGoods.Count > 1 ? "و ".Translate()+noAccessGoods[1].CodeName : "")
                                                        + (noAccessGoods.Count > 2 ? "و ".Translate()+noAccessGoods[2].CodeName : "")
                                                        + (noAccessGoods.Count > 3 ? "و ...".Translate() : "")
                                                        + " در انبار انتخاب شده موجود نمي باشد".Translate()
                                                        );
            
            // This date-range text is used only in the comment of the single-document branch.
            var dates = (!startDate.Empty() ? "از تاريخ ".Translate() + startDate : "")
                           +(!endDate.Empty() ? " تا  ".Translate()+endDate : "");
            var docTypeTitle = destInvDocType == EInvDocType.GoodIn
                    ? "رسيد انبار".Translate()
                    : "حواله انبار".Translate();

            // The latest source date is the default; in per-document mode it is replaced by each
            // source document's own date.
            var destDate = docsItems.Max(i => i.ParentDoc.DocDate);
            var res = new List<CInvDoc>();
            // Builds an unsaved draft document for the destination stock; Place comes from the
            // stock only when places are in use.
            Func<IList<IGoodDocRefItem>, CInvDoc> wrapItemsToDoc = (srcItems) =>
            {
                var destDoc = new CInvDoc()
                {
                    DocDate = destDate,
                    InvDocType = destInvDocType,
                    InvDocKind = destInvDocKind,
                    Stock = destStock,
                    DocStatus = EDocStatus.Ready,
                    QtyStatus = EQtyStatus.QtyDraft,
                    Items = new BindingSet<CInvDocItem>(),
                    Place = CKernelMgr.Instance().UsePlace ? destStock.Place : null
                };

                // A missing batch or unit is keyed as 0; with useGoodUnit the good's own unit is
                // the key, so lines of one good entered in different units merge into one item.
                foreach (var goodGroup in srcItems.GroupBy(i => new { GoodID = i.Good.ID,
                    BatchID = i.Batch?.ID ?? 0, UnitID = (useGoodUnit ? i.Good.Unit : i.Unit)?.ID ?? 0 }))
                {
                    var sameGoodItems = goodGroup.ToList();
                    // اگر چند آیتم با یک کالا و واحد و سند یکسان باشد با یک آیتم یکجا می شود
                    
                    var src = sameGoodItems[0];

                    var item = destDoc.NewItem();
                    item.Good = src.Good;
                    item.Batch = src.Batch;
                    // For example, two lines in one group with InputQty 2 and 3 give InputQty 5;
                    // PackCount copies it and calcQty derives Qty from it.
                    item.InputQty =
                        sameGoodItems.Sum(    
                            x => useGoodUnit
                                ? x.Qty // این استفاده از واحد کالاست که واحد ورودی اصلی است و قیمت ها تغییر نمی کند
                                : x.InputQty);
                    item.PackCount = item.InputQty;
                    item.Unit = useGoodUnit ? src.Good.Unit : src.Unit;
                    item.calcQty();
                    // Amounts are summed only when withPrc is set; otherwise the item keeps its
                    // default Amount.
                    if (withPrc)
                        item.Amount = 
                            sameGoodItems.Sum(x => 
                                x.Amount);
                    destDoc.Items.Add(item);
                }

                return destDoc;
            };

            if (perDoc)
            {
                var refDocNo = 0;
                foreach (var grp in docsItems.GroupBy(i => i.ParentDoc))
                {
                    var destDoc = wrapItemsToDoc(grp.Select(i => i.Item).ToList());
                    destDoc.DocDate = grp.Key.DocDate;
                    destDoc.QtyComments = docTypeTitle + " نظير".Translate() + " - " + $"{grp.Key.DocTypeTitle} {grp.Key.DocNo}";
                    // Each of these fields from the source document replaces the default only when
                    // it is non-null.
                    destDoc.SubSb = grp.Key.SubSb ?? destDoc.SubSb;
                    destDoc.Place = grp.Key.Place ?? destDoc.Place;
                    destDoc.Center = grp.Key.Center ?? destDoc.Center;
                    destDoc.Project = grp.Key.Project ?? destDoc.Project;
                    if (setParentAsRefDoc)
                        destDoc.RefDocID = grp.Key.ID;
                    
                    // A new number is requested only once and then incremented; if GetNewDocNo
                    // returns 120, three source documents get 120, 121 and 122.
                    if (refDocNo == 0)
                        refDocNo = destDoc.GetNewDocNo(s);
                    destDoc.DocNo = refDocNo++;
                    
                    destDoc.Save(s);
                    res.Add(destDoc);
                }
            }
            else
            {
                // Items from every source document go into one document, so the same good, batch
                // and unit from different sources are merged.
                var destDoc = wrapItemsToDoc(docsItems.Select(i => i.Item).ToList());
                destDoc.QtyComments = docTypeTitle + " صادر شده براي ".Translate() + goodDocInfo.Dsc + " " + dates;
                destDoc.DocNo = destDoc.GetNewDocNo(s);
                destDoc.Save(s);
                res.Add(destDoc);
            }

            return res;
        }
    }
}
