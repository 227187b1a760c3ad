/*
 * Represents one bill-of-materials row: a parent good and optional batch, a component ("detail")
 * good and optional batch, and the quantity of the component used. It moves these rows between the
 * persistence layer and key/value view models for a grid. Text setters for good codes and barcodes
 * turn user input into entities through short-lived database sessions, and keep each batch
 * consistent with its good. Barcode text follows one rule throughout: goods with an expiry date
 * show the batch ID, other goods show the batch's barcode. SaveItems checks a whole list against
 * itself and against the stored rows, then deletes removed rows and saves the rest in one session,
 * committing only when every step succeeds.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Resource;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Solvorio.Good
{
    /// <summary>
    /// ID, loading and saving come from CPersistable; the ILoggable members near the end supply
    /// labels for logging.
    /// </summary>
    public class CBOM : CPersistable, ILoggable
    {
        public IGood Good { get; set; }
        public bool IsModified { get; set; }

        /// <summary>
        /// Assigning an ID reloads Good through CPersistable.Get and replaces any good already set;
        /// reading gives 0 when no good is set.
        /// </summary>
        public int GoodID
        {
            get { return Good?.ID ?? 0; }
            set { Good = CPersistable.Get<IGood>(value); }
        }

        public long GoodCode
        {
            get { return Good?.Code ?? 0; }
        }

        public string GoodName
        {
            get { return Good != null ? Good.Name : ""; }
        }

        public CBatch Batch { get; set; }

        public int BatchID
        {
            get { return Batch?.ID ?? 0; }
            set { Batch = CPersistable.Get<CBatch>(value); }
        }

        /// <summary>
        /// Reads and writes the same Batch as BatchID, so the two always report the same value.
        /// </summary>
        public int BarcodeID
        {
            get { return Batch?.ID ?? 0; }
            set { Batch = CPersistable.Get<CBatch>(value); }
        }

        public string BarcodeText
        {
            // For example, batch 42 of a good with an expiry date reads as "42", while a batch of
            // a good without one reads as its Barcode; no batch reads as an empty string.
            get { return Batch != null ? (Batch.Good.HasExpireDate ? Convert.ToString(Batch.ID) : Batch.Barcode) : ""; }
            set
            {
                // Single quotes are doubled because the value is concatenated into the query text;
                // the in-memory match below still compares against the original input.
                var safeValue = value?.Replace("'", "''");
                // Fetches every batch whose ID as text, or whose barcode, equals the input, so one
                // input can return both an expiring batch matched by ID and another batch matched
                // by barcode.
                var batches = CPersistable.GetList<CBatch>("Cast({0}.ID As String)='" + safeValue + "'" + " Or " + "{0}.Barcode = '" + safeValue + "'", false);
                // Narrows the candidates with the getter's rule. Input "42" picks batch 42 only if
                // its good has an expiry date, or a batch with barcode "42" only if its good has
                // none. With no match, Batch becomes null.
                Batch = batches.FirstOrDefault(b => (b.Good.HasExpireDate && b.ID.ToString() == value) || (!b.Good.HasExpireDate && b.Barcode == value));
                // Reloads Good from the found batch's good code; because the batch belongs to that
                // good, the GoodCodeText setter keeps it attached.
                if (Batch != null)
                    GoodCodeText = Convert.ToString(Batch.Good?.Code);
            }
        }

        /// <summary>
        /// The getter gives only the bare code, while the view models store GoodCodeText as
        /// "code-name".
        /// </summary>
        public string GoodCodeText
        {
            get { return Good?.Code.ToString() ?? ""; }
            set
            {
                // The lookup uses its own session, closed in finally on every path, including the
                // early return and a FormatException from Convert.ToInt64 on non-numeric text.
                var xDbs = new DBSession(false, true);

                try
                {
                    // Empty text clears Good, and the else branch then clears Batch too.
                    Good = value.Empty() ? null : CGood.GetByCode(xDbs, Convert.ToInt64(value));
                    if (Good != null)
                    {
                        // A batch that belongs to a different good is dropped when the good
                        // changes.
                        if (Batch != null && Batch.GoodID != Good.ID)
                            Batch = null;
                        // With barcodes enabled, a missing batch defaults to the good's first
                        // batch that has a barcode, and stays null if none has one.
                        if (Batch == null && CGoodMgr.Instance().UseBarcode)
                        {
                            Batch = Good.Batches.FirstOrDefault(b => !b.Barcode.Empty());
                            return;
                        }
                    }
                    else Batch = null;
                }
                finally
                {
                    xDbs.Close();
                }
            }
        }

        public IGood DetailGood { get; set; }

        public int DetailGoodID
        {
            get { return DetailGood?.ID ?? 0; }
            set { DetailGood = CPersistable.Get<IGood>(value); }
        }

        public long DetailGoodCode
        {
            get { return DetailGood?.Code ?? 0; }
        }
        public string DetailGoodName
        {
            get { return DetailGood != null ? DetailGood.Name : ""; }
        }

        public CBatch DetailBatch { get; set; }

        public int DetailBatchID
        {
            get { return DetailBatch?.ID ?? 0; }
            set { DetailBatch = CPersistable.Get<CBatch>(value); }
        }

        public int DetailBarcodeID
        {
            get { return DetailBatch?.ID ?? 0; }
            set { DetailBatch = CPersistable.Get<CBatch>(value); }
        }

        public string DetailBarcodeText
        {
            get { return DetailBatch != null ? (DetailBatch.Good.HasExpireDate ? Convert.ToString(DetailBatch.ID) : DetailBatch.Barcode) : ""; }
            set
            {
                var safeValue = value?.Replace("'", "''");
                // Same lookup as BarcodeText, applied to the component side and resolving
                // DetailGood through DetailGoodCodeText.
                var batches = CPersistable.GetList<CBatch>("Cast({0}.ID As String)='" + safeValue + "'" + " Or " + "{0}.Barcode = '" + safeValue + "'", false);
                DetailBatch = batches.FirstOrDefault(b => (b.Good.HasExpireDate && b.ID.ToString() == value) || (!b.Good.HasExpireDate && b.Barcode == value));
                if (DetailBatch != null)
                    DetailGoodCodeText = Convert.ToString(DetailBatch.Good?.Code);
            }
        }

        public string DetailGoodCodeText
        {
            get { return DetailGood?.Code.ToString() ?? ""; }
            set
            {
                var dbs = new DBSession(false, true);
                try
                {
                    // Works like the GoodCodeText setter, but also calls OnGetX on the loaded
                    // detail good with this session before the session is closed.
                    DetailGood = value.Empty() ? null : CGood.GetByCode(dbs, Convert.ToInt64(value));
                    ((IPersistable)DetailGood)?.OnGetX(dbs.Session);
                    if (DetailGood != null)
                    {
                        if (DetailBatch != null && DetailBatch.GoodID != DetailGood.ID)
                            DetailBatch = null;
                        if (DetailBatch == null && CGoodMgr.Instance().UseBarcode)
                        {
                            DetailBatch = DetailGood.Batches.FirstOrDefault(b => !b.Barcode.Empty());
                            return;
                        }
                    }
                    else DetailBatch = null;
                }
                finally
                {
                    dbs.Close();
                }
            }
        }

        /// <summary>
        /// Always derived from DetailGood's unit; anything assigned here is discarded.
        /// </summary>
        public CGoodUnit Unit
        {
            get { return DetailGood?.Unit; }
            set { }
        }
        public string UnitName
        {
            get { return Unit?.Name ?? ""; }
        }

        public CPacking Packing { get; set; }
        public int PackingID { get { return Packing?.ID ?? 0; } set { Packing = Get<CPacking>(value); } }
        public string PackingName { get { return Packing?.Name ?? ""; } }

        /// <summary>
        /// Amount of the detail good in the parent good; Validate rejects exactly 0 but lets other
        /// values through.
        /// </summary>
        public double Qty { get; set; }
        /// <summary>
        /// The Shamsi date from which the bill applies (the sale's raw-material issue takes the latest one).
        /// </summary>
        public string EffectiveDate { get; set; }

        /// <summary>
        /// Builds the grid row from plain values, so callers can create rows without loaded
        /// entities; every key is always present, with defaults for omitted arguments.
        /// </summary>
        public static ViewModel CreateViewModel(int id = 0, double qty = 0, bool isModified = true,
            int goodID = 0, long goodCode = 0, string goodName = "", int batchID = 0, int barcodeID = 0, string barcodeText = "",
            int detailGoodID = 0, long detailGoodCode = 0, string detailGoodName = "", int detailBatchID = 0, int detailBarcodeID = 0, string detailBarcodeText = "", string unitName = "")
        {
            var viewModel = new ViewModel();
            viewModel.Add("ID", id);
            viewModel.Add("Qty", qty);
            viewModel.Add("IsModified", isModified);
            viewModel.Add("GoodID", goodID);
            viewModel.Add("GoodCode", goodCode);
            // Code 1205 with name "Flour" gives "1205-Flour"; an empty name gives an empty text
            // even when a code is passed.
            viewModel.Add("GoodCodeText", !goodName.Empty() ? goodCode.ToString() + "-" + goodName : "");
            viewModel.Add("GoodName", goodName);
            viewModel.Add("BatchID", batchID);
            viewModel.Add("BarcodeID", barcodeID);
            viewModel.Add("BarcodeText", barcodeText);
            viewModel.Add("DetailGoodID", detailGoodID);
            viewModel.Add("DetailGoodCode", detailGoodCode);
            viewModel.Add("DetailGoodCodeText", !detailGoodName.Empty() ? detailGoodCode.ToString() + "-" + detailGoodName : "");
            viewModel.Add("DetailGoodName", detailGoodName);
            viewModel.Add("DetailBatchID", detailBatchID);
            viewModel.Add("DetailBarcodeID", detailBarcodeID);
            viewModel.Add("DetailBarcodeText", detailBarcodeText);
            viewModel.Add("UnitName", unitName);
            return viewModel;
        }

        public ViewModel ToViewModel()
        {
            return CreateViewModel(ID, Qty, IsModified, GoodID, GoodCode, GoodName, BatchID, BarcodeID, BarcodeText, DetailGoodID, DetailGoodCode, DetailGoodName, DetailBatchID, DetailBarcodeID, DetailBarcodeText, UnitName);
        }

        /// <summary>
        /// Rebuilds a row from a grid view model: ID 0 makes a new object, any other ID loads the
        /// stored row and overwrites its fields. Missing keys fall back to 0, false or an empty
        /// string, and non-numeric text makes Parse throw.
        /// </summary>
        public static CBOM ViewModelToBOM(ViewModel xViewModel)
        {
            if (xViewModel == null)
                return new CBOM();

            var id = xViewModel.ContainsKey("ID") ? int.Parse(xViewModel["ID"]?.ToString() ?? "0") : 0;
            var bom = id == 0 ? new CBOM() : Get<CBOM>(id);

            bom.IsModified = xViewModel.ContainsKey("IsModified") ? bool.Parse(xViewModel["IsModified"]?.ToString() ?? "false") : false;
            bom.GoodID = xViewModel.ContainsKey("GoodID") ? int.Parse(xViewModel["GoodID"]?.ToString() ?? "0") : 0;
            bom.BatchID = xViewModel.ContainsKey("BatchID") ? int.Parse(xViewModel["BatchID"]?.ToString() ?? "0") : 0;
            // Runs after BatchID, so the barcode lookup replaces the batch set from BatchID and
            // can also reload Good from the found batch.
            bom.BarcodeText = xViewModel.ContainsKey("BarcodeText") ? xViewModel["BarcodeText"]?.ToString() ?? "" : "";

            bom.DetailGoodID = xViewModel.ContainsKey("DetailGoodID") ? int.Parse(xViewModel["DetailGoodID"]?.ToString() ?? "0") : 0;
            bom.DetailBatchID = xViewModel.ContainsKey("DetailBatchID") ? int.Parse(xViewModel["DetailBatchID"]?.ToString() ?? "0") : 0;
            bom.DetailBarcodeText = xViewModel.ContainsKey("DetailBarcodeText") ? xViewModel["DetailBarcodeText"]?.ToString() ?? "" : "";

            // double.Parse without a format provider reads the value using the current culture.
            bom.Qty = xViewModel.ContainsKey("Qty") ? double.Parse(xViewModel["Qty"]?.ToString() ?? "0") : 0;

            return bom;
        }

        /// <summary>
        /// ErrorItemIndex is reset first; each failure throws an Exception whose message passes
        /// through ResourceMgr.
        /// </summary>
        public void Validate(List<CBOM> bsItems)
        {
            ErrorItemIndex = -1;

            if (Good == null)
                throw new Exception(ResourceMgr.Instance().GetString("کالاي كل وارد نشده است"));

            if (DetailGood == null)
                throw new Exception(ResourceMgr.Instance().GetString("کالاي جز وارد نشده است"));

            // A row whose component is the parent good itself is rejected.
            if (DetailGood?.ID == Good?.ID)
                throw new Exception(ResourceMgr.Instance().GetString("کالاي كل و كالاي جز وارد شده، يكسان است"));

            // Any two rows in bsItems with different IDs but the same parent good and the same
            // component good make this throw; rows that share an ID count as the same row here.
            foreach (var item in bsItems)
                if (bsItems.Any(ii => ii.ID != item.ID && ii.Good?.ID == item.GoodID && ii.DetailGood != null && (ii.DetailGood.ID == (item.DetailGood?.ID ?? 0))))
                    throw new Exception(ResourceMgr.Instance().GetString("کالاي '" + item.DetailGood.Name + "' در ليست مواد تشکیل دهنده کالاي كل '" + item.Good.Name + "' تکراري است"));

            if(Qty == 0)
                throw new Exception(ResourceMgr.Instance().GetString("مقدار كالاي '" + DetailGood?.Name + "' در اجزاي كالاي '" + Good?.Name + "' نامشخص است"));
        }

        public static CBOM New()
        {
            return new CBOM();
        }

        /// <summary>
        /// Opens its own session through CalrenorOther and delegates to the ISession overload.
        /// </summary>
        public static IList<CBOM> GetForGood(int xGoodID, int xBarcodeID = 0)
        {
            return CalrenorOther.RunWithDBISession(s => GetForGood(s, xGoodID, xBarcodeID), true);
        }

        public static IList<CBOM> GetForGood(DBSession dbs, int xGoodID, int xBarcodeID = 0)
        {
            return GetForGood(dbs.Session, xGoodID, xBarcodeID);
        }

        public static IList<CBOM> GetForGood(ISession s, int xGoodID, int xBarcodeID = 0)
        {
            // With neither a good nor a batch given, the result is null rather than an empty list.
            if (xGoodID <= 0 && xBarcodeID <= 0)
                return null;

            // A positive batch ID filters on the batch alone and ignores xGoodID; otherwise rows
            // of the good with no batch are taken, ordered by good name in descending order.
            var queryParam = new QueryParam
            {
                Condition = Condition.Merge(xBarcodeID > 0
                    ? Condition.MakeNumeric("{0}.Batch", xBarcodeID)
                    : Condition.Merge(Condition.MakeNumeric("{0}.Good", xGoodID), "{0}.Batch is null")
                        + " Order By {0}.Good.Name Desc")
            };
            var data = (IList<CBOM>)GetList<CBOM>(s, queryParam, false);
            if (data == null) return null;
            // Returns a copy of the fetched list.
            return data.ToList();
        }

        /// <summary>
        /// Loads grid rows with a projection query instead of full entities, then fills in the text
        /// columns that the grid shows but the query does not return.
        /// </summary>
        public static async Task<IList<ViewModel>> GetListAsync(string xCnd = "")
        {
            var select = @"{0}.ID as ID,
                               {0}.Qty as Qty,
                               ISNULL(good.Name, '')+'' as GoodName,
                              ISNULL(detailGood.Name, '')+'' as DetailGoodName,
                              good.Code as GoodCode,
                              detailGood.Code as DetailGoodCode,
                              good.ID as GoodID,
                              detailGood.ID as DetailGoodID,
                              unit.Name as UnitName";
            var join = @"LEFT JOIN {0}.Good good
                          LEFT JOIN {0}.DetailGood detailGood
                          LEFT JOIN detailGood.Unit unit";
            // The batch columns and joins are added only when barcodes are enabled, and the
            // per-row step below reads them only under the same setting.
            if (CGoodMgr.Instance().UseBarcode)
            {
                select += @", ISNULL(batch.ID, 0)+0 as BatchID,
                            ISNULL(batch.Barcode, '')+'' as Barcode,
                            ISNULL(detailBatch.ID, 0)+0 as DetailBatchID,
                            ISNULL(detailBatch.Barcode, '')+'' as DetailBarcode,
                            ISNULL(batchGood.HasExpireDate, 0)+0 as HasExpireDate,
                            ISNULL(detailbatchGood.HasExpireDate, 0)+0 as HasDetailExpireDate";
                join += @" LEFT JOIN {0}.Batch batch
                         LEFT JOIN {0}.DetailBatch detailBatch
                         LEFT JOIN batch.Good batchGood
                         LEFT JOIN detailBatch.Good detailbatchGood";
            }

            // xCnd is placed directly before the ORDER BY clause, so it must be a complete
            // condition or empty.
            var queryParam = new QueryParam
            {
                Select = select,
                Join = join,
                Condition = xCnd + " ORDER BY good.Code, detailGood.Code"
            };

            var result = await GetListAsync<ViewModel, CBOM>(queryParam, false);

            // Each lambda does its work synchronously and returns a completed task, so every row
            // has been updated in place by the time the await finishes.
            await Task.WhenAll(result.Select(item =>
            {
                item["GoodCodeText"] = string.Format("{0}-{1}", item["GoodCode"], item["GoodName"]);
                item["DetailGoodCodeText"] = string.Format("{0}-{1}", item["DetailGoodCode"], item["DetailGoodName"]);
                item["IsModified"] = false;

                item["UnitName"] = item["UnitName"];
                if (CGoodMgr.Instance().UseBarcode)
                {
                    var batchID = int.Parse(item["BatchID"].ToString());
                    var batchStr = item["Barcode"].ToString();
                    var isBatchExpireable = Convert.ToInt32(item["HasExpireDate"] ?? 0) != 0;
                    // Same rule as the BarcodeText getter; a batch ID of 0 from the ISNULL default
                    // gives an empty text.
                    item["BarcodeText"] = batchID == 0 ? "" : (isBatchExpireable ? batchID.ToString() : batchStr);

                    var detailBatchID = int.Parse(item["DetailBatchID"].ToString());
                    var detailBatchStr = item["DetailBarcode"].ToString();
                    var isDetailBatchExpireable = Convert.ToInt32(item["HasDetailExpireDate"] ?? 0) != 0;
                    item["DetailBarcodeText"] = detailBatchID == 0 ? "" : (isDetailBatchExpireable ? detailBatchID.ToString() : detailBatchStr);
                }
                else
                {
                    item["BarcodeText"] = "";
                    item["DetailBarcodeText"] = "";
                }
                return Task.CompletedTask;
            }));

            return result;
        }

        /// <summary>
        /// Builds a new, unsaved grid row for adding xDetailGood under the parent of xCurrentBom,
        /// with quantity 0 and IsModified set.
        /// </summary>
        public static ViewModel NewItem(CBOM xCurrentBom, IGood xDetailGood)
        {
            var barcodeID = 0;
            var barcodeText = "";
            if (CGoodMgr.Instance().UseBarcode)
            {
                if (xDetailGood != null)
                {
                    // Reloads the detail good as a CGood so that its Batches are available to pick
                    // the first batch with a barcode.
                    xDetailGood = (CGood)Get<CGood>(xDetailGood?.ID);
                    var batch = xDetailGood?.Batches?.FirstOrDefault(b => !b.Barcode.Empty());
                    barcodeID = batch?.ID ?? 0;
                    barcodeText = batch == null ? "" : (batch.Good.HasExpireDate ? Convert.ToString(batch.ID) : batch.Barcode);
                }
                // This branch changes xCurrentBom itself, setting its batch to the parent good's
                // first batch with a barcode, or to none, before its values are copied into the
                // new row.
                if (xCurrentBom?.Good != null)
                {
                    var good = (IGood)Get<CGood>(xCurrentBom?.GoodID);
                    var batch = good?.Batches?.FirstOrDefault(b => !b.Barcode.Empty());
                    xCurrentBom.BatchID = batch?.ID ?? 0;
                    xCurrentBom.BarcodeText = batch == null ? "" : (batch.Good.HasExpireDate ? Convert.ToString(batch.ID) : batch.Barcode);
                }
            }

            // The component's default batch goes into detailBarcodeID and detailBarcodeText, while
            // detailBatchID stays 0.
            return CreateViewModel(qty: 0, isModified: true, goodID: xCurrentBom?.GoodID ?? 0, goodCode: xCurrentBom?.GoodCode ?? 0, goodName: xCurrentBom?.GoodName ?? "",
                batchID: xCurrentBom?.BatchID ?? 0, barcodeID: xCurrentBom?.BarcodeID ?? 0, barcodeText: xCurrentBom?.BarcodeText ?? "",
                detailGoodID: xDetailGood?.ID ?? 0, detailGoodCode: xDetailGood?.Code ?? 0, detailGoodName: xDetailGood?.Name, detailBatchID: 0, detailBarcodeID: barcodeID, detailBarcodeText: barcodeText,
                unitName: xDetailGood?.UnitName);
        }

        /// <summary>
        /// Runs the save in a new session and commits only when the inner call returns true; on
        /// false nothing is committed.
        /// </summary>
        public static bool SaveItems(List<CBOM> xSalePriceItems, List<CBOM> xDeletedList)
        {
            return CalrenorOther.RunWithDBSession(dbs =>
            {
                var res = SaveItems(xSalePriceItems, xDeletedList, dbs);
                if (res)
                    dbs.Commit();
                return res;
            }, false);
        }

        /// <summary>
        /// Returns false instead of throwing: any exception from validation, deletion or saving is
        /// shown as an alert through CMessengerMgr.
        /// </summary>
        public static bool SaveItems(List<CBOM> xSalePriceItems, List<CBOM> xDeletedList, DBSession xDbs)
        {
            try
            {
                ValidateItems(xSalePriceItems, xDeletedList);

                // Removed rows are reloaded in this session and deleted before the saves; IDs that
                // no longer load are skipped.
                foreach (var item in xDeletedList)
                    GetX<CBOM>(xDbs, item.ID)?.Delete(xDbs);

                foreach (var item in xSalePriceItems)
                    item.Save(xDbs);

                return true;
            }
            catch (Exception ex)
            {
                CMessengerMgr.Instance().ShowAlert(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Checks every row on its own, against the later rows in the list, and against stored
        /// rows, throwing at the first failure.
        /// </summary>
        public static void ValidateItems(List<CBOM> Items, List<CBOM> xDeletedList)
        {
            try
            {
                var items = Items.ToList();
                for (var idx = 0; idx < items.Count; idx++)
                {
                    var item = items[idx];
                    item.Validate(true);

                    if (item.Good == null)
                        throw new Exception("كالاي كل نامشخص است".Translate());

                    if (item.DetailGood == null)
                        throw new Exception("كالاي جز نامشخص است".Translate());


                    // Only later rows are compared, so each pair is checked once. For example,
                    // rows 0 and 3 with the same parent good, component good and both batch IDs
                    // throw when row 0 is checked.
                    for (var i = idx + 1; i < items.Count; i++)
                    {
                        if (items[i].GoodID == item.GoodID &&
                            items[i].DetailGoodID == item.DetailGoodID &&
                            items[i].BatchID == item.BatchID &&
                            items[i].DetailBatchID == item.DetailBatchID)
                        {
                            throw new Exception("کالاي جز '{0}' با كالاي كل '{1}' تکراري است".Translate(item.DetailGoodName, item.GoodName));
                        }
                    }

                    var cnd = new QueryParam();
                    cnd.Join = "left join {0}.Good good left join {0}.DetailGood deGood left join {0}.Batch batch left join {0}.DetailBatch deBatch";

                    // Looks for a stored row with the same four IDs, ignoring this row's own ID
                    // and the rows being deleted in the same save.
                    cnd.Condition = Condition.Merge(
                        Condition.MakeNumericNotEqual("{0}.ID", item.ID),
                        Condition.MakeNotInNumeric("{0}.ID", xDeletedList?.Select(a => a.ID)),
                        Condition.MakeNumeric("good.ID", item.GoodID),
                        Condition.MakeNumeric("batch.ID", item.BatchID),
                        Condition.MakeNumeric("deGood.ID", item.DetailGoodID),
                        Condition.MakeNumeric("deBatch.ID", item.DetailBatchID));

                    if (CPersistable.Exist<CBOM>(cnd))
                        throw new Exception("کالاي جز '{0}' با كالاي كل '{1}' تکراري است".Translate(item.DetailGoodName, item.GoodName));
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the database check, is rethrown as a plain
                // Exception that carries only the original message.
                throw new Exception(ex.Message);
            }
        }

        #region ILoggable Members

        /// <summary>
        /// Log entries for these rows are filed under the "Good" system and use the row's ID as the
        /// document number.
        /// </summary>
        public virtual string LogSystem
        {
            get { return "Good"; }
        }

        public virtual string LogDocTitle
        {
            get { return "کارت استاندارد مواد".Translate(); }
        }

        public string LogDocDate
        {
            get { return null; }
        }

        public virtual long LogDocNo
        {
            get { return ID; }
        }

        public override string LogDescription
        {
            get { return LogDocTitle; }
        }
        #endregion

        /// <summary>
        /// Validate resets this to -1 before its checks.
        /// </summary>
        public int ErrorItemIndex { get; set; } = -1;
    }
}
