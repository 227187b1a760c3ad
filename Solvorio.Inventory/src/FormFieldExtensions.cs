// The side views (filters, a Master grid and
// its query) of the inventory's lists: documents, requisitions, document kinds, bills of materials and good turnover.
using System;
using System.Linq;
using System.Threading.Tasks;
using NHibernate.Transform;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Resource;

namespace Solvorio.Inventory
{
    public static class FormFieldExtensions
    {
        /// <summary>
        /// The current stock's receipts or issues of a type (priced: those the pricing sees), newest first.
        /// </summary>
        public static IFormFieldContainer AddInvDocSideView(this IFormFieldContainer source, EInvDocType xInvDocType, bool xPriced)
        {
            return source.AddDocDate("gd.DocDate", true).AddDocNo("gd.DocNo", true)
                .AddView(new FormView { Name = "Master" }
                    .AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(long), 70))
                    .AddColumn(new ViewColumn("DocDate", "تاريخ".Translate(), typeof(string), 85))
                    .AddColumn(new ViewColumn("InvDocKindTitle", "نوع".Translate(), typeof(string), 120))
                    .AddColumn(new ViewColumn("SubSbName", "تفصيلي".Translate(), typeof(string), 120))
                    .AddColumn(new ViewColumn("Comments", "توضيح".Translate(), typeof(string), 200, true))
                    .AddColumn(new ViewColumn("TotalQty", "مقدار".Translate(), typeof(double), 80))
                    .AddColumn(xPriced ? new ViewColumn("Amount", "مبلغ".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 100) : null)
                    .AddColumn(new ViewColumn("DocStatusTitle", "وضعيت".Translate(), typeof(string), 90)))
                .OnRequeryAsync(async fc => await CInvDoc.GetInvDocProxiesAsync((int)xInvDocType, xPriced, fc.GetCondition()));
        }

        /// <summary>
        /// The requisitions of a type that the user may see, of every stock, newest first.
        /// </summary>
        public static IFormFieldContainer AddInvReqSideView(this IFormFieldContainer source, Type xInvReqType)
        {
            return source.AddDocDate("gd.DocDate", true).AddDocNo("gd.DocNo", true)
                .AddView(new FormView { Name = "Master" }
                    .AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(long), 70))
                    .AddColumn(new ViewColumn("DocDate", "تاريخ".Translate(), typeof(string), 85))
                    .AddColumn(new ViewColumn("StockName", "انبار".Translate(), typeof(string), 100))
                    .AddColumn(CKernelMgr.Instance().UsePlace ? new ViewColumn("PlaceName", "محل".Translate(), typeof(string), 80) : null)
                    .AddColumn(CKernelMgr.Instance().UseProject ? new ViewColumn("ProjectName", "پروژه".Translate(), typeof(string), 90) : null)
                    .AddColumn(new ViewColumn("Comments", "توضيح".Translate(), typeof(string), 200, true))
                    .AddColumn(new ViewColumn("TotalQty", "مقدار".Translate(), typeof(double), 80))
                    .AddColumn(new ViewColumn("DocStatusTitle", "وضعيت".Translate(), typeof(string), 90)))
                .OnRequeryAsync(async fc => await CPersistable.GetListAsync<InvReqProxy>(xInvReqType, new QueryParam
                {
                    Select = @"{0}.ID as ID, gd.DocNo as DocNo, gd.DocDate as DocDate, gd.DocStatus as DocStatus, gd.DocKind as DocKind,
                               gd.DocType as DocType, gd.Comments as Comments, stock.Name as StockName, pl.Name as PlaceName,
                               pr.Name as ProjectName,
                               (Select coalesce(Sum(i.Qty), 0) From CInvReqItem i Where i.InvReq.ID={0}.ID) as TotalQty",
                    Join = "join {0}.GenericDoc gd left join {0}.Stock stock left join {0}.Place pl left join {0}.Project pr",
                    Condition = Condition.Merge(new CInvReqBase().GetUserCondition("{0}"), fc.GetCondition()) +
                        " Order By gd.DocDate Desc, gd.DocNo Desc",
                    ResultTransformer = Transformers.AliasToBean<InvReqProxy>()
                }));
        }

        /// <summary>
        /// The document kinds by type and name.
        /// </summary>
        public static IFormFieldContainer AddInvDocKindSideView(this IFormFieldContainer source)
        {
            return source.AddText("Name", "نام".Translate(), v => Condition.MakeLike("{0}.Name", v?.ToString()))
                .AddView(new FormView { Name = "Master" }
                    .AddColumn(new ViewColumn("Name", "نام".Translate(), typeof(string), 200, true))
                    .AddColumn(new ViewColumn("InvDocTypeTitle", "نوع".Translate(), typeof(string), 120))
                    .AddColumn(new ViewColumn("DebitAccountCode", "حساب بدهكار".Translate(), typeof(long), 100))
                    .AddColumn(new ViewColumn("CreditAccountCode", "حساب بستانكار".Translate(), typeof(long), 100)))
                .OnRequeryAsync(async fc => await CInvDocKind.GetListAsync(null, fc.GetCondition()));
        }

        /// <summary>
        /// The bills of materials: each product with a part and its quantity.
        /// </summary>
        public static IFormFieldContainer AddBomSideView(this IFormFieldContainer source)
        {
            return source.AddText("Good", "كالا".Translate(), v => Condition.MakeLike("{0}.Good.Name", v?.ToString()))
                .AddView(new FormView { Name = "Master" }
                    .AddColumn(new ViewColumn("GoodCode", "كد".Translate(), typeof(long), 90))
                    .AddColumn(new ViewColumn("GoodName", "كالا".Translate(), typeof(string), 180, true))
                    .AddColumn(new ViewColumn("DetailGoodCode", "كد جزء".Translate(), typeof(long), 90))
                    .AddColumn(new ViewColumn("DetailGoodName", "جزء".Translate(), typeof(string), 180))
                    .AddColumn(new ViewColumn("Qty", "مقدار".Translate(), typeof(double), 80))
                    .AddColumn(new ViewColumn("UnitName", "واحد".Translate(), typeof(string), 70)))
                .OnRequeryAsync(async fc => await CPersistable.GetListAsync<CBOM>(
                    Condition.Merge(fc.GetCondition(), "") + " order by {0}.Good.Code, {0}.DetailGood.Code"));
        }

        /// <summary>
        /// The current stock's turnover of goods between two dates (a good's lines, with the remain before the first
        /// date), for the goods whose name holds the text given.
        /// </summary>
        public static IFormFieldContainer AddGoodTurnSideView(this IFormFieldContainer source)
        {
            return source.AddDocDate("gd.DocDate", true)
                .AddText("Good", "كالا".Translate(), v => Condition.MakeLike("{0}.Name", v?.ToString()))
                .AddView(new FormView { Name = "Master" }
                    .AddColumn(new ViewColumn("GoodCodeName", "كالا".Translate(), typeof(string), 180, true))
                    .AddColumn(new ViewColumn("DocDate", "تاريخ".Translate(), typeof(string), 85))
                    .AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(string), 70))
                    .AddColumn(new ViewColumn("DocKindTitle", "نوع".Translate(), typeof(string), 120))
                    .AddColumn(new ViewColumn("QtyIn", "وارده".Translate(), typeof(double), 80))
                    .AddColumn(new ViewColumn("QtyOut", "صادره".Translate(), typeof(double), 80))
                    .AddColumn(new ViewColumn("Remain", "مانده".Translate(), typeof(double), 80)))
                .OnRequeryAsync(async fc => await CInventoryMgr.Instance().GetGoodTurnAsync(fc["Good"].Control.GetCondition(),
                    fc["DocDate"].Control.FromValue?.ToString(), fc["DocDate"].Control.ToValue?.ToString(),
                    stock: CInventoryMgr.Instance().CurrentStock));
        }
    }
}
