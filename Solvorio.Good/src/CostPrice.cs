/*
 * Stores named cost price lists, each effective from a date and holding one material cost per
 * good, or per good and batch. New seeds a list with every active good once, CopyFrom clones a
 * stored list with costs scaled by a ratio, and Validate runs before every save, recording the
 * failing item in ErrorItemIndex. GetForDate finds the cost in force on a date, and CCostPriceItem
 * can work out its own cost from a bill of materials through a pricing delegate supplied by the
 * caller.
 */
using Solvorio.Common;
using Solvorio.Tree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Solvorio.Resource;

namespace Solvorio.Good
{
    public class CCostPrice : CPersistable, ILoggable
    {
        public string Name { get; set; }
        public string EffectiveDate { get; set; }
        public ISet<CCostPriceItem> Items { get; set; }

        public int ErrorItemIndex { get; private set; } = -1;

        public override void OnGetX(NHibernate.ISession dbs)
        {
            base.OnGetX(dbs);

            var count = Items?.Count;
            // Applies the same good-code sort and sorting permission that New sets on a fresh
            // list.
            var a = BindingSet<CCostPriceItem>.ConvertFrom(this.Items);
            a.ApplySort("GoodCodeText", ListSortDirection.Ascending);
            a.AllowSorting = true;
        }

        public static IList<CCostPrice> GetAllList()
        {
            DBSession dbs = new DBSession();
            try
            {
                return dbs.Session
                    .CreateQuery("From CCostPrice cb Order By cb.EffectiveDate desc")
                    .List<CCostPrice>();
            }
            finally
            {
                dbs.Close();
            }
        }

        public CCostPriceItem NewItem()
        {
            return new CCostPriceItem()
            {
                CostPrice = this
            };
        }

        /// <summary>
        /// چیزی را ذخیره نمی کند
        /// </summary>
        public static CCostPrice CopyFrom(CCostPrice xCostPrice, float xRatio)
        {
            // The source is reloaded by ID in its own session, so unsaved edits on xCostPrice are
            // not copied; a cost of 200 with ratio 1.1 becomes 220.
            CCostPrice result = CCostPrice.New(null);
            result.Items.Clear();
            DBSession dbs = new DBSession();
            foreach (var xItem in ((CCostPrice)dbs.Get(typeof(CCostPrice), xCostPrice.ID)).Items)
            {
                CCostPriceItem newItem = result.NewItem();
                newItem.Batch = xItem.Batch;
                newItem.Good = xItem.Good;
                newItem.MaterialCost = xItem.MaterialCost * xRatio;
                result.Items.Add(newItem);
            }
            dbs.Close();
            return result;
        }

        public static CCostPrice New(IGoodFactory goodFactory)
        {
            var result = new CCostPrice();
            result.Items = new BindingSet<CCostPriceItem>();

            if (goodFactory != null)
            {
                // Tracks IDs so a good returned more than once by the active-goods query gets only
                // one item.
                var addedIDs = new List<int>();
                foreach (IGood g in goodFactory.GetBizList(Condition.GetActiveCondition()))
                {
                    if (addedIDs.Contains(g.ID))
                        continue;
                    addedIDs.Add(g.ID);
                    CCostPriceItem newItem = result.NewItem();
                    newItem.Good = g;
                    result.Items.Add(newItem);
                }
            }

            var a = BindingSet<CCostPriceItem>.ConvertFrom(result.Items);
            a.ApplySort("GoodCodeText", ListSortDirection.Ascending);
            a.AllowSorting = true;

            return result;
        }

