/*
 * Converts received cheques and their events between entity objects and ViewModel dictionaries for
 * the client. It also reads bond book forms and loads, cancels and saves bond events.
 * ConvertRcvChqEventToViewModel nests the output of ConvertChqToViewModel under "Chq".
 * ConvertViewModelToRcvChqEvent reads back the "Chq", "SubSb", "Items" and "ObjVer" keys that the
 * converters produce. Saving a bond event opens a DBSession, saves, may change status through
 * ChangeStatusRcvBondEvent on the same session, then commits, and the finally block closes the
 * session whether commit succeeds or an exception is thrown.
 */
using System.Text.Json;
using NHibernate.Criterion;
using NHibernate.Impl;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Treasury;
using Solvorio.WebData.Repositories;

namespace Solvorio.WebData.Repositories
{
    public partial class TreasuryRepository : ITreasuryRepository
    {
        /// <summary>
        /// Returns null for a null cheque. xIsList picks a compact shape for grids; otherwise it
        /// builds a detail shape with spent-cheque fields, a "SubSbGet" built from xSubSb, a
        /// "Method" sub-object and an "Items" array of events. Each SubSb conversion is
        /// asynchronous and is forced to complete synchronously through CalrenorOther.RunSync.
        /// </summary>
        public ViewModel? ConvertChqToViewModel(CChq? xRcvChq, bool xIsList = false, CSpentChq? xSpentChq = null, string xWarnMsg = "",CSubSb? xSubSb = null)
        {
            if (xRcvChq == null)
                return null;
            // Both branches replace this instance, so the initial object is never returned.
            ViewModel dto = new ViewModel();
            if (xIsList)
            {
                // Compact shape: scalar fields, the action flags (IsCollectable, IsSpendable and
                // so on) and a GenericDoc summary whose "Name" entry carries the document's
                // Comments.
                dto = new()
                {
                    {"ID", xRcvChq.ID},
                    {"ObjVer", xRcvChq.ObjVer},
                    { "WarnMsg", xWarnMsg },
                    {"RcvPayDate", xRcvChq.RcvPayDate},
                    {"DueDate", xRcvChq.DueDate},
                    {"Comments", xRcvChq.Comments},
                    {"Bank", xRcvChq.Bank},
                    {"Branch", xRcvChq.Branch},
                    {"BranchCode", xRcvChq.BranchCode},
                    {"SubSb", CalrenorOther.RunSync(()=> _kernelRepository.ConvertSubSbToViwModel(xRcvChq.SubSb, true,false,false))},
                    {"Status", xRcvChq.Status },
                    {"Amount", xRcvChq.Amount},
                    { "DocNo", xRcvChq.DocNo},
                    { "AccountNo", xRcvChq.AccountNo},
                    { "MethodDsc", xRcvChq.MethodDsc},
                    { "ChqEventInfo", xRcvChq.ChqEventInfo},
                    { "SubSbName", xRcvChq.SubSbName},
                    { "MethodName", xRcvChq.MethodName},
                    { "StatusText", xRcvChq.StatusText},
                    { "IsCollectable", xRcvChq.IsCollectable },
                    { "IsCashCollectable", xRcvChq.IsCashCollectable },
                    { "IsRefundable", xRcvChq.IsRefundable },
                    { "IsReturnable", xRcvChq.IsReturnable },
                    { "IsRejected", xRcvChq.IsRejected },
                    { "IsRejectable", xRcvChq.IsRejectable },
                    { "IsSpendable", xRcvChq.IsSpendable },
                    { "IsTransferable", xRcvChq.IsTransferable },
                    { "GenericDoc", new ViewModel{
                        {"ID", xRcvChq.GenericDoc.ID},
                        { "DocDate", xRcvChq.GenericDoc.DocDate },
                        { "DocNo", xRcvChq.GenericDoc.DocNo },
                        { "SubSbCode", xRcvChq.GenericDoc.SubSbCode },
                        { "SubSbName", xRcvChq.GenericDoc.SubSbName },
                        { "DocStatusTitle", xRcvChq.GenericDoc.DocStatusTitle },
                        { "DocDescription", xRcvChq.GenericDoc.DocDescription},
                        { "DocStatus", xRcvChq.GenericDoc.DocStatus},
                        { "Name", xRcvChq.GenericDoc.Comments}
                    }},
                };
            }
            else
            {
                // Detail shape. With no xSpentChq, "RcvSubSbCode" becomes 0 and "RcvSubSbName"
                // becomes empty. "RcvPayNo" and "RcvPayDate" fall back to the cheque's own values
                // when there is no spent cheque or its value is null.
                dto = new()
                {
                    {"ID", xRcvChq.ID},
                    {"ObjVer", xRcvChq.ObjVer},
                    {"DueDate", xRcvChq.DueDate},
                    // For Rcv
                    { "RcvSubSbCode", xSpentChq?.SubSbCode ?? 0 },
                    { "RcvSubSbName", xSpentChq?.SubSbName ?? ""},
                    {"RcvPayNo", xSpentChq?.RcvPayNo ?? xRcvChq.RcvPayNo},
                    {"RcvPayDate", xSpentChq?.RcvPayDate ??  xRcvChq.RcvPayDate},

                    {"Amount", xRcvChq.Amount},
                    { "Status", xRcvChq.Status },
                    { "StatusText", xRcvChq.StatusText },
                    {"Bank", xRcvChq.Bank},
                    { "AccountNo", xRcvChq.AccountNo},
                    {"Branch", xRcvChq.Branch},

                    { "SubSbID", xRcvChq.SubSbID},
                    { "SubSbName", xRcvChq.SubSbName},

                    {"WarnMsg", xWarnMsg },
                    { "SubSbGet", CalrenorOther.RunSync(()=> _kernelRepository.ConvertSubSbToViwModel(xSubSb, true,false,false))},
                    {"SubSb", CalrenorOther.RunSync(()=> _kernelRepository.ConvertSubSbToViwModel(xRcvChq.SubSb, true,false,false))},
                    { "GenericDoc", new ViewModel{
                        {"ID", xRcvChq.GenericDoc.ID},
                        { "DocDate", xRcvChq.GenericDoc.DocDate },
                        { "DocNo", xRcvChq.GenericDoc.DocNo },
                        { "SubSbCode", xRcvChq.GenericDoc.SubSbCode },
                        { "SubSbName", xRcvChq.GenericDoc.SubSbName },
                        { "DocStatusTitle", xRcvChq.GenericDoc.DocStatusTitle },
                        { "DocDescription", xRcvChq.GenericDoc.DocDescription},
                        { "DocStatus", xRcvChq.GenericDoc.DocStatus},
                        { "Name", xRcvChq.GenericDoc.Comments}
                    }},
                    { "DocNo", xRcvChq.DocNo},
                    { "DocDate", xRcvChq.GenericDoc?.DocDate ?? "" },
                    {"Comments", xRcvChq.Comments},
                    { "Method", new ViewModel{
                       {"AccountID", xRcvChq.Method.AccountID},
                       {"SubSbCode", xRcvChq.Method.SubSbCode},
                       {"AccountCode", xRcvChq.Method.AccountCode},
                       {"AccountDsc", xRcvChq.Method.AccountDsc},
                       {"ID", xRcvChq.Method.ID},
                       {"Dsc", xRcvChq.Method.Dsc}
                    }},
                    { "IsCollectable", xRcvChq.IsCollectable },
                    { "IsCashCollectable", xRcvChq.IsCashCollectable },
                    { "IsRefundable", xRcvChq.IsRefundable },
                    { "IsReturnable", xRcvChq.IsReturnable },
                    { "IsRejected", xRcvChq.IsRejected },
                    { "IsRejectable", xRcvChq.IsRejectable },
                    { "IsSpendable", xRcvChq.IsSpendable },
                    { "IsTransferable", xRcvChq.IsTransferable }
                };
                // Every event from GetAllEvent is cast to CGenericDoc, and Cast throws
                // InvalidCastException for any element that is not one.
                IList<CGenericDoc> baseBonds = xRcvChq.GetAllEvent().Cast<CGenericDoc>().ToList();
                // The array is sized to the event count, so index i holds the summary of event i
                // and the order of GetAllEvent is kept.
                IList<ViewModel?> items = new ViewModel?[baseBonds?.Count ?? 0];
                for (int i = 0; i < (baseBonds?.Count ?? 0); i++)
                {
                    var bond = baseBonds[i];
                    items[i] = new ViewModel{
                        {"ID", bond.ID},
                        {"DocNo", bond.DocNo},
                        {"Comments", bond.Comments},
                        {"DocDate", bond.DocDate},
                        {"DocDescription", bond.DocDescription},
                        {"DocStatus", bond.DocStatus},
                        {"DocStatusTitle", bond.DocStatusTitle},
                        {"DocKind", bond.DocKind},
                        {"DocType", bond.DocType},
                        {"ClassName", bond.ClassName}
                    };
                }

                // ConvertViewModelToRcvChqEvent reads this same "Items" key back, expecting an
                // array of objects that each carry "ID".
                dto["Items"] = items;
            }
            return dto;
        }

