/*
 * Maps between a keyed ViewModel and inventory request documents, in both directions.
 * ConvertViewModelToInvRequest writes header fields onto an existing CInvReqBase and checks its
 * object version. It resolves each linked entity from the ID inside a JSON sub-object through
 * CPersistable.GetAsync, then merges the Items JSON array into the document's item collection. The
 * other two methods go the other way: they flatten an InvReqProxy or an IGoodDocRef into
 * ViewModels, filling absent values with defaults so every key is present. None of the methods
 * share state; each works only on its arguments.
 */
using Solvorio.Asset;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Tree;
using System.Text.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
namespace Solvorio.WebData.Repositories
{
    public partial class InventoryRepository : IInventoryRepository
    {
        /// <summary>
        /// Mutates xInvReqBase in place and returns the same instance, so the caller's object
        /// already holds every change once the task completes.
        /// </summary>
        public async Task<CInvReqBase> ConvertViewModelToInvRequest(CInvReqBase xInvReqBase, ViewModel xModel)
        {
            xInvReqBase.DocDate = $"{xModel["DocDate"]}".CalrenorPersianCharNormalization();
            xInvReqBase.Comments = $"{xModel["Comments"]}".CalrenorPersianCharNormalization();

            // A missing ObjVer becomes 0. DocDate and Comments have already been assigned before
            // CPersistable.ValidateObjectVersion compares this value with the stored version.
            int objVer = Convert.ToInt32($"{xModel["ObjVer"] ?? 0}");
            CPersistable.ValidateObjectVersion(xInvReqBase.ObjVer, objVer, xInvReqBase.GenericDoc?.DocDescription ?? "");

            // ID and DocNo are overwritten only when the submitted value is positive, so a missing
            // value or "0" keeps the document's current value. A non-numeric string throws
            // FormatException from Convert.ToInt32.
            if (Convert.ToInt32(xModel["ID"]?.ToString() ?? "0") > 0)
                xInvReqBase.ID = Convert.ToInt32(xModel["ID"]?.ToString() ?? "0"); // no need to hard code type
            if (Convert.ToInt32(xModel["DocNo"]?.ToString() ?? "0") > 0)
                xInvReqBase.DocNo = Convert.ToInt32(xModel["DocNo"]?.ToString() ?? "0"); // no need to hard code type


            // RefDoc arrives as JSON text for an object. GetProperty throws KeyNotFoundException
            // when it has no ID key, and an empty ID gives 0.
            var refDoc = xModel["RefDoc"] == null ? null : JsonDocument.Parse($"{xModel["RefDoc"]}")?.RootElement;
            xInvReqBase.RefDocID = refDoc.HasValue && CalrenorOther.Empty($"{refDoc.Value.GetProperty("ID")}") == false ?
                   Convert.ToInt32($"{refDoc.Value.GetProperty("ID") }") : 0;
            // A positive flat RefDocID wins over the ID inside RefDoc: with RefDoc {"ID":5} and
            // RefDocID 7, the result is 7.
            if (Convert.ToInt32(xModel["RefDocID"]?.ToString() ?? "0") > 0)
                xInvReqBase.RefDocID = Convert.ToInt32(xModel["RefDocID"]?.ToString() ?? "0"); // no need to hard code type


            // With no Stock object, stockID is 0 and GetAsync is still called with 0. What comes
            // back for 0 is decided inside CPersistable.
            var stock = xModel["Stock"] == null ? null : JsonDocument.Parse($"{xModel["Stock"]}")?.RootElement;
            int stockID = stock.HasValue && CalrenorOther.Empty($"{stock.Value.GetProperty("ID")}") == false ?
                Convert.ToInt32($"{stock.Value.GetProperty("ID") }") : 0;
            xInvReqBase.Stock = await CPersistable.GetAsync<CStock>(stockID);


            // Place, SubSb, Center and Project follow the same parse, take ID (0 when absent),
            // then load pattern.
            var place = xModel["Place"] == null ? null : JsonDocument.Parse($"{xModel["Place"]}")?.RootElement;
            int placeID = place.HasValue && CalrenorOther.Empty($"{place.Value.GetProperty("ID")}") == false ?
                Convert.ToInt32($"{place.Value.GetProperty("ID")}") : 0;
            xInvReqBase.Place = await CPersistable.GetAsync<CPlace>(placeID);


            var subSb = xModel["SubSb"] == null ? null : JsonDocument.Parse($"{xModel["SubSb"]}")?.RootElement;
            int subSbID = subSb.HasValue && CalrenorOther.Empty($"{subSb.Value.GetProperty("ID")}") == false ?
                Convert.ToInt32($"{subSb.Value.GetProperty("ID")}") : 0;
            xInvReqBase.SubSb = await CPersistable.GetAsync<CSubSb>(subSbID);


            var center = xModel["Center"] == null ? null : JsonDocument.Parse($"{xModel["Center"]}")?.RootElement;
            int centerID = center.HasValue && CalrenorOther.Empty($"{center.Value.GetProperty("ID")}") == false ?
                Convert.ToInt32($"{center.Value.GetProperty("ID") }") : 0;
            xInvReqBase.Center = await CPersistable.GetAsync<CCenter>(centerID);


            var project = xModel["Project"] == null ? null : JsonDocument.Parse($"{xModel["Project"]}")?.RootElement;
            int projectID = project.HasValue && CalrenorOther.Empty($"{project.Value.GetProperty("ID")}") == false ?
                Convert.ToInt32($"{project.Value.GetProperty("ID")}") : 0;
            xInvReqBase.Project = await CPersistable.GetAsync<CProject>(projectID);

            // Every conversion promotes a Draft to ConfirmReady and leaves any other status as it
            // was.
            if (xInvReqBase.DocStatus == EDocStatus.Draft) xInvReqBase.DocStatus = EDocStatus.ConfirmReady;

            // Items must hold a JSON array; EnumerateArray throws InvalidOperationException for
            // any other JSON kind.
            var props = JsonDocument.Parse(xModel["Items"].ToString()).RootElement;
            var items = props.EnumerateArray();
            // Only nonzero IDs are recorded. After the loop, persisted rows whose ID is not listed
            // here are removed, and rows with ID 0 are kept.
            var editedIds = new List<int>();//used for deleting removed items

            foreach (var i in items)
            {
                int id = Convert.ToInt32(i.GetProperty("ID").ToString());
                if (id != 0) editedIds.Add(id);
                // A new document or a row with ID 0 skips the lookup. An ID that matches no
                // existing row also falls through to NewItem, so it is treated as a new row.
                var existedItem = xInvReqBase.IsNew || id == 0 ? null : xInvReqBase.Items.Where(w => w.ID == id).FirstOrDefault();
                var newItem = existedItem != null ? existedItem : xInvReqBase.NewItem();

                newItem.RowNo = Convert.ToInt32(i.GetProperty("RowNo").ToString());

                var jsGood = i.GetProperty("Good");
                var vmGood = JsonSerializer.Deserialize<ViewModel>(jsGood);
                if (vmGood != null)
                {
                    // The Good object's ID defaults to 0 when absent, and the loaded good replaces
                    // whatever the row held before.
                    int goodID = Convert.ToInt32($"{vmGood["ID"] ?? 0}");
                    newItem.Good = await CPersistable.GetAsync<IGood>(goodID);
                }

                // A row without a resolved good skips the rest of the body, including the add
                // step. If its ID was nonzero, it was already recorded in editedIds, so the
                // cleanup leaves that existing row in place.
                if ((newItem.Good?.ID ?? 0) == 0) continue;

                newItem.Dsc = $"{i.GetProperty("Dsc")}".CalrenorPersianCharNormalization();

                // The packing setting picks which quantity field is read. Invariant culture makes
                // "2.5" parse as 2.5 whatever the server culture is.
                if (CGoodMgr.Instance().UsePacking)
                    newItem.PackCountForBinding = Convert.ToDouble($"{i.GetProperty("PackCount")}", System.Globalization.CultureInfo.InvariantCulture);
                else
                    newItem.InputQty = Convert.ToDouble($"{i.GetProperty("InputQty")}", System.Globalization.CultureInfo.InvariantCulture);

                // UnitID is only overwritten when the submitted value is not empty, so an empty
                // value keeps the row's current unit.
                if (CalrenorOther.Empty(i.GetProperty("UnitID").ToString()) == false)
                    newItem.UnitID = Convert.ToInt32($"{i.GetProperty("UnitID")}");

                // Packing is read as an object with an ID key, and only when packing is in use.
                if (CGoodMgr.Instance().UsePacking && CalrenorOther.Empty(i.GetProperty("Packing").ToString()) == false)
                {
                    newItem.PackingID = Convert.ToInt32($"{i.GetProperty("Packing").GetProperty("ID")}");
                }

                // Runs after quantity, unit and packing are assigned, so it works from this row's
                // final input values.
                newItem.calcQty();

                ((CPersistable)newItem).Validate(true); // just to call logics OnSaving

                // The Contains check stops a reused existing row from being appended a second
                // time.
                if (!xInvReqBase.Items.Contains(newItem))
                    xInvReqBase.Items.Add(newItem);

            }

            //previous edited is being discovered, we don't add them automatically because in invio (where we have read last state & them rebinding we don't want remove items)
            foreach (var i in xInvReqBase.Items?.ToList())
                if (i.ID != 0 && !editedIds.Contains(i.ID)) xInvReqBase.Items.Remove(i);

            return xInvReqBase;
        }


