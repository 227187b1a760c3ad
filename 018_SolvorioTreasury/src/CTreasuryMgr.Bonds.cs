using System.Collections.Generic;
using System.Linq;
using NHibernate.Transform;
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Treasury
{
    public partial class CTreasuryMgr
    {
        /// <summary>
        /// The received or given bonds (items whose method is a note kind, on that side) that match the
        /// condition, newest first, in the rows of the receipt/payment item search.
        /// </summary>
        public static IList<RcvPayDocProxy> SearchRcvPayBonds(TConfig.RcvPayDocDueableDocType docType, string cnd)
        {
            var side = docType == TConfig.RcvPayDocDueableDocType.RcvBond ? ERcvPayMethodSide.Rcv : ERcvPayMethodSide.Pay;
            var noteTypes = CalrenorOther.EnumSelectItems(CRcvPayDoc.SelectRcvPayMethodForNotes).ToArray();
            cnd = Condition.Merge(cnd, Condition.MakeBitMask<ERcvPayMethodSide>("method.Side", side),
                Condition.MakeBitMask<ERcvPayMethodType>("method.MethodType", noteTypes));
            return CPersistable.GetList<RcvPayDocProxy, CRcvPayDocDueable>(new QueryParam
            {
                Select = @"{0}.ID as ID, {0}.DocNo as DocNo, gd.DocDate as RcvPayDate, {0}.Comments as Comments, {0}.Amount as Amount,
                               subsb.Name as SubSbName, method.Side as Side, method.Dsc as MethodName",
                Join = "left join {0}.SubSb subsb left join {0}.Method method left join {0}.GenericDoc gd",
                Condition = cnd + " Order By gd.DocDate Desc",
                ResultTransformer = Transformers.AliasToBean(typeof(RcvPayDocProxy)),
            });
        }
    }
}
