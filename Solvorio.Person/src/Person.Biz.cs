/*
 * Builds spreadsheet-style export data for the person tree, splitting people into three tables by
 * person type, and hands every other action to the base handler. Handle collects the distinct leaf
 * nodes matching the caller's condition, writes one shared header row into each table, and then
 * has FillPersonRow write one row per person into the table for that person's type. The three
 * filled 2-D arrays and their row counts are returned together in a ViewModel.
 */
using System;
using System;
using System.Collections.Generic;
using Solvorio.Kernel;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using Solvorio.Common;
using Solvorio.Messenger;
using Solvorio.Tree;
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Resource;
using System.Data;
using Solvorio.Report;
namespace Solvorio.Person {
    public class PersonBizHandler : CPersistableBizCustomizeHandler
    {
        /// <summary>
        /// Only the person-export action is handled here; for any other action, preRes is passed on
        /// to the base handler as the previous result.
        /// </summary>
        public override object Handle(CPersistable biz, string action = null, object preRes = null, ISession s = null, params object[] otherParams)
        {
            object handleRes = preRes;

            if (action.CalrenorEqual("CPersonTree.PersonListForExport"))
            {
                var data = preRes as ITreeFactory;
                // otherParams[0] must be a ViewModel holding the filter condition under "Cnd", or
                // this cast fails.
                var cnd = ((ViewModel)otherParams[0])["Cnd"];
                // Yields null when preRes is not a CPersonFactory. Only leaf nodes are kept, and
                // Distinct drops duplicates by their default equality.
                var nodes = (data as CPersonFactory)?.GetTreeList(cnd, true)?.Where(item => item.IsLeaf)?.ToList()?.Distinct()?.ToList();
                if (nodes == null || nodes.Count == 0)
                {
                    return null;
                }
                int colCt = 28;
                // Each table has one row per node plus the header, so even if every person falls
                // into one table it still fits. It has one spare column beyond the 28 that are
                // filled.
                object[,] dataSetReal = new object[1 + nodes.Count, 1 + colCt];
                object[,] dataSetLegal = new object[1 + nodes.Count, 1 + colCt];
                object[,] dataSetBoth = new object[1 + nodes.Count, 1 + colCt];
                int lineReal = 0;
                int lineLegal = 0;
                int lineBoth = 0;
                foreach (IPersonNode item in nodes)
                {
                    // The counters are all zero only on the first pass, so each table gets exactly
                    // one header row even if no person of its type follows.
                    if (lineReal == 0)
                    {
                        string[] colHeaders = new[] { "کد ریشه", "نام ریشه", "کد زیرگروه", "نام زیرگروه", "کد شخص", "نام شخص", "نام خانوادگي", "کد ملی", "کد اقتصادی", "تلفن", "موبایل", "موبایل دوم", "استان", "شهر", "کد پستی", "آدرس", "آدرس دوم", "توضیحات", "ویژه صفر - نوع پخت", "ویژه یک - کد نانوایی", "ویژه دو - کد کاردکس", "ویژه سه - شماره جواز", "ویژه چهار - اعتبار جواز", "نوع فعاليت", "كد تفصيلي", "مشاركت مدني", "اتباع", "غيرفعال" };
                        for (int j = 0; j < colHeaders.Length; j++)
                        {
                            dataSetReal[0, j] = colHeaders[j];
                            dataSetLegal[0, j] = colHeaders[j];
                            dataSetBoth[0, j] = colHeaders[j];
                        }
                        lineReal++;
                        lineLegal++;
                        lineBoth++;
                    }
                    // Each counter is the next free row. For example, three Real people and one
                    // Legal person leave rowIdxReal at 4, rowIdxLegal at 2 and rowIdxBoth at 1
                    // (header only). Any type other than Real or Legal goes to the third table.
                    switch (item.PersonType)
                    {
                        case EPersonType.Real:
                            FillPersonRow(dataSetReal, lineReal, item);
                            lineReal++;
                            break;
                        case EPersonType.Legal:
                            FillPersonRow(dataSetLegal, lineLegal, item);
                            lineLegal++;
                            break;
                        default:
                            FillPersonRow(dataSetBoth, lineBoth, item);
                            lineBoth++;
                            break;
                    }

                }
                var vm = new ViewModel();
                vm.Add("dataLegal", dataSetLegal);
                vm.Add("rowIdxLegal", lineLegal);
                vm.Add("dataReal", dataSetReal);
                vm.Add("rowIdxReal", lineReal);
                vm.Add("dataBoth", dataSetBoth);
                vm.Add("rowIdxBoth", lineBoth);
                vm.Add("colCount", colCt);
                return vm;
            }
            else
                return base.Handle(biz, action, handleRes, s, otherParams);
        }

