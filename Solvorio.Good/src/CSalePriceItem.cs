/*
 * Represents one priced line of a sale-price list for a good, optionally tied to a batch, and
 * converts it to and from a keyed ViewModel. GetList loads the stored lines for a good and can add
 * unsaved placeholder lines for price lists that have none. ViewModelToSalePriceItem rebuilds an
 * entity from a ViewModel, while setters such as BarcodeText and GoodCodeText look up the related
 * batch and good and keep the two matched. Discount helpers derive display strings from UnitPrice,
 * DiscountAmount and DiscountType, and Save runs the base validation before storing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Good
{
    [GetOrNew("SalePrice,Good", "UnitPrice", EGetOrNewConflictOptions.GetFirstOverwriteOthers, EGetOrNewMatchOptions.MatchAll)]
    public class CSalePriceItem : CPersistable
    {
        /// <summary>
        /// A null or new good skips the query and starts from an empty list. Stored rows come
        /// ordered with non-idle price lists first (a null IsIdle counts as 0), then the newest
        /// FromDate, then the highest price-list ID. The limit applies only to the query, so
        /// placeholders can push the count past it.
        /// </summary>
        public static IList<CSalePriceItem> GetList(IGood xGood, int? limit = null,
        bool addNewItemForNotExistSalePrice = false)
        {
            var res = xGood != null && !xGood.IsNew ?
                CPersistable.GetList<CSalePriceItem>(new QueryParam
                {
                    Limit = limit,
                    Condition = Condition.MakeNumeric("{0}.Good", xGood.ID, true) + " order by isnull({0}.SalePrice.IsIdle,0),{0}.FromDate desc, {0}.SalePrice.ID Desc",
                }, true)
                : new List<CSalePriceItem>();
            if (xGood != null && addNewItemForNotExistSalePrice)
            {
                var salePrices = CSalePrice.GetList(true, "{0}.IsIdle, {0}.Title");
                if (salePrices != null && salePrices.Any())
                {
                    foreach (var sp in salePrices)
                    {
                        var noItem = new List<CSalePriceItem>();

                        // With batches, one placeholder is made per barcoded batch that has no
                        // item under this price list. Batches without a barcode never get one. For
                        // example, two barcoded batches with one already priced under list A yield
                        // one new item for A.
                        if (xGood.Batches.Any())
                        {
                            noItem.AddRange(xGood.Batches.Where(b =>!b.Barcode.Empty() &&
                                !res.Any(i => sp.ID == i.SalePrice.ID && i.BatchID == b.ID)
                            )
                                .Select(b =>
                                {
                                    var spi = sp.NewItem();
                                    spi.Good = xGood;
                                    spi.Batch = b;
                                    return spi;
                                }
                            ));
                        }
                        else if (res.All(i => sp.ID != i.SalePrice.ID))
                        {
                            var spi = sp.NewItem();
                            spi.Good = xGood;
                            noItem.Add(spi);
                        }


                        // Placeholders are staged in noItem and appended only after the checks, so
                        // the existence tests for a price list see only items that were in res
                        // beforehand.
                        foreach (var item in noItem)
                        {
                            res.Add(item);
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// GoodCodeText is "code-name" only when a name is given, otherwise empty; code 12 and name
        /// X give "12-X". These keys are the ones ViewModelToSalePriceItem reads back.
        /// </summary>
        public static ViewModel CreateViewModel(
            int id = 0, int salePriceID = 0, string salePriceTitle = "", int goodID = 0, float goodCode = 0, string goodName = "",
            int batchID = 0, int barcodeID = 0, string barcodeText = "", double unitPrice = 0, double discountAmount = 0, EDiscountType discountType = EDiscountType.Percent, string discountTypeChar = "", bool isModified = true, string fromDate = "")
        {
            var res = new ViewModel();
            res.Add("ID", id);
            res.Add("SalePriceID", salePriceID);
            res.Add("SalePriceTitle", salePriceTitle);
            res.Add("GoodID", goodID);
            res.Add("GoodCode", goodCode);
            res.Add("GoodCodeText", !goodName.Empty() ? goodCode.ToString() + "-" + goodName : "");
            res.Add("GoodName", goodName);
            res.Add("BatchID", batchID);
            res.Add("BarcodeID", barcodeID);
            res.Add("BarcodeText", barcodeText);
            res.Add("UnitPrice", unitPrice);
            res.Add("DiscountAmount", discountAmount);
            res.Add("DiscountType", discountType);
            res.Add("DiscountTypeChar", discountTypeChar);
            res.Add("IsModified", isModified);
            res.Add("FromDate", fromDate);
            return res;
        }

        /// <summary>
        /// When barcodes are in use, the good is reloaded by ID and its first barcoded batch is
        /// taken. The barcode text is the batch ID for goods with expiry dates and the batch
        /// barcode otherwise, the same rule the BarcodeText getter uses.
        /// </summary>
        public static ViewModel NewItem(CSalePrice xSalePrice, IGood xGood)
        {
            var batchId = 0;
            var barcode = "";
            if (CGoodMgr.Instance().UseBarcode)
            {
                xGood = GetX<CGood>(xGood.ID);
                var batch = xGood.Batches?.FirstOrDefault(b => !b.Barcode.Empty());
                batchId = batch?.ID ?? 0;
                barcode = batch == null ? "" : batch.Good.HasExpireDate ? Convert.ToString(batch.ID) : batch.Barcode;
            }
            return CreateViewModel(salePriceID: xSalePrice?.ID ?? 0, salePriceTitle: xSalePrice?.Title,
                goodID: xGood?.ID ?? 0, goodCode: xGood?.Code ?? 0, goodName: xGood?.Name,
                batchID: batchId, barcodeText: barcode, isModified: true,
                discountType: EDiscountType.Percent,
                discountTypeChar: EDiscountType.Percent.GetEnumDescription());
        }

        /// <summary>
        /// Arguments are positional in CreateViewModel's parameter order, so reordering those
        /// parameters changes the mapping.
        /// </summary>
        public ViewModel ToViewModel() => CreateViewModel(ID, SalePriceID, SalePriceTitle, GoodID, GoodCode, GoodName,
            BatchID, BarcodeID, BarcodeText, UnitPrice,
            DiscountAmount, DiscountType, DiscountTypeChar, IsModified, FromDate);

        public static CSalePriceItem ViewModelToSalePriceItem(ViewModel xViewModel)
        {
            if (xViewModel == null) return new CSalePriceItem();
            // Missing keys fall back to 0, false or empty, and null values parse as zero.
            // Non-numeric text in ID, GoodID, BatchID, UnitPrice or DiscountAmount throws from
            // int.Parse or double.Parse.
            var id = xViewModel.ContainsKey("ID") ? int.Parse(xViewModel["ID"]?.ToString() ?? "0") : 0;
            // A nonzero ID loads the stored item. Its price list stays unchanged when SalePriceID
            // is absent or names no known title.
            var xSalePriceItem = id == 0 ? new CSalePriceItem() : Get<CSalePriceItem>(id);
            xSalePriceItem.IsModified = xViewModel.ContainsKey("IsModified") ? bool.Parse(xViewModel["IsModified"]?.ToString() ?? "false") : false;
            if (xViewModel.ContainsKey("SalePriceID"))
            {
                var spid = xViewModel["SalePriceID"]?.ToString();
                int i;

                // Non-numeric text is treated as a price-list title and must match exactly. The
                // first match wins.
                if (!int.TryParse(spid, out i))
                {
                    foreach (var row in CSalePrice.GetList(false, "{0}.IsIdle, {0}.Title"))
                    {
                        if (row.Title == spid)
                        {
                            xSalePriceItem.SalePriceID = row.ID;
                            break;
                        }
                    }
                }
                else
                {
                    xSalePriceItem.SalePriceID = int.Parse(spid ?? "0");
                }
            }
            // Order matters here. GoodID sets Good, BatchID sets Batch, then a non-empty
            // BarcodeText may replace Batch and reset Good through GoodCodeText. An empty
            // BarcodeText keeps the batch from BatchID.
            xSalePriceItem.GoodID = xViewModel.ContainsKey("GoodID") ? int.Parse(xViewModel["GoodID"]?.ToString() ?? "0") : 0;
            xSalePriceItem.BatchID = xViewModel.ContainsKey("BatchID") ? int.Parse(xViewModel["BatchID"]?.ToString() ?? "0") : 0;
            xSalePriceItem.BarcodeText = xViewModel.ContainsKey("BarcodeText") ? xViewModel["BarcodeText"]?.ToString() ?? "" : "";
            xSalePriceItem.UnitPrice = xViewModel.ContainsKey("UnitPrice") ? double.Parse(xViewModel["UnitPrice"]?.ToString() ?? "0") : 0;
            xSalePriceItem.DiscountAmount = xViewModel.ContainsKey("DiscountAmount") ? double.Parse(xViewModel["DiscountAmount"]?.ToString() ?? "0") : 0;
            // A null value becomes Percent. An absent key gives the enum's zero value.
            xSalePriceItem.DiscountType = xViewModel.ContainsKey("DiscountType") ? (EDiscountType)(xViewModel["DiscountType"] ?? EDiscountType.Percent) : 0;
            xSalePriceItem.FromDate = xViewModel.ContainsKey("FromDate") ? (xViewModel["FromDate"] == null ? "" : xViewModel["FromDate"].ToString() ?? "") : "";
            return xSalePriceItem;
        }

        public CSalePrice SalePrice { get; set; }

        public int SalePriceID
        {
            get { return SalePrice?.ID ?? 0; }
            set { SalePrice = Get<CSalePrice>(value); }
        }

        public string SalePriceTitle
        {
            get { return SalePrice != null ? SalePrice.Title : ""; }
        }

        public bool IsModified { get; set; }

        public string FromDate { get; set; }

        public IGood Good { get; set; }

        /// <summary>
        /// The code is read as Int64, so non-numeric text throws. Empty text clears both Good and
        /// Batch.
        /// </summary>
        public string GoodCodeText
        {
            get { return Good?.Code.ToString() ?? ""; }
            set
            {
                // The lookup and the detail load through OnGetX share one session, which is closed
                // once Batch has been settled.
                var dbs = new DBSession(false, true);
                Good = value.Empty() ? null : CGood.GetByCode(dbs, Convert.ToInt64(value));
                if (Good != null)
                {
                    ((CGood)Good).OnGetX(dbs.Session);
                    // Dropping a batch from another good keeps Batch and Good consistent before a
                    // replacement is picked.
                    if (Batch != null && Batch.GoodID != Good.ID) Batch = null;
                    if (Batch == null && CGoodMgr.Instance().UseBarcode)
                    {
                        Batch = Good.Batches?.FirstOrDefault(b => !b.Barcode.Empty());
                    }
                }
                else Batch = null;
                dbs.Close();
            }
        }

        public int GoodID
        {
            get
            {
                return Good?.ID ?? 0;
            }
            set { Good = Get<IGood>(value); }
        }

        public long GoodCode { get { return Good?.Code ?? 0; } }

        public string GoodName
        {
            get { return Good != null ? Good.Name : ""; }
        }

        public bool GoodIsActive
        {
            // Without a good this reports false.
            get { return !Good?.IsIdle ?? false; }
        }

        public CBatch Batch { get; set; }

        public int BatchID
        {
            get { return Batch?.ID ?? 0; }
            set { Batch = Get<CBatch>(value); }
        }

        /// <summary>
        /// This is an alias of BatchID; both read and write the same Batch.
        /// </summary>
        public int BarcodeID
        {
            get { return Batch?.ID ?? 0; }
            set { Batch = Get<CBatch>(value); }
        }

        /// <summary>
        /// The getter prefers ExpireDate and falls back to ExpireMDate. The setter changes Batch
        /// only for goods with expiry dates, picking the batch whose either date equals the text.
        /// Quotes are doubled for the SQL literal.
        /// </summary>
        public string ExpireDateText
        {
            get { return Batch?.ExpireDate ?? Batch?.ExpireMDate; }
            set
            {
                var safeValue = value?.Replace("'", "''");
                Batch = Good != null ? Good.HasExpireDate ? 
                    CBatch.Get(Good, Condition.MergeOr(("{0}.ExpireDate='" + safeValue + "'"), ("{0}.ExpireMDate='" + safeValue + "'"))) :
                    Batch : Batch;
            }
        }

        public string BarcodeText
        {
            get
            {
                return Batch != null ? (Batch.Good.HasExpireDate ? Convert.ToString(Batch.ID) : Batch.Barcode) : "";
            }
            set
            {
                // Empty input leaves the current batch untouched.
                if (value.Empty()) return;
                var safeValue = value.Replace("'", "''");
                var batchList = GetList<CBatch>(("Cast({0}.ID As String)='" + safeValue + "' Or {0}.Barcode = '" + safeValue + "'"), false);
                // The query matches ID or barcode, and the filter keeps only the form valid for
                // the good's type. An ID typed for a good without expiry dates therefore does not
                // match, and no match sets Batch to null.
                Batch = batchList.FirstOrDefault(b =>
                    (b.Good.HasExpireDate && b.ID.ToString() == value) ||
                    (!b.Good.HasExpireDate && b.Barcode == value)
                );
                // Good is re-resolved from the batch's code, and GoodCodeText keeps this batch
                // because it belongs to the same good.
                if (Batch != null) GoodCodeText = Convert.ToString(Batch.Good?.Code);
            }
        }

        public double UnitPrice { get; set; }

        public EDiscountType DiscountType { get; set; }

        public string DiscountTypeChar
        {
            get { return DiscountType.GetEnumDescription(); }
        }

        /// <summary>
        /// This is empty when either the amount or the price is zero. A Percent discount shows its
        /// description character before the amount. Any other type is treated as an amount and
        /// converted, so UnitPrice 2000 with DiscountAmount 300 gives "%15".
        /// </summary>
        public string DiscountInPercentStr {
            get
            {
                if (DiscountAmount == 0) return "";
                if (UnitPrice == 0) return "";
                if (DiscountType == EDiscountType.Percent) return (DiscountTypeChar+DiscountAmount).ToString();
                return "%" + (Math.Round((DiscountAmount / UnitPrice) * 100)).ToString();
            }
        }

        public string UnitPriceAfterDiscount {
            get
            {
                // Percent: 2000 at 10 gives 1800. Other types subtract directly: 2000 minus 300
                // gives 1700. The result is empty when the rounded price equals UnitPrice, for
                // example with no discount.
                var pp = Math.Round(DiscountType == EDiscountType.Percent ? UnitPrice - ((UnitPrice * DiscountAmount) / 100.0) : UnitPrice - DiscountAmount); 
                if (pp == UnitPrice) return "";
                return pp.fnts(-1); 
            }
        }

        public double DiscountAmount { get; set; }

        /// <summary>
        /// The good must be set, goods with expiry dates need an expiry text, and only Percent
        /// discounts are range-checked, inclusive of 0 and 100.
        /// </summary>
        public void Validate(DBSession dbs)
        {
            if (Good == null) throw new Exception("کالا وارد نشده است".Translate());
            if (Good.HasExpireDate && ExpireDateText.Empty()) throw new Exception("انقضا وارد نشده است".Translate());
            if (DiscountType == EDiscountType.Percent)
            {
                if (DiscountAmount > 100 || DiscountAmount < 0)
                    throw new Exception("درصد تخفيف نامعتبر است".Translate());
            }
        }

        /// <summary>
        /// A translated fallback is returned when the enum value has no description.
        /// </summary>
        public static string GetFarsiDiscountType(int i)
        {
            var note = ((EDiscountType)i).GetEnumDescription();
            return !note.Empty() ? note : "نا مشخص".Translate();
        }

        /// <summary>
        /// Cycles Percent, Amount, Count, Ashantyvn and back to Percent. Any other value maps to
        /// Percent.
        /// </summary>
        public static EDiscountType ChangeDiscountType(EDiscountType xDiscountType)
        {
            switch (xDiscountType)
            {
                case EDiscountType.Percent: return EDiscountType.Amount;
                case EDiscountType.Amount: return EDiscountType.Count;
                case EDiscountType.Count: return EDiscountType.Ashantyvn;
                case EDiscountType.Ashantyvn: return EDiscountType.Percent;
            }
            return EDiscountType.Percent;
        }

        /// <summary>
        /// The copy is shallow, so Good, Batch and SalePrice references are shared with the source.
        /// </summary>
        public CSalePriceItem Clone()
        {
            return (CSalePriceItem)MemberwiseClone();
        }
        /// <summary>
        /// The base validation runs first, and an exception there prevents the store.
        /// </summary>
        public override void Save()
        {
            ((CPersistable)this).Validate(true);
            base.Save();
        }
    }
}
