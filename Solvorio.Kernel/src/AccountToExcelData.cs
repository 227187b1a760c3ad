/*
 * Turns the account, project, center and place trees into a grid of objects for spreadsheet
 * export, with a header row on top. Each Create method uses the list it is given. When that list
 * is null or empty, it loads the whole tree from the matching CKernelMgr factory instead, and it
 * returns null if there is still nothing. It then sizes the grid, writes the Persian header row
 * before the first item, and passes every node to FillAccountRow, which fills one row based on
 * whether the node is a leaf.
 */
using Solvorio.Common;
using Solvorio.Tree;
using NHibernate;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

namespace Solvorio.Kernel
{
    public class AccountToExcelData
    {
        /// <summary>
        /// The grid is indexed [row, column]. Row 0 holds the headers and data rows start at 1.
        /// </summary>
        public object[,] Data { get; set; }
        /// <summary>
        /// Number of rows written, including the header: 5 nodes give 6.
        /// </summary>
        public int Row { get; set; }
        /// <summary>
        /// The Create methods set this to 11, which is the index of the last column. The grid
        /// itself is 12 columns wide.
        /// </summary>
        public int ColCount { get; set; }
        public static AccountToExcelData CreateAccountExcelData(bool xIsAccount, IList<CAccount> accounts = null)
        {

            // A null list and an empty list both fall back to the full tree. If the factory is not
            // set, ?. leaves accounts null, and the next check turns that into a null result.
            if (accounts == null || accounts.Count == 0)
                accounts = CKernelMgr.AccountFactory?.GetTreeList(null, true);

            if (accounts == null || accounts.Count == 0)
                return null;

            int colCount = 11;
            // One extra row holds the header. 1 + 11 gives the 12 columns the account header needs
            // (indices 0 to 11); the shorter non-account header leaves columns 7 to 11 unset.
            object[,] data = new object[1 + accounts.Count, 1 + colCount];
            int rowIdx = 0;

            foreach (var acc in accounts)
            {
                // The header is written on the first pass only, and rowIdx moves past it before
                // the first data row is written.
                if (rowIdx == 0)
                {
                    var headers = xIsAccount
                        ? new[] { "کد ریشه", "نام ریشه", "کد زیرگروه", "نام زیرگروه", "کد حساب", "شرح", "توضیحات", "ماهيت مانده", "تفصيلي دارد", "مركزهزينه دارد", "پروژه دارد", "غيرفعال" }
                        : new[] { "کد ریشه", "نام ریشه", "کد زیرگروه", "نام زیرگروه", "کد حساب", "شرح", "توضیحات" };

                    for (int idx = 0; idx < headers.Length; idx++)
                    {
                        data[0, idx] = headers[idx];
                    }
                    rowIdx++;
                }
                FillAccountRow(data, rowIdx, acc, xIsAccount);
                rowIdx++;
            }

            return new AccountToExcelData { Data = data, Row = rowIdx, ColCount = colCount };
        }

        /// <summary>
        /// Follows the same steps as CreateAccountExcelData over the project tree. FillAccountRow
        /// receives CProject nodes, so in account mode its CAccount lookups get null.
        /// </summary>
        public static AccountToExcelData CreateProjectExcelData(bool xIsAccount, IList<CProject> projects = null)
        {
            if (projects == null || projects.Count == 0)
                projects = CKernelMgr.ProjectFactory?.GetTreeList(null, true);

            if (projects == null || projects.Count == 0)
                return null;


            int colCount = 11;
            object[,] data = new object[1 + projects.Count, 1 + colCount];
            int rowIdx = 0;

            foreach (var proj in projects)
            {
                if (rowIdx == 0)
                {
                    var headers = xIsAccount
                        ? new[] { "کد ریشه", "نام ریشه", "کد زیرگروه", "نام زیرگروه", "کد حساب", "شرح", "توضیحات", "ماهيت مانده", "تفصيلي دارد", "مركزهزينه دارد", "پروژه دارد", "غيرفعال" }
                        : new[] { "کد ریشه", "نام ریشه", "کد زیرگروه", "نام زیرگروه", "کد حساب", "شرح", "توضیحات" };

                    for (int idx = 0; idx < headers.Length; idx++)
                    {
                        data[0, idx] = headers[idx];
                    }
                    rowIdx++;
                }
                FillAccountRow(data, rowIdx, proj, xIsAccount);
                rowIdx++;
            }

            return new AccountToExcelData { Data = data, Row = rowIdx, ColCount = colCount };
        }

