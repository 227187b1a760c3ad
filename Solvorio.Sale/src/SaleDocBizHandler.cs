/*
 * Customizes business actions for sale documents by matching the action name, and builds export
 * data. Any other action falls through to the base handler with the incoming result. The sale-list
 * export takes the per-document rows passed as preRes and the adjustment rows in the ViewModel at
 * otherParams[0]. It reloads the sale items of those documents with their related entities and
 * fills two header-first object grids, one for items and one for adjustments, which it returns
 * with their row and column counts. The customer export splits customer data into up to three
 * Excel files and appends them to the caller's file list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Solvorio.Common;
using NHibernate;
using NHibernate.Util;
using Stimulsoft.Base;
using Solvorio.Messenger;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Inventory;
using Solvorio.Good;

using Solvorio.Resource;
using Solvorio.Person;
using Solvorio.Treasury;
using System.ComponentModel.DataAnnotations.Schema;

namespace Solvorio.Sale {

  public class SaleDocBizHandler : CPersistableBizCustomizeHandler {

    public override object Handle(CPersistable biz, string action = null, object preRes = null, ISession s = null, params object[] otherParams) {
      var res = preRes;

      if (action.CalrenorEqual("CAbstractSaleDoc.SaleDocListForExport")) {
        var saleItemExcelLine = 0;
        var apxExcelLine = 0;
        var excelFile = (List<IDictionary<string, object>>)preRes;

        // The adjustment rows arrive under SaleApxList; the cast assumes the first extra parameter
        // is a ViewModel holding a list of dictionaries.
        var apxExcel = (List<IDictionary<string, object>>)((otherParams[0] as ViewModel))["SaleApxList"];

        // Document IDs are the digits after the first '#' in each GenericDoc value, so "Doc#123"
        // yields "123". Without a '#', IndexOf returns -1 and every digit of the whole string is
        // kept. Duplicates are removed before the query.
        List<string> docIDs = excelFile.Select(a => a["GenericDoc"].ToString()).Select(c => {
          string docID = "";
          if (c != null) {
            string docPart = c.Substring(c.IndexOf("#") + 1);
            if (docPart == null)
              return docID;
            docPart.ForEach(str => docID += char.IsDigit(str) ? str.ToString() : "");
          }
          return docID;
        }).Distinct().ToList();

         // Loads every sale item whose document ID is in the extracted list, joining document,
         // customer, project, place, good, packing and unit.
         var saleItemList = CPersistable.GetList<CSaleDocItem>(new QueryParam() {
          Join=@"Left Join {0}.SaleDoc sd Left join sd.GenericDoc gd 
                         Left join {0}.Good good Left join sd.Customer customer 
                         Left join sd.Project project Left join sd.Place place
                         Left Join {0}.Packing pack left join {0}.Unit unit",
           Condition= Condition.MakeIn("sd.ID",string.Join(",",docIDs))
         }, false);

        int saleItemLength = saleItemList?.Count ?? 0;
        int columnSaleItem = 21;
        // Row 0 is the header, so the grid has one more row than there are items. With 21 columns
        // declared it is 22 wide, and columns 19 and 20 are filled only when UseAsia is on.
        object[,] saleItemDocExcel = new object[1 + saleItemLength, 1 + columnSaleItem];

        int addedApxLength = apxExcel?.Count ?? 0;
        int apxColumn = 11;
        // The adjustment grid is sized the same way: one header row plus one row per incoming
        // adjustment, and 11 columns plus one spare.
        object[,] apxDocExcel = new object[1 + addedApxLength, 1 + apxColumn];


        saleItemDocExcel[saleItemExcelLine, 0] = "شماره";
        saleItemDocExcel[saleItemExcelLine, 1] = "تاريخ";
        saleItemDocExcel[saleItemExcelLine, 2] = "مشتري";
        saleItemDocExcel[saleItemExcelLine, 3] = "كدملي";
        saleItemDocExcel[saleItemExcelLine, 4] = "توضيحات";
        saleItemDocExcel[saleItemExcelLine, 5] = "محل تحويل";
        saleItemDocExcel[saleItemExcelLine, 6] = "كالا";
        saleItemDocExcel[saleItemExcelLine, 7] = "مقدار/تعداد";
        saleItemDocExcel[saleItemExcelLine, 8] = "واحد/بسته بندي";
        saleItemDocExcel[saleItemExcelLine, 9] = "مبلغ سطر";
        saleItemDocExcel[saleItemExcelLine, 10] = "تخفيف سطر";
        saleItemDocExcel[saleItemExcelLine, 11] = "سريال/توضيح";
        saleItemDocExcel[saleItemExcelLine, 12] = "پروژه";
        saleItemDocExcel[saleItemExcelLine, 13] = "محل";
        saleItemDocExcel[saleItemExcelLine, 14] = "فاكتور تيك ماليات بر ارزش افزوده دارد";
        saleItemDocExcel[saleItemExcelLine, 15] = "تاريخ تحويل";

        saleItemDocExcel[saleItemExcelLine, 16] = "مقادير ويژه 2 / كد كاردكس";
        saleItemDocExcel[saleItemExcelLine, 17] = "مقادير ويژه 3 / شماره جواز";
        saleItemDocExcel[saleItemExcelLine, 18] = "شناسه مالياتي";
        if (AppConfig.Instance().UseAsia) {

          saleItemDocExcel[saleItemExcelLine, 19] = "نوع سهميه";
          saleItemDocExcel[saleItemExcelLine, 20] = "دوره";
        }

        saleItemExcelLine++;

        // The adjustment header is written only when at least one adjustment row exists; otherwise
        // the grid keeps a single empty row.
        if ((apxExcel?.Count ?? 0) > 0) {
          apxDocExcel[apxExcelLine, 0] = "شماره";
          apxDocExcel[apxExcelLine, 1] = "تاريخ";
          apxDocExcel[apxExcelLine, 2] = "مشتري";
          apxDocExcel[apxExcelLine, 3] = "كدملي";
          apxDocExcel[apxExcelLine, 4] = "عنوان";
          apxDocExcel[apxExcelLine, 5] = "نوع";
          apxDocExcel[apxExcelLine, 6] = "مبلغ";
          apxDocExcel[apxExcelLine, 7] = "درصد";
          apxDocExcel[apxExcelLine, 8] = "كد معين";
          apxDocExcel[apxExcelLine, 9] = "عنوان معين";
          apxDocExcel[apxExcelLine, 10] = "كاهنده";

          apxExcelLine++;
        }

        foreach (var item in saleItemList) {
          var saleDoc = item?.SaleDoc;
          saleItemDocExcel[saleItemExcelLine, 0] = saleDoc?.DocNo;
          saleItemDocExcel[saleItemExcelLine, 1] = saleDoc?.DocDate;
          saleItemDocExcel[saleItemExcelLine, 2] = item?.Customer?.Name ?? "";
          saleItemDocExcel[saleItemExcelLine, 3] = item?.Customer?.SSN ?? "";
          saleItemDocExcel[saleItemExcelLine, 4] = saleDoc?.Comments ?? "";
          saleItemDocExcel[saleItemExcelLine, 5] = saleDoc?.DeliveryAddress ?? "";
          saleItemDocExcel[saleItemExcelLine, 6] = item?.GoodName ?? "";
          // Quantity shows the pack count when the item has a packing, and the plain quantity
          // otherwise.
          saleItemDocExcel[saleItemExcelLine, 7] = item?.PackingID > 0 ? item?.PackCount : item?.Qty;
          saleItemDocExcel[saleItemExcelLine, 8] = item?.UnitOrPackingName ?? "";
          saleItemDocExcel[saleItemExcelLine, 9] = item?.PureAmount;
          saleItemDocExcel[saleItemExcelLine, 10] = item?.DiscountAmount ?? 0;
          saleItemDocExcel[saleItemExcelLine, 11] = item?.Dsc ?? "";
          saleItemDocExcel[saleItemExcelLine, 12] = saleDoc?.Project?.Name ?? "";
          saleItemDocExcel[saleItemExcelLine, 13] = saleDoc?.Place?.Name ?? "";
          // A null document or a null HasTax gives the no-tax text.
          saleItemDocExcel[saleItemExcelLine, 14] = saleDoc?.HasTax == true ? "دارد" : "ندارد";
          saleItemDocExcel[saleItemExcelLine, 15] = saleDoc?.ReleaseDate ?? "";

          saleItemDocExcel[saleItemExcelLine, 16] = ((IPersistable)item.Customer)?.Vals2 ?? "";
          saleItemDocExcel[saleItemExcelLine, 17] = ((IPersistable)item.Customer)?.Vals3 ?? "";
          // The tax ID is read only from documents that are CInvoiceBase; other documents, and a
          // null Taxid, give an empty string.
          saleItemDocExcel[saleItemExcelLine, 18] = (item.SaleDoc as CInvoiceBase) is CInvoiceBase ? (item.SaleDoc as CInvoiceBase)?.Taxid??"" : "";
          if (AppConfig.Instance().UseAsia) {

            // These two values come from the customization pipeline itself, dispatched under their
            // own action names.
            saleItemDocExcel[saleItemExcelLine, 19] = CKernelMgr.HandleBizCustomization.Handle(item, "SaleDocListForExport.UsedWheatTypeTitle");
            saleItemDocExcel[saleItemExcelLine, 20] = CKernelMgr.HandleBizCustomization.Handle(item, "SaleDocListForExport.Epoch");

          }

          saleItemExcelLine++;
        }

        if ((apxExcel?.Count ?? 0) > 0) {
          // Adjustments are written per distinct document among the loaded items, following the
          // order of the item list. An adjustment whose document has no loaded items is never
          // written.
          foreach (var saleDoc in saleItemList.Select(a => a.SaleDoc).Distinct().ToList()) {
            // Matching compares the digits after the first '#' in the reference with the document ID.
            var sDocApxList = apxExcel.Where(a => {
              var sDocRef = a["SaleDoc"].ToString();
              var sDocID = new string(sDocRef.Substring(sDocRef.IndexOf('#') + 1).Where(char.IsDigit).ToArray());
              return sDocID == (saleDoc?.ID ?? 0).ToString();
            })?.ToList();
            if ((sDocApxList?.Count ?? 0) > 0) {
              foreach (var item in sDocApxList) {
                apxDocExcel[apxExcelLine, 0] = saleDoc?.DocNo;
                apxDocExcel[apxExcelLine, 1] = saleDoc?.DocDate;
                apxDocExcel[apxExcelLine, 2] = saleDoc?.CustomerName;
                apxDocExcel[apxExcelLine, 3] = saleDoc?.Customer?.SSN ?? "";
                apxDocExcel[apxExcelLine, 4] = item["Title"].ToString();
                // The type column stays null when the stored value does not parse as an EApxType.
                if (Enum.TryParse(item["Type"].ToString(), out EApxType eApxType))
                  apxDocExcel[apxExcelLine, 5] = eApxType.GetEnumDescription();

                apxDocExcel[apxExcelLine, 6] = item["Amount"].ToString();
                apxDocExcel[apxExcelLine, 7] = item["Percent"].ToString();
                // The account reference holds its ID after '#'; the account is reloaded to get its
                // code and name.
                var indx = item["Account"].ToString().IndexOf('#');
                var accID = item["Account"].ToString().Substring(indx + 1);
                var acc = CPersistable.Get<CAccount>(Condition.MakeNumeric("{0}.ID", accID));
                apxDocExcel[apxExcelLine, 8] = acc.Code;
                apxDocExcel[apxExcelLine, 9] = acc.Name;
                // IsNegative must be a boxed bool here, or the cast throws.
                apxDocExcel[apxExcelLine, 10] = (bool)item["IsNegative"] ? "است" : "";

                apxExcelLine++;
              }
            }
          }
        }

        var exportModel = new ViewModel();
        exportModel.Add("data", saleItemDocExcel);
        // Row counts exclude the header row. Column counts are the declared values, one less than
        // the grid width.
        exportModel.Add("rowCount", saleItemLength);
        exportModel.Add("colCount", columnSaleItem);

        exportModel.Add("apxData", apxDocExcel);
        exportModel.Add("apxRowCount", addedApxLength);
        exportModel.Add("apxColCount", apxColumn);

        return exportModel;
      }

      if (action.CalrenorEqual("ExcelFileData.ExportCustomerToExcel")) {
        // preRes is the customer data list, and otherParams[0] supplies the target file list
        // (ExcelFiles) and the output folder (Path).
        var customerExcel = (List<string>)preRes;
        var vm = otherParams[0] as ViewModel;
        var excelFiles = (List<ExcelFileData>)vm["ExcelFiles"];
        var path = vm["Path"].ToString();
        // The builder returns data split into three groups, each with its own row count; a null
        // result adds no files.
        var dt = ExportPersonToExcel.CreatePersonExcelData(customerExcel, true);
        if (dt != null) {
          // Each group becomes a file only when its row count exceeds one. The file goes under
          // Path with a fixed name for that group.
          if (dt.RowLegal > 1) {
            excelFiles.Add(new ExcelFileData() {
              Data = dt.DataLegal,
              RowCount = dt.RowLegal,
              ColCount = dt.ColCount,
              FileName = path + "\\" + $"مشتريان (حقوقي).xlsx"
            });
          }
          if (dt.RowReal > 1) {
            excelFiles.Add(new ExcelFileData() {
              Data = dt.DataReal,
              RowCount = dt.RowReal,
              ColCount = dt.ColCount,
              FileName = path + "\\" + $"مشتريان (حقيقي).xlsx"
            });
          }

          if (dt.RowBoth > 1) {
            excelFiles.Add(new ExcelFileData() {
              Data = dt.DataBoth,
              RowCount = dt.RowBoth,
              ColCount = dt.ColCount,
              FileName = path + "\\" + $"مشتريان (نامشخص).xlsx"
            });
          }

        }
       
       
        // The list returned is the same one the caller passed in, now with the new files appended.
        var filesModel = new ViewModel();
        filesModel.Add("ExcelFiles", excelFiles);
        return filesModel;
      }

      // Unhandled actions pass preRes on unchanged to the base handler.
      return base.Handle(biz, action, res, s, otherParams);
    }
  }

}