        /// <summary>
        /// Returns null for a null event. Otherwise it flattens the event's document fields and
        /// builds a "SubSb" sub-object through null-conditional access, so a missing SubSb gives
        /// null entries instead of throwing. The cheque's detail view goes under "Chq", and it is
        /// null when the event has no cheque.
        /// </summary>
        public ViewModel? ConvertRcvChqEventToViewModel(CRcvChqEvent? xRcvChqEvent)
        {
            if (xRcvChqEvent == null)
                return null;
            // Called with defaults, so the nested cheque uses the detail shape with no spent
            // cheque, an empty warning and a "SubSbGet" built from a null SubSb.
            ViewModel dto1 = ConvertChqToViewModel(xRcvChqEvent?.Chq);
            ViewModel dto = new ViewModel()
            {
                {"ID", xRcvChqEvent.ID},
                { "ObjVer", xRcvChqEvent.ObjVer},
                {"Bank", xRcvChqEvent.Bank },
                {"DocDescription", xRcvChqEvent.DocDescription},
                {"UserAllowConfirm", xRcvChqEvent?.UserAllowConfirm() ?? true},
                {"DocDate",xRcvChqEvent.DocDate },
                {"DocNo", xRcvChqEvent.DocNo},
                {"Comments", xRcvChqEvent.Comments },
                {"DocType", xRcvChqEvent.DocType},
                {"DocTypeTitle", xRcvChqEvent.DocTypeTitle},
                {"DocKind",  xRcvChqEvent.DocKind},
                {"DocKindTitle", xRcvChqEvent.DocKindTitle},
                {"DocStatus", xRcvChqEvent.DocStatus},
                {"DocStatusTitle", xRcvChqEvent.DocStatusTitle},

                {"DocTypeKindTitle", xRcvChqEvent.DocTypeKindTitle},
                {"ClassName", xRcvChqEvent.ClassName},

                {"ChqAmount", xRcvChqEvent.ChqAmount},
                {"ChqDueDate", xRcvChqEvent.ChqDueDate},
                {"ChqNo", xRcvChqEvent.ChqNo},
                {"SubSbName", xRcvChqEvent.SubSbName},
                {"SubSbCode", xRcvChqEvent.SubSbCode},
                { "SubSbID", xRcvChqEvent.SubSbID},
                {"SubSb", new ViewModel{
                        {"ID", xRcvChqEvent.SubSb?.ID},
                        {"Code", xRcvChqEvent.SubSb?.Code},
                        {"CodeName", xRcvChqEvent.SubSb?.CodeName},
                        {"CodeText", xRcvChqEvent.SubSbCodeText},
                        {"Name", xRcvChqEvent.SubSb?.Name},
                }},
                {"Chq", dto1},
                {"AttachmentCount",xRcvChqEvent.AttachmentCount }
            };
            return dto;
        }