        public void Validate(DBSession dbs)
        {
            if (CalrenorOther.Empty(Name))
                throw new Exception(ResourceMgr.Instance().GetString("عنوان وارد نشده است"));

            if (!CalrenorDateTime.ValidDate(EffectiveDate))
                throw new Exception(ResourceMgr.Instance().GetString("تاريخ وارد نشده است"));

            if (Items.Count == 0)
                throw new Exception(ResourceMgr.Instance().GetString("اقلام وارد نشده است"));

            // Excluding this.ID lets an existing list be re-saved under its own name while still
            // blocking another list with that name.
            if (Exist<CCostPrice>(dbs,
                Condition.Merge(
                    Condition.Make("{0}.Name", Name),
                    Condition.MakeNumericNotEqual("{0}", this.ID)
                )
            ))
                throw new Exception(ResourceMgr.Instance().GetString("عنوان قبلا وارد شده است"));

            // Declared outside the try so the catch can report the failing position.
            int i = 0;
            try
            {
                var list = Items.ToList();
                for (i = 0; i < list.Count; i++)
                {
                    var item = list[i];
                    item.Validate(dbs);

                    // Each pair is compared once, and two items clash when both GoodID and BatchID
                    // agree, 0 meaning no batch. On a clash i moves to the later duplicate, so
                    // duplicates at positions 1 and 4 set ErrorItemIndex to 4.
                    for (int j = i+1; j < list.Count; j++)
                        if (list[j].GoodID == item.GoodID && list[j].BatchID == item.BatchID)
                        {
                            i = j;
                            throw new Exception(ResourceMgr.Instance().GetString("کالا در ليست تکراري است"));
                        }
                }
            }
            catch(Exception e)
            {
                // Indexes follow Items.ToList(); failures in the checks before the loop leave
                // ErrorItemIndex unchanged.
                ErrorItemIndex = i;
                throw e;
            }
        }

        public override void Save(DBSession dbs)
        {
            Validate(dbs);
            base.Save(dbs);
        }

        public double GetForDate(string xDate, int xGoodID, int xBarcodeID = 0)
        {
            DBSession dbs = new DBSession();
            try
            {
                return GetForDate(dbs, xDate, xGoodID, xBarcodeID);
            }
            finally
            {
                dbs.Close();
            }
        }

        public static double GetForDate(DBSession dbs, string xDate, int xGoodID, int xBarcodeID = 0)
        {
            // Returns 0 when neither a good nor a batch is given; when no price row matches,
            // GetValueOrDefault also yields 0.
            if (xGoodID <= 0 && xBarcodeID <= 0)
                return 0;

            // A missing or invalid date falls back to CalrenorDateTime.ShamsiToday.
            if (!CalrenorDateTime.ValidDate(xDate))
                xDate = CalrenorDateTime.ShamsiToday();

            // With a batch only that batch's prices count; otherwise only good-level rows with no
            // batch, so a batch price never answers a good-level query. The Order By is appended
            // to the condition text, putting the newest effective date first.
            var p = new QueryParam()
            {
                Select = "{0}.MaterialCost",
                Condition =
                    Condition.Merge(
                        Condition.Make("{0}.CostPrice.EffectiveDate", "", xDate),

                        ((xBarcodeID > 0)
                            ? Condition.MakeNumeric("{0}.Batch", xBarcodeID)
                            : Condition.Merge(
                                Condition.MakeNumeric("{0}.Good", xGoodID),
                                "{0}.Batch is null"))
                        + " Order By {0}.CostPrice.EffectiveDate Desc"
                    )
            };

            return Get<double?, CCostPriceItem>(dbs, p).GetValueOrDefault();
        }

        public virtual string LogSystem { get { return "GOOD"; } }
        public virtual string LogDocTitle { get { return ResourceMgr.Instance().GetString("قيمت تمام شده"); } }
        public string LogDocDate { get { return null; } }
        public virtual long LogDocNo { get { return ID; } }
        public override string LogDescription
        {
            get { return Name; }
        }
    }

    public class CCostPriceItem : CPersistable, ILoggable
    {
        /// <summary>
        /// Uses the list's EffectiveDate, so CostPrice must be set, as NewItem does. With BOM rows
        /// the cost is the sum of each component's Qty times its calc price, e.g. 2 × 10 plus 0.5 ×
        /// 40 gives 40; otherwise calc prices the item itself. The result is also stored in
        /// MaterialCost.
        /// </summary>
        public double CalcMatrialCost(DBSession dbs, CalcUnitAmount calc)
        {
            var bom = CBOM.GetForGood(dbs, GoodID, BarcodeID);
            if(bom != null && bom.Any())
            {
                MaterialCost = bom.Sum(x=> x.Qty*calc(dbs.Session, CostPrice.EffectiveDate, x.DetailGoodID, x.DetailBarcodeID));
            }
            else
            {
                MaterialCost = calc(dbs.Session, CostPrice.EffectiveDate, GoodID, BarcodeID);
            }
            return MaterialCost;
        }

