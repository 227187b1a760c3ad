/*
 * Builds a spreadsheet grid of general-ledger item lines for a set of documents. It takes the
 * document IDs from each entry's GenericDoc text and runs one query for every item of those
 * documents dated on or after docDateFrom, joining in the account, sub-ledger, project, center and
 * place codes. The rows come back ordered by document date, number and ID, and are copied into the
 * grid below a header row.
 */
using Solvorio.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Solvorio.Kernel
{
    public class GenldItemToExcelData
    {
        public object[,] Data { get; set; }
        public int RowCount { get; set; }
        public int ColCount { get; set; }

        /// <summary>
        /// Keeps only the digits after the first '#', so "Doc#12-3" gives "123". With no '#',
        /// IndexOf returns -1 and the whole string is scanned. Null or empty input gives "".
        /// </summary>
        private static string ExtractDocID(string doc)
        {
            if (string.IsNullOrEmpty(doc))
                return "";

            string result = "";
            string numbersCombined = (doc.Substring(doc.IndexOf("#") + 1));

            for (int i = 0; i < numbersCombined.Length; i++)
            {
                char ch = numbersCombined[i];
                if (char.IsDigit(ch))
                {
                    result += ch.ToString();
                }
            }
            return result;
        }

        public static GenldItemToExcelData CreateGenldItemExcelData(List<IDictionary<string, object>> xDocsList, bool HasGenldItem, string docDateFrom)
        {
            int doccount = xDocsList?.Count ?? 0;

            // Nothing is exported when the caller reports no items or the list is empty.
            if (HasGenldItem == false || doccount == 0)
            {
                return null;
            }

            int colCount = 12;
            // The grid is sized from the document count plus a header row and is 13 columns wide.
            // The 11 headers leave the last two columns unset.
            object[,] data = new object[1 + doccount, 1 + colCount];
            int rowIdx = 0;
            var headers = new[] { "تاريخ", "شماره", "توضيحات سطر", "بدهكار", "بستانكار", "توضيحات رويداد", "كدحساب", "كد تفصيلي", "كد پروژه", "كد مركزهزينه", "كد محل" };

            for (int idx = 0; idx < headers.Length; idx++)
            {
                data[0, idx] = headers[idx];
            }
            rowIdx++;

            // Every entry is read under the GenericDoc key. Duplicate IDs collapse, so each
            // document appears once in the IN list.
            List<string> UniqueDocNumbers = xDocsList.Select(a => ExtractDocID(a["GenericDoc"]?.ToString())).Distinct().ToList();

            // Single quotes are doubled before the date goes inside the quoted literal. A null
            // date is interpolated as empty text.
            string safeDocDateFrom = docDateFrom?.Replace("'", "''");
            string Conditions = Condition.Merge($@"gd.DocDate>='{safeDocDateFrom}'", Condition.MakeIn("gd.ID", string.Join(",", UniqueDocNumbers)), true);

            var param = new QueryParam
            {
                Select = @"gd.DocDate as DocDate, gendItem.Dsc as ItemDsc, gd.Comments as Comments, gd.DocNo as DocNo, isnull(gd.DocType,'')+'' as DocType,
                       gendItem.Debit as Debit, gendItem.Credit as Credit, account.Code as AccountCode, subSb.Code as SubSbCode, center.Code as CenterCode,
                       project.Code as ProjectCode, place.Code as PlaceCode",

                From = $"CGenLdItem gendItem",

                Join = @"left join gendItem.Account as account
                     left join gendItem.SubSb as subSb
                     left join gendItem.Place as place
                     left join gendItem.Center as center
                     left join gendItem.Project as project
                     left join gendItem.GenericDoc as gd
                     left join gendItem.GenLd genld",

                Condition = Conditions + $@" order by gd.DocDate ,gd.DocNo ,gd.ID"
            };

            var result = CPersistable.GetList<ViewModel>(param, false);
            foreach (var item in result)
            {
                string doctype = item["DocType"]?.ToString() ?? "";
                data[rowIdx, 0] = item["DocDate"];
                // A document type other than a journal is appended to the number, so DocNo 15 with
                // type "Sale" shows "15Sale". An empty type, or one containing "Journal", leaves
                // the number alone.
                data[rowIdx, 1] = item["DocNo"]?.ToString() + (string.IsNullOrEmpty(doctype) || doctype.Contains("Journal") ? "" : doctype);
                data[rowIdx, 2] = item["ItemDsc"];
                data[rowIdx, 3] = item["Debit"];
                data[rowIdx, 4] = item["Credit"];
                data[rowIdx, 5] = item["Comments"];
                data[rowIdx, 6] = item["AccountCode"];
                data[rowIdx, 7] = item["SubSbCode"];
                data[rowIdx, 8] = item["ProjectCode"];
                data[rowIdx, 9] = item["CenterCode"];
                data[rowIdx, 10] = item["PlaceCode"];
                rowIdx++;
            }
            // RowCount includes the header, so it is one more than the number of item rows.
            return new GenldItemToExcelData { Data = data, RowCount = rowIdx, ColCount = colCount };
        }
    }
}