        /// <summary>
        /// Writes posted values onto xRcvChqEvent and returns the cheques listed under "Items". ID,
        /// DocNo and ChqAmount are assigned only when the posted value is positive, so a missing or
        /// zero value keeps the existing one. DocDate, Comments and ChqDueDate always get
        /// overwritten after passing through CalrenorPersianCharNormalization.
        /// </summary>
        public async Task<IList<CChq>> ConvertViewModelToRcvChqEvent(CRcvChqEvent xRcvChqEvent, ViewModel? xModel, bool xIsChangeStatus = false)
        {
            List<CChq> chqs = [];

            if (Convert.ToInt32(xModel["ID"]?.ToString()??"0") > 0)
                xRcvChqEvent.ID = Convert.ToInt32(xModel["ID"]?.ToString()??"0");

            // Interpolation turns a null entry into an empty string before normalization.
            xRcvChqEvent.DocDate = $"{xModel["DocDate"]}".CalrenorPersianCharNormalization() ?? "";
            xRcvChqEvent.Comments = $"{xModel["Comments"]}".CalrenorPersianCharNormalization() ?? "";
            if (Convert.ToInt32(xModel["DocNo"]?.ToString()??"0") > 0)
                xRcvChqEvent.DocNo = Convert.ToInt32(xModel["DocNo"]?.ToString()??"0");
            JsonElement? chq = null;
            if (xModel["Chq"] != null)
                chq = JsonDocument.Parse($"{xModel["Chq"]}").RootElement;
            // Example: a posted Chq of {"ID": 15} gives the text "15" and loads cheque 15. An
            // empty ID text gives 0.
            int chqID = chq != null && !$"{chq?.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{chq?.GetProperty("ID")}") : 0;
            xRcvChqEvent.Chq = await CPersistable.GetXAsync<CChq>(chqID);

