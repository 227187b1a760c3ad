/*
 * Builds account review rows by running grouped aggregate queries over CGenLdItem ledger items and
 * attaching the sums to account tree nodes. GetReviewMasterDataAsync sums items per leaf Path and
 * rolls every leaf total into each listed node whose path is a prefix of it.
 * GetReviewDetailDataAsync keeps only rows under one master path and regroups them by detail
 * account code. Both methods read the same option dictionary, build the same debit and credit
 * expressions, and filter rows by turnover or remain flags measured on the base-currency totals.
 * GetColumns describes the grid columns that bind to the row properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    /// <summary>
    /// Each row holds two sets of totals. Debit, Credit and OldRemain hold currency amounts when
    /// multi-currency is on. The AsBaseCurrency set always comes from the plain Debit and Credit
    /// columns, and without multi-currency both sets end up with the same values.
    /// </summary>
    public class AccountReview : ReviewRow
    {
        /// <summary>
        /// ارائه لیستی از مسترهای حساب به همراه مانده قبل از دوره‌ای و تجمیع خطوط آن‌ها
        /// </summary>
        /// <param name="param">پارامترهای اجرای فرمان محاسبه</param>
        public static async Task<IList<ReviewRow>> GetReviewMasterDataAsync(Dictionary<string, object> param)
        {
            var factory = param["factory"] as ITreeFactory;
            var nodeCnd = param.CalrenorVal<string>("nodeCnd");
            var itemCnd = param.CalrenorVal<string>("itemCnd");
            // Quotes are doubled because the dates are spliced into quoted literals in the query
            // text, so a value like 1400'01 becomes 1400''01.
            var fromDate = param.CalrenorVal<string>("fromDate")?.Replace("'", "''");
            var toDate = param.CalrenorVal<string>("toDate")?.Replace("'", "''");

            var withTurn = param.CalrenorVal<bool>("withTurn");
            var oldRemain = param.CalrenorVal<bool>("oldRemain");
            var remDebit = param.CalrenorVal<bool>("debitRemain");
            var remCredit = param.CalrenorVal<bool>("creditRemain");
            var withRemain = param.CalrenorVal<bool>("withRemain");
            var useMultiCurrency = CKernelMgr.Instance().UseMultiCurrency;

            // {{0}} in an interpolated string produces a literal {0}, the same item-table
            // placeholder that itemCnd uses in "{0}.GenericDoc".
            var debitField = $"{{0}}.Debit";
            var creditField = $"{{0}}.Credit";
            if (useMultiCurrency)
            {
                var id = (int)CKernelMgr.Instance().BaseCurrencyType;
                // Yields 0.0 when CurrentCurrency is null, 0 or the base currency id, and the
                // currency amount otherwise. For example, with base id 1, a row in currency 3 with
                // DebitCurrencyAmount 50 contributes 50, while a row in currency 1 contributes 0.
                debitField = $"case isnull({{0}}.CurrentCurrency,0) when 0 then 0.0 when {id} then 0.0 else {{0}}.DebitCurrencyAmount end + 0.0";
                creditField = $"case isnull({{0}}.CurrentCurrency,0) when 0 then 0.0 when {id} then 0.0 else {{0}}.CreditCurrencyAmount end + 0.0";
            }

            // These always read the plain columns and feed the AsBaseCurrency sums, whatever the
            // currency setting.
            var baseDebitField = $"{{0}}.Debit";
            var baseCreditField = $"{{0}}.Credit";
            // نام کلاس حساب‌ها بسته به نام ماژول 
            // مثلا کلاس حساب اسناد حسابداری در ماژول اسناد حسابداری کلاس 
            // مثلا CAccDoc
            // و
            // مثلا کلاس حساب‌های یک عملیات حسابداری در ماژول عملیات حسابداری
            // CAccam
            // و چون نام ماژول و عملیات حسلبداری و عملیات بازرگانی برابر است
            // نتیجه
            // kernel.CAccAccDoc -> acdc,kermel.CAccAccam -> acam و cks.CAccAccag -> acag
            // حال برای شناسایی نام مستعار در کوئری زیر لازم است نام مستعار که همان نام کلاس همراه با نقطه است 
            // از نام قلاس حذف شوند
            var masterClass = ((IFactory) factory).BizType.ToString().Replace("Solvorio.Kernel.C", "{0}.");
            var condition = Condition.Merge(itemCnd?.Replace("{0}.GenericDoc", "gd").Replace(masterClass, "leaf"), CGenLdItem.GetUserCondition(), true);

            // When oldRemain is false the literal 0 makes every OldRemain column zero. Otherwise
            // only items dated before fromDate add their debit minus credit.
            var oldRemainField1 = oldRemain ? $"sum(case when {{0}}.ItemDate < '{fromDate}' then {debitField} - {creditField} else 0 end)" : "0";
            var oldRemainField2 = oldRemain ? $"sum(case when {{0}}.ItemDate < '{fromDate}' then {baseDebitField} - {baseCreditField} else 0 end)" : "0";
            // SQL between includes both fromDate and toDate, so opening items (before fromDate)
            // and period items never overlap.
            var betweenPeriodCnd = $"{{0}}.ItemDate between '{fromDate}' and '{toDate}' ";
            // Column order is 0 Path, 1 OldRemain, 2 Debit, 3 Credit, and with multi-currency 4 to
            // 6 the base versions. The index reads in the loop below depend on this order.
            var selectAggregate = $@"leaf.Path
                            ,{oldRemainField1} as OldRemain 
                            ,sum(case when {betweenPeriodCnd} then {debitField} else 0 end) as Debit
                            ,sum(case when {betweenPeriodCnd} then {creditField} else 0 end) as Credit";
            if (useMultiCurrency)
            {
                selectAggregate += $@"
                            ,{oldRemainField2} as OldRemainAsBaseCurrency
                            ,sum(case when {betweenPeriodCnd} then {baseDebitField} else 0 end) as DebitAsBaseCurrency
                            ,sum(case when {betweenPeriodCnd} then {baseCreditField} else 0 end) as CreditAsBaseCurrency";
            }

            var param1 = new QueryParam
            {
                Select = selectAggregate,
                Join = $"join {{0}}.GenericDoc gd join {masterClass} leaf",
                Condition = condition + " Group By leaf.Path"
            };
            var list2 = await CPersistable.GetListAsync<object[], CGenLdItem>(param1, true);
            // nodeCnd is concatenated as is, so a null value leaves only the ordering by trimmed
            // code.
            var leafs = factory.GetTreeListForUser(null, nodeCnd + " Order By ltrim({0}.Code)", true);

            // When no flag is set, every listed node is kept, even one with all-zero totals.
            var withTurnOrRemainCondition = withTurn || withRemain || remDebit || remCredit;
            var list = new List<ReviewRow>();
            foreach (ITreeNode node in leafs)
            {
                var review = new AccountReview {TreeNode = node};
                // Prefix matching sums every leaf row at or below this node, so a parent shows the
                // total of all its descendants. A leaf row can count toward several listed nodes.
                foreach (var d in list2.Where(x => x[0].ToString().StartsWith(node.Path)))
                {
                    review.OldRemain += Convert.ToDouble(d[1]);
                    review.Debit += Convert.ToDouble(d[2]);
                    review.Credit += Convert.ToDouble(d[3]);

                    // Without multi-currency, columns 4 to 6 are absent, so the base totals reuse
                    // columns 1 to 3.
                    review.OldRemainAsBaseCurrency += useMultiCurrency ? Convert.ToDouble(d[4]) : Convert.ToDouble(d[1]);
                    review.DebitAsBaseCurrency += useMultiCurrency ? Convert.ToDouble(d[5]) : Convert.ToDouble(d[2]);
                    review.CreditAsBaseCurrency += useMultiCurrency ? Convert.ToDouble(d[6]) : Convert.ToDouble(d[3]);
                }
                // A node passes if any selected flag matches, judged on the base totals. For
                // example, OldRemain 100, Debit 0 and Credit 150 give RemainAsBaseCurrency -50:
                // the node is kept under creditRemain and dropped when only debitRemain is set.
                if (!withTurnOrRemainCondition ||
                    (withTurn && (review.DebitAsBaseCurrency != 0 || review.CreditAsBaseCurrency != 0)) ||
                    (withRemain && review.RemainAsBaseCurrency != 0) ||
                    (remDebit && review.RemainAsBaseCurrency > 0) ||
                    (remCredit && review.RemainAsBaseCurrency < 0))
                {
                    list.Add(review);
                }
            }
            return list;
        }

        /// <summary>
        /// ارائه‌ تخت ردیفهای سطوح پائین‌تر
        /// </summary>
        public static async Task<IList<ReviewRow>> GetReviewDetailDataAsync(Dictionary<string, object> param)
        {
            var factory = param["factory"] as ITreeFactory;
            var itemCnd = param.CalrenorVal<string>("itemCnd");
            var fromDate = param.CalrenorVal<string>("fromDate")?.Replace("'", "''");
            var toDate = param.CalrenorVal<string>("toDate")?.Replace("'", "''");
            // The detail filters read their own detail-prefixed keys, while oldRemain, dates and
            // itemCnd are shared with the master query.
            var withTurn = param.CalrenorVal<bool>("detailWithTurn");
            var oldRemain = param.CalrenorVal<bool>("oldRemain");
            var remDebit = param.CalrenorVal<bool>("detailDebitRemain");
            var remCredit = param.CalrenorVal<bool>("detailCreditRemain");
            var withRemain = param.CalrenorVal<bool>("detailWithRemain");
            var masterNodePath = param.CalrenorVal<string>("masterNodePath");
            var detail = param.CalrenorVal<ReviewDataInfo>("detail");
            var useMultiCurrency = CKernelMgr.Instance().UseMultiCurrency;

            var debitField = $"{{0}}.Debit";
            var creditField = $"{{0}}.Credit";
            if (useMultiCurrency)
            {
                var id = (int) CKernelMgr.Instance().BaseCurrencyType;
                debitField = $"case isnull({{0}}.CurrentCurrency,0) when 0 then 0.0 when {id} then 0.0 else {{0}}.DebitCurrencyAmount end + 0.0";
                creditField = $"case isnull({{0}}.CurrentCurrency,0) when 0 then 0.0 when {id} then 0.0 else {{0}}.CreditCurrencyAmount end + 0.0";
            }

            var baseDebitField = $"{{0}}.Debit";
            var baseCreditField = $"{{0}}.Credit";
            // نام کلاس حساب‌ها بسته به نام ماژول 
            // مثلا کلاس حساب اسناد حسابداری در ماژول اسناد حسابداری کلاس 
            // مثلاy CAccDoc
            // و
            // مثلا کلاس حساب‌های یک عملیات حسابداری در ماژول عملیات حسابداری
            // CAccam
            // و چون نام ماژول و عملیات حسلبداری و عملیات بازرگانی برابر است
            // نتیجه
            // kernel.CAccAccDoc -> acdc,kermel.CAccAccam -> acam و cks.CAccAccag -> acag
            // حال برای شناسایی نام مستعار در کوئری زیر لازم است نام مستعار که همان نام کلاس همراه با نقطه است 
            // از نام قلاس حذف شوند
            var masterClass = ((IFactory)factory).BizType.ToString().Replace("Solvorio.Kernel.C", "{0}.");
            // detail.Name gives the detail account class that is left-joined as dtls.
            var detailClass = "{0}." + detail.Name;
            // Unlike the master query, the master class text is not replaced by an alias inside
            // itemCnd here.
            var conditions = Condition.Merge(itemCnd?.Replace("{0}.GenericDoc", "gd"), CGenLdItem.GetUserCondition(), true);
            // These four expressions are both the grouping and columns 0 to 3 of each result row
            // (path, trimmed code, name, ID). The aggregates start at index 4.
            var selectGroupBy = "mstr.Path, LTrim(dtls.Code), dtls.Name, dtls.ID";

            var oldRemainField1 = oldRemain ? $"sum(case when {{0}}.ItemDate < '{fromDate}' then {debitField} - {creditField} else 0 end)" : "0";
            var oldRemainField2 = oldRemain ? $"sum(case when {{0}}.ItemDate < '{fromDate}' then {baseDebitField} - {baseCreditField} else 0 end)" : "0";
            var betweenPeriodCnd = $"{{0}}.ItemDate between '{fromDate}' and '{toDate}' ";
            var selectAggregate = selectGroupBy + $@", {oldRemainField1} as OldRemain  
                    , sum(case when {betweenPeriodCnd} then {debitField} else 0 end) as Debit
                    ,sum(case when {betweenPeriodCnd} then {creditField} else 0 end) as Credit";
            if (useMultiCurrency)
            {
                selectAggregate += $@"
                            ,{oldRemainField2} as OldRemainAsBaseCurrency
                            ,sum(case when {betweenPeriodCnd} then {baseDebitField} else 0 end) as DebitAsBaseCurrency
                            ,sum(case when {betweenPeriodCnd} then {baseCreditField} else 0 end) as CreditAsBaseCurrency";
            }

            var parameters = new QueryParam
            {
                Select = selectAggregate,
                Join = $"join {{0}}.GenericDoc gd join {masterClass} mstr left join {detailClass} dtls",
                Condition = conditions + " Group By " + selectGroupBy + " Order By LTrim(dtls.Code)"
            };
            // Rows outside masterNodePath are dropped, then rows are regrouped by code as Int64.
            // Rows from different master paths with the same code therefore merge, taking ID and
            // Name from the first row. A null code from the left join converts to 0. Groups whose
            // three base totals are all zero are removed before the flag filter.
            var list = (await CPersistable.GetListAsync<object[],CGenLdItem>(parameters, true))
                .Where(d => Convert.ToString(d[0]).StartsWith(masterNodePath))
                .GroupBy(d => Convert.ToInt64(d[1]))
                .Select(g => new AccountReview
                {
                    ID = Convert.ToInt32(g.FirstOrDefault()?[3]),
                    Code = g.Key,
                    Name = Convert.ToString(g.FirstOrDefault()?[2]),
                    OldRemain = g.Sum(d => Convert.ToDouble(d[4])),
                    Debit = g.Sum(d => Convert.ToDouble(d[5])),
                    Credit = g.Sum(d => Convert.ToDouble(d[6])),
                    OldRemainAsBaseCurrency = g.Sum(d => useMultiCurrency ? Convert.ToDouble(d[7]) : Convert.ToDouble(d[4])),
                    DebitAsBaseCurrency = g.Sum(d => useMultiCurrency ? Convert.ToDouble(d[8]) : Convert.ToDouble(d[5])),
                    CreditAsBaseCurrency = g.Sum(d => useMultiCurrency ? Convert.ToDouble(d[9]) : Convert.ToDouble(d[6]))
                })
                .Where(d => d.OldRemainAsBaseCurrency != 0 || d.DebitAsBaseCurrency != 0 || d.CreditAsBaseCurrency != 0)
                .Select(d => d)
                .ToList();

            // This is the same flag rule as the master list, applied to the surviving detail rows.
            var trnRem = withTurn || withRemain || remDebit || remCredit;
            return list
                .Where(item => !trnRem ||
                               (withTurn && (item.DebitAsBaseCurrency != 0 || item.CreditAsBaseCurrency != 0)) ||
                               (withRemain && item.RemainAsBaseCurrency != 0) ||
                               (remDebit && item.RemainAsBaseCurrency > 0) ||
                               (remCredit && item.RemainAsBaseCurrency < 0))
                .Cast<ReviewRow>()
                .ToList();
        }

        /// <summary>
        /// استخراج ستونهای پیش‌فرض جدول تراز
        /// </summary>
        public static ReviewColumn[] GetColumns()
        {
            // Captions switch to the currency wording when multi-currency is on. The amount
            // columns then use CurrencyDecimalFormat, and the base-currency columns are appended
            // after them.
            var useMultiCurrency = CKernelMgr.Instance().UseMultiCurrency;
            var result = new List<ReviewColumn>
            {
                new ReviewColumn("Code", "شماره".Translate(), typeof(int), 100, false, false),
                new ReviewColumn("Name", "شرح حساب".Translate(), typeof(string), 100, true, false),
                new ReviewColumn("BriefDsc", "خلاصه شرح".Translate(), typeof(string), 100, true, false),
                new ReviewColumn("OldRemain", (useMultiCurrency ? "مانده قبل ارزي" : "مانده قبل").Translate(), typeof(double), CKernelMgr.Instance().CurrencyDecimalFormat, 130, false, true, !useMultiCurrency),
                new ReviewColumn("Debit", (useMultiCurrency ? "گردش بدهكار ارزي" : "گردش بدهكار").Translate(), typeof(double), CKernelMgr.Instance().CurrencyDecimalFormat, 130, false, true, !useMultiCurrency),
                new ReviewColumn("Credit", (useMultiCurrency ? "گردش بستانكار ارزي" : "گردش بستانكار").Translate(), typeof(double), CKernelMgr.Instance().CurrencyDecimalFormat, 130, false, true, !useMultiCurrency),
                new ReviewColumn("Remain", (useMultiCurrency ? "مانده ارزي" : "مانده").Translate(), typeof(double), CKernelMgr.Instance().CurrencyDecimalFormat, 130, false, true, !useMultiCurrency)
            };
            // The base columns bind to the AsBaseCurrency properties and use DecimalFormat with a
            // width of 120.
            if (useMultiCurrency)
            {
                result.Add(new ReviewColumn("OldRemainAsBaseCurrency", "مانده قبل".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 120, false, true));
                result.Add(new ReviewColumn("DebitAsBaseCurrency", "گردش بدهكار".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 120, false, true));
                result.Add(new ReviewColumn("CreditAsBaseCurrency", "گردش بستانكار".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 120, false, true));
                result.Add(new ReviewColumn("RemainAsBaseCurrency", "مانده".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 120, false, true));
            }
            return result.ToArray();
        }

        public string BriefDsc
        {
            // Returns an empty string when TreeNode is not an IGenericAccount or has no BriefDsc.
            // The detail rows built above never set TreeNode.
            get { return (TreeNode as IGenericAccount)?.BriefDsc ?? ""; }
        }

        public double Debit { get; set; }
        public double Credit { get; set; }
        public double OldRemain { get; set; }
        /// <summary>
        /// Derived on each read. For example, OldRemain 200, Debit 50 and Credit 80 give Remain
        /// 170.
        /// </summary>
        public double Remain => OldRemain + Debit - Credit;
        public double DebitAsBaseCurrency { get; set; }
        public double CreditAsBaseCurrency { get; set; }
        public double OldRemainAsBaseCurrency { get; set; }
        public double RemainAsBaseCurrency => OldRemainAsBaseCurrency + DebitAsBaseCurrency - CreditAsBaseCurrency;

        public ECurrency CurrentCurrency
        {
            get => currentCurrency;
            set => currentCurrency = value;
        }

        /// <summary>
        /// This public field backs CurrentCurrency. Each instance starts with the base currency
        /// from CurrencyUtility.
        /// </summary>
        public ECurrency currentCurrency = CurrencyUtility.GetBaseCurrency();
    }
}
