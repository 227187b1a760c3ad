/*
 * Repository methods for paid bonds (bank notes) and received cheques that turn view models into
 * pay cheque events and build side-view filter forms. They also load cheque books and their last
 * events, cancel last events, switch document status and save events inside a DBSession. Saving
 * and the optional status switch share one session and are committed together, then the session is
 * closed. The last two methods check a selection of received cheque IDs and return the cheques
 * that can be transferred or collected, raising exceptions when a cheque blocks transfer or when
 * nothing qualifies.
 */
using Solvorio.Common;
using NHibernate.Criterion;
using Solvorio.Kernel;
using Solvorio.Treasury;
using System.Linq.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NHibernate;
using NHibernate.Transform;
using System.Text.Json;
using Solvorio.Inventory;
using Solvorio.Resource;

namespace Solvorio.WebData.Repositories
{

    public partial class TreasuryRepository : ITreasuryRepository
    {
        #region ConvertModelToPayChqEvent
        /// <summary>
        /// Copies submitted fields onto the given event. ID, DocNo and ChqAmount are overwritten
        /// only when the parsed value is positive, so a missing or zero value keeps the event's
        /// existing one, while a non-numeric value throws from Convert.
        /// </summary>
        public async Task<CPayChqEvent> ConvertViewModelToPayChqEvent(CPayChqEvent xPayChqEvent, ViewModel xModel, bool xIsChangeStatus = false)
        {
            if (Convert.ToInt32(xModel["ID"]?.ToString() ?? "0") > 0)
                xPayChqEvent.ID = Convert.ToInt32(xModel["ID"]?.ToString() ?? "0");

            // Interpolating a missing key gives an empty string, so DocDate and Comments are
            // always replaced, after Persian character normalization.
            xPayChqEvent.DocDate = $"{xModel["DocDate"]}"?.CalrenorPersianCharNormalization() ?? "";
            xPayChqEvent.Comments = $"{xModel["Comments"]}"?.CalrenorPersianCharNormalization() ?? "";


            if (Convert.ToInt32(xModel["DocNo"]?.ToString() ?? "0") > 0)
                xPayChqEvent.DocNo = Convert.ToInt32(xModel["DocNo"]?.ToString() ?? "0");

            // Chq arrives as JSON text. A null model value leaves chq without a value, which makes
            // chqID 0 below; a JSON object without an ID property makes GetProperty throw.
            var chq = xModel["Chq"] == null ? null : JsonDocument.Parse($"{xModel["Chq"]}")?.RootElement;

            int chqID = (chq.HasValue && !CalrenorOther.Empty($"{chq.Value.GetProperty("ID")}")) ? Convert.ToInt32($"{chq.Value.GetProperty("ID")}") : 0;

            xPayChqEvent.Chq = CPersistable.GetX<CPayChq>(chqID);


            if (Convert.ToDouble(xModel["ChqAmount"]?.ToString() ?? "0") > 0)
                xPayChqEvent.ChqAmount = Convert.ToDouble(xModel["ChqAmount"]?.ToString() ?? "0");

            xPayChqEvent.ChqDueDate = $"{xModel["ChqDueDate"]}"?.CalrenorPersianCharNormalization() ?? "";


            // A missing ObjVer counts as 0. The event's stored version, the submitted one and the
            // generic document's description (empty when there is none) go to
            // ValidateObjectVersion before the event is returned.
            int objVer = Convert.ToInt32($"{xModel["ObjVer"] ?? 0}");
            CPersistable.ValidateObjectVersion(xPayChqEvent.ObjVer, objVer, xPayChqEvent?.GenericDoc?.DocDescription ?? "");

            return xPayChqEvent;
        }


        #endregion ConvertModelToPayChqEvent


        #region Pay BankNoteEvent


        /// <summary>
        /// Builds the side-view form for pay bank notes, resets it and builds its controls. Filter
        /// values are applied only when the caller passes them.
        /// </summary>
        public IFormFieldContainer GetPayBondBooks(ViewModel xFiltersValue = null)
        {
            IFormFieldContainer ffcs = new FormFieldCollection().AddPayBankNoteSideView().Reset();
            ffcs.BuildControls();
            if (xFiltersValue != null) ffcs.SetValues(xFiltersValue);
            return ffcs;
        }