            JsonElement? subsb = null;
            if (xModel["SubSb"] != null)
                subsb = JsonDocument.Parse($"{xModel["SubSb"]}").RootElement;
            int subSbID = subsb != null && !$"{subsb?.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{subsb?.GetProperty("ID")}") : 0;
            xRcvChqEvent.SubSb = await CPersistable.GetXAsync<CSubSb>(subSbID);
                
            if(Convert.ToDouble(xModel["ChqAmount"]?.ToString()??"0") > 0)
                xRcvChqEvent.ChqAmount = Convert.ToDouble(xModel["ChqAmount"]?.ToString()??"0");
            xRcvChqEvent.ChqDueDate = $"{xModel["ChqDueDate"]}".CalrenorPersianCharNormalization()??"";

            // A missing "ObjVer" counts as 0. The check runs after the fields above have been
            // assigned onto the entity, and it receives the entity's own version, the posted
            // version and the document description.
            var objVer = Convert.ToInt32($"{xModel["ObjVer"] ?? 0}");
            CPersistable.ValidateObjectVersion(xRcvChqEvent.ObjVer, objVer, xRcvChqEvent?.GenericDoc?.DocDescription??"");

            // A null "Items" gives a default enumerator, and the count check below then returns
            // the empty list.
            var items = xModel["Items"] == null ? new JsonElement.ArrayEnumerator() : JsonDocument.Parse(xModel["Items"]?.ToString()).RootElement.EnumerateArray();
            if (items.Count() == 0) return chqs;
            foreach (var item in items)
            {
                // Each item must carry "ID". Items are loaded with GetAsync instead of GetXAsync,
                // and the returned list keeps the posted order.
                int id = Convert.ToInt32(item.GetProperty("ID").ToString());
                CChq chq2 = await CPersistable.GetAsync<CChq>(id);
                chqs.Add(chq2);
            }

