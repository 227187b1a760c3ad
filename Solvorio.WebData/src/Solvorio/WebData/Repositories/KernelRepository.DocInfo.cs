// The given bodies of KernelRepository.GetPrevOrNextDocID and GetNewDocInfo, written against a session and query layer
// (CSessionMgr, NHCondition, GenericDocHelper, GenLdView, CConstants, CInventoryItem) that exists nowhere; out of the
// build (Solvorio.WebData.csproj): KernelRepository.cs calls the copies that build, getNextPrevDocIDAsync and
// getDocNoFromValuesJSONAsync (KernelRepository.SubSbViewAndDocNo.cs).
using System.Collections;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Kernel.Currency;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.WebData.Factories;
using Solvorio.WebData.RestApiResult;
using Microsoft.AspNetCore.Http;
using NHibernate.Util;
using Newtonsoft.Json;
using CalrenorOkResult = Solvorio.WebData.RestApiResult.CalrenorOkResult;

namespace Solvorio.WebData.Repositories;

public partial class KernelRepository
{
    #region GetPrevOrNextDocID
    /// <summary>
    /// Gets a prev or next docId
    /// </summary>
    private async Task<int> GetPrevOrNextDocID(string xBizTypeName, int xDocID, int xDocNo, bool xIsNext = true, string xCnd = "", string xProperteis = "")
    {
        using var ioc = CSessionMgr.Instance().NewNestedSession();
        var bizType = Type.GetType(xBizTypeName);
        var doc = CGenericDoc.Get<CGenericDoc>(xDocID);
        if (doc?.TypeName?.Empty() ?? true) return -1;
        var cnd = Condition.MakeGenericDoc("") + " AND n.DocType='{0}'".StrFormat(doc.DocType);
        var order = xIsNext ? "n.DocNo ASC" : "n.DocNo DESC";
        cnd = xProperteis.Empty() ? cnd : Condition.Merge(cnd, CKernelMgr.Instance().FilteringCNF(xProperteis));
        var currentValue = Convert.ToInt32(xDocNo);
        var q = "n.DocNo {0} {1}".StrFormat(xIsNext ? ">" : "<", currentValue);
        cnd = Condition.Merge(cnd, q);
        cnd = Condition.Merge(cnd, "n.DocKind NOT BETWEEN {0} AND {1}".StrFormat((int)EDocKind.Clearing, (int)EDocKind.ReClearing));
        cnd = Condition.Merge(cnd, xCnd);
        var sql = $"SELECT ID FROM {bizType.Name} n WHERE 1=1 AND {cnd} ORDER BY {order} LIMIT 1";
        int result = Convert.ToInt32((await ioc.CreateSQLQueryX(sql).SetMaxResults(1).UniqueResultAsync()) ?? 0);
        if (result == 0) return -1;
        return result;
    }
    #endregion

    #region GetNewDocInfo
    /// <summary>
    /// Gets a new docInfo
    /// </summary>
    public async Task<ViewModel?> GetNewDocInfo(string xBizTypeName, string xDocType, EDocKind xDocKind = EDocKind.Direct, string xProperteis = "", ViewModel? xValuesJson = null)
    {
        using var ioc = CSessionMgr.Instance().NewNestedSession();
        var doc = Solvorio.Kernel.CKernelMgr.Instance().NewDoc(xDocType);
        var bizType = Type.GetType(xBizTypeName);
        var cnd = Condition.MakeGenericDoc("") + " AND n.DocType='{0}'".StrFormat(doc.DocType);
        cnd = Condition.Merge(cnd, doc.DocNoRangeCondition);
        if(AccessMgr.Instance().DocKindVisible)
            cnd = Condition.Merge(cnd, NHCondition.MakeNumeric("n.DocKind", (int)xDocKind));
        var order = "n.DocNo DESC";
        cnd = xProperteis.Empty() ? cnd : Condition.Merge(cnd, CKernelMgr.Instance().FilteringCNF(xProperteis));
        var sql = $"SELECT ID, DocNo DocNo FROM {bizType.Name} n  LEFT JOIN n.GenericDoc Gd WHERE 1=1 AND {cnd} ORDER BY {order} LIMIT 0, 1";
        var result = await ioc.CreateQueryX(sql).SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<GenericDocHelper>()).UniqueResultAsync<GenericDocHelper>();
        #region CalculateSumBalance
        
