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
                               subsb.Name as SubSbName, method.Side as Side, method.Dsc as MethodName,
                               {0}.DueDate as DueDate, {0}.Status as Status, {0}.Bank as Bank, {0}.Branch as Branch,
                               usage.Title as UsageTitle, subsb2.Name as SubSb2Name, {0}.Reciever as Reciever,
                               {0}.WasDelivered as WasDelivered, {0}.AccountNo as AccountNo,
                               case when {0}.class = CChq or {0}.class = CPayChq then concat(method.Dsc, ' ', coalesce({0}.DocNo, ''),
                                   ' جاري ', coalesce({0}.AccountNo, ''), ' بانك ', coalesce({0}.Bank, '')) else '' end as MethodDsc",
                Join = @"left join {0}.SubSb subsb left join {0}.Method method left join {0}.GenericDoc gd
                               left join {0}.Usage usage left join {0}.SubSb2 subsb2",
                Condition = cnd + " Order By gd.DocDate Desc",
                ResultTransformer = Transformers.AliasToBean(typeof(RcvPayDocProxy)),
            });
        }
    }
}