            return chqs;
        }
        
        /// <summary>
        /// Builds the bond book side-view fields on a fresh collection, resets them and builds
        /// controls before any values are applied. Filter values are set only when given, so a null
        /// filter leaves the fields as they are after Reset.
        /// </summary>
        public IFormFieldContainer GetRcvBondBooks(ViewModel? xFiltersValue = null)
        {
            FormFieldCollection xContainer = new FormFieldCollection();

            IFormFieldContainer xFields = Solvorio.Treasury.FormFieldExtensions.AddRcvBondBookSideView(xContainer).Reset();

            xFields.BuildControls();
            if(xFiltersValue != null) xFields.SetValues(xFiltersValue);

            return xFields;
        }

        public async Task<CRcvPayDocDueable?> GetRcvBondBook(int xID)
        {
            return await CPersistable.GetXAsync<CRcvPayDocDueable?>(xID);
        }

        /// <summary>
        /// ID 0 returns null without loading anything. Otherwise it loads the dueable document and
        /// lets CTreasuryMgr pick its last event.
        /// </summary>
        public async Task<IFinDoc?> GetRcvBondLastEvent(int xChqID = 0)
        {
            if (xChqID == 0)
                return null;
            CRcvPayDocDueable? Chq = await CPersistable.GetXAsync<CRcvPayDocDueable?>(xChqID);
            return CTreasuryMgr.Instance().GetRcvBondLastEvent(Chq);
        }

        /// <summary>
        /// Cancels through CTreasuryMgr and then reloads by ID, so the caller gets the state after
        /// cancellation instead of the instance that was passed in.
        /// </summary>
        public async Task<CRcvPayDocDueable?> CancelRcvBondLastEvent(int xChqID)
        {
            CRcvPayDocDueable chq = await CPersistable.GetXAsync<CRcvPayDocDueable?>(xChqID);
            CTreasuryMgr.Instance().CancelRcvBondLastEvent(chq);

            return await CPersistable.GetXAsync<CRcvPayDocDueable?>(xChqID);
        }

        public CRcvBondEvent ChangeStatusRcvBondEvent(CRcvBondEvent xRcvBondEvent, NHibernate.ISession xDbs, bool xIsSaved = true)
        {
            // Toggles status at or below Confirm: Verify becomes Confirm, and any other such
            // status, Confirm included, becomes Verify. Statuses above Confirm are kept as they
            // are. Example: Confirm is not Verify, so it turns into Verify.
            EDocStatus newStatus = xRcvBondEvent.DocStatus <= EDocStatus.Confirm ? xRcvBondEvent.DocStatus == EDocStatus.Verify ? EDocStatus.Confirm : EDocStatus.Verify : xRcvBondEvent.DocStatus;

            // OnChangeStatus receives the old and new status on the caller's session before either
            // transition runs.
            xRcvBondEvent.OnChangeStatus(xDbs, xRcvBondEvent.DocStatus, newStatus);

            // A move to Verify always calls DownToDraft. Every other outcome, including an
            // unchanged status above Confirm, calls UpToConfirm only when xIsSaved is true.
            if (newStatus == EDocStatus.Verify)
                xRcvBondEvent.DownToDraft(xDbs);
            else if (xIsSaved)
                xRcvBondEvent.UpToConfirm(xDbs);

            return xRcvBondEvent;
        }

        public async Task<CRcvBondEvent?> SaveRcvBondEvent(CRcvBondEvent xRcvBondEvent, bool xIsChangeState = false)
        {
            // The save and the optional status change share this session, so the single commit
            // below covers both.
            DBSession dbs = new DBSession(false);
            try
            {
                xRcvBondEvent.Save(dbs);
                if (xIsChangeState)
                    this.ChangeStatusRcvBondEvent(xRcvBondEvent, dbs.Session);

                await dbs.CommitAsync();
                return xRcvBondEvent;
            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception carrying only the message, so the original
                // exception type and stack trace are not kept.
                throw new Exception(ex.Message);
            }
            finally
            {
                // Runs after a successful commit and after any exception alike.
                await dbs.CloseAsync();
            }
        }
    }
}
