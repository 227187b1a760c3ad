/*
 * Turns purchase document rows into nested ViewModel dictionaries, lists purchase documents of a
 * given type in brief form, and, when a confirmed purchase document has been edited, decides which
 * changes should carry over to documents linked to it. The row converter reads feature switches
 * from the goods and kernel managers on every call, so packings, batches, secondary unit, project
 * and center are filled only when those features are on. The brief list runs its query inside the
 * delegate passed to CalrenorOther.RunAsync, through a database session of its own that is closed
 * whether the query succeeds or fails. The confirm-edit step reads dirty flags on the document,
 * its generic part and its items. It then asks the user and records the answer in the document's
 * Propagate flags, or throws.
 */
using Solvorio.AccessControl;
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Purchase;
using Solvorio.Resource;
using Solvorio.Sale;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.WebData.Repositories
{
    public partial class PurchaseRepository : IPurchaseRepository
    {
        /// <summary>
        /// Builds one ViewModel per purchase row by copying scalar fields under fixed keys and
        /// nesting related objects as child ViewModels. The key names are what consumers of the
        /// result read, so renaming one changes the output contract. The row itself must not be
        /// null, because fields such as ID are read from it directly. When Good, Batch or SubSb is
        /// null, its key maps to null rather than to an empty child.
        /// </summary>
        public ViewModel ConvertPurchaseDocItemToViewModel(CPurchaseDocItem xPurchaseDocItem)
        {
            // Packings and Batches inside the Good child are LINQ Select projections, not
            // materialized lists. They run when enumerated, and they are null when the feature
            // switch is off or the good has no such collection. Codes become strings: a missing
            // packing good gives "" and ID 0. A SubSb, Project or Center code of 0 becomes "", so
            // code 1203 yields "1203" and code 0 yields "". IsLeaf is fixed to true for the Good,
            // SubSb, Project and Center children. The row-level Unit comes from the row's UnitID
            // and UnitName, while Good.Unit comes from the good itself, so the two can differ.
            return new ViewModel{
                            {"ID", xPurchaseDocItem.ID},
                            {"RefDocID", xPurchaseDocItem.RefDocID},
                            {"RowNo", xPurchaseDocItem.RowNo},
                            {"TaxAndTollPercent", xPurchaseDocItem.TaxAndTollPercent},
                            {"TollPercent", xPurchaseDocItem.TollPercent},
                            {"TaxPercent", xPurchaseDocItem.TaxPercent},
                            {"Good", 
                                xPurchaseDocItem.Good != null ? new ViewModel {
                                                { "ID", xPurchaseDocItem.Good.ID },
                                                { "HasTax", xPurchaseDocItem.Good.HasTax },
                                                { "Code", xPurchaseDocItem.Good.Code },
                                                { "CodeName", xPurchaseDocItem.Good.CodeName },
                                                { "Name", xPurchaseDocItem.Good.Name },
                                                { "HasBatch", xPurchaseDocItem.Good.HasBatch },
                                                { "HasExpireDate", xPurchaseDocItem.Good.HasExpireDate },
                                                { "Comments", xPurchaseDocItem.Good.Comments },
                                                { "UnitRatio", xPurchaseDocItem.Good.UnitRatio },
                                                { "Weight", xPurchaseDocItem.Good.Weight },
                                                { "IsActive", xPurchaseDocItem.Good.IsActive },
                                                {"IsLeaf", true},
                                                {"Packings", !CGoodMgr.Instance().UsePacking || xPurchaseDocItem.Good == null ?
                                                                     null :
                                                                     xPurchaseDocItem.Good.Packings?.Select(s => new ViewModel{
                                                                         {"ID", s?.ID},
                                                                         {"PackingGood", new ViewModel {
                                                                                                {"ID", s.PackingGood?.ID ?? 0},
                                                                                                {"Code", s.PackingGood != null ? s.PackingGood.Code.ToString() : ""},
                                                                                                {"CodeName", s.PackingGood?.CodeName ?? ""},
                                                                                                {"Name", s.PackingGood?.Name ?? ""}
                                                                                        }},
                                                                         {"Name", s?.Name},
                                                                         {"Qty", s?.Qty},
                                                                         {"QtyInVase", s?.QtyInVase},
                                                                         {"VaseInPack", s?.VaseInPack}
                                                                     })
                                                                  },
                                                {"Batches", !CGoodMgr.Instance().UseBatch || xPurchaseDocItem.Good == null ?
                                                                     null :
                                                                     xPurchaseDocItem.Good.Batches?.Select(s => new ViewModel{
                                                                         {"ID", s.ID},
                                                                         {"Name", s.Name},
                                                                         {"BatchNo", s.BatchNo},
                                                                         {"Barcode", s.Barcode},
                                                                         {"ExpireDate", s.ExpireDate},
                                                                         {"ExpireMDate", s.ExpireMDate},
                                                                         {"DisplayExpireDate", s.DisplayExpireDate}
                                                                     })
                                                },
                                                {"SecondaryUnit", !CGoodMgr.Instance().UseSecondaryUnit ? null: 
                                                                     new ViewModel {
                                                                            {"ID", xPurchaseDocItem.Good?.SecondaryUnit?.ID},
                                                                            {"Name", xPurchaseDocItem.Good?.SecondaryUnit?.Name}
                                                                     }
                                                },
                                                {"Unit", new ViewModel {
                                                            {"ID", xPurchaseDocItem.Good?.Unit?.ID},
                                                            {"Name", xPurchaseDocItem.Good?.Unit?.Name}
                                                         }
                                                },
                                                { "DefaultUnitOrPackingID", xPurchaseDocItem.Good.DefaultUnitOrPackingID }
                                    } : null
                            },
                            {"Batch", 
                                xPurchaseDocItem.Batch != null ? new ViewModel {
                                                {"ID", xPurchaseDocItem.Batch.ID},
                                                {"Name", xPurchaseDocItem.Batch.Name},
                                                {"BatchNo", xPurchaseDocItem.Batch.BatchNo},
                                                {"Barcode", xPurchaseDocItem.Batch.Barcode},
                                                {"ExpireDate", xPurchaseDocItem.Batch.ExpireDate},
                                                {"ExpireMDate", xPurchaseDocItem.Batch.ExpireMDate},
                                                {"DisplayExpireDate", xPurchaseDocItem.Batch.DisplayExpireDate}
                                    } : null
                             },
                            {"Unit", new ViewModel{
                                            { "ID", xPurchaseDocItem.UnitID},
                                            { "Name", xPurchaseDocItem.UnitName}
                              }},
                            {"Packing", CGoodMgr.Instance().UsePacking ?
                                            new ViewModel {
                                                { "ID", xPurchaseDocItem?.Packing?.ID },
                                                { "PackingGood", new ViewModel {
                                                                       { "ID", xPurchaseDocItem?.Packing?.PackingGood?.ID ?? 0},
                                                                       { "Code", xPurchaseDocItem?.Packing?.PackingGood != null ? xPurchaseDocItem.Packing.PackingGood.Code.ToString() : ""},
                                                                       { "CodeName", xPurchaseDocItem?.Packing?.PackingGood?.CodeName ?? ""},
                                                                       { "Name", xPurchaseDocItem?.Packing?.PackingGood?.Name ?? ""}
                                                                }
                                                },
                                                { "Name", xPurchaseDocItem?.Packing?.Name },
                                                { "Qty", xPurchaseDocItem?.Packing?.Qty },
                                                { "QtyInVase", xPurchaseDocItem?.Packing?.QtyInVase },
                                                { "VaseInPack", xPurchaseDocItem?.Packing?.VaseInPack }
                                    } : null
                            },
                            {"PackCount", xPurchaseDocItem.PackCount},
                            {"Qty", xPurchaseDocItem.Qty},
                            {"GoodCodeText", xPurchaseDocItem.GoodCodeText},
                            {"GoodUnitName", xPurchaseDocItem.UnitName},
                            {"GoodNameText", xPurchaseDocItem.GoodName},
                            {"InputQty", xPurchaseDocItem.InputQty},
                            {"Volume", xPurchaseDocItem.Volume},
                            {"Weight", xPurchaseDocItem.Weight},
                            {"UnitAmount", xPurchaseDocItem.UnitAmount},
                            {"DiscountType", xPurchaseDocItem.DiscountType},
                            {"ItemDiscount", xPurchaseDocItem.ItemDiscount},
                            {"ItemDiscount2", xPurchaseDocItem.ItemDiscount2},
                            {"TaxAmount", xPurchaseDocItem.TaxAmount},
                            {"TollAmount", xPurchaseDocItem.TollAmount},
                            {"Dsc", xPurchaseDocItem.Dsc},
                            {"TotalWeight", xPurchaseDocItem.TotalWeight},
                            {"QtyUnitAmount", xPurchaseDocItem.QtyUnitAmount},
                            {"DiscountAmount", xPurchaseDocItem.DiscountAmount},
                            {"PureAmount", xPurchaseDocItem.PureAmount},
                            {"SaleUnitPrice", xPurchaseDocItem.SaleUnitPrice},
                            {"Vald0", xPurchaseDocItem.Vald0},
                            {"PurchaseDocDate", xPurchaseDocItem?.DocDate ?? ""},
                            {"SubSb", xPurchaseDocItem.SubSb != null ? 
                                              new ViewModel{
                                                      { "ID", xPurchaseDocItem.SubSb.ID },
                                                      { "Code", xPurchaseDocItem.SubSb.Code != 0 ? xPurchaseDocItem.SubSb.Code.ToString() : ""},
                                                      { "CodeName", xPurchaseDocItem.SubSb.CodeName},
                                                      { "Name", xPurchaseDocItem.SubSb.Name},
                                                      {"IsLeaf", true}
                                              }
                                              : null
                            },
                            {"Project", CKernelMgr.Instance().UseProject && xPurchaseDocItem.Project != null ? 
                                              new ViewModel{
                                                      { "ID", xPurchaseDocItem.Project.ID },
                                                      { "Code", xPurchaseDocItem.Project.Code != 0 ? xPurchaseDocItem.Project.Code.ToString() : ""},
                                                      { "CodeName", xPurchaseDocItem.Project.CodeName},
                                                      { "Name", xPurchaseDocItem.Project.Name},
                                                      {"IsLeaf", true}
                                              }
                                              : null
                            },
                            {"Center", CKernelMgr.Instance().UseCenter && xPurchaseDocItem.Center != null ? 
                                              new ViewModel{
                                                      { "ID", xPurchaseDocItem.Center.ID },
                                                      { "Code", xPurchaseDocItem.Center.Code != 0 ? xPurchaseDocItem.Center.Code.ToString() : ""},
                                                      { "CodeName", xPurchaseDocItem.Center.CodeName},
                                                      { "Name", xPurchaseDocItem.Center.Name},
                                                      {"IsLeaf", true}
                                              }
                                              : null
                            }
                           };
        }

        /// <summary>
        /// Returns one ViewModel per document of the class passed in, holding ID, DocDate, DocNo,
        /// Comments and VendorName. Results are ordered newest date first and, within one date,
        /// highest DocNo first. The Type is written into the From clause through its string form,
        /// so it must name an entity the session can query that has GenericDoc and Vendor members.
        /// When no document matches, the result is an empty list, not null.
        /// </summary>
        public Task<IList<ViewModel>> GetPurchaseDocsBriefList(Type xPurchaseDocType)
        {
            return CalrenorOther.RunAsync<IList<ViewModel>>(() => {
                              //فيلترهاي مربوط به سند
                              var lCondition = "isnull(d.IsIdle, 0) = 0 and d.GenericDoc.DocStatus >" + ((int)(EDocStatus.NotDetermined)).ToString();
                              // A null IsIdle counts as not idle. Only documents whose status is
                              // strictly above NotDetermined pass. The access manager's condition
                              // on d.GenericDoc.DocKind is then merged into the filter, so the
                              // listed document kinds depend on that condition.
                              lCondition = Condition.Merge(lCondition, AccessMgr.Instance().GetDocKindCondition("d.GenericDoc.DocKind"), true);

                              // The session is created for this call alone. It is closed in the
                              // finally block, so an exception from GetList or from building the
                              // list still releases it before the exception leaves the delegate.
                              var lDBSession = new DBSession(false, true);
                              var collection = new List<ViewModel> {};
                              try {
                                  var lList = lDBSession.GetList($@"Select d.ID, d.GenericDoc.DocDate, d.GenericDoc.DocNo, d.GenericDoc.Comments, d.Vendor.Name 
                                                            From {xPurchaseDocType} d 
                                                            Where {lCondition}
                                                            Order By d.GenericDoc.DocDate Desc, d.GenericDoc.DocNo Desc");
                                  // Each row arrives as an Array whose positions follow the Select
                                  // column order: 0 ID, 1 DocDate, 2 DocNo, 3 Comments, 4
                                  // Vendor.Name. Adding or reordering columns in the query
                                  // requires changing these indexes to match.
                                  foreach(Array lArray in lList)
                                  {
                                      collection.Add(new ViewModel{ {"ID", lArray.GetValue(0)},
                                                                    {"DocDate", lArray.GetValue(1)},
                                                                    {"DocNo", lArray.GetValue(2)},
                                                                    {"Comments", lArray.GetValue(3)},
                                                                    {"VendorName", lArray.GetValue(4)}
                                                                  }
                                                    );
                                  }
                              }
                              finally
                              {
                                  lDBSession.Close();
                              }
                             
                              return collection;

                          });
        }

       /// <summary>
       /// Acts only when editing confirmed documents is allowed for this DocType and the current
       /// user may make some edits on a confirmed document. Otherwise it returns without touching
       /// anything. It collects which areas changed and builds a readable list of them. If other
       /// documents depend on this one, it asks whether to carry the changes over and stores the
       /// answer in the document's Propagate flags.
       /// </summary>
       private void preConvertOnAllowConfirm(CAbstractPurchaseDoc  xPurchaseDoc)
        {
            if (CAbstractSaleDoc.AllowEditConfirmed(xPurchaseDoc.DocType) && xPurchaseDoc.UserAllowSomeEditOnConfirm())
            {
                //ظاهرا مشكلي براي برگشتنیها پيش نمي آيد
                var lIsPurchaseInvoice = xPurchaseDoc.DocType == CPurchaseInvoice.DOC_TYPE;
                // For a purchase invoice, the amount, tax, currency and discount checks are forced
                // to false, so those edits never prompt or propagate. Good, unit, packing, vendor,
                // agent and comment changes count for every document type. One dirty item is
                // enough to set an item-level flag.
                var lAmountDirty = xPurchaseDoc.Items.Any(x => x.IsDirty("UnitAmount")) && !lIsPurchaseInvoice;
                var lHasTaxDirty = xPurchaseDoc.IsDirty("HasTax") && !lIsPurchaseInvoice;
                // Currency changes count only when multi-currency is enabled and the generic
                // document's CurrentCurrency is dirty.
                var lCurrencyDirty = CKernelMgr.Instance().UseMultiCurrency && xPurchaseDoc.GenericDoc.IsDirty("CurrentCurrency") && !lIsPurchaseInvoice;
                var lDisAmountDirty = xPurchaseDoc.Items.Any(x => x.IsDirty("DiscountAmount")) && !lIsPurchaseInvoice;
                var lDisTypeDirty = xPurchaseDoc.Items.Any(x => x.IsDirty("DiscountType")) && !lIsPurchaseInvoice;
                var lUnitDirty = xPurchaseDoc.Items.Any(x => x.IsDirty("Unit"));
                var lPackingDirty = xPurchaseDoc.Items.Any(x => x.IsDirty("Packing"));
                var lGoodDirty = xPurchaseDoc.Items.Any(x => x.IsDirty("Good"));
                var lAgentDirty = xPurchaseDoc.IsDirty("PurchaseAgent");
                var lVendorDirty = xPurchaseDoc.IsDirty("Vendor");
                var lCommentsDirty = xPurchaseDoc.GenericDoc.IsDirty("Comments");

                // Each unchanged area passes null to ConcatNonEmpty, and changed areas pass
                // translated labels joined by a comma and space. Unit and packing share one label,
                // and the four price-related checks share another. The price label is longer when
                // CultureIsFa is true. Example: with only Good and Vendor dirty, the message holds
                // two labels, so it is non-empty and the method goes on.
                var lMessage = CalrenorString.ConcatNonEmpty("، ",
                                             lGoodDirty ? "كالا".Translate() : null,
                                             lUnitDirty || lPackingDirty ? "واحد كالا".Translate() : null,
                                             !lIsPurchaseInvoice && (lAmountDirty || lHasTaxDirty || lDisAmountDirty || lDisTypeDirty) ? (AppConfig.Instance().CultureIsFa ? "قيمت يا ارزش افزوده".Translate() : "قيمت".Translate()) : null,
                                             lVendorDirty ? "فروشنده".Translate() : null,
                                             lAgentDirty ? "كارپرداز".Translate() : null,
                                             lCurrencyDirty ? "ارز".Translate() : null,
                                             lCommentsDirty ? "توضيح".Translate() : null
                                             );
                // With no changed area the message is empty, and the method ends without a prompt
                // and without touching the Propagate flags.
                if (!CalrenorOther.Empty(lMessage))
                {
                    // A purchase invoice counts as referenced when its own RefDocID or any item's
                    // RefDocID is above zero. For example, an invoice with RefDocID 0 and items
                    // with RefDocID 0 and 57 is referenced. Other types ask the kernel manager how
                    // many documents derive from this ID and count as referenced when that count
                    // is above zero.
                    var lHasReference = lIsPurchaseInvoice ? xPurchaseDoc.RefDocID > 0 || xPurchaseDoc.Items.Any(item => item.RefDocID > 0) :
                                                             CKernelMgr.Instance().GetDerivedDocsCount(xPurchaseDoc.ID, null, null, null) > 0;
                
                    // With nothing linked there is nowhere to carry changes, so no prompt is shown
                    // and the flags stay as they were.
                    if (!lHasReference)
                    {
                        return;
                    }
                    // The confirmation text differs between invoices and other document types. It
                    // includes a cargo phrase only when UseCargo is on. The changed-area list and
                    // the document description fill the placeholders, and the user's yes or no
                    // answer picks the branch below.
                    var lPropagate = lIsPurchaseInvoice ? CMessengerMgr.Instance().ShowConfirm("{0} مربوط به {1} تغيير كرده است. آيا {2} به روزرساني شوند؟".Translate(
                                                                                    lMessage, xPurchaseDoc.DocDescription, AppConfig.Instance().UseCargo ? " محموله ها و ".Translate() : "")) :
                                                           CMessengerMgr.Instance().ShowConfirm("{0} مربوط به {1} تغيير كرده است. آيا فاكتورها {2} به روزرساني شوند؟".Translate(
                                                                                    lMessage, xPurchaseDoc.DocDescription, AppConfig.Instance().UseCargo ? " و محموله ها ".Translate() : ""));
                    if (lPropagate)
                    {
                        // Each flag mirrors its own dirty check, so only areas that actually
                        // changed are carried over. Vendor changes go into
                        // PropagateCustomerChanges. For an invoice, the amount and currency flags
                        // end up false because their checks were forced false above.
                        xPurchaseDoc.PropagateUnitChanges = lUnitDirty || lPackingDirty;
                        xPurchaseDoc.PropagateGoodChanges = lGoodDirty;
                        xPurchaseDoc.PropagateAmountChanges = lAmountDirty || lHasTaxDirty || lDisAmountDirty || lDisTypeDirty;
                        xPurchaseDoc.PropagateCurrencyChanges = lCurrencyDirty;
                        xPurchaseDoc.PropagateCustomerChanges = lVendorDirty;
                        xPurchaseDoc.PropagateAgentChanges = lAgentDirty;
                        xPurchaseDoc.PropagateCommentsChanges = lCommentsDirty;
                    }
                    else
                    {
                        // The user may decline only when good, unit and packing are unchanged. If
                        // any of them changed, a translated exception is thrown before any flag is
                        // written, so the caller gets the error and the flags keep their earlier
                        // values.
                        if (!lPropagate  && (lUnitDirty || lPackingDirty || lGoodDirty) )
                        {
                            throw new Exception("تغيير كالا و واحد كالا در فاكتورها الزامي است!".Translate());
                        }
                        // After a permitted refusal, every Propagate flag is cleared. This also
                        // clears any flag set earlier on the same document, so nothing is carried
                        // to the linked documents.
                        xPurchaseDoc.PropagateUnitChanges = false;
                        xPurchaseDoc.PropagateGoodChanges = false;
                        xPurchaseDoc.PropagateAmountChanges = false;
                        xPurchaseDoc.PropagateCurrencyChanges = false;
                        xPurchaseDoc.PropagateCustomerChanges = false;
                        xPurchaseDoc.PropagateAgentChanges = false;
                        xPurchaseDoc.PropagateCommentsChanges = false;
                    }


                }

            }
        }
    }
}
