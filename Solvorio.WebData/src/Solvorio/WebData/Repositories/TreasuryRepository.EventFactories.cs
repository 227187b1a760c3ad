/*
 * Builds or loads the treasury events for a dueable document, and saves received-cheque events.
 * Each factory method loads the document by ID. When its status equals Assigned, it asks
 * CTreasuryMgr to build a fresh event; otherwise it loads the stored event linked to that cheque
 * ID. The cheque variant also fills date, number and SubSbID defaults on events that are still
 * new. SaveRcvChqEvent validates, saves and optionally changes state inside one session, commits
 * only a session it opened itself, and retries once with a new document number on failure.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Treasury;

namespace Solvorio.WebData.Repositories;

public partial class TreasuryRepository : ITreasuryRepository
{
    public async Task<CBankNoteEvent> GetPayBondEventFactory(int xChqID, ERcvPayDocDueableStatus xPayBankNoteStatus)
    {
        // An ID of 0 returns null without touching storage.
        if (xChqID == 0) return default;

        var aChq = await CPersistable.GetXAsync<CRcvPayDocDueable>(xChqID) ; 
                   
        var zPayBankNote = new CBankNoteEvent();

        // The Assigned value of ERcvChqEventStatus is cast so that the two enums compare by
        // number. A missing document makes the comparison false, so the stored event is loaded
        // instead.
        if (aChq?.Status == (ERcvPayDocDueableStatus)ERcvChqEventStatus.Assigned)
        {
            zPayBankNote = CTreasuryMgr.Instance().BankNoteEventFactory(xPayBankNoteStatus, aChq, "");
        }
        else
        {
            zPayBankNote = await CPersistable.GetXAsync<CBankNoteEvent>("{0}.Chq.ID=" + xChqID.ToString());
        }

        return zPayBankNote ;
    }

    public async Task<IList<CPaySbjItem>> GetPaysRelatedToPayPermit(int xPayPermitID)
    {
        var aPayPermit = await GetPayPermit(xPayPermitID, false);
        // Returns null when the permit is not found; otherwise returns every CPaySbjItem whose
        // SubjDocID is among the permit's item IDs.
        if (aPayPermit == null) return null;

        return await CPersistable.GetListAsync<CPaySbjItem>(Condition.MakeInNumeric("{0}.SubjDocID", aPayPermit.Items?.Select(i => i.ID)), false);
    }

    public async Task<CRcvBondEvent> GetRcvBondEventFactory(int xChqID, ERcvPayDocDueableStatus xBondStatus)
    {
        if (xChqID == 0) return default;

        var aChq = await CPersistable.GetXAsync<CRcvPayDocDueable>(xChqID);

        var zRcvBondEvent = new CRcvBondEvent();

        if (aChq?.Status == (ERcvPayDocDueableStatus)ERcvChqEventStatus.Assigned)
        {
            zRcvBondEvent = CTreasuryMgr.Instance().RcvBondEventFactory(xBondStatus, aChq, "");
        }
        else
        {
            zRcvBondEvent = await CPersistable.GetXAsync<CRcvBondEvent>("{0}.Chq.ID=" + xChqID.ToString());
        }

        return zRcvBondEvent;
    }

    public async Task<CRcvChqEvent> GetRcvChqEventFactory(int xChqID, ERcvPayDocDueableStatus xRcvChqStatus)
    {
         if (xChqID == 0) return default;

        var aChq = await CPersistable.GetAsync<CChq>(xChqID);

        var zRcvChqEvent = new CRcvChqEvent();

        if (aChq?.Status==(ERcvPayDocDueableStatus)ERcvChqEventStatus.Assigned )
        {
            zRcvChqEvent = CTreasuryMgr.Instance().RcvChqEventFactory(xRcvChqStatus, aChq, "");
        }
        else 
        {
            zRcvChqEvent = await CPersistable.GetXAsync<CRcvChqEvent>("{0}.Chq.ID=" + xChqID.ToString());
        }

        // Only events not yet saved get defaults, and loaded events are returned as stored. For
        // example, RetToMe stamps today's Shamsi date, sets the doc number and date, and copies
        // SubSbID from the last transfer.
        if (zRcvChqEvent.IsNew)
        {
            int aSubSbID = 0;
            ERcvPayDocDueableStatus xStatus = xRcvChqStatus;

            switch (xStatus)
            {
                case ERcvPayDocDueableStatus.Assigned:
                    zRcvChqEvent.DocDate = CalrenorDateTime.ShamsiToday();
                    break;
                case ERcvPayDocDueableStatus.RetToMe:
                    zRcvChqEvent.DocDate = CalrenorDateTime.ShamsiToday();
                    zRcvChqEvent.SetDocNoDocDate();
                    // SubSbID is taken from the cheque's last receive event doc, read as a
                    // CChqTransfer, only while the cheque is Assigned; otherwise it stays 0.
                    if (zRcvChqEvent.Chq.Status == ERcvPayDocDueableStatus.Assigned)
                    {
                        CChqTransfer aChqTransfer = (CChqTransfer)CKernelMgr.Instance().GetLastRcvEventDoc(aChq, false);
                        if (aSubSbID == 0) aSubSbID = aChqTransfer.SubSbID; aChqTransfer = null;
                    }
                    zRcvChqEvent.SubSbID = aSubSbID;
                    break;
                case ERcvPayDocDueableStatus.SignReturned:
                    zRcvChqEvent.DocDate = CalrenorDateTime.ShamsiToday();
                    zRcvChqEvent.SetDocNoDocDate();
                    break;
                default: break;
            }

        }

        return zRcvChqEvent ;
    }


    public async Task<CRcvChqEvent> SaveRcvChqEvent(CRcvChqEvent xRcvChqEvent, bool xIsChangeState = true, DBSession xDbs = null, bool tryAgain = true)
    {
        // A session passed in by the caller is used here but is neither committed nor closed.
        // Without one, this method opens, commits and closes its own.
        bool isManageSession = (xDbs == null);
        var dbs = xDbs ?? new DBSession(false, true);

        CRcvChqEvent zRcvChqEvent = default;

        try
        {
            // Save the RcvChqEvent
            xRcvChqEvent.Validate(dbs, true);
            xRcvChqEvent.Save(dbs);

            // The status change runs on the same session as the save, so the two commit together.
            if (xIsChangeState) {
                ChangeStatusRcvChqEvent(xRcvChqEvent, dbs.Session, true);
            }


            // Commit the transaction if managing the session
            if (isManageSession)
            {
                await dbs.CommitAsync();
            }

            zRcvChqEvent = xRcvChqEvent;
        }
        catch (Exception ex)
        {
            // The retry reuses the caller's session (or opens its own when none was given) and passes
            // tryAgain as false, so a second failure is rethrown instead of looping. Only events not
            // yet saved get a new number.
            if (xRcvChqEvent.IsNew && tryAgain)
            {
                xRcvChqEvent.DocNo = await xRcvChqEvent.GetNewDocNoAsync();
                await SaveRcvChqEvent(xRcvChqEvent, xIsChangeState, isManageSession ? null : dbs, false);
                zRcvChqEvent = xRcvChqEvent;
            }
            else
            {

                // The rethrown exception carries only the original message.
                throw new Exception(ex.Message);
            }
        }
        finally
        {
            if (isManageSession)
            {
                await dbs.CloseAsync();
            }
        }

        return zRcvChqEvent;
    }

}
