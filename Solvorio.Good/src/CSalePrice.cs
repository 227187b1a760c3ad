/*
 * Manages sale price lists and their dated item rows. It copies items between lists using a price
 * ratio, builds placeholder items for a good, loads item grids for display, and looks up the
 * price, discount type or discount amount in force for a good or batch on a date. It validates,
 * saves and deletes lists and items inside DBSession transactions. Every price lookup goes through
 * the private GetItemVal, which orders the candidate rows newest FromDate first among those not
 * after the requested date. The default list is kept in the DefaultSalePriceID parameter:
 * SetAsDefault writes it, and IsDefault, GetViewModelList and the default fallback lookup read it.
 * Web price updates parse PriceUrl and XPath settings out of a good's Comments, scrape paged HTML
 * tables with HtmlAgilityPack, and pass the resulting items to SaveItemsAsync, which validates
 * before deleting or saving anything.
 */
using Solvorio.Common;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Messenger;
using Solvorio.Resource;
using System;
using System.Collections;
using System.Threading.Tasks;
using NHibernate;
using System.Net.Http;
using HtmlAgilityPack;


namespace Solvorio.Good
{
    [GetOrNew("Title", EGetOrNewMatchOptions.Exact)]
    public class CSalePrice : CPersistable, ILoggable
    {
        /// <summary>
        /// Builds unsaved copies of xCopySalePrice's items and assigns them to xSalePrice; the
        /// caller saves them. Unit prices are multiplied by xRatio, and so are discount amounts
        /// unless the discount is a percentage. With xRatio 2, a unit price of 500 becomes 1000, a
        /// fixed discount of 20 becomes 40, and a 10 percent discount stays 10. A non-empty
        /// xFromDate replaces every copied FromDate; an empty one keeps each source date.
        /// </summary>
        public static IList<CSalePriceItem> CopyFrom(CSalePrice xSalePrice, CSalePrice xCopySalePrice, float xRatio, string xFromDate, string xFromDateCopy = "")
        {
            var newXSalePriceItems = new List<CSalePriceItem>();
            // An empty xFromDateCopy applies no filter, so every source item is copied. Otherwise
            // a row qualifies when its FromDate, with null read as empty, is at most
            // xFromDateCopy. The NotExists subquery must also find no row dated later than it but
            // still at most xFromDateCopy. This takes only the price in force on that date rather
            // than every dated row.
            string fromDateCondition = xFromDateCopy.CalrenorEqual("") ? "" :
                Condition.Merge(
                    Condition.MakeLessThanOrEqual("isnull(spi.FromDate,'')", xFromDateCopy),
                    Condition.NotExists<CSalePriceItem>("{0}.SalePrice",
                        Condition.Merge(
                            Condition.MakeLessThanOrEqual("isnull({0}.FromDate,'')", xFromDateCopy),
                            "isnull({0}.FromDate,'')>isnull(spi.FromDate,'')", true),
                        "sp"), true);

            foreach (var item in (xCopySalePrice.GetItems(fromDateCondition)))
            {
                var salePriceItem = new CSalePriceItem
                {
                    SalePrice = xSalePrice,
                    FromDate = xFromDate.Empty() ? item.FromDate : xFromDate,
                    Batch = item.Batch,
                    Good = item.Good,
                    UnitPrice = (item.UnitPrice * xRatio),
                    DiscountType = item.DiscountType
                };
                // DiscountType was already copied in the initializer, so this test uses the source
                // item's type.
                salePriceItem.DiscountAmount = salePriceItem.DiscountType == EDiscountType.Percent ? item.DiscountAmount : (item.DiscountAmount * xRatio);
                newXSalePriceItems.Add(salePriceItem);
            }
            return newXSalePriceItems;
        }


        /// <summary>
        /// Returns only active lists by default, with the ORDER BY text appended after the
        /// condition. Passing false with an empty xOrderBy gives an empty condition and so returns
        /// every list. The default order sorts by IsIdle ascending, then by Title.
        /// </summary>
        public static IList<CSalePrice> GetList(
            bool xActiveOnly = true,
            string xOrderBy = "{0}.IsIdle, {0}.Title")
        {
            var cnd = xActiveOnly ? Condition.GetActiveCondition("{0}") : "";
            cnd += xOrderBy.Empty() ? "" : " Order by " + xOrderBy;
            return GetList<CSalePrice>(cnd, true);
        }

        public static IList<ViewModel> GetViewModelList()
        {
            // Idle lists are included. DefaultSalePrice is true for the row whose ID equals the
            // DefaultSalePriceID parameter, and that parameter is read again for each row.
            return GetList(false).Select(i => new ViewModel { { "ID", i.ID }, { "Title", i.Title }, { "IsIdle", i.IsIdle }, { "IsNew", i.IsNew }, {"DefaultSalePrice", Param.GetIntParam("DefaultSalePriceID") == i.ID } }).ToList();
        }

        public static IList<CSalePrice> GetAllList()
        {
            return GetList(false);
        }

