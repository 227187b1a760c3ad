// Purchase invoices read from
// sheet rows. The rows are read as the sale part's SaleDocExcelHandler reads them (goods of the purchase tree, vendors
// in place of customers); one document is made for each number and date.
using System.Collections;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Resource;
using Solvorio.Sale;

namespace Solvorio.WebData.Repositories;

public static class PurchaseDocExcelHandler
{
    private static CCenter defaultCenter;

    public static async Task LoadCachesAsync()
    {
        await SaleDocExcelHandler.LoadCachesAsync(CPersonMgr.GetFactory<IVendor>());
        SaleDocExcelHandler.GoodsList = CPurchaseMgr.GoodFactory.GetBizList()?.Cast<IGood>().ToList();
    }

    /// <summary>
    /// The rows as SaleDocExcelHandler.InitObject reads them (the vendor in Customer); the centre is the documents'.
    /// </summary>
    public static List<SaleDocExcelITemDto> InitObject(IList xModels, ViewModel xColumns, CProject xProject, CPlace xPlace,
        CCenter xCenter, out List<string> errors)
    {
        defaultCenter = xCenter;
        return SaleDocExcelHandler.InitObject(xModels, xColumns, xProject, xPlace, out errors);
    }

    public static void PrepareItems(List<SaleDocExcelITemDto> items) => SaleDocExcelHandler.PrepareItems(items);

    /// <summary>
    /// One unsaved invoice (or return) for each number and date; a number already stored for the type is reported in
    /// duplicates and not made again, a row that fails in errors.
    /// </summary>
    public static List<CAbstractPurchaseDoc> InitPurchaseDoc(DBSession dbs, List<SaleDocExcelITemDto> items,
        out List<string> errors, out List<string> duplicates, bool xIsRejectInvoice, EDocKind xDocKind, ViewModel xColumns)
    {
        errors = new List<string>();
        duplicates = new List<string>();
        var docs = new List<CAbstractPurchaseDoc>();
        if ((items?.Count ?? 0) == 0)
            throw new Exception("سطر معتبري انتخاب نشده است".Translate());
        var type = xIsRejectInvoice ? CPurchaseMgr.PurchaseDocTypeFactory.PurchaseRejectInvoiceType
            : CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType;
        foreach (var group in items.GroupBy(i => new { i.DocNo, i.DocDate }).OrderBy(g => g.Key.DocDate).ThenBy(g => g.Key.DocNo))
        {
            var rows = string.Join(",", group.Select(i => i.RowIndex));
            var doc = CAbstractPurchaseDoc.NewPurchaseDoc(type, dbs, xDocKind);
            doc.DocNo = group.Key.DocNo;
            doc.DocDate = group.Key.DocDate;
            if (CPersistable.Get<CAbstractPurchaseDoc>(dbs, Condition.Merge(doc.GetDocTypeCondition(),
                    Condition.MakeNumeric("{0}.GenericDoc.DocNo", doc.DocNo, false), Condition.Make("{0}.GenericDoc.DocDate", doc.DocDate))) != null)
            {
                duplicates.Add($"سطر{rows}: {doc.DocNo}");
                continue;
            }
            var first = group.First();
            doc.Vendor = first.Customer;
            doc.Place = first.Place ?? doc.Place;
            doc.Project = first.Project ?? doc.Project;
            doc.Center = defaultCenter ?? doc.Center;
            doc.Comments = first.Comment;
            foreach (var row in group)
            {
                var item = doc.NewItem();
                item.Good = row.Good;
                item.Unit = row.Good?.Unit;
                if (row.UnitOrPacking != null)
                    item.UnitOrPacking = row.UnitOrPacking;
                item.RowNo = doc.Items.Count + 1;
                item.InputQty = row.Qty.ValDouble();
                if (CGoodMgr.Instance().UsePacking)
                    item.PackCount = item.InputQty;
                item.calcQty();
                item.UnitAmount = row.Amount;
                item.DiscountType = EDiscountType.Percent;
                item.ItemDiscount = row.DiscAmount.ValDouble();
                item.Dsc = row.ItemDsc;
                doc.Items.Add(item);
            }
            try
            {
                doc.Validate(dbs, true);
                docs.Add(doc);
            }
            catch (Exception ex)
            {
                errors.Add($"سطر{rows}: {ex.Message}");
            }
        }
        return docs;
    }

    /// <summary>
    /// Saves the documents in one commit, with their numbers as the file gives them.
    /// </summary>
    public static void SavePurchaseDoc(DBSession dbs, List<CAbstractPurchaseDoc> xDocs, bool xIsRejectInvoice)
    {
        try
        {
            foreach (var doc in xDocs)
            {
                doc.IgnoreDocNoOrder = true;
                doc.Save(dbs);
            }
            dbs.Commit();
        }
        finally
        {
            if (dbs.Session.IsOpen)
                dbs.Rollback();
        }
    }
}
