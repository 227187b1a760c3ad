/*
 * Converts sale price items into nested view models, finds goods in one good tree that are missing
 * from another and imports them, maps lookup factories to key names, and saves goods read from
 * spreadsheet rows. The inventory, sale and purchase good trees are reached through static manager
 * factories chosen by EGoodTypeInClient. The import save and the spreadsheet save run their work
 * through CalrenorOther.RunAsync. Spreadsheet rows are read by position with GetCellValue, turned
 * into DTOs and passed to GoodExcelHandler.Save, whose errors and missing group codes come back
 * with the saved count.
 */
using Solvorio.Common;
using Solvorio.Distrib;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Purchase;
using Solvorio.Sale;
using Solvorio.SibGood;
using Solvorio.Tree;
using Solvorio.WebData.Factories;
using Solvorio.WebData.Model;
using NHibernate.Util;
using System.Text.Json;

namespace Solvorio.WebData.Repositories
{
    public partial class GoodRepository : IGoodRepository
    {

        public ViewModel ConvertSalePriceItemToViewModel(CSalePriceItem xItem)
        {
            // A null item still yields a full model: ID 0, IsModified true, empty name and barcode
            // text, and GoodCodeText of a single space, since both null parts interpolate as empty
            // strings.
            var xRslt = new ViewModel
            {
                { "ID", xItem?.ID ?? 0 },
                { "IsModified", xItem?.IsModified ?? true },
                { "GoodName", xItem?.GoodName ?? "" },
                { "GoodCodeText", $"{xItem?.GoodCodeText} {xItem?.GoodName}" },
                { "GoodCode", xItem?.GoodCode },
                { "GoodID", xItem?.GoodID },
                { "UnitPrice", xItem?.UnitPrice },
                { "FromDate", xItem?.FromDate },
                { "Good", new ViewModel
                    {
                        { "ID", xItem?.Good?.ID  },
                        { "Code", xItem?.Good?.Code  },
                        { "Name", xItem?.Good?.Name  },
                        { "CodeName", xItem?.Good?.CodeName  }
                    }
                },
                { "SalePrice", new ViewModel
                    {
                        { "ID", xItem?.SalePrice?.ID ?? 0 },
                        { "Title", xItem?.SalePrice?.Title },
                    }
                },
                { "SalePriceID", xItem?.SalePriceID },
                { "SalePriceTitle", xItem?.SalePriceTitle },
                { "DiscountType", xItem?.DiscountType },
                { "DiscountTypeChar", xItem?.DiscountTypeChar },
                { "DiscountAmount", xItem?.DiscountAmount },
                { "BarcodeID", xItem?.BarcodeID },
                { "BarcodeText", xItem?.BarcodeText ?? "" },
                { "BatchID", xItem?.BatchID },
                { "ExpireDateText", xItem?.ExpireDateText ?? "" },
                { "Batch", CGoodMgr.Instance().UseBatch ? xItem?.Batch != null
                        ? new ViewModel
                        {
                            { "ID", xItem?.Batch?.ID ?? 0 },
                            { "ExpireDate", xItem?.Batch?.ExpireDate ?? "" },
                            { "ExpireMDate", xItem?.Batch?.ExpireMDate ?? "" },
                            { "BatchNo", xItem?.Batch?.BatchNo ?? "" }
                        } : null : null
                },
            };
            return xRslt;
        }

        public async Task<IList<IGoodNode>?> GetGoodsForImport(ITreeFactory xTreeGoodFactory, ITreeFactory xFromFactory, bool xShowIdle = false)
        {
            // Idle goods are left out by default; the {0} placeholder is filled with the node
            // alias by the factory query.
            var condition = xShowIdle ? "" : "{0}.IsIdle=0";
            // Asks the source factory for nodes whose BizRef has no leaf row of the target
            // factory's leaf type, which means goods not yet present in the target tree, ordered
            // by the target's default order.
            var xList = await xFromFactory.GetTreeListForUserAsync(null,
                            $@"not exists (select tl.ID from {xTreeGoodFactory?.LeafType} tl where tl.BizRef={{0}}.BizRef){(string.IsNullOrEmpty(condition) ? "" : " and " + condition)} { xTreeGoodFactory.DefaultOrderBy("{0}")}", false);

            var list = xList?.Cast<ITreeNode>();
            // Keeps leaves, plus groups that lie on the path of some kept leaf; for example group
            // path "01" stays when leaf "0102" is in the list, while a group with no missing
            // leaves below it is dropped.
            list = list?.Where(n => n.IsLeaf || list.Any(m => m.IsLeaf && m.Path.StartsWith(n.Path))).ToList();
            return list?.Cast<IGoodNode>().ToList();

        }

        public async Task<bool> SaveImportGood(EGoodTypeInClient xFromGoodType, EGoodTypeInClient xTreeGoodType, bool xWithParents = false, int xGoodID = 0, string xImportGoodIDs = "")
        {
            return await CalrenorOther.RunAsync(() =>
            {
                var xGood = GetGoodNode(xTreeGoodType, xGoodID, xWithParents);
                // Placing goods directly under the inventory root is refused when stock access is
                // limited; the exception carries a fixed message for the user.
                if (xGood?.ID == CInventoryMgr.GoodFactory?.RootNode?.ID
                        && !CStock.IsPermitted(null))
                {
                    throw new Exception("دسترسي شما به انبارها محدود شده است امکان ايجاد کالاها در گروه مافوق وجود ندارد");
                }

                var xSourceFactory = GetSourceFactory(xFromGoodType);
                var xTargetFactory = GetTargetFactory(xTreeGoodType);
                // ImportFrom receives the target parent node, the parents flag, and a condition
                // made by Condition.MakeIn from the ID list string.
                var args = new object[] { xGood, xWithParents, Condition.MakeIn("{0}", xImportGoodIDs) };
                xTargetFactory.ImportFrom(xSourceFactory, args);
                // Success is always reported as true; failures reach the caller as exceptions.
                return true;
            });
        }

