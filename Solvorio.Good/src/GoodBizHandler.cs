/*
 * Builds a two-dimensional array for exporting goods to a sheet when the action is
 * CGoodTree.GoodListForExport, and passes every other action to the base handler. For the export
 * action, preRes must be the tree factory and the first extra parameter a ViewModel whose "Cnd"
 * entry is the filter handed to GetTreeList. Row 0 holds the headers and each later row one
 * distinct leaf. The result is a ViewModel that carries the array under "data" along with its row
 * and column counts.
 */
using Solvorio.Common;
using NHibernate;
using Solvorio.Tree;
using System.Linq;
using System.Collections.Generic;


namespace Solvorio.Good
{
    public class GoodBizHandler : CPersistableBizCustomizeHandler
    {
        public override object Handle(CPersistable biz, string action = null, object preRes = null, ISession s = null, params object[] otherParams)
        {
            object res = preRes;
            // The export path returns its own model and never reaches the base handler.
            if (action.CalrenorEqual("CGoodTree.GoodListForExport"))
            {
                var index = 0;
                var factory = (ITreeFactory)preRes;
                var goods = (otherParams[0] as ViewModel)["Cnd"];
                // Only leaves are kept, and Distinct drops repeated entries. If the factory is not
                // an IGoodFactory, the ?. chain yields null, which the next check turns into a
                // null result.
                var list = (factory as IGoodFactory)?.GetTreeList(goods, true)?.Where(item => item.IsLeaf)?.ToList()?.Distinct()?.ToList();


                if (list == null || list.Count == 0)
                    return null;
                // rowCount counts goods only; the header row is the extra row added in the array
                // size.
                int rowCount = list?.Count ?? 0;
                int colCount = 12;
                // For 3 goods the array is 4 by 13. Headers fill columns 0 to 11, and the reported
                // column count is 12.
                object[,] arr = new object[rowCount + 1, colCount + 1];
                arr[index, 0] = "كد ريشه";
                arr[index, 1] = "نام ريشه";
                arr[index, 2] = "كد زيرگروه";
                arr[index, 3] = "نام زيرگروه";
                arr[index, 4] = "كد كالا";
                arr[index, 5] = "نام كالا";
                //
                arr[index, 6] = "واحد";
                arr[index, 7] = "شماره فني";
                arr[index, 8] = "برند";
                arr[index, 9] = "توضيحات";
                arr[index, 10] = "ایرانکد";
                arr[index, 11] = "تيك مشمول ماليات بر ارزش افزوده";
                //
                index++; //1
                foreach (var item in list)
                {
                    // Remove(0, 1) drops the first character of the display path, so
                    // PathDisplayName must be non-empty or this call throws.
                    var path = (item.PathDisplayName.Remove(0, 1));
                    // Column 0 is written as an empty cell for every row.
                    arr[index, 0] = "";
                    if (item.IsLeaf)
                    {
                        // The trimmed path goes in column 1 and columns 2 and 3 stay empty. The
                        // leaf's own code and name fill columns 4 and 5.
                        arr[index, 1] = path;
                        arr[index, 2] = "";
                        arr[index, 3] = "";
                        arr[index, 4] = item.Code;
                        arr[index, 5] = item.Name;

                        // Columns 6 to 11 come from the leaf and its BizRef. If the item is not an
                        // IGoodLeaf, they stay null.
                        if (item is IGoodLeaf goodtb)
                        {
                            arr[index, 6] = goodtb.BizRef.UnitName;
                            arr[index, 7] = goodtb.TechnicalCode;
                            arr[index, 8] = goodtb.Brand;
                            arr[index, 9] = goodtb.Comments;
                            arr[index, 10] = goodtb.BizRef.IranCode;
                            // Taxable goods get the word "دارد" in the last column; all others get
                            // an empty cell.
                            arr[index, 11] = (goodtb.BizRef.HasTax ? "دارد" : "");
                        }
                    }
                    else
                    {
                        arr[index, 1] = (CalrenorOther.Empty(path) ? "" : path + ">") + item.CodeName;
                        arr[index, 2] = "";
                        arr[index, 3] = "";
                        arr[index, 4] = "";
                        arr[index, 5] = "";
                        arr[index, 6] = "";
                        arr[index, 7] = "";
                        arr[index, 8] = "";
                        arr[index, 9] = "";
                        arr[index, 10] = "";
                        arr[index, 11] = "";
                    }
                    index++;
                }
                ViewModel model = new ViewModel();
                model.Add("data", arr);
                model.Add("rowCount", rowCount);
                model.Add("colCount", colCount);
                return model;
            }
            // res is still preRes here, so the base handler receives the incoming value unchanged.
            return base.Handle(biz, action, res, s, otherParams);
        }
    }
}
