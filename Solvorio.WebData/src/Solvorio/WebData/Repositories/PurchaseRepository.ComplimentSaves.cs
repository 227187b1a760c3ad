/*
 * Maps a posted view model onto a purchase-request compliment document, saves it in one database
 * session, turns a saved, non-temporary document into an inventory out-request, and imports
 * purchase documents from spreadsheet rows. ConvertViewModelToPurchaseReqCompliment changes only
 * the in-memory object, so SavePurchaseReqCompliment must run afterwards to commit it, with an
 * optional status change in the same session. The Excel import calls PurchaseDocExcelHandler in a
 * fixed order: load caches, build row objects, prepare items, build documents, then save. It saves
 * only when building the documents reports no error rows.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Distrib;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Tree;
using Solvorio.WebData.Repositories;
using Solvorio.WebData.RestApiResult;
using NHibernate.Criterion;

namespace Solvorio.WebData.Repositories
{
    #region   PurchaseRepository

    public partial class PurchaseRepository : IPurchaseRepository
    {

        
        /// <summary>
        /// Converts the view model to purchase request compliment.
        /// </summary>
        /// <param name="xPurchaseReq">The x purchase req.</param>
        /// <param name="xModel">The x model.</param>
        /// <returns>A Task containing a CPurchaseReqCompliment.</returns>
        public async Task<CPurchaseReqCompliment> ConvertViewModelToPurchaseReqCompliment(CPurchaseReqCompliment xPurchaseReq, ViewModel xModel)
        {
            // A null value becomes an empty string through interpolation before normalization.
            xPurchaseReq.DocDate = $"{xModel["DocDate"]}".CalrenorPersianCharNormalization();
            xPurchaseReq.Comments = $"{xModel["Comments"]}".CalrenorPersianCharNormalization();
            // A null ObjVer is read as 0 and checked against the document's current version, with
            // its description passed for the check.
            var objVer = Convert.ToInt32($"{xModel["ObjVer"] ?? 0}");
            xPurchaseReq.ObjVer.ValidateObjectVersion(objVer, xPurchaseReq.GenericDoc?.DocDescription ?? "");
            // DocNo is overwritten only when the key is posted, so otherwise the existing number
            // is kept.
            if (xModel.ContainsKey("DocNo")) xPurchaseReq.DocNo = Convert.ToInt32($"{xModel["DocNo"]}");
            xPurchaseReq.IsClosed = Convert.ToBoolean($"{xModel["IsClosed"] ?? "false"}");
            // RefDoc holds a JSON object whose ID property is read; an empty ID gives 0, and an
            // object with no ID property makes GetProperty throw.
            var refDoc = xModel["RefDoc"] == null ? null : JsonDocument.Parse($"{xModel["RefDoc"]}")?.RootElement;
            xPurchaseReq.RefDocID = refDoc.HasValue && !$"{refDoc.Value.GetProperty("ID")}".Empty()
                ? Convert.ToInt32($"{refDoc.Value.GetProperty("ID")}")
                : 0;
            // A posted RefDocID key overrides the value taken from RefDoc, and a null value
            // becomes 0.
            if (xModel.ContainsKey("RefDocID")) xPurchaseReq.RefDocID = Convert.ToInt32($"{xModel["RefDocID"] ?? "0"}");
            // Stock, Place, SubSb, Center and Project all follow the same pattern: parse the JSON
            // object, take its ID or 0, then load the entity with GetAsync.
            var stock = xModel["Stock"] == null ? null : JsonDocument.Parse($"{xModel["Stock"]}")?.RootElement;
            var stockID = stock.HasValue && !$"{stock.Value.GetProperty("ID")}".Empty()
                ? Convert.ToInt32($"{stock.Value.GetProperty("ID")}")
                : 0;
            xPurchaseReq.Stock = await stockID.GetAsync<CStock>();
            var place = xModel["Place"] == null ? null : JsonDocument.Parse($"{xModel["Place"]}")?.RootElement;
            var placeID = place.HasValue && !$"{place.Value.GetProperty("ID")}".Empty()
                ? Convert.ToInt32($"{place.Value.GetProperty("ID")}")
                : 0;
            xPurchaseReq.Place = await placeID.GetAsync<CPlace>();
            var subSb = xModel["SubSb"] == null ? null : JsonDocument.Parse($"{xModel["SubSb"]}")?.RootElement;
            var subSbID = subSb.HasValue && !$"{subSb.Value.GetProperty("ID")}".Empty()
                ? Convert.ToInt32($"{subSb.Value.GetProperty("ID")}")
                : 0;
            xPurchaseReq.SubSb = await subSbID.GetAsync<CSubSb>();
            var center = xModel["Center"] == null ? null : JsonDocument.Parse($"{xModel["Center"]}")?.RootElement;
            var centerID = center.HasValue && !$"{center.Value.GetProperty("ID")}".Empty()
                ? Convert.ToInt32($"{center.Value.GetProperty("ID")}")
                : 0;
            xPurchaseReq.Center = await centerID.GetAsync<CCenter>();
            var project = xModel["Project"] == null ? null : JsonDocument.Parse($"{xModel["Project"]}")?.RootElement;
            var projectID = project.HasValue && !$"{project.Value.GetProperty("ID")}".Empty()
                ? Convert.ToInt32($"{project.Value.GetProperty("ID")}")
                : 0;
            xPurchaseReq.Project = await projectID.GetAsync<CProject>();
            // A document whose status is still undetermined starts as Temporary, and
            // GenerateInvReqOut refuses Temporary documents.
            if (xPurchaseReq.DocStatus == EDocStatus.NotDetermined)
                xPurchaseReq.DocStatus = EDocStatus.Temporary;

            // بروزرسانی آیتم ها
            var jsItems = JsonDocument.Parse(xModel["Items"].ToString()).RootElement;
            var items = jsItems.EnumerateArray();
            // Items must be a JSON array with at least one row, and a non-array value makes
            // EnumerateArray throw.
            if (items.Count() == 0) throw new Exception("هيچ سطري وارد نشده");
            // Holds every nonzero posted row ID; after the loop, stored rows with a nonzero ID
            // missing from this list are removed. The removal loop runs over a copy of Items so it
            // can remove rows while iterating.
            var editedIds = new List<int>();
            foreach (var i in items)
            {
                var jsId = i.GetProperty("ID");
                var id = Convert.ToInt32(jsId.ToString());
                if (id != 0) editedIds.Add(id);
                // A new document or a row with ID 0 gets a fresh item. A nonzero ID with no
                // matching stored item also gets a fresh item.
                var existedItem = xPurchaseReq.IsNew || id == 0
                    ? null
                    : xPurchaseReq.Items.Where(w => w.ID == id).FirstOrDefault();
                var newItem = existedItem ?? xPurchaseReq.NewItem();
                var jsGood = i.GetProperty("Good");
                var vmGood = JsonSerializer.Deserialize<ViewModel>(jsGood);
                if (vmGood != null)
                {
                    var goodID = Convert.ToInt32($"{vmGood["ID"] ?? 0}");
                    newItem.Good = await goodID.GetAsync<IGood>();
                }

                // اگر مجوز دسترسی به کالا نبود
                if ((newItem.Good?.ID ?? 0) == 0) continue;
                newItem.Dsc = i.GetProperty("Dsc").ToString().CalrenorPersianCharNormalization();
                // With packing enabled, quantity comes from PackCount, otherwise from InputQty.
                // The invariant culture parses "2.5" as two and a half whatever the server locale.
                if (CGoodMgr.Instance().UsePacking) 
                    newItem.PackCountForBinding = Convert.ToDouble(i.GetProperty("PackCount").ToString(),
                        System.Globalization.CultureInfo.InvariantCulture);
                else
                    newItem.InputQty = Convert.ToDouble(i.GetProperty("InputQty").ToString(),
                        System.Globalization.CultureInfo.InvariantCulture);
                if (!i.GetProperty("UnitID").ToString().Empty())
                    newItem.UnitID = Convert.ToInt32(i.GetProperty("UnitID").ToString());
                // The packing ID is read only when packing is in use and the Packing value's text
                // is not empty.
                if (CGoodMgr.Instance().UsePacking && !(i.GetProperty("Packing").ToString().Empty()))
                    newItem.PackingID = Convert.ToInt32(i.GetProperty("Packing").GetProperty("ID").ToString());
                // Quantity is computed after unit and packing are set. A validation failure throws
                // and ends the conversion, leaving earlier rows already changed in memory.
                newItem.calcQty();
                ((CPersistable)newItem).Validate(true);
                // The Contains check stops an existing item from being added a second time.
                if (!xPurchaseReq.Items.Contains(newItem)) xPurchaseReq.Items.Add(newItem);
            }

            // ردیف هایی که حذف شده اند
            foreach (var i in xPurchaseReq.Items?.ToList())
                if (i.ID != 0 && !editedIds.Contains(i.ID)) xPurchaseReq.Items.Remove(i);

            // Returns the same instance it received, changed but not yet saved.
            return xPurchaseReq;
        }
        /// <summary>
        /// Saves the purchase req compliment.
        /// </summary>
        /// <param name="xPurchaseReq">The x purchase req.</param>
        /// <param name="xIsChangeStatus">The x is change status.</param>
        /// <returns>A Task containing a CPurchaseReqCompliment.</returns>
        public Task<CPurchaseReqCompliment> SavePurchaseReqCompliment(CPurchaseReqCompliment xPurchaseReq,
            bool xIsChangeStatus = false) =>
            CalrenorOther.RunAsync(() =>
            {
                // Save and the optional status change share this session, so both are committed
                // together.
                var dbSession = new DBSession(false, true);
                try
                {
                    // A null document skips Save.
                    xPurchaseReq?.Save(dbSession);
                    if (xIsChangeStatus) ChangeStatusPurchaseRequest(xPurchaseReq, dbSession.Session);
                    dbSession.Commit();
                    return xPurchaseReq;
                }
                catch (Exception ex)
                {
                    // Callers receive a plain Exception that carries only the original message.
                    throw new Exception(ex.Message);
                }
                finally
                {
                    // The session is closed whether or not the commit succeeded.
                    dbSession.Close();
                }
            });

        /// <summary>
        /// Generates the inv req out.
        /// </summary>
        /// <param name="xPurchaseReqComplimentID">The x purchase req compliment i d.</param>
        /// <returns>A Task containing a CInvReqOut.</returns>
        public async Task<CInvReqOut> GenerateInvReqOut(int xPurchaseReqComplimentID)
        {
            // Generation needs the document to allow it and to be past Temporary; otherwise an
            // exception is thrown.
            var reqCompliment = await GetPurchaseReqCompliment(xPurchaseReqComplimentID);
            if (!reqCompliment.CanGenerateInvReqOut || reqCompliment.DocStatus == EDocStatus.Temporary)
                throw new Exception($"امكان توليد درخواست كالا وجود ندارد");
            // The result is cast with as, so a result of any other type comes back as null.
            return reqCompliment?.GenerateInvReqOut() as CInvReqOut;
        }

        /// <summary>
        /// Saves the purchase docs from excel.
        /// </summary>
        /// <param name="xModels">The x models.</param>
        /// <returns>A Task containing the import result.</returns>
        public async Task<object> SavePurchaseDocFromExcel(List<ViewModel> xModels, bool xIsRejectInvoice, string Places,
            string Projects, string Centers
            ,List<ViewModel> xColumns, EDocKind xDocKind)
        {
            // Lookup caches are loaded before the synchronous import work starts.
            await PurchaseDocExcelHandler.LoadCachesAsync();
            return await CalrenorOther.RunAsync(() =>
            {
                // The first run of digits is taken as the tree code, so "12 - Main" gives code 12.
                // A string with no digits gives an empty match, TryParse fails, and the value is
                // null. Project and center are found the same way.
                var place = int.TryParse(Regex.Match(Places, @"\d+").Value, out int placeCode)
                    ? CTree<CPlace>.GetByCode(placeCode)
                    : null;
                var project = int.TryParse(Regex.Match(Projects, @"\d+").Value, out int projectCode)
                    ? CTree<CProject>.GetByCode(projectCode)
                    : null;
                var center = int.TryParse(Regex.Match(Centers, @"\d+").Value, out int centerCode)
                    ? CTree<CCenter>.GetByCode(centerCode)
                    : null;

                var dbSession = new DBSession(false, true);
                //شماره های ثبتی که تکراری هستند
                var errorRows = new List<string>();
                // Filled by InitPurchaseDoc with registration numbers that repeat.
                var duplicates = new List<string>();

                var columns = new ViewModel();
                foreach (var val in xColumns)
                {
                    // Each column entry needs at least two values: the first is the key and the
                    // second its mapped value. A repeated key overwrites the earlier mapping.
                    if (val?.Values == null || val.Values.Count < 2) continue;
                    var vals = val.Values.ToList();

                    string key = vals[0]?.ToString()?.Trim();
                    string value = vals[1]?.ToString()?.Trim();

                    if (!string.IsNullOrEmpty(key))
                        columns[key] = value;
                }
                // The out parameter replaces errorRows with the rows that failed to read.
                var docProjectForApxColumn = PurchaseDocExcelHandler.InitObject(xModels, columns, project, place, center, out errorRows);
                PurchaseDocExcelHandler.PrepareItems(docProjectForApxColumn);
                
                if (errorRows.Count > 0)
                {
                    // Read errors stop the import before any document is built or saved.
                    throw new Exception($"خواندن سطرها با خطا همراه بود : {string.Join("\n", errorRows)}");
                }
                //ذخیره 
                var apxDocs = PurchaseDocExcelHandler.InitPurchaseDoc(dbSession,
                    docProjectForApxColumn,
                    out errorRows, out duplicates, xIsRejectInvoice, xDocKind, columns);
                // Documents are saved only when building them produced no error rows. Duplicates
                // are reported in either case.
                if ((errorRows?.Count ?? 0) == 0)
                    PurchaseDocExcelHandler.SavePurchaseDoc(dbSession, apxDocs, xIsRejectInvoice);
                // Returns the number of built documents together with the error and duplicate
                // lists.
                return new
                {
                    ApxDocs = apxDocs?.Count ?? 0,
                    ErrorRows = errorRows,
                    Duplicates = duplicates
                };
            });
        }
    }

    #endregion
}