        public IGoodNode? GetGoodNode(EGoodTypeInClient type, int goodId, bool withParents)
        {
            // Zero or negative IDs give null instead of a lookup.
            if (goodId <= 0)
                return null;

            // Any type other than Inventory or Sale is looked up in the purchase tree.
            return type switch
            {
                EGoodTypeInClient.Inventory => CInventoryMgr.GoodFactory.GetXNode(goodId) as IGoodNode,
                EGoodTypeInClient.Sale => CSaleMgr.GoodFactory.GetXNode(goodId) as IGoodNode,
                _ => CPurchaseMgr.GoodFactory.GetXNode(goodId) as IGoodNode,
            };
        }

        private ITreeFactory GetSourceFactory(EGoodTypeInClient fromType)
        {
            // Unlike GetGoodNode, unmatched types fall back to the inventory factory.
            return fromType switch
            {
                EGoodTypeInClient.Sale => CSaleMgr.GoodFactory,
                EGoodTypeInClient.Purchase => CPurchaseMgr.GoodFactory,
                _ => CInventoryMgr.GoodFactory,
            };
        }

        private ITreeFactory GetTargetFactory(EGoodTypeInClient toType)
        {
            return toType switch
            {
                EGoodTypeInClient.Sale => CSaleMgr.GoodFactory,
                EGoodTypeInClient.Purchase => CPurchaseMgr.GoodFactory,
                _ => CInventoryMgr.GoodFactory,
            };
        }

        public string GetRelatedKeyToFactory(LookupInfo? xLookupInfo)
        {
            if (xLookupInfo?.Factory == null) return "";
            string xKey = "";

            // Concrete factory classes are tested before the interfaces, so a class that also
            // implements one of those interfaces gets its specific key; anything unmatched returns
            // "".
            if (xLookupInfo.Factory is CInvGoodFactory) xKey = "InventoryGood";
            else if (xLookupInfo.Factory is CSaleGoodFactory) xKey = "SaleGood";
            else if (xLookupInfo.Factory is CPurchaseGoodFactory) xKey = "PurchaseGood";
            else if (xLookupInfo.Factory is IInvGoodFactory || xLookupInfo.Factory is ISaleGoodFactory || xLookupInfo.Factory is IPurchaseGoodFactory) xKey = "Good";
            return xKey;
        }


        public async Task<object?> SaveGoodFromExcel(List<ViewModel> xModels, string xTreeType)
        {
            // Map ViewModel list to DTO list
            return await CalrenorOther.RunAsync(() =>
            {
                // Cells are read by position, so the column order of each row decides the fields;
                // a non-empty group code that is not an integer makes int.Parse throw.
                var xInfos = xModels.Select(vm => new GoodExcelItemDto
                {
                    RowIndex = int.TryParse(GetCellValue(vm, 0), out var row) ? row : 0,
                    GroupCode1 = CalrenorOther.Empty(GetCellValue(vm, 1)) ? 0 : int.Parse(GetCellValue(vm, 1)),
                    RootNodeName = GetCellValue(vm, 2),
                    SubNodeCode = GetCellValue(vm, 3),
                    SubNodeName = GetCellValue(vm, 4),
                    GoodCode = GetCellValue(vm, 5),
                    Name = GetCellValue(vm, 6),
                    UnitName = GetCellValue(vm, 7),
                    TechnicalCode = GetCellValue(vm, 8),
                    Brand = GetCellValue(vm, 9),
                    Comments = GetCellValue(vm, 10),
                    IranCode = GetCellValue(vm, 11),
                    HasTax = GetCellValue(vm, 12)!
                }).ToList();

                var errors = new List<string>();
                var missingGroupCodes = new List<string>();
                var treeFactory = _webTreeTypeFactory.GetTreeType(xTreeType);

                // The out arguments replace the lists created above, so the returned errors are
                // those from the handler.
                var goods = GoodExcelHandler.Save(xInfos, (IGoodFactory)treeFactory, out errors, out missingGroupCodes);

                // The result is an anonymous object, with SavedCount 0 when the handler returns
                // null.
                return new
                {
                    SavedCount = goods?.Count ?? 0,
                    Errors = errors,
                    MissingGroupCodes = missingGroupCodes
                };
            });
        }

        internal static double GetDoubleOrZero(object value)
        {
            var str = value?.ToString();
            if (string.IsNullOrWhiteSpace(str))
                return 0.0;

            // NumberStyles.Any with the invariant culture accepts thousands separators and signs,
            // so "1,234.5" gives 1234.5, while text such as "abc" falls through to 0.
            if (double.TryParse(str, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double number))
                return number;

            return 0.0;
        }

        // Getter for cell value by column index (1-based)
        internal static string GetCellValue(ViewModel vm, int colIndex)
        {
            // Index n reads the n-th key in the dictionary's key order, so column 1 is the first
            // key; indexes below 1 or past the key count give "".
            if (colIndex - 1 < 0 || colIndex - 1 >= vm.Keys.Count)
                return "";
            // A stored null value returns null rather than "".
            return vm[vm.Keys.ElementAt(colIndex - 1)]?.ToString();
        }
    }
}
