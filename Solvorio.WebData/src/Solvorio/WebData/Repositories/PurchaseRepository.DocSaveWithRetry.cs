/*
 * Saves a purchase document in one DBSession: it validates, saves, optionally changes the
 * document's status, then commits. A new document that fails with DocNoExistException gets a fresh
 * number and is saved once more in the same session. Other failures are rethrown, and the session
 * is closed either way.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.WebData.RestApiResult;
using NHibernate.Util;
using System;
using System.Text.Json;
using System.Threading.Tasks;
using Solvorio.Distrib;

namespace Solvorio.WebData.Repositories
{
    public partial class PurchaseRepository:IPurchaseRepository
    {
        public async Task<CalrenorOkResult> SavePurchaseDoc(CAbstractPurchaseDoc xPurchaseDoc,bool xIsChangeState)
        {
            // Saving is refused while MarketInAdjust is set, before any session is opened.
            if (CMarketMgr.Instance().MarketInAdjust)
                throw new Exception("انبار در حال انبارگرداني است");

            DBSession oDBSession = new DBSession(false, true);

            object oResult = null;
            // step becomes 1 only after a renumberable failure, and it gates the single retry
            // below.
            int step = 0;

            try
            {
                try
                {
                    xPurchaseDoc.Validate(oDBSession, true);
                    xPurchaseDoc.Save(oDBSession);

                    if (xIsChangeState) ChangeStatusPurchaseDoc(xPurchaseDoc, oDBSession.Session);

                    await oDBSession.CommitAsync();
                    oResult = new CalrenorOkResult() { Data = xPurchaseDoc };

                }
                catch (Exception ex)
                {
                    step=1;
                    // Only a new document hitting DocNoExistException is retried. Any other
                    // failure is rethrown carrying just its message.
                    if (xPurchaseDoc.IsNew && ex is DocNoExistException )
                    {
                        xPurchaseDoc.DocNo = xPurchaseDoc.GetNewDocNo();
                    }
                    else throw new Exception(ex.Message);
                }
                if (step == 1)
                {
                    try
                    {
                        // The retry skips Validate and reuses the session from the first attempt.
                        xPurchaseDoc.Save(oDBSession);
                        await oDBSession.CommitAsync();

                        if (xIsChangeState) ChangeStatusPurchaseDoc(xPurchaseDoc, oDBSession.Session);

                        oResult = new CalrenorOkResult() { Data = xPurchaseDoc };
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message);
                    }
                }
            }
            finally
            {
                await oDBSession.CloseAsync();
                
            }

            // oResult is set by whichever attempt succeeded, so reaching here means one did.
            return (CalrenorOkResult)oResult;
        }

    }
}
