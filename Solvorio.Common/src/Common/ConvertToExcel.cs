/*
 * Turns a one-based column number into its Excel letter name by recursing on the quotient by 26
 * for the leading letters and mapping the remainder to A through Z.
 */
using System;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Data.OleDb;
using ExcelDataReader;

namespace Solvorio.Common
{
    public class ConvertToExcel
    {
        public static string GetStandardExcelColumnName(int columnNumberOneBased)
        {
            int baseValue = Convert.ToInt32('A') - 1;
            string columnName = "";

            // To get the standard Excel column name from a number, divide by 26.

            if (columnNumberOneBased > 26)
            {
                // For 28, the prefix comes from (28 - 1) / 26 = 1, giving A, and the last letter
                // from 27 % 26 + 1 = 2, giving B, so AB.
                columnName = GetStandardExcelColumnName((columnNumberOneBased - 1) / 26);
                return columnName + Convert.ToChar(baseValue + (columnNumberOneBased - 1) % 26 + 1).ToString();
            }
            else
            {
                return columnName + Convert.ToChar(baseValue + (columnNumberOneBased == 26 ? 26 : columnNumberOneBased % 26)).ToString();
            }
        }
    }
}
