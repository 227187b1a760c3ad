/*
 * Converts receivable bond records and their events between domain objects and ViewModel
 * dictionaries, and serves pay permits: the side-view filter form, loading or creating a permit,
 * toggling its status, saving it, and listing open permit items for a Sbj.
 * ConvertRcvBondEventToViewModel nests the event's cheque by calling ConvertRcvBondBookToViewModel
 * in its form without event items. ConvertViewModelToRcvBondEvent goes the other way, copying
 * client values onto an existing event and resolving its cheque and SubSb by ID. Status changes
 * and saves work on CPayPermit objects, and the status toggle uses an ISession supplied by the
 * caller.
 */
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Treasury;
using Solvorio.WebData.Repositories;
using Solvorio.WebData.RestApiResult;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Solvorio.WebData.Repositories
{
    public partial class TreasuryRepository : ITreasuryRepository
    {
        /// <summary>
        /// Returns null for a null bond; otherwise builds one of two shapes that share most keys.
        /// With xGetX false it adds ObjVer and converts Account through _kernelRepository; with
        /// xGetX true it omits ObjVer, builds Account inline and adds an "Items" array of the
        /// bond's events. Both shapes read GenericDoc members directly, so the bond is expected to
        /// carry a GenericDoc.
        /// </summary>
        public ViewModel ConvertRcvBondBookToViewModel(CRcvPayDocDueable xRcvBond, bool xGetX = false)
        {
            if (null == xRcvBond)
                return null;

            ViewModel result = new ViewModel();
            if (xGetX == false)
            {
                result = new ViewModel
                {
                    { "ID", xRcvBond.ID },
                    { "ObjVer", xRcvBond.ObjVer },
                    { "RcvPayDate", xRcvBond.RcvPayDate },
                    { "RcvPayNo", xRcvBond.RcvPayNo },
                    { "DueDate", xRcvBond.DueDate },
                    { "Comments", xRcvBond.Comments },
                    { "Status", xRcvBond.Status },
                    { "StatusText", xRcvBond.StatusText },
                    { "Amount", xRcvBond.Amount },
                    { "DocNo", xRcvBond.DocNo },
                    { "Bank", xRcvBond.Bank },
                    { "Branch", xRcvBond.Branch },
                    { "UsageTitle", xRcvBond.UsageTitle },
                    { "BankBranch", xRcvBond.BankBranch },
                    { "RcvPayID", xRcvBond.RcvPayID },
                    { "SubSbName", xRcvBond.SubSbName },
                    { "SubSb2Name", xRcvBond.SubSb2Name },
                    { "SubSb", new ViewModel {
                        { "ID", xRcvBond.SubSbID },
                        { "Code", xRcvBond.SubSbCode },
                        { "CodeText", xRcvBond.SubSbCodeText },
                        { "Name", xRcvBond.SubSbName }
                        } },
                    { "SubSb2", new ViewModel {
                        { "ID", xRcvBond.SubSb2?.ID },
                        { "Code", xRcvBond.SubSb2Code },
                        { "CodeText", xRcvBond.SubSb2CodeText },
                        { "Name", xRcvBond.SubSb2Name }
                        } },
                    { "GenericDoc", new ViewModel {
                        { "ID", xRcvBond.GenericDoc.ID },
                        { "DocDate", xRcvBond.GenericDoc.DocDate },
                        { "DocNo", xRcvBond.GenericDoc.DocNo },
                        { "SubSbCode", xRcvBond.GenericDoc.SubSbCode },
                        { "SubSbName", xRcvBond.GenericDoc.SubSbName },
                        { "DocStatusTitle", xRcvBond.GenericDoc.DocStatusTitle },
                        { "DocDescription", xRcvBond.GenericDoc.DocDescription },
                        { "DocStatus", xRcvBond.GenericDoc.DocStatus },
                        { "Comments", xRcvBond.GenericDoc.Comments }
                        } },
                    { "Account", _kernelRepository.ConvertAccountToViewModel(xRcvBond.Account, true) },
                };
            }
            else
            {
                // Account is built with null-conditional access here, so a bond without an account
                // yields an Account object whose fields are all null.
                result = new ViewModel
                {
                    { "ID", xRcvBond.ID },
                    { "RcvPayDate", xRcvBond.RcvPayDate },
                    { "RcvPayNo", xRcvBond.RcvPayNo },
                    { "DueDate", xRcvBond.DueDate },
                    { "Comments", xRcvBond.Comments },
                    { "Status", xRcvBond.Status },
                    { "StatusText", xRcvBond.StatusText },
                    { "Amount", xRcvBond.Amount },
                    { "DocNo", xRcvBond.DocNo },
                    { "BankBranch", xRcvBond.BankBranch },
                    { "Bank", xRcvBond.Bank },
                    { "Branch", xRcvBond.Branch },
                    { "UsageTitle", xRcvBond.UsageTitle },
                    { "RcvPayID", xRcvBond.RcvPayID },
                    { "SubSbName", xRcvBond.SubSbName },
                    { "SubSb2Name", xRcvBond.SubSb2Name },
                    { "SubSb", new ViewModel {
                        { "ID", xRcvBond.SubSbID },
                        { "Code", xRcvBond.SubSbCode },
                        { "CodeText", xRcvBond.SubSbCodeText },
                        { "Name", xRcvBond.SubSbName }
                        } },
                    { "SubSb2", new ViewModel {
                        { "ID", xRcvBond.SubSb2?.ID },
                        { "Code", xRcvBond.SubSb2Code },
                        { "CodeText", xRcvBond.SubSb2CodeText },
                        { "Name", xRcvBond.SubSb2Name }
                        } },
                    { "GenericDoc", new ViewModel {
                        { "ID", xRcvBond.GenericDoc.ID },
                        { "DocDate", xRcvBond.GenericDoc.DocDate },
                        { "DocNo", xRcvBond.GenericDoc.DocNo },
                        { "SubSbCode", xRcvBond.GenericDoc.SubSbCode },
                        { "SubSbName", xRcvBond.GenericDoc.SubSbName },
                        { "DocStatusTitle", xRcvBond.GenericDoc.DocStatusTitle },
                        { "DocDescription", xRcvBond.GenericDoc.DocDescription },
                        { "DocStatus", xRcvBond.GenericDoc.DocStatus },
                        { "Comments", xRcvBond.GenericDoc.Comments }
                        } },
                    { "Account", new ViewModel {
                        { "ID", xRcvBond.Account?.ID },
                        { "Code", xRcvBond.Account?.Code },
                        { "CodeName", xRcvBond.Account?.CodeName },
                        { "Name", xRcvBond.Account?.Name }
                        } },
                };

                // A null list from the manager becomes an empty array, so in this shape the
                // "Items" key is present even when there are no events.
                IList<ViewModel> items = CTreasuryMgr.Instance().GetRcvBondAllEvent(xRcvBond);
                result["Items"] = items?.ToArray() ?? new ViewModel[0];
            }
            return result;
        }

        /// <summary>
        /// Copies client values onto the given event and returns that same instance. ID and DocNo
        /// are overwritten only when the client value is positive; for example, "ID": "0" or a
        /// missing ID keeps the event's current ID.
        /// </summary>
        public async Task<CRcvBondEvent> ConvertViewModelToRcvBondEvent(CRcvBondEvent xRcvBondEvent, ViewModel xModel, bool xIsChangeStatus = false)
        {
            if (Convert.ToInt32(xModel["ID"]?.ToString() ?? "0") > 0)
                xRcvBondEvent.ID = Convert.ToInt32(xModel["ID"]?.ToString() ?? "0");

            // String interpolation turns a null model value into an empty string before
            // normalization, and the trailing ?? "" replaces a null coming back from
            // normalization.
            xRcvBondEvent.DocDate = $"{xModel["DocDate"]}".CalrenorPersianCharNormalization() ?? "";
            xRcvBondEvent.Comments = $"{xModel["Comments"]}".CalrenorPersianCharNormalization() ?? "";

            // A missing ObjVer counts as 0; the version check runs after DocDate and Comments are
            // copied but before the cheque and SubSb are looked up.
            int objVer = Convert.ToInt32($"{xModel["ObjVer"] ?? 0}");
            CPersistable.ValidateObjectVersion(xRcvBondEvent.ObjVer, objVer, xRcvBondEvent.GenericDoc?.DocDescription ?? "");

            if (Convert.ToInt32(xModel["DocNo"]?.ToString() ?? "0") > 0)
                xRcvBondEvent.DocNo = Convert.ToInt32(xModel["DocNo"]?.ToString() ?? "0");

            // The cheque arrives as a nested object and is parsed from its string form;
            // GetProperty throws if the parsed JSON has no "ID" property, and an empty ID gives
            // chqID 0, which is then passed to GetXAsync.
            JsonElement? chq = null;
            if (xModel["Chq"] != null)
                chq = JsonDocument.Parse($"{xModel["Chq"]}").RootElement;
            int chqID = chq.HasValue && !CalrenorOther.Empty($"{chq.Value.GetProperty("ID")}")
                ? Convert.ToInt32($"{chq.Value.GetProperty("ID")}")
                : 0;
            xRcvBondEvent.Chq = await CPersistable.GetXAsync<CRcvPayDocDueable>(chqID);

            // Same pattern as the cheque: an absent SubSb or an empty ID gives subsbID 0, which is
            // passed on to GetXAsync.
            JsonElement? subsb = null;
            if (xModel["SubSb"] != null)
                subsb = JsonDocument.Parse($"{xModel["SubSb"]}").RootElement;
            int subsbID = subsb.HasValue && !CalrenorOther.Empty($"{subsb.Value.GetProperty("ID")}")
                ? Convert.ToInt32($"{subsb.Value.GetProperty("ID")}")
                : 0;
            xRcvBondEvent.SubSb = await CPersistable.GetXAsync<CSubSb>(subsbID);

            return xRcvBondEvent;
        }

        /// <summary>
        /// Returns null for a null event. The cheque is converted first and nested under "Chq"; a
        /// null cheque gives a null "Chq", since the bond converter returns null for null input.
        /// SubSb is exposed both as flat fields and as a nested object.
        /// </summary>
        public ViewModel ConvertRcvBondEventToViewModel(CRcvBondEvent xRcvBondEvent)
        {
            if (null == xRcvBondEvent)
                return null;

            ViewModel chq = ConvertRcvBondBookToViewModel(xRcvBondEvent.Chq, false);
            ViewModel result = new ViewModel
            {
                { "ID", xRcvBondEvent.ID },
                { "DocDescription", xRcvBondEvent.DocDescription },
                { "UserAllowConfirm", xRcvBondEvent.UserAllowConfirm() },
                { "DocDate", xRcvBondEvent.DocDate },
                { "DocStatus", xRcvBondEvent.DocStatus },
                { "DocStatusTitle", xRcvBondEvent.DocStatusTitle },
                { "ChqAmount", xRcvBondEvent.ChqAmount },
                { "ChqBank", xRcvBondEvent.ChqBank },
                { "ChqDsc", xRcvBondEvent.ChqDsc },
                { "DocNo", xRcvBondEvent.DocNo },
                { "ObjVer", xRcvBondEvent.ObjVer },
                { "Comments", xRcvBondEvent.Comments },
                { "DocType", xRcvBondEvent.DocType },
                { "DocTypeTitle", xRcvBondEvent.DocTypeTitle },
                { "DocTypeKindTitle", xRcvBondEvent.DocTypeKindTitle },
                { "ClassName", xRcvBondEvent.ClassName },
                { "SubSbName", xRcvBondEvent.SubSbName },
                { "SubSbCode", xRcvBondEvent.SubSbCode },
                { "SubSbID", xRcvBondEvent.SubSbID },
                { "SubSb", new ViewModel {
                    { "ID", xRcvBondEvent.SubSbID },
                    { "Code", xRcvBondEvent.SubSbCode },
                    { "CodeText", xRcvBondEvent.SubSbCodeText },
                    { "Name", xRcvBondEvent.SubSbName }
                    } },
                { "Chq", chq },
            };
            return result;
        }

        /// <summary>
        /// Builds the pay permit side-view field set, resets it and creates its controls; filter
        /// values are applied only after BuildControls, and only when supplied, so without them the
        /// container keeps its reset state.
        /// </summary>
        public IFormFieldContainer GetPayPermitsList(ViewModel xFiltersValue = null)
        {
            IFormFieldContainer fields = new FormFieldCollection();
            IFormFieldContainer container = fields.AddPayPermitSideView().Reset();
            container.BuildControls();
            if (xFiltersValue != null)
                container.SetValues(xFiltersValue);
            return container;
        }

        /// <summary>
        /// Only the pair xGetNewOnZero true and xDocId 0 creates a new permit dated today's Shamsi
        /// date, run through RunAsync; every other call loads by ID, including ID 0 when
        /// xGetNewOnZero is false.
        /// </summary>
        public Task<CPayPermit> GetPayPermit(int xDocId = 0, bool xGetNewOnZero = false)
        {
            if (xGetNewOnZero && xDocId == 0)
                return CalrenorOther.RunAsync<CPayPermit>(() => CTreasuryMgr.Instance().NewPayPermit(CalrenorDateTime.ShamsiToday()));
            else
                return CPersistable.GetXAsync<CPayPermit>(xDocId);
        }

        public CPayPermit ChangeStatusPayPermit(CPayPermit xPayPermit, ISession xDbs, bool xIsSaved = false)
        {
            // Toggle rule: a status at or below UpConfirm flips, Draft going to UpConfirm and
            // anything else in that range going to Draft; a status above UpConfirm is kept as the
            // target unchanged.
            EDocStatus docStatus = ((xPayPermit.DocStatus <= EDocStatus.UpConfirm) ? ((xPayPermit.DocStatus == EDocStatus.Draft) ? EDocStatus.UpConfirm : EDocStatus.Draft) : xPayPermit.DocStatus);
            // OnChangeStatus is told of the old and new status before either transition method
            // runs.
            xPayPermit.OnChangeStatus(xDbs, xPayPermit.DocStatus, docStatus, false);
            if (docStatus == EDocStatus.Draft)
            {
                // Returning here means a move to Draft never reaches UpToConfirm, whatever
                // xIsSaved is.
                xPayPermit.DownToDraft(xDbs, false);
                return xPayPermit;
            }
            // For any non-Draft target, including a status above UpConfirm that was kept
            // unchanged, UpToConfirm runs only when the caller says the permit is already saved.
            if (xIsSaved)
                xPayPermit.UpToConfirm(xDbs, false);
            return xPayPermit;
        }

        public Task<CalrenorOkResult> SavePayPermit(CPayPermit xPayPermit, bool xIgnoreWarning = false, bool xIsChangeState = false)
        {
            // SaveChangesOfPayPermitToDB is awaited by blocking on its Result inside the task that
            // RunAsync returns; xIsChangeState is passed through.
            return CalrenorOther.RunAsync<CalrenorOkResult>(() => SaveChangesOfPayPermitToDB(xPayPermit, xIsChangeState).Result);
        }

        /// <summary>
        /// Returns null when SbjID is 0. Otherwise lists pay permit items that the current user may
        /// see, whose permit is past Draft and that still have an unpaid balance, filtered by date
        /// range, SubSb list and the given Sbj.
        /// </summary>
        public async Task<IList<CPayPermitItem>> GetPayPermitItemsRelatedToStaredSbj(
        int SbjID, string xFromDate = "", string xToDate = "", int[] xSubsbs = null, IUser xCurrentUser = null)
        {
            if (SbjID == 0)
                return null;

            // A fresh CPayPermit is created only to produce the user's access condition; "{0}"
            // stays a placeholder for the queried entity in every merged clause.
            string cnd = new CPayPermit().GetUserCondition("{0}", xCurrentUser);
            // The balance clause keeps items where Amount minus PaidAmount is above 0: an item of
            // 100 with 40 paid is listed, one of 100 with 100 paid is not.
            cnd = Condition.Merge(cnd,
                "{0}.PayPermit.GenericDoc.DocStatus > " + ((int)EDocStatus.Draft),
                Condition.MakeNumericGreaterThan("{0}.Amount - {0}.PaidAmount", 0d, false),
                Condition.Make("{0}.PayPermit.GenericDoc.DocDate", xFromDate, xToDate),
                Condition.MakeInNumeric("{0}.SubSb", xSubsbs),
                Condition.MakeNumeric("{0}.Sbj", SbjID, true));

            return await CPersistable.GetListAsync<CPayPermitItem>(cnd, false);
        }
    }
}