        /// <summary>
        /// Returns the good's stored items plus new, unsaved placeholder items, so that every
        /// active list has a row for the good. For a good with no barcoded batch, a list gets one
        /// placeholder without a batch when it has no item for the good at all. For a good with
        /// barcoded batches, each barcoded batch that lacks an item in that list gets its own
        /// placeholder, and batches without a barcode get none. Example: two active lists, one
        /// barcoded batch, and an item only in the first list give one placeholder, for the second
        /// list.
        /// </summary>
        public static IList<CSalePriceItem> GetSalePriceItemsForGood(IGood xGood)
        {
            IList<CSalePriceItem> salePriceItems = CSalePriceItem.GetList(xGood, addNewItemForNotExistSalePrice: false);
            if (salePriceItems.Count == 0)
            {
                // An empty result is replaced by a new List, and the Add calls below append to it.
                salePriceItems = new List<CSalePriceItem>();
            }


            // GetList() returns only active lists, so idle lists receive no placeholders.
            foreach (var salePrice in GetList())
            {
                var listSalePriceItem = new List<CSalePriceItem>();

                //غیر بارکد دار
                if (xGood.Batches.Any(b => b.Barcode.Empty() == false) == false)
                {
                    if (salePriceItems.Cast<CSalePriceItem>().Any(i => salePrice.ID == i.SalePrice.ID) == false)
                    {
                        var salePriceItem = salePrice.NewItem();
                        salePriceItem.Good = xGood;
                        listSalePriceItem.Add(salePriceItem);
                    }
                }
                //بارکددار
                else
                {
                    listSalePriceItem.AddRange(xGood.Batches.Where(b => (b.Barcode.Empty() == false) &&
                                            salePriceItems.Cast<CSalePriceItem>().Any(i => salePrice.ID == i.SalePrice.ID && i.BatchID == b.ID) == false)
                                            .Select(b =>
                                            {
                                                var salePriceItem = salePrice.NewItem();
                                                salePriceItem.Good = xGood;
                                                salePriceItem.Batch = b;
                                                return salePriceItem;
                                            }));
                }

                //add to global list
                listSalePriceItem.ForEach(i => salePriceItems.Add(i));
            }

            return salePriceItems;
        }

        /// <summary>
        /// Loads items as ViewModel rows for a grid, filtered by xCnd and sorted by good code and
        /// then newest FromDate first, and adds the display fields computed below. In the query
        /// text {0} is the item alias. xCnd may refer to sp and good, and also to batch and
        /// batchGood when barcodes are on.
        /// </summary>
        public async static Task<IList<ViewModel>> GetListWithItemsAsync(string xCnd)
        {
            // The ISNULL(...)+0 and ISNULL(...)+'' forms give SalePriceID and GoodName a value
            // even when the left join finds no row.
            var select = @"{0}.ID as ID,
                              {0}.FromDate as FromDate,
                              {0}.UnitPrice as UnitPrice,
                              {0}.DiscountType as DiscountType,
                              {0}.DiscountAmount as DiscountAmount,
                              ISNULL(sp.ID, 0)+0 as SalePriceID,
                              sp.Title as SalePriceTitle,
                              sp.IsIdle as IsIdle,
                              ISNULL(good.Name, '')+'' as GoodName,
                              good.Code as GoodCode,
                              good.ID as GoodID";

            var join = @"LEFT JOIN {0}.SalePrice sp
                            LEFT JOIN {0}.Good good";

            // Batch columns and joins are added only when UseBarcode is on. The loop below checks
            // the same flag before reading BatchID, Barcode and the expiry keys, which exist only
            // in that case.
            if (CGoodMgr.Instance().UseBarcode)
            {
                select += ", ISNULL(batch.ID, 0)+0 as BatchID,\r\n                            ISNULL(batchGood.HasExpireDate, 0)+0 as HasExpireDate,\r\n                            ISNULL(batch.Barcode, '')+'' as Barcode,\r\n                            ISNULL(batch.ExpireMDate, '')+'' as ExpireMDate,\r\n                            ISNULL(batch.ExpireDate, '')+'' as ExpireDate";
                join += @" LEFT JOIN {0}.Batch batch
                           LEFT JOIN batch.Good batchGood";
            }

            var list = await GetListAsync<ViewModel>(new QueryParam
            {
                Select = select,
                Join = join,
                From = "CSalePriceItem {0}",
                Condition = xCnd + " ORDER BY good.Code, {0}.FromDate DESC"
            });
            await Task.WhenAll(list.Select(item =>
            {
                item["GoodCodeText"] = string.Format("{0}-{1}", item["GoodCode"], item["GoodName"]);
                item["IsModified"] = false;
                // A null DiscountType is shown as Percent.
                EDiscountType discountType = (EDiscountType)(item["DiscountType"] ?? EDiscountType.Percent);
                item["DiscountTypeChar"] = discountType.GetEnumDescription();

                if (CGoodMgr.Instance().UseBarcode)
                {
                    // BatchID is 0 for an item without a batch because of the ISNULL above, and a
                    // 0 blanks both the barcode and expiry text. When the batch's good has an
                    // expiry date, the batch ID is shown instead of the barcode: batch 12 with
                    // HasExpireDate 1 shows 12, and with HasExpireDate 0 it shows the barcode.
                    int batchID = int.Parse(item["BatchID"].ToString());
                    string barcode = item["Barcode"].ToString();
                    bool? hasExpireDate = (item["HasExpireDate"]?.ToString() ?? "0") != "0";
                    item["BarcodeText"] = batchID == 0 ? "" : hasExpireDate == true ? batchID.ToString() : barcode;
                    string expireDate = item["ExpireDate"].ToString();
                    string expireMDate = item["ExpireMDate"].ToString();
                    item["ExpireDateText"] = batchID == 0 ? "" : (expireDate ?? expireMDate);
                }
                else
                {
                    item["BarcodeText"] = "";
                    item["ExpireDateText"] = "";
                }

                // Each lambda does its work synchronously and returns a completed task, so WhenAll
                // completes once Select has been enumerated.
                return Task.CompletedTask;
            }
            ));
            return list;
        }