        /// <summary>
        /// Fills columns 0–27 of one row, matching the header order. When the node is not an
        /// IPersonLeaf, the detail cells come out null.
        /// </summary>
        public static void FillPersonRow(object[,] data, int rowIdx, IPersonNode person)
        {
            IPersonLeaf personLeaf = person as IPersonLeaf;
            // The path needs at least one character, because its first character is cut off. The
            // whole path goes into column 1, while columns 0, 2 and 3 stay empty strings.
            string rootNameAndCode = person.PathDisplayName.CalrenorPersianCharNormalization(false, false).Remove(0, 1);
            data[rowIdx, 0] = "";
            data[rowIdx, 1] = rootNameAndCode;
            data[rowIdx, 2] = "";
            data[rowIdx, 3] = "";
            data[rowIdx, 4] = person.Code;
            // Legal persons show their company name in the name column, and every other type shows
            // the first name.
            data[rowIdx, 5] = person.PersonType == EPersonType.Legal ? personLeaf?.BizRef?.CompanyName : personLeaf?.BizRef?.FName;
            data[rowIdx, 6] = personLeaf?.BizRef?.LName;
            data[rowIdx, 7] = personLeaf?.BizRef?.SSN;
            data[rowIdx, 8] = personLeaf?.BizRef?.EconomicalCode;
            data[rowIdx, 9] = personLeaf?.BizRef?.Tel;
            data[rowIdx, 10] = personLeaf?.BizRef?.Mobile;
            data[rowIdx, 11] = personLeaf?.BizRef?.Mobile2;
            data[rowIdx, 12] = personLeaf?.BizRef?.State;
            data[rowIdx, 13] = personLeaf?.BizRef?.City;
            data[rowIdx, 14] = personLeaf?.BizRef?.PostalCode;
            data[rowIdx, 15] = personLeaf?.BizRef?.Address;
            data[rowIdx, 16] = personLeaf?.BizRef?.Address2;
            data[rowIdx, 17] = personLeaf?.BizRef?.Comments;
            data[rowIdx, 18] = ((IPersistable)personLeaf?.BizRef)?.Vals0;
            data[rowIdx, 19] = ((IPersistable)personLeaf?.BizRef)?.Vals1;
            data[rowIdx, 20] = ((IPersistable)personLeaf?.BizRef)?.Vals2;
            data[rowIdx, 21] = ((IPersistable)personLeaf?.BizRef)?.Vals3;
            data[rowIdx, 22] = ((IPersistable)personLeaf?.BizRef)?.Vals4;
            data[rowIdx, 23] = (((CPerson)personLeaf?.BizRef)?.WorkType)?.Name ?? "";
            data[rowIdx, 24] = personLeaf?.BizRef?.SubSb?.Code;
            // The two flag columns hold a fixed marker string when the flag is true, and an empty
            // string when it is false or missing.
            data[rowIdx, 25] = (personLeaf?.BizRef?.JointVenture ?? false) ? "دارد" : "";
            data[rowIdx, 26] = (personLeaf?.BizRef?.Foreign ?? false) ? "دارد" : "";
            // Inactive people are marked "1" in the inactive column, as ExportPersonToExcel does.
            data[rowIdx, 27] = personLeaf == null || personLeaf.IsIdle ? "1" : "";
        }
    }
}
