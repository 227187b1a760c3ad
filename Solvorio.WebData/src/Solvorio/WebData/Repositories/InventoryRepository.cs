/*
 * Serves stock (warehouse) records to the web layer: listing, loading, saving, deleting and
 * selecting stocks, and converting between CStock and the key-value ViewModel. Reads go through
 * the static helpers on CPersistable and CStock, while the current stock is shared state kept on
 * the CInventoryMgr singleton. ConvertViewModelToStock fills an existing stock from posted fields:
 * it resolves each linked record by an ID read from JSON text and brings the stock's good groups
 * in line with a posted key list. ConvertStockToViewModel builds the reverse shape, with nested
 * ViewModels for the linked records.
 */
#region Using directives

using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Tree;
using Newtonsoft.Json;
using System.Collections;
using System.Data;
using System.Text.Json;
using static Solvorio.Common.CalrenorOther;
using ExcelDataReader;
using Solvorio.AccessControl;
using Solvorio.Person;
using System.Dynamic;
using NHibernate.Util;
using static System.Net.Mime.MediaTypeNames;
using System.Security.Cryptography;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.PortableExecutable;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Hosting;
using System.Reflection;
using Solvorio.Treasury;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Components.Web;
using NHibernate.Linq;
using System.IO.Compression;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.VisualBasic;
using System.ComponentModel.DataAnnotations;
using Solvorio.Resource;
using Microsoft.VisualBasic.FileIO;
using Solvorio.Contract;
using Solvorio.Asset;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Solvorio.Sale;
using Solvorio.SibGood;
using System.Data.SqlTypes;
using Solvorio.Purchase;
using Microsoft.Extensions.Primitives;

#endregion

namespace Solvorio.WebData.Repositories
{
  public partial class InventoryRepository : IInventoryRepository
  {
    public static CReport2? ErrorReport;

    private readonly IKernelRepository _kernelRepository = null;
    private readonly IGoodRepository _goodRepository = null;

    public InventoryRepository(IKernelRepository kernelRepository,
                                IGoodRepository goodRepository)
    {
      _kernelRepository = kernelRepository;
      _goodRepository = goodRepository;
    }