        /// <summary>
        /// Synchronous entity form of the grid query. It returns CSalePriceItem objects rather than
        /// ViewModels, always joins batch and batchGood whatever UseBarcode says, and sorts
        /// FromDate ascending within each good code. xCnd may use the spi, sp, good, batch and
        /// batchGood aliases.
        /// </summary>
        public static IList<CSalePriceItem> GetListWithItems(string xCnd)
        {
            return GetList<CSalePriceItem>(new QueryParam
            {
                Select = "spi",
                From = " CSalePriceItem spi",
                Join = @" left join spi.SalePrice sp left join spi.Good good 
                          left join spi.Batch batch left join batch.Good batchGood",
                Condition = xCnd + " order by good.Code , spi.FromDate"
            });
        }

        /// <summary>
        /// Builds a condition on goods under goodAlias. A good must be active when xActiveOnly is
        /// set, must have an item matching Condition.MakeNumeric on SalePrice with xSalePriceID,
        /// and must carry the text PriceUrl: in its Comments. When the active filter is off, null
        /// is passed to Condition.Merge in its place.
        /// </summary>
        public static string GoodConditionCanUpdatePriceFromWeb(string goodAlias = "{0}", int xSalePriceID = 0, bool xActiveOnly = true)
        {
            return Condition.Merge(xActiveOnly ? Condition.GetActiveCondition(goodAlias) : null,
                                   Condition.Exists<CSalePriceItem>("{0}.Good", Condition.MakeNumeric("{0}.SalePrice", xSalePriceID), goodAlias),
                                   goodAlias + ".Comments like '%PriceUrl:%'");
        }

        /// <summary>
        /// Suggests a start date for a web price update. It returns the day after the newest
        /// FromDate among this list's items for goods eligible for web updates, so the range begins
        /// just after the last stored price. When there is no such date or it is not valid, it
        /// returns the first day of the current Shamsi year.
        /// </summary>
        public static string UpdateFromWebStartDate(int xSalePriceID = 0, bool xActiveOnlyGood = true) //تاریخ شروع فیلدز
        {
            string date;
            // The eligibility condition is built on the {0}.Good alias with its own active filter
            // off, because xActiveOnlyGood controls that filter here.
            date = Get<string, CSalePriceItem>(new QueryParam
            {
                Select = "max({0}.FromDate)",
                Condition = Condition.Merge(xActiveOnlyGood ? Condition.GetActiveCondition("{0}.Good") : null,
                    Condition.MakeNumeric("{0}.SalePrice", xSalePriceID), GoodConditionCanUpdatePriceFromWeb("{0}.Good", 0, false))
            });

            if (date.ValidDate())
            {
                return date.AddDay(+1);
            }

            return CalrenorDateTime.getFirstDayOfYear(CalrenorDateTime.ShamsiToday());

        }

        public string Title { get; set; }

        /// <summary>
        /// Reads the DefaultSalePriceID parameter on every access, so it reflects SetAsDefault
        /// without reloading this object.
        /// </summary>
        public bool IsDefault { get { return Param.GetIntParam("DefaultSalePriceID") == ID; } }

        public double ChangePercent { get; set; }

        /// <summary>
        /// Creates an unsaved item bound to this list; the caller fills in Good, Batch, dates and
        /// prices.
        /// </summary>
        public CSalePriceItem NewItem()
        {
            return new CSalePriceItem { SalePrice = this };
        }

        /// <summary>
        /// Loads this list's items by adding a SalePrice-equals-ID filter to xCnd. CopyFrom passes
        /// its date condition here.
        /// </summary>
        public IList<CSalePriceItem> GetItems(string xCnd)
        {
            return GetList<CSalePriceItem>(Condition.Merge(xCnd, Condition.MakeNumeric("{0}.SalePrice", ID), true));
        }

        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
        }