        #region push to thread
        var task = new Task(() =>
        {
            if (xDocType.Equals(CConstants.GDT_StockReceipt))
            {
                CInventoryItem inv = new CInventoryItem();
                inv.Account = xValuesJson?.Get<CAccount>("Account");
                inv.StockCode = xValuesJson?.Get<int>("StockCode");
                inv.GoodCode = xValuesJson?.Get<int>("GoodCode");
                inv.Purpose = xValuesJson?.Get<int>("Purpose");
                inv.StockGood = xValuesJson?.Get<CStockGood>("StockGood");
                try
                {
                    xValuesJson?.SetVmValue("SumBalanceQty", inv.GetStockGoodBalance(new DateTime(), false) ?? 0);
                }
                catch
                {
                }
            }
            else if (xDocType.Equals(CConstants.GDT_StockIssue))
            {
                CInventoryItem inv = new CInventoryItem();
                inv.Account = xValuesJson?.Get<CAccount>("Account");
                inv.StockCode = xValuesJson?.Get<int>("StockCode");
                inv.GoodCode = xValuesJson?.Get<int>("GoodCode");
                inv.Purpose = xValuesJson?.Get<int>("Purpose");
                inv.StockGood = xValuesJson?.Get<CStockGood>("StockGood");
                try
                {
                    xValuesJson?.SetVmValue("SumBalanceQty", inv.GetStockGoodBalance(new DateTime(), false) ?? 0);
                }
                catch
                {
                }
            }
            else if (xDocType.Equals(CConstants.GDT_STransfer))
            {
                CInventoryItem inv = new CInventoryItem();
                inv.Account = xValuesJson?.Get<CAccount>("Account");
                inv.StockCode = xValuesJson?.Get<int>("FromStockCode");
                inv.GoodCode = xValuesJson?.Get<int>("GoodCode");
                inv.Purpose = xValuesJson?.Get<int>("Purpose");
                inv.StockGood = xValuesJson?.Get<CStockGood>("FromStockGood");
                try
                {
                    xValuesJson?.SetVmValue("FromSumBalanceQty", inv.GetStockGoodBalance(new DateTime(), false) ?? 0);
                }
                catch
                {
                }
            }
            else if (xDocType.Equals(CConstants.GDT_SaleInvoice) || xDocType.Equals(CConstants.GDT_BuyInvoice))
            {
                int value = xValuesJson.Get<int?>("GenLdRefNo") ?? 0;
                if (value == 0)
                {
                    var subsb = xValuesJson.Get<object?>("Rows")?.Get<object?>("First")?.Get<CSubSb>("SubSb");
                    if (subsb is not null)
                        xValuesJson.SetVmValue("SumBalance", CSubSb.GetSubSbBalance(subsb, ""));
                }
                else
                {
                    GenLdView lds = CGenLd.View();
                    lds.Condition = Condition.Merge(lds.Condition, NHCondition.MakeNumeric("ID", value));
                    ViewData dataView = lds.Execute();
                    if (dataView.Count > 0)
                    {
                        dataView.RebuildRows();
                        CGenLdItem item = (CGenLdItem)dataView.Rows[0];
                        if (item is not null && item.SubSb is not null)
                            xValuesJson.SetVmValue("SumBalance", CSubSb.GetSubSbBalance(item.SubSb, ""));
                        else
                            xValuesJson.SetVmValue("SumBalance", 0d);

                    }
                }
            }
            else if (xDocType.Equals(CConstants.GDT_SaleRequest) || xDocType.Equals(CConstants.GDT_PurchaseRequest))
            {
	            int value = 0;
                
                if(xValuesJson.Any(w => w.Key.Equals("CustomerCode")))
                    value = xValuesJson.Get<int>("CustomerCode");
                else if(xValuesJson.Any(w => w.Key.Equals("VendorCode")))
                    value = xValuesJson.Get<int>("VendorCode");
                var subsb = CSubSb.Load(value);
                if (subsb is not null)
                    xValuesJson.SetVmValue("SumBalance", CSubSb.GetSubSbBalance(subsb, ""));
            }
            #region Currency
            var currentCurrency = xValuesJson.Get<ECurrency>("CurrentCurrency");
            var docDate = xValuesJson.Get<string?>("DocDate");
            var summary = CurrencyUtility.CalculateGenLdsCurrenctSummary(currentCurrency,
                xValuesJson.Get<List<ViewModel>>("Rows"), docDate );
            xValuesJson.SetVmValue("CurrencyAmount", summary.Item1);
            xValuesJson.SetVmValue("Credit", summary.Credit);
            xValuesJson.SetVmValue("Debit", summary.Debit);
            xValuesJson.SetVmValue("CreditCurrencyAmount", summary.CreditCurrency);
            xValuesJson.SetVmValue("DebitCurrencyAmount", summary.DebitCurrency);
            #endregion
        });
        task.Start();
        task.Wait();
        result?.Set("CalculateSumBalance", xValuesJson);
        #endregion
        #endregion
        
        return result?.ObjectToViewModel();
    }
    #endregion
}