    /// <summary>
    /// The doubled braces make the interpolated string hold a literal {0}, a placeholder that is
    /// left for GetListAsync to fill.
    /// </summary>
    public Task<IList<CStock>> GetStocks()
    {
      return CPersistable.GetListAsync<CStock>($" order by {{0}}.Code");
    }
    /// <summary>
    /// Counts every row in Stock and compares that with the permitted list. When the counts are
    /// equal, a synthetic entry with ID 0 and an "all stocks" label goes first. For example, 3
    /// stocks with 3 permitted gives 4 entries, while 3 stocks with 2 permitted gives 2. A null
    /// list counts as 0, so with no stocks at all the result is just the synthetic entry.
    /// </summary>
    public async Task<IList<CStock>> GetPermittedStocksList()
    {
      int stockCount = Convert.ToInt32(DBOpr.GetSqlScaler("select count(*) from Stock "));
      List<CStock> stocksList = new();
      IList permittedStockList = CStock.GetPermitted2ItemsList();
      CStock stock;
      if ((permittedStockList?.Count ?? 0) == stockCount)
      {
        stock = new CStock();
        stock.ID = 0;
        stock.Name = "همه ي انبارها";
        stocksList.Add(stock);
      }
      if ((permittedStockList?.Count ?? 0) != 0)
      {
        // Each permitted item is an object array holding the ID at index 0 and the name at index
        // 1.
        foreach (object[] item in permittedStockList)
        {
          stock = new CStock();
          stock.ID = GetIntArrayValue((Array)item, 0);
          stock.Name = GetStringArrayValue((Array)item, 1);
          stocksList.Add(stock);

        }
      }
      return stocksList;
    }
    /// <summary>
    /// An ID of 0 does not load anything; it returns a fresh unsaved stock from CStock.New(), so
    /// callers get an object rather than null.
    /// </summary>
    public async Task<CStock> GetStock(int xID = 0)
    {
      return xID == 0 ? CStock.New() : await CStock.GetXAsync<CStock>(xID);
    }
    /// <summary>
    /// Only inventory good nodes (IInvGoodNode) have stocks. Any other node type, or a lookup that
    /// yields null, makes the `is` test fail, so the method returns null rather than an empty list.
    /// </summary>
    public async Task<IList<CStock>> GetGoodStocks(int xGoodID = 0)
    {
      IGoodNode goodNode = await CPersistable.GetAsync<IGoodNode>(xGoodID);
      IList<CStock> stock;
      if (goodNode is IInvGoodNode)
        stock = CInventoryMgr.Instance().GetStocks((IInvGoodNode)goodNode);
      else
        return null;

      return stock;
    }
    public async Task<IEnumerable<IGoodNode>> GetStockGoodGroups(int xStockID = 0)
    {
      IList<IInvGoodNode> goodGroups;
      // The session is opened just for this read and handed to GetGoodGroups; it is disposed when
      // the using block ends. A stock that is not found yields a null result.
      using (DBSession dbs = new DBSession(false))
      {
        CStock stock = await CStock.GetAsync<CStock>(xStockID);
        goodGroups = stock?.GetGoodGroups(dbs);
      }
      return goodGroups;
    }
    public async Task<CStock> SaveStock(CStock xStock)
    {

      // Save is synchronous, so it runs inside RunAsync. A null stock is passed through without
      // saving and comes back as null.
      return await RunAsync(() =>
      {
        xStock?.Save();
        return xStock;
      });
    }
    public async Task<bool> DeleteStock(int xID)
    {
      // GetStock is used here, so an ID of 0 yields a new stock rather than null. False is
      // returned only when the lookup yields null.
      CStock stock = await GetStock(xID);
      if (stock == null)
        return false;
      await stock?.DeleteAsync();
      return true;
    }
    /// <summary>
    /// Returns null when the stock is not found and true after setting it. The value lives on the
    /// singleton, so every later user of CInventoryMgr.Instance() sees the new current stock.
    /// </summary>
    public async Task<bool?> SetCurrentStock(int xID)
    {
      CStock stock = await GetStock(xID);
      if (stock == null)
      {
        return null;
      }
      CInventoryMgr.Instance().CurrentStock = stock;
      return true;
    }
    /// <summary>
    /// Mutates the passed stock in place and returns the same instance. The text fields go through
    /// Persian character normalization. A missing key becomes "0" or false through the `??`
    /// defaults.
    /// </summary>
    public async Task<CStock> ConvertViewModelToStock(CStock xStock, ViewModel xModel)
    {
      CStock stock = xStock;
      #region Structural Fields

      stock.Name = $"{xModel["Name"]}".CalrenorPersianCharNormalization() ?? "";
      // ID and Code are overwritten only by positive values, so a posted 0 or a missing key keeps
      // the stock's existing value.
      if (Convert.ToInt32($"{xModel["ID"] ?? "0"}") > 0)
        stock.ID = Convert.ToInt32($"{xModel["ID"] ?? "0"}");
      stock.AdjustDate = $"{xModel["AdjustDate"]}".CalrenorPersianCharNormalization() ?? "";
      if (Convert.ToInt32($"{xModel["Code"] ?? "0"}") > 0)
        stock.Code = Convert.ToInt32($"{xModel["Code"] ?? "0"}");
      stock.IsProductStock = Convert.ToBoolean($"{xModel["IsProductStock"] ?? false}");
      stock.InAdjust = Convert.ToBoolean($"{xModel["InAdjust"] ?? false}");
      stock.Address = $"{xModel["Address"]}".CalrenorPersianCharNormalization() ?? "";
      stock.Responsible = $"{xModel["Responsible"]}".CalrenorPersianCharNormalization() ?? "";

      #region Place

      // Each linked record arrives as JSON object text, and only its ID property is used. For
      // example, {"ID":12} gives 12, while a null field or an empty ID gives 0, and GetAsync is
      // then called with 0. JsonElement.GetProperty throws if the object has no ID property.
      JsonElement? place = xModel["Place"] == null ? null : JsonDocument.Parse($"{xModel["Place"]}")?.RootElement;
      int placeID = place is not null && !Empty($"{place.Value.GetProperty("ID")}") ?
                                        Convert.ToInt32($"{place.Value.GetProperty("ID")}") : 0;
      stock.Place = await CPlace.GetAsync<CPlace>(placeID);

      #endregion

      #region GoodInSubSb

      JsonElement? subsb = xModel["GoodInSubSb"] == null ? null : JsonDocument.Parse($"{xModel["GoodInSubSb"]}")?.RootElement;
      int goodInSubSbID = subsb is not null && !Empty($"{subsb.Value.GetProperty("ID")}") ?
                                        Convert.ToInt32($"{subsb.Value.GetProperty("ID")}") : 0;
      stock.GoodInSubSb = await CSubSb.GetAsync<CSubSb>(goodInSubSbID);

      #endregion

      #region GoodOutSubSb

      // Reuses the subsb variable from the GoodInSubSb block; the same reuse applies to center and
      // project below.
      subsb = xModel["GoodOutSubSb"] == null ? null : JsonDocument.Parse($"{xModel["GoodOutSubSb"]}")?.RootElement;
      int goodOutSubSbID = subsb is not null && !Empty($"{subsb.Value.GetProperty("ID")}") ?
                                        Convert.ToInt32($"{subsb.Value.GetProperty("ID")}") : 0;
      stock.GoodOutSubSb = await CSubSb.GetAsync<CSubSb>(goodOutSubSbID);

      #endregion

      #region GoodInCenter

      JsonElement? center = xModel["GoodInCenter"] == null ? null : JsonDocument.Parse($"{xModel["GoodInCenter"]}")?.RootElement;
      int goodInCenterID = center is not null && !Empty($"{center.Value.GetProperty("ID")}") ?
                                        Convert.ToInt32($"{center.Value.GetProperty("ID")}") : 0;
      stock.GoodInCenter = await CCenter.GetAsync<CCenter>(goodInCenterID);

      #endregion

      #region GoodOutCenter

      center = xModel["GoodOutCenter"] == null ? null : JsonDocument.Parse($"{xModel["GoodOutCenter"]}")?.RootElement;
      int goodOutCenterID = center is not null && !Empty($"{center.Value.GetProperty("ID")}") ?
                                        Convert.ToInt32($"{center.Value.GetProperty("ID")}") : 0;
      stock.GoodOutCenter = await CCenter.GetAsync<CCenter>(goodOutCenterID);

      #endregion

      #region GoodInProject

      JsonElement? project = xModel["GoodInProject"] == null ? null : JsonDocument.Parse($"{xModel["GoodInProject"]}")?.RootElement;
      int goodInProjectID = project is not null && !Empty($"{project.Value.GetProperty("ID")}") ?
                                        Convert.ToInt32($"{project.Value.GetProperty("ID")}") : 0;
      stock.GoodInProject = await CProject.GetAsync<CProject>(goodInProjectID);

      #endregion

      #region GoodOutProject

      project = xModel["GoodOutProject"] == null ? null : JsonDocument.Parse($"{xModel["GoodOutProject"]}")?.RootElement;
      int goodOutProjectID = project is not null && !Empty($"{project.Value.GetProperty("ID")}") ?
                                        Convert.ToInt32($"{project.Value.GetProperty("ID")}") : 0;
      stock.GoodOutProject = await CProject.GetAsync<CProject>(goodOutProjectID);

      #endregion

      // GoodGroupKeys is a JSON array of group IDs. Each ID not already on the stock is loaded and
      // added, then groups whose ID is nonzero and not in the posted list are removed. For
      // example, old {1,2} and keys [2,3] adds 3, removes 1 and leaves {2,3}. Groups with ID 0 are
      // never removed by this step.
      var goodGroupIds = JsonConvert.DeserializeObject<IList<int>>($"{xModel["GoodGroupKeys"]}")?.ToArray();
      if (goodGroupIds?.Count() > 0)
      {
        List<int> newGoodGroupsID = new();
        List<int>? oldGoodGroupsID = stock.GoodGroups?.Select(s => s.ID).ToList();
        foreach (var item in goodGroupIds)
        {
          int groupID = Convert.ToInt32($"{item}");
          newGoodGroupsID.Add(groupID);
          if (oldGoodGroupsID.Where(w => w == groupID).Any())
            continue;
          IInvGoodNode goodNode = await CPersistable.GetAsync<IInvGoodNode>($"{{0}}.ID={groupID.ToString()}");
          stock.AddGoodGroup(goodNode);
        }
        // Removal walks a copy of GoodGroups, so the collection being changed is not the one being
        // enumerated.
        List<IGoodNode> goodNodes = new();
        goodNodes.AddRange(stock.GoodGroups);
        List<IGoodNode> goodGroupsNodes = goodNodes?.ToList();
        foreach (var item in goodGroupsNodes)
          if (item.ID!=0 && !newGoodGroupsID.Contains(item.ID))
            stock.GoodGroups.Remove((IInvGoodNode)item);
      }
      else
      {
        // A missing or empty key list removes every good group from the stock.
        stock.GoodGroups?.Clear();
      }
      #endregion
      return xStock;
    }
    /// <summary>
    /// The brief form carries only ID and Name. The full form adds the scalar fields and, for each
    /// linked record, a "Dsc" display string plus a nested ViewModel with ID, Code, Name and
    /// CodeName.
    /// </summary>
    public ViewModel ConvertStockToViewModel(CStock xStock, bool xIsBrief = false)
    {
      if (xIsBrief)
      {

        return new ViewModel {
            { "ID", xStock.ID },
            { "Name", xStock.Name }
            };

      }
      else
      {
        // The null-conditional accesses keep every key present with null values when a link is
        // unset. Of the nested values, ConvertViewModelToStock reads back only ID, and PricingDate
        // is output here but never read back there.
        return new ViewModel {
          { "ID", xStock.ID },
          { "Code", xStock.Code},
          { "Name", xStock.Name },
          { "Address", xStock.Address },
          { "InAdjust", xStock.InAdjust },
          { "IsProductStock", xStock.IsProductStock },
          { "Responsible", xStock.Responsible },
           { "PricingDate", xStock.PricingDate },
          { "AdjustDate", xStock.AdjustDate },


         { "PlaceDsc", xStock.Place?.DisplayName },
         { "Place", new ViewModel {
           { "ID", xStock.Place?.ID },
           { "Code", xStock.Place?.Code },
           { "Name", xStock.Place?.Name },
           { "CodeName", xStock.Place?.CodeName }
           } },

          { "GoodInSubSbDsc", xStock.GoodInSubSb?.DisplayName },
         { "GoodInSubSb", new ViewModel {
           { "ID", xStock.GoodInSubSb?.ID },
           { "Code", xStock.GoodInSubSb?.Code },
           { "Name", xStock.GoodInSubSb?.Name },
           { "CodeName", xStock.GoodInSubSb?.CodeName }
           } },

          { "GoodOutSubSbDsc", xStock.GoodOutSubSb?.DisplayName },
         { "GoodOutSubSb", new ViewModel {
           { "ID", xStock.GoodOutSubSb?.ID },
           { "Code", xStock.GoodOutSubSb?.Code },
           { "Name", xStock.GoodOutSubSb?.Name },
           { "CodeName", xStock.GoodOutSubSb?.CodeName }
           } },


          { "GoodInCenterDsc", xStock.GoodInCenter?.DisplayName },
         { "GoodInCenter", new ViewModel {
           { "ID", xStock.GoodInCenter?.ID },
           { "Code", xStock.GoodInCenter?.Code },
           { "Name", xStock.GoodInCenter?.Name },
           { "CodeName", xStock.GoodInCenter?.CodeName }
           } },

          { "GoodOutCenterDsc", xStock.GoodOutCenter?.DisplayName },
         { "GoodOutCenter", new ViewModel {
           { "ID", xStock.GoodOutCenter?.ID },
           { "Code", xStock.GoodOutCenter?.Code },
           { "Name", xStock.GoodOutCenter?.Name },
           { "CodeName", xStock.GoodOutCenter?.CodeName }
           } },

           { "GoodInProjectDsc", xStock.GoodInProject?.DisplayName },
         { "GoodInProject", new ViewModel {
           { "ID", xStock.GoodInProject?.ID },
           { "Code", xStock.GoodInProject?.Code },
           { "Name", xStock.GoodInProject?.Name },
           { "CodeName", xStock.GoodInProject?.CodeName }
           } },

          { "GoodOutProjectDsc", xStock.GoodOutProject?.DisplayName },
         { "GoodOutProject", new ViewModel {
           { "ID", xStock.GoodOutProject?.ID },
           { "Code", xStock.GoodOutProject?.Code },
           { "Name", xStock.GoodOutProject?.Name },
           { "CodeName", xStock.GoodOutProject?.CodeName }
           } }
          };
      }
    }
  }
}