        /// <summary>
        /// Flattens a proxy into a list-row ViewModel, using empty strings or 0 for missing values.
        /// Readonly is true for every status except ConfirmReady.
        /// </summary>
        public ViewModel ConvertInvRequestProxyToViewModel(InvReqProxy xInvReqBase)
        {
            var resVM = new ViewModel
            {
                { "ID", xInvReqBase?.ID },
                { "PlaceName", xInvReqBase?.PlaceName ?? "" },
                { "ProjectName", xInvReqBase?.ProjectName ?? "" },
                { "DocDate", xInvReqBase?.DocDate ?? "" },
                { "DocNo", xInvReqBase?.DocNo ?? 0 },
                { "DocStatus", xInvReqBase?.DocStatus ?? 0 },
                { "DocStatusTitle", xInvReqBase?.DocStatusTitle ?? "" },
                { "AttachmentCount", xInvReqBase?.AttachmentCount ?? 0 },
                { "Comments", xInvReqBase?.Comments ?? "" },
                { "Readonly", xInvReqBase.DocStatus != EDocStatus.ConfirmReady ? true : false }
            };
            return resVM;
        }

        /// <summary>
        /// Builds a ViewModel with nested Place, Project, SubSb and Center objects that default to
        /// ID 0 and empty text. These objects carry the ID key that ConvertViewModelToInvRequest
        /// reads back. Unlike those, a missing reference document is marked with -1.
        /// </summary>
        public ViewModel ConvertIGoodRefDocToViewModel(IGoodDocRef xIGoodDocRef)
        {
            var resVM = new ViewModel
            {
                { "ID", xIGoodDocRef?.ID},
                { "PlaceDsc", xIGoodDocRef?.Place?.DisplayName ?? "" },
                { "Place",
                    new ViewModel{
                        { "ID", xIGoodDocRef?.Place?.ID ?? 0 },
                        { "Name", xIGoodDocRef?.Place?.Name ?? "" },
                        { "Code", xIGoodDocRef?.Place?.Code ?? 0 },
                        { "CodeName", xIGoodDocRef?.Place?.CodeName ?? "" },
                    }
                },
                { "ProjectDsc", xIGoodDocRef?.Project?.DisplayName ?? "" },
                { "Project",
                    new ViewModel {
                        { "ID", xIGoodDocRef?.Project?.ID ?? 0 },
                        { "Name", xIGoodDocRef?.Project?.Name ?? "" },
                        { "Code", xIGoodDocRef?.Project?.Code ?? 0 },
                        { "CodeName", xIGoodDocRef?.Project?.CodeName ?? "" },
                    }
                },
                { "SubSbDsc", xIGoodDocRef?.SubSb?.DisplayName ?? "" },
                { "SubSb",
                    new ViewModel {
                        { "ID", xIGoodDocRef?.SubSb?.ID ?? 0 },
                        { "Name", xIGoodDocRef?.SubSb?.Name ?? ""  },
                        { "Code", xIGoodDocRef?.SubSb?.Code ?? 0 },
                        { "CodeName", xIGoodDocRef?.SubSb?.CodeName ?? "" },
                    }
                },
                { "CenterDsc", xIGoodDocRef?.Center?.DisplayName ?? "" },
                { "Center",
                    new ViewModel {
                        { "ID",  xIGoodDocRef?.Center?.ID ?? 0 },
                        { "Name", xIGoodDocRef?.Center?.Name ?? "" },
                        { "Code", xIGoodDocRef?.Center?.Code ?? 0 },
                        { "CodeName", xIGoodDocRef?.Center?.CodeName ?? "" },
                    }
                },

                { "DocDate", xIGoodDocRef?.DocDate ?? "" },
                { "DocNo", xIGoodDocRef?.DocNo ?? 0 },
                { "Comments", xIGoodDocRef?.Comments ?? "" },
                { "DocStatus", xIGoodDocRef.DocStatus },
                { "DocStatusTitle", xIGoodDocRef.DocStatusTitle },
                //دریافت رسید از مدل نظری; تصمیم برای موضوع چگونگی ارائه جدول ها در متد کنترلر دریافت مدل
                { "DocType", xIGoodDocRef.DocType },
                { "DocTypeTitle", xIGoodDocRef.DocTypeTitle },

                {"RefDocID", xIGoodDocRef.RefDoc?.ID > 0 ?  xIGoodDocRef.RefDoc.ID : -1},
                {"RefDoc", new ViewModel{
                    {"ID", xIGoodDocRef?.RefDoc?.ID??-1},
                    {"DocDate", xIGoodDocRef?.RefDoc?.DocDate??""},
                    {"DocNo", xIGoodDocRef?.RefDoc?.DocNo ?? 0}
                }},
            };
             
            // A RefDoc with an ID of 0 or less gives RefDocID -1, while the nested RefDoc keeps
            // its own ID as it is.
            return resVM;
        }
    }
}
