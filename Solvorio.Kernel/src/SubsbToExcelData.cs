/*
 * Turns a list of CSubSb entries into three object grids for Excel export: one for Real persons,
 * one for Legal persons and one for every other person type. CreateSubsbExcelData takes the
 * entries from its argument or from CKernelMgr.SubSbFactory, and can filter them by the "Code"
 * values in xSubsbList. Once the first entry passes the filter, it writes a shared 20-column
 * header on row 0 of all three grids. It then sends each entry to its grid, where FillSubsbRow
 * writes its cells. The returned row counts include the header row.
 */
using Solvorio.Common;
using Solvorio.Kernel.Properties;
using Solvorio.Tree;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Solvorio.Report;

namespace Solvorio.Kernel
{
    public class SubsbToExcelData
    {
        public object[,] DataLegal { get; set; }

        /// <summary>
        /// Number of filled rows in DataReal, header included; any rows past it stay null.
        /// </summary>
        public int RowLegal { get; set; }

        public object[,] DataReal { get; set; }

        public int RowReal { get; set; }

        public object[,] DataBoth { get; set; }

        public int RowBoth { get; set; }

        /// <summary>
        /// Number of filled columns, 20; each grid is allocated with one more column, which stays
        /// null.
        /// </summary>
        public int ColCount { get; set; }


        /// <summary>
        /// Returns null when HasSubsb is false or no entries can be found. Example: two Real
        /// entries and one Legal entry with no filter give RowReal 3, RowLegal 2 and RowBoth 1, the
        /// last being only the header.
        /// </summary>
        public static SubsbToExcelData CreateSubsbExcelData(List<IDictionary<string, object>> xSubsbList, bool HasSubsb, IList<CSubSb> subsbs = null)
        {
            if (!HasSubsb)
                return null;
            if (subsbs == null || subsbs.Count == 0)
                subsbs = CKernelMgr.SubSbFactory?.GetTreeList(null, true);
            if (subsbs == null || subsbs.Count == 0)
                return null;

            int cols = 20;
            // The extra row makes room for the header, so every entry fits even when all of them
            // share one person type.
            object[,] ThePersonRow = new object[subsbs.Count + 1, cols + 1];
            object[,] TheLegalPersonRow = new object[subsbs.Count + 1, cols + 1];
            object[,] TheBothPersonsRow = new object[subsbs.Count + 1, cols + 1];

            var row = 0;
            var rowLegal = 0;
            var rowBoth = 0;

            List<long> selectedSar = null;
            // A null or empty xSubsbList leaves selectedSar null, so every entry is exported.
            // Otherwise, items with no "Code" key or a null Code are dropped, and values that
            // Convert.ToInt64 cannot convert throw.
            if (xSubsbList != null && xSubsbList.Count > 0)
            {
                selectedSar = xSubsbList.Select(item => item.FirstOrDefault(a => a.Key == "Code").Value)
                    .Select(code => code == null ? (long?)null : Convert.ToInt64(code))
                    .Where(code => code.HasValue)
                    .Select(code => code.Value)
                    .ToList();
            }

            foreach (var subsb in subsbs)
            {
                if (selectedSar != null && !selectedSar.Contains(subsb.Code))
                    continue;

                // The header is written only when the first entry passes the filter; if none pass,
                // all counts stay 0 and the grids stay empty.
                if (row == 0) //row 0 is header
                {
                    string[] headers = new[] {
                        "کد ریشه",
                        "نام ریشه",
                        "کد زیرگروه",
                        "نام زیرگروه",
                        "کد حساب",
                        "عنوان حساب/نام شخص",
                        "نام خانوادگي",
                        "توضیحات",
                        "شماره كارت",
                        "شماره شبا",
                        "كدملي",
                        "كداقتصادي",
                        "شهر",
                        "کد پستی",
                        "نشاني",
                        "تلفن",
                        "فكس",
                        "همراه",
                        "ايميل",
                        "غيرفعال"
                    };

                    for (int i = 0; i < headers.Length; i++)
                    {
                        ThePersonRow[0, i] = headers[i];
                        TheLegalPersonRow[0, i] = headers[i];
                        TheBothPersonsRow[0, i] = headers[i];
                    }

                    row++;
                    rowLegal++;
                    rowBoth++;
                }

                switch (subsb.PersonType)
                {
                    case ESubSbPersonType.Real:
                        FillSubsbRow(ThePersonRow, row, subsb);
                        row++;
                        break;
                    case ESubSbPersonType.Legal:
                        FillSubsbRow(TheLegalPersonRow, rowLegal, subsb);
                        rowLegal++;
                        break;
                    // Every person type other than Real or Legal goes to the DataBoth grid.
                    default:
                        FillSubsbRow(TheBothPersonsRow, rowBoth, subsb);
                        rowBoth++;
                        break;
                }
            }
            return new SubsbToExcelData() { DataLegal = TheLegalPersonRow, RowLegal = rowLegal, DataReal = ThePersonRow, RowReal = row, DataBoth = TheBothPersonsRow, RowBoth = rowBoth, ColCount = cols };
        }


        /// <summary>
        /// subsb is dynamic, so each member is bound at run time and a missing member throws while
        /// the row is filled. The column order must match the header array in CreateSubsbExcelData.
        /// The root columns take the grandparent and fall back to Root when Parent or its Parent is
        /// null. Column 5 uses Name for Legal entries or when CalrenorOther.Empty(FName) is true,
        /// and FName otherwise.
        /// </summary>
        public static void FillSubsbRow(object[,] data, int rowIdx, dynamic subsb)
        {
            //کدریشه
            data[rowIdx, 0] = (object)subsb.Parent?.Parent?.Code ?? subsb.Root?.Code;
            //نام ریشه
            data[rowIdx, 1] = (object)subsb.Parent?.Parent?.Name ?? subsb.Root?.Name;
            //کد زیرگروه
            data[rowIdx, 2] = (object)subsb.Parent?.Code;
            //نام زیرگروه
            data[rowIdx, 3] = (object)subsb.Parent?.Name;
            //کد حساب
            data[rowIdx, 4] = (object)subsb.Code;
            //عنوان حساب/نام شخص
            data[rowIdx, 5] = subsb.PersonType == ESubSbPersonType.Legal || CalrenorOther.Empty(subsb.FName) ? subsb.Name : subsb.FName;
            //نام خانوادگي
            data[rowIdx, 6] = (object)subsb.LName;
            // توضیحات
            data[rowIdx, 7] = (object)subsb.Comments;
            // شماره كارت
            data[rowIdx, 8] = (object)subsb.ExtraValsObject?["BDCNs"]?.ToString();
            // شماره شبا
            data[rowIdx, 9] = (object)subsb.ExtraValsObject?["IBNOs"]?.ToString();
            // كدملي
            data[rowIdx, 10] = (object)subsb.SSN;
            // كداقتصادي
            data[rowIdx, 11] = (object)subsb.EcoCode;
            // شهر
            data[rowIdx, 12] = (object)subsb.City;
            // کد پستی
            data[rowIdx, 13] = (object)subsb.PostalCode;
            // نشاني
            data[rowIdx, 14] = (object)subsb.Address;
            // تلفن
            data[rowIdx, 15] = (object)subsb.Tel;
            // فكس
            data[rowIdx, 16] = (object)subsb.Fax;
            // همراه
            data[rowIdx, 17] = (object)subsb.Mobile;
            // ايميل
            data[rowIdx, 18] = (object)subsb.Email;
            // غيرفعال
            data[rowIdx, 19] = (object)subsb.IsIdle;
        }
    }
}