        /// <summary>
        /// دفترچک
        /// کارت چک
        /// </summary>
        public async Task<CRcvPayDocDueable> GetPayBondBook(int xID) =>
            await CPersistable.GetXAsync<CRcvPayDocDueable>(xID);

        public async Task<IFinDoc> GetPayBondLastEvent(int xChqID = 0)
        {
            // A zero ID returns null without loading anything.
            if (xChqID == 0) return null;

            var chq = await CPersistable.GetAsync<CRcvPayDocDueable>(xChqID);

            return await CalrenorOther.RunAsync(() => CTreasuryMgr.Instance().GetLastPayBankNoteEvent(chq, false));



        }

        public async Task<CRcvPayDocDueable> CancelPayBondLastEvent(int xChqID)
        {
            // The cheque is loaded again after cancellation, so the returned object reflects the
            // state after the cancel rather than the instance loaded before it.
            var chq = await CPersistable.GetXAsync<CRcvPayDocDueable>(xChqID);
            await CalrenorOther.RunAsync(() => CTreasuryMgr.Instance().CancelLastPayBankNoteEvent(chq));
            chq = await CPersistable.GetXAsync<CRcvPayDocDueable>(xChqID);
            return chq;

        }
        public CBankNoteEvent ChangeStatusBankNoteEvent(CBankNoteEvent xBankNoteEvent, ISession xDbs, bool xIsSaved = true)
        {
            // Only statuses up to dsConfirmed (2) toggle: draft becomes confirmed, and any
            // other of these becomes draft. Higher statuses stay as they are and, when xIsSaved is
            // set, go through UpToConfirm again.
            var newState =
                xBankNoteEvent.DocStatus <= EDocStatus.dsConfirmed ?
                (xBankNoteEvent.DocStatus == EDocStatus.dsDraft ? EDocStatus.dsConfirmed : EDocStatus.dsDraft) :
                xBankNoteEvent.DocStatus;

            // DocStatus is read here before DownToDraft or UpToConfirm runs, so OnChangeStatus
            // receives the old status and the target status.
            xBankNoteEvent.OnChangeStatus(xDbs, xBankNoteEvent.DocStatus, newState);

            if (newState == EDocStatus.dsDraft)
                xBankNoteEvent.DownToDraft(xDbs);
            else
            {
                // With xIsSaved false, a move to confirmed is only announced through
                // OnChangeStatus and UpToConfirm is not called; a move to draft always calls
                // DownToDraft.
                if (xIsSaved)
                    xBankNoteEvent.UpToConfirm(xDbs);
            }

            return xBankNoteEvent;
        }

        public async Task<CBankNoteEvent> SavePayBondEvent(CBankNoteEvent xBankNoteEvent, bool xIsChangeState = false)
        {
            DBSession dbs = new DBSession();
            try
            {
                // Save and the optional status switch run on the same session, so both are
                // committed together by the following CommitAsync; if either throws, the commit is
                // skipped.
                await CalrenorOther.RunAsync(() =>
                {
                    xBankNoteEvent.Save(dbs);
                    if (xIsChangeState)
                        ChangeStatusBankNoteEvent(xBankNoteEvent, dbs.Session);
                });
                await dbs.CommitAsync();
                return xBankNoteEvent;
            }
            catch (Exception ex)
            {
                // Only the message of the original exception is carried into the new one.
                throw new Exception(ex.Message);
            }
            finally
            {
                // The session is closed on both the success and the failure path.
                await dbs.CloseAsync();
            }
        }


        #endregion Pay BankNoteEvent


        #region RcvChqBook
        public IFormFieldContainer GetRcvChqBooks(ViewModel xFiltersValue = null)
        {
            // Same steps as GetPayBondBooks, using the received cheque book side view.
            IFormFieldContainer ffcs = new FormFieldCollection().AddRcvChqBookSideView().Reset();
            ffcs.BuildControls();
            if (xFiltersValue != null) ffcs.SetValues(xFiltersValue);
            return ffcs;
        }