        /// <summary>
        /// Stores XID, not this list's ID, as the default. Save passes 0 to clear the default when
        /// this list stops being the default. An unsaved list throws, and an unchanged value skips
        /// the write.
        /// </summary>
        public void SetAsDefault(int XID = 0)
        {
            if (IsNew == true)
                throw new Exception("ليست قيمت ثبت نشده است".Translate());

            if (XID == Param.GetIntParam("DefaultSalePriceID"))
                return;

            Param.SetParam("DefaultSalePriceID", XID.ToString());
        }
        /// <summary>
        /// Saves the list from an edit form. For an existing list nothing is written unless the
        /// user confirms. After that save, the default parameter is set to this ID when xIsDefault
        /// is true, or to 0 when this list was the default and xIsDefault is false. For a new list,
        /// the header and any items copied from xCopyFromSalePrice are saved in one DBSession, so a
        /// failed item save also rolls back the new header. Every exception is rethrown wrapped
        /// with the create or update verb, the title and the inner message.
        /// </summary>
        public void Save(bool xIsDefault, CSalePrice xCopyFromSalePrice, float xRatio, string xFromDate, string xFromDateCopy)
        {
            var isNew = IsNew;
            try
            {
                if (isNew == false && CMessengerMgr.Instance().ShowConfirm("آيا تغييرات روي ليست قيمت {0} اعمال شوند؟".Translate(Title)))
                {
                    Save();
                    if (xIsDefault || (!xIsDefault && ID == Param.GetIntParam("DefaultSalePriceID")))
                        SetAsDefault(xIsDefault ? ID : 0);

                    CMessengerMgr.Instance().ShowAlert("تغييرات ليست قيمت {0} ثبت شد".Translate(Title));
                }
                else
                    if (isNew == true)//ایجاد جدید
                {
                    DBSession dbs = new DBSession();
                    try
                    {
                        Save(dbs);
                        // Items are copied only from a source list with a positive ID. The header
                        // is saved first in the same session, and the copied items refer to it.
                        if ((xCopyFromSalePrice?.ID ?? 0) > 0)
                        {
                            List<CSalePriceItem> items = CopyFrom(this, xCopyFromSalePrice, xRatio, xFromDate, xFromDateCopy).ToList();
                            // SaveItemsAsync reports errors by alert and returns false instead of
                            // throwing, so a false result is turned into an exception here to
                            // reach the rollback. An empty deleted list is passed because a new
                            // list has nothing to delete.
                            if (!CalrenorOther.RunSync(() => SaveItemsAsync(items, new List<CSalePriceItem>(), dbs)))
                                throw new Exception("ذخيره آيتمهاي ليست قيمت با خطا مواجه شد".Translate());
                            CMessengerMgr.Instance().ShowAlert("ليست قيمت {0} با تعداد {1} آيتم ثبت شد".Translate(Title, items.Count));
                        }
                        else
                        {
                            CMessengerMgr.Instance().ShowAlert("ليست قيمت {0} ثبت شد".Translate(Title));
                        }
                        dbs?.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Only the message is kept when rethrowing; the outer catch wraps it
                        // again.
                        dbs.Rollback();
                        throw new Exception(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(" {0} ليست قيمت '{1}' با خطا مواجه شد: {2}".Translate(isNew ? "ايجاد" : "به روز كردن", Title, ex.Message), ex);
            }
        }

        // دریافت قیمت واحد
        public double GetUnitPrice(IGood good, string docDate = "", CBatch batch = null)
        {
            return GetUnitPrice(good.ID, docDate, batch?.ID);
        }
        /// <summary>
        /// Returns 0 when no item matches, since GetItemVal then yields default(double).
        /// </summary>
        public double GetUnitPrice(int goodID, string docDate = "", int? batchID = null)
        {
            return GetItemVal<double>("UnitPrice", goodID, docDate, batchID);
        }

        // دریافت آیتم قیمت
        public CSalePriceItem GetItem(IGood good, string xForDate = "", CBatch batch = null)
        {
            // Passing {0} as the property selects the whole item entity, so the result is null
            // when no item matches.
            return GetItemVal<CSalePriceItem>("{0}", good, xForDate, batch);
        }

        public T GetItemVal<T>(string propertyName, IGood good, string xForDate = "", CBatch batch = null)
        {
            return GetItemVal<T>(propertyName, good?.ID, xForDate, batch?.ID);
        }

        /// <summary>
        /// Resolves a value from this list's items for a good, a batch or both, in force on
        /// xForDate, or on today's Shamsi date when xForDate is empty. An id joins the filter only
        /// when it is positive; comparisons with null or 0 are false, so such ids are dropped. When
        /// both ids are missing, the date and list filters are dropped too, the condition is empty,
        /// and default(T) is returned without a query. Example: batchid 7 and goodid 3 filter on
        /// both ids, on FromDate at most the date, and on this list's ID.
        /// </summary>
        private T GetItemVal<T>(string propertyName, int? goodid, string xForDate = "", int? batchid = null)
        {
            var cnd = Condition.Merge(
                batchid > 0 ? Condition.MakeNumeric("{0}.Batch", batchid) : null,
                goodid > 0 ? Condition.MakeNumeric("{0}.Good", goodid) : null,
                ((batchid ?? 0) == 0 && (goodid ?? 0) == 0) ? null : Condition.MakeLessThanOrEqual("isnull({0}.FromDate,'')", xForDate.IfEmpty(CalrenorDateTime.ShamsiToday())),
                ((batchid ?? 0) == 0 && (goodid ?? 0) == 0) ? null : Condition.MakeNumeric("{0}.SalePrice", ID));

            if (cnd.Empty() == false)
            {
                // Rows are sorted newest FromDate first, with null read as empty so that undated
                // rows come last. The selection is either the bare entity alias or the alias
                // followed by the property name.
                return Get<T, CSalePriceItem>(new QueryParam
                {
                    Select = propertyName.Empty() || propertyName.Equals("{0}") ? "{0}" : "{0}." + propertyName,
                    Condition = cnd + " Order by isnull({0}.FromDate,'') desc"
                });
            }
            return default(T);
        }

        // دریافت نوع تخفیف کالا
        public EDiscountType? GetGoodDiscountType(IGood good, string docDate = "", CBatch batch = null)
        {
            // good is dereferenced here, unlike in the IGood overload of GetItemVal, which passes
            // a null good on as a null id.
            return GetGoodDiscountType(good.ID, docDate, batch?.ID);
        }
        public EDiscountType? GetGoodDiscountType(int goodID, string docDate = "", int? batchID = null)
        {
            // The nullable result lets callers tell a missing item (null) from a stored type.
            return GetItemVal<EDiscountType?>("DiscountType", goodID, docDate, batchID);
        }

        // دریافت تخفیف کالا واحد
        public double GetGoodDiscountAmoutn(IGood good, string docDate = "", CBatch batch = null)
        {
            return GetGoodDiscountAmoutn(good.ID, docDate, batch?.ID);
        }
        public double GetGoodDiscountAmoutn(int goodID, string docDate = "", int? batchID = null)
        {
            // Returns 0 when no item matches. Whether the amount is a percentage or a fixed value
            // depends on GetGoodDiscountType for the same good and date.
            return GetItemVal<double>("DiscountAmount", goodID, docDate, batchID);
        }

        /// <summary>
        /// The good's item of this price list for the date, or of the default price list when this one has none.
        /// </summary>
        public CSalePriceItem GetSalePriceItemsOrDefaultSalePriceItems(int goodID, string docDate = "", int? batchID = null)
            => GetItemVal<CSalePriceItem>("{0}", goodID, docDate, batchID)
               ?? new CSalePrice { ID = Param.GetIntParam("DefaultSalePriceID") }.GetItemVal<CSalePriceItem>("{0}", goodID, docDate, batchID);

        //اعتبار سنجی
        public void Validate(DBSession dbs)
        {
            // Resets ErrorItemIndex before the checks. The title must be non-empty and unique
            // among lists other than this one.
            ErrorItemIndex = -1;
            if (Title.Empty())
                throw new Exception(ResourceMgr.Instance().GetString("عنوان وارد نشده است"));
            if (Exist<CSalePrice>(Condition.Merge(Condition.Make("{0}.Title", Title), Condition.MakeNumericNotEqual("{0}", ID), true)))
            {
                throw new Exception("عنوان قبلا وارد شده است".Translate());
            }
        }

        //ذخیره
        public override void Save(DBSession dbs)
        {
            // Validation runs before the write, so an empty or duplicate title stops the save. If
            // this list's ID equals CGoodMgr's DefaultSalePriceID, that value is reset to 0 after
            // saving.
            Validate(dbs);
            base.Save(dbs);

            if (ID == CGoodMgr.Instance().DefaultSalePriceID)
                CGoodMgr.Instance().DefaultSalePriceID = 0;
        }

        //اعتبار سنجی اقلام
        public static void ValidateItems(List<CSalePriceItem> Items, List<CSalePriceItem> xDeletedList)
        {
            // Checks a whole batch of items before any is written. Each item must pass its own
            // Validate(true) and have both a list and a good. Two items in the batch with the same
            // list, good, batch and FromDate are rejected, and so is an item that matches a stored
            // row on that key.
            int i = 0;
            try
            {
                var items = Items.ToList();
                for (i = 0; i < items.Count; i++)
                {
                    var j = items[i];
                    j.Validate(true);
                    if (j.SalePrice == null)
                        throw new Exception("ليست قيمت براي كالاي '{0}' نامشخص است".Translate(j.GoodName));
                    if (j.Good == null)
                        throw new Exception("كالا نامشخص است".Translate());
                    // Each pair is compared once, starting from the next index, so n items need
                    // about n*n/2 comparisons.
                    for (int k = i + 1; k < items.Count; k++)
                        if (items[k].SalePriceID == j.SalePriceID && items[k].GoodID == j.GoodID && items[k].BatchID == j.BatchID && items[k].FromDate == j.FromDate)
                        {
                            i = k;
                            throw new Exception("کالا '{0}' از تاريخ '{1}' در ليست قيمت '{2}' تکراري است".Translate(j.GoodName, j.FromDate, j.SalePriceTitle));
                        }
                    //آیا تکراری هست
                    if (Exist<CSalePriceItem>(Condition.Merge(
                        Condition.MakeNumericNotEqual("{0}.ID", j.ID),
                        Condition.MakeNotInNumeric("{0}.ID", xDeletedList?.Select(a => a.ID)),
                        Condition.MakeNumeric("salePrice.ID", j.SalePriceID),
                        Condition.MakeNumeric("good.ID", j.GoodID),
                        Condition.MakeNumeric("batch.ID", j.BatchID),
                        Condition.Make("isnull({0}.FromDate,'')", j.FromDate)),
                        Joins: "left join {0}.SalePrice salePrice left join {0}.Good good left join {0}.Batch batch"))
                    {
                        throw new Exception("کالا '{0}' از تاريخ '{1}' در ليست قيمت '{2}' تکراري است".Translate(j.GoodName, j.FromDate, j.SalePriceTitle));
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows only the message, dropping the original exception type and stack.
                throw new Exception(ex.Message);
            }
        }

        //حذف
        public override int Delete(DBSession dbs)
        {
            // Loads this list's items first so the confirmation can say how many will be removed.
            // On confirmation each item is deleted in the same session before the list itself, and
            // a matching DefaultSalePriceID in CGoodMgr is reset to 0. Declining returns -1 and
            // deletes nothing.
            IList<CSalePriceItem> items = CPersistable.GetList<CSalePriceItem>(
                new QueryParam { Condition = Condition.MakeNumeric("{0}.SalePrice.ID", ID) });

            var res = (items?.Count ?? 0) <= 0 ? "آيا حذف ليست قيمت {0} انجام شود؟".Translate(Title) : "آيا حذف ليست قيمت '{0}' و آيتمها (تعداد '{1}' آيتم)، انجام شود؟".Translate(Title, items?.Count);
            if (CMessengerMgr.Instance().ShowConfirm(res))
            {
                foreach (var item in items)
                {
                    item.Delete(dbs);
                }

                var deleteResult = base.Delete(dbs);

                if (ID == CGoodMgr.Instance().DefaultSalePriceID)
                    CGoodMgr.Instance().DefaultSalePriceID = 0;

                return deleteResult;
            }
            return -1;
        }

        /// <summary>
        /// Runs the session overload in its own DBSession and commits only when it returns true,
        /// rolling back otherwise.
        /// </summary>
        public static async Task<bool> SaveItemsAsync(List<CSalePriceItem> xSalePriceItems, List<CSalePriceItem> xDeletedList)
        {
            return await CalrenorOther.RunAsyncWithDBSession(async dbs =>
            {
                var res = await SaveItemsAsync(xSalePriceItems, xDeletedList, dbs);
                if (res)
                    dbs.Commit();
                else
                    dbs.Rollback();
                return res;
            });
        }

        /// <summary>
        /// Works inside the caller's session and leaves commit or rollback to the caller.
        /// Validation runs first, so an invalid batch changes nothing. Deleted items are reloaded
        /// by ID in this session, and those no longer stored are skipped; then every item in
        /// xSalePriceItems is saved. Any exception is shown as an alert and reported as false
        /// rather than thrown.
        /// </summary>
        public static async Task<bool> SaveItemsAsync(List<CSalePriceItem> xSalePriceItems, List<CSalePriceItem> xDeletedList, DBSession xDbs)
        {
            try
            {
                ValidateItems(xSalePriceItems, xDeletedList);
                foreach (var salePriceItem in xDeletedList)
                {
                    var storedItem = await GetXAsync<CSalePriceItem>(xDbs, salePriceItem.ID);
                    if (storedItem != null)
                        await storedItem.DeleteAsync(xDbs);
                }
                foreach (var salePriceItem in xSalePriceItems)
                {
                    await salePriceItem.SaveAsync(xDbs, null);
                }
                return true;
            }
            catch (Exception ex)
            {
                CMessengerMgr.Instance().ShowAlert(ex.Message, default(AlertCloseOptions));
                return false;
            }
        }


        /// <summary>
        /// Blocking wrapper over UpdatePriceForGoodAsync for synchronous callers.
        /// </summary>
        public static void UpdatePriceForGood(IList xGoodList, int XSalePriceID, string xFromDate, string xToDate)//بازه تاریخی فیلتر روی تاریخ تغییر گزارش
        {
            CalrenorOther.RunSync(() => UpdatePriceForGoodAsync(xGoodList, XSalePriceID, xFromDate, xToDate));
        }

        /// <summary>
        /// Fetches daily prices from the web for goods and writes them as items of list
        /// XSalePriceID. When no goods are passed, every good eligible for web updates is used.
        /// Each good's start date is xFromDate, or, when that is empty, the day after its latest
        /// positive-priced FromDate found by the query, capped at xToDate. Each day with a positive
        /// fetched price becomes an item, reusing the stored item for that day if there is one, and
        /// after confirmation all items are saved together. Goods with missing settings are named
        /// in one alert at the end.
        /// </summary>
        public static async Task UpdatePriceForGoodAsync(IList xGoodList, int XSalePriceID, string xFromDate, string xToDate)
        {
            IList<IGood> goodList = xGoodList?.Cast<IGood>().ToList();
            if (goodList == null || goodList.Any() == false)
            {
                goodList = GetList<IGood>(GoodConditionCanUpdatePriceFromWeb());
            }
            if (goodList == null || goodList.Any() == false)
            {
                throw new Exception("کالايي كه اطلاعات استخراج قيمت از اينترت داشته باشد وجود ندارد");
            }

            // Goods whose Comments lack PriceUrl are removed and named in errors. This test has no
            // colon, unlike GoodConditionCanUpdatePriceFromWeb.
            var notFoundPriceUrlGoodList = goodList.Where(x => !(x.Comments.Contains("PriceUrl"))).ToList();
            string errors = CalrenorString.ConcatNonEmpty(", ", notFoundPriceUrlGoodList.Select(x => x.Name));
            if (notFoundPriceUrlGoodList.Any())
                goodList = goodList.Except(notFoundPriceUrlGoodList).ToList();

            var listSalePriceItem = new List<CSalePriceItem>();
            try
            {
                // Prices are cached by source URL, the three XPaths and the date. A good that uses
                // the same source skips the fetch when every date it needs is already cached.
                var cache = new Dictionary<Tuple<string, string, string, string, string>, double>();

                foreach (var good in goodList)
                {
                    if (good.Comments.Contains("PriceUrl"))
                    {
                        // Settings are read from the PriceUrl marker onward as semicolon-separated
                        // Key:Value pairs. All four keys are required, and a good missing any of
                        // them is named in errors and skipped.
                        Dictionary<string, string> propertiesDict = ParseMetadata(RemoveTextBeforePriceUrl(good.Comments));

                        if (!propertiesDict.TryGetValue("PriceUrl", out string priceUrl) ||
                            !propertiesDict.TryGetValue("RowXPath", out string rowXPath) ||
                            !propertiesDict.TryGetValue("DateXPath", out string dateXPath) ||
                            !propertiesDict.TryGetValue("PriceXPath", out string priceXPath))
                        {
                            errors = CalrenorString.ConcatNonEmpty(", ", errors, good.Name);
                            continue;
                        }
                    

                    string fromDate = string.Empty;

                    if (xFromDate.Empty())
                    {
                        fromDate = Get<string, CSalePriceItem>(new QueryParam
                        {
                            Select = "Max({0}.FromDate)",
                            Condition = Condition.Merge("isnull({0}.UnitPrice,0)>0", Condition.Make("{0}.FromDate", xFromDate, xToDate),
                                       Condition.MakeNumeric("salePrice.ID", XSalePriceID), Condition.MakeNumeric("good.ID", good.ID)),
                            Join = " Left Join {0}.SalePrice salePrice left Join {0}.Good good "
                        });
                        if (fromDate.Empty())
                            fromDate = "";
                        else
                        {
                            // The day after the last stored price is the first day still to fetch.
                            // If that day is past xToDate it is held at xToDate, so the range
                            // never goes beyond the end date.
                            fromDate = fromDate.AddDay(+1);
                            fromDate = xToDate.CompareTo(fromDate) >= 0 ? fromDate : xToDate;
                        }
                    }
                    // Stored items of this list and good in the range are loaded, so a fetched
                    // price overwrites the row for its date instead of adding a second row.
                    var salePriceItems = GetList<CSalePriceItem>(new QueryParam
                    {
                        Condition = Condition.Merge(Condition.Make("{0}.FromDate", xFromDate.Empty() ? fromDate : xFromDate, xToDate),
                        Condition.MakeNumeric("salePrice.ID", XSalePriceID), Condition.MakeNumeric("good.ID", good.ID)),
                        Join = " Left Join {0}.SalePrice salePrice left Join {0}.Good good "
                    });
                    string rangeFromDate = xFromDate.Empty() ? fromDate : xFromDate;

                    // از اینترنت به روز میکند xFromDate = سریال دستی یا دیتابیس 
                    var dtRange = CalrenorDateTime.Range(rangeFromDate, xToDate).Select(x =>  Tuple.Create(priceUrl, rowXPath, dateXPath, priceXPath, x.Item1) ).ToList();
                    // A fetch happens only when some day of this range is not yet cached. Days
                    // missing from the fetched data are cached as 0.
                    if (dtRange.Any(d => !cache.ContainsKey(d)))
                    {
                        var fetchedPricesFromWeb = await FetchPriceDataAsync(priceUrl, rowXPath, dateXPath, priceXPath, rangeFromDate, xToDate);
                        foreach (var item in dtRange.Where(x => !cache.ContainsKey(x)))
                        {
                            string date = item.Item5;
                            var kvp = fetchedPricesFromWeb.FirstOrDefault(x => x.Key == date);
                            // FirstOrDefault returns a pair with a null Value when no row has this
                            // date, and that parses as 0. When several rows share a date, the
                            // first one scraped is used.
                            cache.Add(item, double.Parse(kvp.Value ?? "0"));
                        }
                    }

                    foreach (var cc in dtRange)
                    {
                        //cc=Item1 is priceUrl, Item2 is rowXPath, Item3 is dateXPath, Item4 is priceXPath, Item5 is fromDate
                        string date = cc.Item5;
                        var unitPrice = cache[cc];
                        // Zero, which also marks a day the web data did not have, is never written
                        // as a price.
                        if (unitPrice <= 0)
                            continue;

                        // An item gets only the list ID, date, price and good set here. IsModified
                        // marks every item, reused or new, as changed.
                        CSalePriceItem fc = salePriceItems.FirstOrDefault(a => a.FromDate == date) ?? new CSalePriceItem();
                        fc.SalePriceID = XSalePriceID;
                        fc.FromDate = date;
                        fc.UnitPrice = unitPrice;
                        fc.Good = good;
                        fc.IsModified = true;
                        listSalePriceItem.Add(fc);
                    }
                 }
                }
                if (listSalePriceItem?.Count == 0)
                {
                    CMessengerMgr.Instance().ShowAlert("موردي جهت به روز رساني در بازه تاريخي '" + xFromDate + "' تا '" + xToDate + "' يافت نشد");
                }
                else
                {
                    // The title comes from the first item that carries one. If none does, the
                    // confirmation and alert show an empty title.
                    string salePriceTitle = listSalePriceItem.FirstOrDefault(a => !a.SalePriceTitle.Empty())?.SalePriceTitle;
                    if (CMessengerMgr.Instance().ShowConfirm("آيا به روزرساني قيمت روي ليست قيمت '" + salePriceTitle + "' اعمال شوند؟".Translate(salePriceTitle)))
                    {
                        await SaveItemsAsync(listSalePriceItem, new List<CSalePriceItem>());
                        CMessengerMgr.Instance().ShowAlert("تغييرات ليست قيمت '" + salePriceTitle + "' ثبت شد".Translate(salePriceTitle));
                    }
                }

                if (!errors.Empty())
                {
                    CMessengerMgr.Instance().ShowAlert("خطا:  كالاهايي كه اطلاعات واكشي قيمت ناقص است : {0}".Translate(errors));
                }


            }
            catch (Exception ex)
            {
                // Any failure, including HTTP and number-parse errors, is rethrown with a prefix
                // and only the original message.
                throw new Exception("خطا در پردازش لیست: " + ex.Message);
            }
        }



        /// <summary>
        /// Drops any free text before the first PriceUrl so that ParseMetadata starts at the
        /// settings. Example: abc PriceUrl:u;RowXPath:r becomes PriceUrl:u;RowXPath:r. Comments
        /// without the marker are returned unchanged.
        /// </summary>
        public static string RemoveTextBeforePriceUrl(string comments)
        {
            string priceUrlMarker = "PriceUrl";
            int index = comments.IndexOf(priceUrlMarker);

            // اگر "PriceUrl" پیدا نشد، متن را همانطور که هست برگردانیم
            if (index < 0)
                return comments;

            // برگرداندن متن از ابتدای "PriceUrl" تا پایان
            return comments.Substring(index);
        }

        /// <summary>
        /// Splits on semicolons, then splits each part at its first colon only, so values such as
        /// URLs keep their own colons. Parts with no colon are dropped, and keys and values are
        /// trimmed. Example: PriceUrl: u ; RowXPath: //tr gives PriceUrl=u and RowXPath=//tr. A
        /// repeated key makes ToDictionary throw.
        /// </summary>
        public static Dictionary<string, string> ParseMetadata(string XDesc)
        {
            return XDesc.Split(';')
                              .Select(part => part.Split(new[] { ':' }, 2))
                              .Where(parts => parts.Length == 2)
                              .ToDictionary(parts => parts[0].Trim(), parts => parts[1].Trim());
        }
        /// <summary>
        /// Scrapes date and price pairs from a paged HTML table. Each page's rows come from
        /// rowXPath, and dateXPath and priceXPath are evaluated relative to each row. Dates are
        /// normalised by CalrenorDateTime.CorrectDate and kept when they fall between fromDate and
        /// toDate inclusive, compared as strings. Paging follows a DataTables next link that lacks
        /// the disabled class, and stops when there is no such link, when a page has no rows, or
        /// when a row dated before fromDate is found.
        /// </summary>
        private static async Task<List<KeyValuePair<string, string>>> FetchPriceDataAsync(string url, string rowXPath, string dateXPath, string priceXPath, string fromDate, string toDate)
        {
            HttpClient httpClient = new HttpClient();
            var result = new List<KeyValuePair<string, string>>();

            bool hasMorePages = true;
            string nextPageUrl = url;

            while (hasMorePages)
            {
                string htmlContent = await httpClient.GetStringAsync(nextPageUrl);
                HtmlDocument htmlDoc = new HtmlDocument();
                htmlDoc.LoadHtml(htmlContent);

                var pricesInThisPageOfListHtml = htmlDoc.DocumentNode.SelectNodes(rowXPath);
                if (pricesInThisPageOfListHtml == null)
                    break;

                foreach (var item in pricesInThisPageOfListHtml)
                {
                    var dateNode = item.SelectSingleNode(dateXPath);
                    var priceNode = item.SelectSingleNode(priceXPath);
                    if (dateNode != null && priceNode != null)
                    {
                        string date = CalrenorDateTime.CorrectDate(dateNode.InnerText);
                        if (date.CompareTo(fromDate) >= 0 && date.CompareTo(toDate) <= 0)
                        {
                            string price = priceNode.InnerText.Trim();
                            result.Add(new KeyValuePair<string, string>(date, price));
                        }
                        else if (date.CompareTo(toDate) < 0)
                        {
                            // Reached only for a date outside the range that is before toDate,
                            // that is, before fromDate. The rest of this page and all later pages
                            // are skipped, whereas rows dated after toDate are just passed over.
                            hasMorePages = false;//فقط پردازش  در همین پیج
                            break;
                        }
                    }
                }

                var nextLinkNode = htmlDoc.DocumentNode.SelectSingleNode("//a[@id='DataTables_Table_0_next' and not(contains(@class, 'disabled'))]");
                if (nextLinkNode != null)
                {
                    nextPageUrl = nextLinkNode.GetAttributeValue("href", string.Empty);
                    if (string.IsNullOrEmpty(nextPageUrl))
                    {
                        // When the link has no href, the next URL is built from the scheme and
                        // host of the first URL plus the link's data-dt-idx value.
                        var baseUrl = new Uri(url).GetLeftPart(UriPartial.Authority);
                        nextPageUrl = baseUrl + "/" + nextLinkNode.GetAttributeValue("data-dt-idx", string.Empty);
                    }
                }
                else
                {
                    hasMorePages = false;
                }
            }

            return result;
        }



        #region Interface Members ILoggable
        /// <summary>
        /// Log entries for this type are filed under SALE, numbered by the list ID and described by
        /// the title; LogDocDate returns null.
        /// </summary>
        public virtual string LogSystem { get { return "SALE"; } }

        public virtual string LogDocTitle { get { return ResourceMgr.Instance().GetString("ليست قيمت"); } }

        public string LogDocDate { get { return null; } }

        public virtual long LogDocNo { get { return this.ID; } }

        public override string LogDescription { get { return this.Title; } }

        #endregion

        #region IValidatable Members
        /// <summary>
        /// Validate sets it back to -1, and only code inside this type can assign it.
        /// </summary>
        public int ErrorItemIndex { get; private set; } = -1;
        #endregion
    }
}
