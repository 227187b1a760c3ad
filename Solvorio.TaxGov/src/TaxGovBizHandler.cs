/*
 * Adds the TaxGov.ExistIdle action to the business customization chain and passes every other
 * action, with the previous result, to the base handler.
 */
using Solvorio.Common;
using Solvorio.Market;
using NHibernate;

namespace Solvorio.TaxGov
{
    public class TaxGovBizHandler : CPersistableBizCustomizeHandler
    {
        public override object Handle(CPersistable biz, string action = null, object preRes = null, ISession s = null, params object[] otherParams)
        {
            var res = preRes;
            // Answers whether a tax document exists with the sale document's Taxid as Irtaxid, Ins
            // set to InsIdle and SendStatus Success; a missing or malformed Taxid returns false
            // without querying.
            if (action.CalrenorEqual("TaxGov.ExistIdle", true))
            {
                string irtaxid = (biz as IMarketSaleDoc)?.Taxid;
                if (irtaxid.Empty() || !Solvorio.Common.CalrenorOther._regexpTaxGovTaxID.IsMatch(irtaxid))
                {
                    return false;
                }
                string condition = Condition.Merge(
                    Condition.Make("{0}.Irtaxid", irtaxid),
                    Condition.MakeNumeric("{0}.Ins", (int)ETaxGovDocIns.InsIdle, true),
                    Condition.MakeNumeric("{0}.SendStatus", (int)ETaxGovDocSendStatus.Success, true));
                return CPersistable.Exist<CTaxGovDoc>(s, condition);
            }

            return base.Handle(biz, action, res, s, otherParams);
        }
    }
}
