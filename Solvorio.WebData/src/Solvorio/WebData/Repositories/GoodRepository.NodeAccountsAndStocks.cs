/*
 * Fills a good node from a view model: shared fields first, then the pricing method, then the
 * supply and expense accounts, which are looked up by an ID read from each account's JSON. The
 * node's stocks are then matched to the StockKeys list. Listed keys that are missing are added,
 * and stocks with a nonzero ID that are not listed are removed. A null or empty list clears the
 * stocks.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Threading.Tasks;
using System.Text.Json;
using System.Text.Json.Serialization;



using System.Linq;
using Solvorio.Kernel;
using Newtonsoft.Json.Linq;
using Solvorio.Common;
using Solvorio.Market;
using Solvorio.Good;
using NHibernate.Hql.Ast;
using Solvorio.TaxGov;
using NHibernate.Engine.Query.Sql;
using NHibernate.Hql.Ast.ANTLR;
using Solvorio.Contract;
using Solvorio.SibGood;
using Solvorio.Inventory;

namespace Solvorio.WebData.Repositories
{
	/// <summary>
	/// Represents a repository for managing goods.
	/// </summary>
	public partial class GoodRepository : IGoodRepository
	{
		
		/// <summary>
		/// Populate or update a CGoodNode object using data from a ViewModel.
		/// </summary>
		/// <param name="goodNode">The CGoodNode object to be updated.</param>
		/// <param name="xModel">The ViewModel containing the data for the update.</param>
		/// <param name="modelCode">The code corresponding to the model.</param>
		public async Task SetAddView(dynamic goodNode, ViewModel xModel, string modelCode)
		{
			// Set the common properties between all node types
			SetCommonProperties(goodNode, xModel, modelCode);

			// Set PricingMethod
			if (!CalrenorOther.Empty(xModel["PricingMethod"]?.ToString() ?? ""))
				goodNode.PricingMethod = (EPricingMethod) Convert.ToInt32(xModel["PricingMethod"]?.ToString() ??  "0");

			// Set SupplyAccount
			var jSupplyAccount = xModel["SupplyAccount"] == null
				? (JsonElement?)null
				: JsonDocument.Parse($"{xModel["SupplyAccount"]}")?.RootElement;
			// TryGetProperty lets a supply account without an ID fall back to 0 instead of
			// failing.
			var id = jSupplyAccount.HasValue && jSupplyAccount.Value.TryGetProperty("ID", out var jSupplyId) && !CalrenorOther.Empty($"{jSupplyId}")
				? Convert.ToInt32($"{jSupplyId}")
				: 0;

			goodNode.SupplyAccount = await CPersistable.GetAsync<CAccount>(id);

			// Set ExpenseAccount
			var jExpenseAccount = xModel["ExpenseAccount"] == null
				? (JsonElement?)null
				: JsonDocument.Parse($"{xModel["ExpenseAccount"]}")?.RootElement;

			// Unlike the supply lookup, GetProperty throws if the expense JSON has no ID property.
			id = jExpenseAccount.HasValue && !CalrenorOther.Empty($"{jExpenseAccount.Value.GetProperty("ID")}")
				? Convert.ToInt32($"{jExpenseAccount.Value.GetProperty("ID")}")
				: 0;

			goodNode.ExpenseAccount = await CPersistable.GetAsync<CAccount>(id);

			IList<int> bStockKeys =
				JsonConvert.DeserializeObject<IList<int>>($"{xModel["StockKeys"]}");

			int[] stockKeys = (bStockKeys == null) ? null : bStockKeys.ToArray();
			
			if (stockKeys?.Length > 0)
			{
				List<int> iStockKeys = new List<int>();

				// Only inventory and SIB nodes supply existing IDs. For other node types this is
				// null, so every key is treated as new.
				List<int> oldKeys =  
							goodNode is CInvGoodNode iaGoodNode ? 
								iaGoodNode.Stocks?.Select(s => s.ID).ToList() :goodNode is CSibGoodNode saGoodNode ?
								saGoodNode.Stocks?.Select(s => s.ID).ToList() : null;


				foreach (var ls in stockKeys)
				{
					int key = Convert.ToInt32(ls);
					iStockKeys.Add( key );
					// Skipping keys that are already present keeps stocks from being duplicated.
					// For example, existing {3,5} with input [5,7] adds only 7, and the loop below
					// then removes 3.
					if (oldKeys != null && oldKeys.Contains(key))
						continue;
					
					if (CGoodMgr.UseSingleTree)
						CInvGoodNode.AddStockToGood(goodNode, key);
					else if (goodNode is CInvGoodNode gn)
						gn.AddStock(key);
				}

				{
					dynamic dGoodNode = goodNode;
					var gStocks = dGoodNode.Stocks;
					// Removal walks a copy so the live collection is not changed while it is being
					// enumerated. Stocks with ID 0 are always kept.
					List<CStock> sStocks = new List<CStock>(gStocks);
					foreach (CStock stock in sStocks)
					{
						if (stock.ID != 0 && !iStockKeys.Contains(stock.ID))
							dGoodNode.Stocks.Remove(stock);
					}
				}
				
			}
			else
			{
				// Reached when StockKeys is null or empty.
				dynamic goodNode1 = goodNode;
				dynamic stocks = goodNode1.Stocks;
				if (stocks != null) stocks.Clear();
			}
		}
	}

}