        /// <summary>
        /// دفترچک
        /// کارت چک
        /// </summary>
        public Task<CChq> GetChqBook(int xID)
        {
            return CPersistable.GetXAsync<CChq>(xID);
        }

        public async Task<CChq> CancelLastRcvEvent(int xChqID)
        {
            var chq = await CPersistable.GetXAsync<CChq>(xChqID);
            // Same cancel-then-reload pattern as CancelPayBondLastEvent, but through CKernelMgr
            // for received cheques.
            await CalrenorOther.RunAsync(() => CKernelMgr.Instance().CancelLastRcvEvent(chq));
            chq = await CPersistable.GetXAsync<CChq>(xChqID);
            return chq;

        }

        public async Task<IList<CGenericDoc>> GetAllRcvEvent(int xID)
        {
            var chq = await GetChqBook(xID);
            // The result of GetAllEvent is cast to IList<CGenericDoc>, so any other list type
            // throws InvalidCastException.
            return (IList<CGenericDoc>)chq.GetAllEvent();

        }
        /// <summary>
        /// Selects received cheques whose DueDate string is greater than the fixed lower bound and
        /// whose Status matches the ChqDeckStatus bit mask, with both conditions merged using the
        /// true flag.
        /// </summary>
        public Task<IList<ViewModel>> GetRcvChqs(int ChqDeckStatus) =>
                   CKernelMgr.Instance().GetRcvChqAsync(Condition.Merge
                                     (Condition.MakeGreaterThan("{0}.DueDate", "1300/01/01"),
                                     Condition.MakeBitMask<ERcvPayDocDueableStatus>("{0}.Status", ChqDeckStatus),
                                      true));
        #endregion RcvChqBook


        #region RcvChqEvent

        /// <summary>
        /// Uses the same status toggle as ChangeStatusBankNoteEvent. For example, a dsDraft cheque
        /// event becomes dsConfirmed and goes through UpToConfirm when xIsSaved is set, while a
        /// dsConfirmed one becomes dsDraft through DownToDraft.
        /// </summary>
        public CRcvChqEvent ChangeStatusRcvChqEvent(CRcvChqEvent xRcvChqEvent, ISession xDbs, bool xIsSaved = true)
        {
            var newState =
                xRcvChqEvent.DocStatus <= EDocStatus.dsConfirmed ?
                (xRcvChqEvent.DocStatus == EDocStatus.dsDraft ? EDocStatus.dsConfirmed : EDocStatus.dsDraft) :
                xRcvChqEvent.DocStatus;

            xRcvChqEvent.OnChangeStatus(xDbs, xRcvChqEvent.DocStatus, newState);

            if (newState == EDocStatus.dsDraft)
                xRcvChqEvent.DownToDraft(xDbs);
            else
            {
                if (xIsSaved)
                    xRcvChqEvent.UpToConfirm(xDbs);
            }

            return xRcvChqEvent;
        }

        public Task<CRcvChqEvent> GetRcvChqEvent(int xID = 0, int xChqID = 0)
        {

            // The cheque ID is compared against Chq.ID and the event ID against ID, and the merge
            // uses the true flag. A zero argument is left out when the other one is given.
            string condition = xID == 0 ? "{0}.Chq.ID=" + xChqID
                : xChqID == 0 ? "{0}.ID=" + xID
                : Condition.Merge("{0}.Chq.ID=" + xChqID, "{0}.ID=" + xID, true);
            // When both arguments are zero, the first branch applies and the condition becomes
            // "{0}.Chq.ID=0".
            return CPersistable.GetXAsync<CRcvChqEvent>(condition);
        }

        /// <summary>
        /// با پارامتر چک ایدی، آخرین رخداد ثبت شده در چک را برمیگرداند
        /// </summary>
        /// <returns></returns>
        public async Task<IFinDoc> GetLastRcvEvent(int xChqID = 0)
        {
            if (xChqID == 0) return null;

            var Chq = await CPersistable.GetAsync<CChq>(xChqID);

            // Unlike GetPayBondLastEvent, this lookup runs directly on the calling thread rather
            // than through CalrenorOther.RunAsync.
            return CKernelMgr.Instance().GetLastRcvEventDoc(Chq, false);
        }
        #endregion RcvChqEvent