        public void Validate(DBSession dbs)
        {
            if (this.Good == null)
                throw new Exception("کالا وارد نشده است".Translate());
        }
        public CCostPrice CostPrice { get; set; }
        public double MaterialCost { get; set; }
        public CBatch Batch { get; set; }
        public IGood Good { get; set; }

        public string GoodCodeText
        {
            get
            {
                return Good?.Code.ToString() ?? "";
            }
            set
            {
                // An empty value clears Good and Batch, and a non-empty value must parse as a
                // whole number or Convert.ToInt64 throws. A batch of another good is dropped, and
                // when barcodes are in use the first of the good's batches that has a barcode is
                // picked.
                DBSession dbs = new DBSession();
                this.Good = CalrenorOther.Empty(value) ? null : CGood.GetByCode(dbs, Convert.ToInt64(value));
                if (this.Good != null)
                {
                    if (Batch != null && this.Batch.GoodID != this.Good.ID)
                        Batch = null;
                    if (Batch == null && CGoodMgr.Instance().UseBarcode)
                        Batch = Good.Batches?.FirstOrDefault(b => !CalrenorOther.Empty(b.Barcode));
                }
                else
                    Batch = null;
                dbs.Close();
            }
        }

        public int GoodID
        {
            get { return Good?.ID ?? 0; }
            // Assigning an ID reloads the good through Get.
            set { Good = Get<IGood>(value); }
        }

        public long GoodCode
        {
            get { return Good?.Code ?? 0; }
        }

        public string GoodName
        { 
            get
            {
                if (Good != null)
                    return Good.Name;
                return "";
            }
        }

        public int BatchID
        {
            get { return Batch?.ID ?? 0; }
            set { Batch = Get<CBatch>(value); }
        }

        /// <summary>
        /// Reads and writes the same Batch as BatchID.
        /// </summary>
        public int BarcodeID
        {
            get { return Batch?.ID ?? 0; }
            set { Batch = Get<CBatch>(value); }
        }

        public string BarcodeText
        {
            get
            {
                // Goods with HasExpireDate are identified by batch ID and the rest by the stored
                // Barcode, as in CBatch.GetGoods.
                if(Batch != null)
                {
                    if(!Batch.Good.HasExpireDate)
                        return Batch.Barcode;
                    else
                        return Convert.ToString(Batch.ID);
                }
                else
                    return "";
            }
            set
            {
                // Single quotes are doubled so the value fits inside the quoted literals. The
                // query matches either reading, and the filter keeps only the batch whose good
                // calls for it: "123" as the ID of an expire-dated good's batch, or as the Barcode
                // of another good's batch.
                var escaped = value?.Replace("'", "''");
                var batches = GetList<CBatch>(
                    "Cast({0}.ID As String)='" + escaped + "' Or {0}.Barcode = '" + escaped + "'", false); 
                Batch = batches.FirstOrDefault(b => b.Good.HasExpireDate && b.ID.ToString() == value || !b.Good.HasExpireDate && b.Barcode == value);
                if(Batch != null)
                    GoodCodeText = Convert.ToString(Batch.Good?.Code);
            }
        }

        public virtual string LogSystem { get { return "GOOD"; } }
        public virtual string LogDocTitle { get { return "بهاي تمام شده".Translate(); } }
        public string LogDocDate { get { return null; } }
        public virtual long LogDocNo { get { return ID; } }
        public override string LogDescription
        {
            // A good named "Flour" with cost 12.5 gives "Flour - 12.5".
            get { return this.Good?.Name + " - " + MaterialCost.ToString(); }
        }
    }
}