        /// <summary>
        /// Follows the same steps as CreateAccountExcelData over the center tree.
        /// </summary>
        public static AccountToExcelData CreateCenterExcelData(bool xIsAccount, IList<CCenter> centers = null)
        {

            if (centers == null || centers.Count == 0)
                centers = CKernelMgr.CenterFactory?.GetTreeList(null, true);

            if (centers == null || centers.Count == 0)
                return null;

            int colCount = 11;
            object[,] data = new object[1 + centers.Count, 1 + colCount];
            int rowIdx = 0;

            foreach (var center in centers)
            {
                if (rowIdx == 0)
                {
                    var headers = xIsAccount
                        ? new[] { "کد ریشه", "نام ریشه", "کد زیرگروه", "نام زیرگروه", "کد حساب", "شرح", "توضیحات", "ماهيت مانده", "تفصيلي دارد", "مركزهزينه دارد", "پروژه دارد", "غيرفعال" }
                        : new[] { "کد ریشه", "نام ریشه", "کد زیرگروه", "نام زیرگروه", "کد حساب", "شرح", "توضیحات" };

                    for (int idx = 0; idx < headers.Length; idx++)
                    {
                        data[0, idx] = headers[idx];
                    }
                    rowIdx++;
                }
                FillAccountRow(data, rowIdx, center, xIsAccount);
                rowIdx++;
            }

            return new AccountToExcelData { Data = data, Row = rowIdx, ColCount = colCount };
        }
        /// <summary>
        /// Follows the same steps as CreateAccountExcelData over the place tree.
        /// </summary>
        public static AccountToExcelData CreatePlaceExcelData(bool xIsAccount, IList<CPlace> places = null)
        {

            if (places == null || places.Count == 0)
                places = CKernelMgr.PlaceFactory?.GetTreeList(null, true);

            if (places == null || places.Count == 0)
                return null;

            int colCount = 11;
            object[,] data = new object[1 + places.Count, 1 + colCount];
            int rowIdx = 0;

            foreach (var place in places)
            {
                if (rowIdx == 0)
                {
                    var headers = xIsAccount
                        ? new[] { "کد ریشه", "نام ریشه", "کد زیرگروه", "نام زیرگروه", "کد حساب", "شرح", "توضیحات", "ماهيت مانده", "تفصيلي دارد", "مركزهزينه دارد", "پروژه دارد", "غيرفعال" }
                        : new[] { "کد ریشه", "نام ریشه", "کد زیرگروه", "نام زیرگروه", "کد حساب", "شرح", "توضیحات" };

                    for (int idx = 0; idx < headers.Length; idx++)
                    {
                        data[0, idx] = headers[idx];
                    }
                    rowIdx++;
                }
                FillAccountRow(data, rowIdx, place, xIsAccount);
                rowIdx++;
            }

            return new AccountToExcelData { Data = data, Row = rowIdx, ColCount = colCount };
        }
        /// <summary>
        /// Writes one row for any tree node. Because the node is dynamic, it must expose
        /// PathDisplayName, IsLeaf, Code, Name, Comments and CodeName at runtime. A leaf gets its
        /// parent path in column 1 and its code, name and comments in columns 4 to 6. A group node
        /// gets only a label in column 1.
        /// </summary>
        public static void FillAccountRow(object[,] data, int rowIdx, dynamic account, bool xIsAccount)
        {
            string path = account.PathDisplayName;
            // Drops the first character of the normalized path, so PathDisplayName needs at least
            // one character; Remove(0, 1) throws on an empty string.
            path = path.CalrenorPersianCharNormalization(false).Remove(0, 1);
            if (account.IsLeaf)
            {
                data[rowIdx, 0] = "";
                data[rowIdx, 1] = path;
                data[rowIdx, 2] = "";
                data[rowIdx, 3] = "";
                data[rowIdx, 4] = account.Code;
                data[rowIdx, 5] = account.Name;
                data[rowIdx, 6] = account.Comments;
                // The account columns are filled only in account mode. For a node that is not a
                // CAccount, the as casts give null, and ?? false turns the flag columns into empty
                // cells.
                if (xIsAccount)
                {
                    EAccountNature? acntNature = (account as CAccount)?.Nature;
                    // None shows as an empty cell, Debit shows the debit label, and any other
                    // nature shows the credit label.
                    data[rowIdx, 7] = (acntNature == EAccountNature.None) ? "" : (acntNature.GetValueOrDefault() == EAccountNature.Debit ? "بدهكار" : "بستانكار");
                    data[rowIdx, 8] = (account as CAccount)?.HasSubSb ?? false ? "دارد" : "";
                    // A flag is shown only when both the kernel-wide UseCenter or UseProject
                    // switch and the account's own flag are set.
                    data[rowIdx, 9] = CKernelMgr.Instance().UseCenter && ((account as CAccount)?.HasCenter ?? false) ? "دارد" : "";
                    data[rowIdx, 10] = CKernelMgr.Instance().UseProject && ((account as CAccount)?.HasProject ?? false) ? "دارد" : "";
                    // Stores the raw IsIdle value rather than a label like the other flag columns.
                    data[rowIdx, 11] = ((CPersistable)(account as CAccount))?.IsIdle;
                }
            }
            else
            {
                data[rowIdx, 0] = "";
                // Joins the ancestry and the node with '>': path "A>B" and CodeName "10 Cash" give
                // "A>B>10 Cash". An empty path gives just the CodeName.
                data[rowIdx, 1] = (CalrenorOther.Empty(path) ? "" : path + ">") + account.CodeName;
                data[rowIdx, 2] = "";
                data[rowIdx, 3] = "";
                data[rowIdx, 4] = "";
                data[rowIdx, 5] = "";
                data[rowIdx, 6] = "";
            }
        }
    }
}