        /// <summary>
        /// Returns the selected cheques that can be transferred. IDs that load no cheque are
        /// skipped, and the first cheque that fails a check throws, so the whole call fails.
        /// </summary>
        public async Task<IList<CChq>> ChqsTransferableList(IList<int> xRcvChqsID)
        {
            List<CChq> rcvchqsforTransfer = new List<CChq>();

            foreach (var chqID in xRcvChqsID)
            {
                var chq = await CPersistable.GetAsync<CChq>(chqID);
                if (chq == null)
                    continue;
                if (!chq.IsTransferable)
                {
                    throw new Exception($"چك {chq.DocNo} قابل واگذاري نيست! چك نزد صندوق و داراي تاريخ قابل واگذاري است");
                }
                else if (!AppConfig.Instance().UseChabok)
                {
                    var lastEventDoc = await CalrenorOther.RunAsync(() => CKernelMgr.Instance().GetLastRcvEventDoc(chq, false));
                    if (lastEventDoc.DocStatus == EDocStatus.dsDraft)
                        throw new Exception($"چك {chq.DocNo} قابل واگذاري نيست! {lastEventDoc.DocTypeTitle} شماره {lastEventDoc.DocNo} پيش نويس  است.");

                }
                rcvchqsforTransfer.Add(chq);

            }

            // Throws when no cheque remains, for example when every ID failed to load.
            if (!rcvchqsforTransfer.Any())
            {
                throw new Exception("هيچكدام از چك هاي انتخابي قابل واگذاري نمي باشند");
            }
            return rcvchqsforTransfer;
        }

        /// <summary>
        /// Returns the collectable cheques, the accumulated warning text and the SubSb taken from
        /// the first transferred cheque's last event. flag marks whether the current cheque is kept
        /// and is reset to true after each iteration.
        /// </summary>
        public async Task<Tuple<List<CChq>, string, CSubSb>> ChqsCollectableList(IList<int> xRcvChqsID)
        {
            List<CChq> rcvchqsCollect = new List<CChq>();
            bool flag = true;
            var DocDateCollect = CalrenorDateTime.ShamsiToday();
            CSubSb subSb = null;
            string warnMsg = "";
            foreach (var chqID in xRcvChqsID)
            {
                var chq = await CPersistable.GetAsync<CChq>(chqID);
                if (chq == null || !chq.IsCollectable)
                    flag = false;

                // The null-conditional is needed because a missing cheque reaches this point with
                // flag already false.
                if (chq?.Status == ERcvPayDocDueableStatus.Transferred)
                {
                    var Transfer = (CChqTransfer)CKernelMgr.Instance().GetLastRcvEventDoc(chq, false);
                    if (Transfer.DocStatus == EDocStatus.dsDraft && !AppConfig.Instance().UseChabok)
                    {
                        flag = false;

                        // A draft transfer excludes the cheque only when UseChabok is off, and
                        // adds a newline-terminated warning.
                        warnMsg += "امكان وصول چك {0} وجود ندارد .واگذاري چك در وضعيت پيش نويس است".Translate(chq.DocNo) + " \n";
                    }
                    // Only the first transferred cheque sets subSb, even when its transfer is a
                    // draft; later transfers do not replace it.
                    if (subSb == null)
                        subSb = Transfer.SubSb;
                }

                if (flag)
                {
                    // The due date and today's Shamsi date are compared as strings. A due date
                    // after today adds a warning, but the cheque is still collected.
                    if (chq.DueDate.CompareTo(DocDateCollect) > 0)
                        warnMsg += "تاريخ سررسيد چك {0} بعد از تاريخ وصول مي باشد!".Translate(chq.DocNo);

                    rcvchqsCollect.Add(chq);
                }
                flag = true;
            }

            // Throws when no cheque qualified; otherwise the warnings are returned alongside the
            // list rather than thrown.
            if (!rcvchqsCollect.Any())
                throw new Exception("هيچكدام از چك هاي انتخابي قابل وصول نمي باشند");

            return Tuple.Create(rcvchqsCollect, warnMsg, subSb);
        }
    }


}
