/*
 * Builds three in-memory sheets for a spreadsheet export of customers: one for real persons, one
 * for legal persons and one for every other person type. CreatePersonExcelData writes the same 28
 * headers into row 0 of each sheet. It then looks up each requested ID in the customer tree, works
 * out the root code and name, and hands the customer to FillPersonRow. The Row counts it returns
 * tell how many rows of each array are in use.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using System.Collections.Generic;
using System.Linq;
using static Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Person
{
    public class ExportPersonToExcel
    {
        public object[,] DataLegal { get; set; }
        /// <summary>
        /// Rows in use in DataLegal, header included, so three legal customers give 4; RowReal and
        /// RowBoth count the same way.
        /// </summary>
        public int RowLegal { get; set; }
        public object[,] DataReal { get; set; }
        public int RowReal { get; set; }
        public object[,] DataBoth { get; set; }
        public int RowBoth { get; set; }
        public int ColCount { get; set; }

        /// <summary>
        /// Returns null when hasCustomer is false or customerIDs is null or empty; the whole
        /// customer tree is loaded once and searched for each ID.
        /// </summary>
        public static ExportPersonToExcel CreatePersonExcelData(List<string> customerIDs, bool hasCustomer)
        {
            int customerCount = customerIDs?.Count ?? 0;
            if (!hasCustomer || customerCount == 0)
            {
                return null;
            }

            int customerColCount = 28;
            // Each sheet gets 1 + customerCount rows, so the header plus all IDs fit even if every
            // ID has the same person type; columns 0 to 27 are filled and index 28 stays null.
            var personDataReal = new object[1 + customerCount, 1 + customerColCount];
            var personDataLegal = new object[1 + customerCount, 1 + customerColCount];
            var personDataBoth = new object[1 + customerCount, 1 + customerColCount];

            int iReal = 0, iLegal = 0, iForeign = 0;

            var customers = CPersonMgr.GetFactory<ICustomer>().GetTreeList(null, true);

            foreach (var id in customerIDs)
            {
                // True only on the first pass, so the headers are written once and all three
                // counters move to 1 before any data row, even if no ID is found afterwards.
                if (iReal == 0)
                {
                    string[] headers = {"کد ریشه", "نام ریشه", "کد زیرگروه", "نام زیرگروه", "کد مشتری", "نام مشتری", "نام خانوادگی مشتری", "کد ملی", "کد اقتصادی", "تلفن", "موبایل", "موبایل دوم", "استان", "شهر", "کد پستی", "آدرس", "آدرس دوم", "توضیحات", "ویژه صفر - نوع پخت", "ویژه یک - کد نانوایی", "ویژه دو - کد کاردکس", "ویژه سه - شماره جواز", "ویژه چهار - اعتبار جواز", "نوع فعالیت", "کد تفصیلی", "مشاركت مدني", "اتباع", "غيرفعال"};
                    for (int i = 0; i < headers.Length; i++)
                    {
                        personDataReal[0, i] = headers[i];
                        personDataLegal[0, i] = headers[i];
                        personDataBoth[0, i] = headers[i];
                    }

                    iReal++;
                    iLegal++;
                    iForeign++;
                }

                // Matches on the string form of the business record's ID; an ID with no match is
                // skipped and takes no row.
                var customer = (CPersonLeaf)customers.FirstOrDefault(a => a.BizRef?.ID.ToString() == id);
                if (customer == null)
                {
                    continue;
                }

                // The root is the grandparent when there is one, else the parent, so a customer
                // placed directly under a root reports that root as its parent code and name.
                long? parentCode = customer.Parent?.Parent?.Code ?? customer.Parent?.Code;
                string parentName = customer.Parent?.Parent?.Name ?? customer.Parent?.Name;
                // A root code of 0 is written as 100.
                if (parentCode == 0)
                {
                    parentCode = 100;
                }

                if (customer.PersonType == EPersonType.Real)
                {
                    FillPersonRow(personDataReal, iReal, customer, parentCode, parentName);
                    iReal++;
                }
                else if (customer.PersonType == EPersonType.Legal)
                {
                    FillPersonRow(personDataLegal, iLegal, customer, parentCode, parentName);
                    iLegal++;
                }
                else
                {
                    // Any type other than Real or Legal goes to DataBoth, counted by iForeign.
                    FillPersonRow(personDataBoth, iForeign, customer, parentCode, parentName);
                    iForeign++;
                }
            }

            return new ExportPersonToExcel
            {
                DataLegal = personDataLegal,
                RowLegal = iLegal,
                DataReal = personDataReal,
                RowReal = iReal,
                DataBoth = personDataBoth,
                RowBoth = iForeign,
                ColCount = customerColCount
            };
        }

        public static void FillPersonRow(object[,] data, int rowIdx, CPersonLeaf node, long? parentCode, string parentName)
        {
            data[rowIdx, 0] = parentCode;
            data[rowIdx, 1] = parentName;
            data[rowIdx, 2] = node.Parent?.Code;
            // Blank when the subgroup name matches the root name, as happens when the parent
            // itself was used as the root in CreatePersonExcelData.
            data[rowIdx, 3] = parentName.CalrenorEqual(node.Parent?.Name) ? "" : node.Parent?.Name;
            data[rowIdx, 4] = node.Code;
            // Legal persons show the company name here and others the first name; column 6 holds
            // the last name either way.
            data[rowIdx, 5] = node.PersonType == EPersonType.Legal ? node.BizRef.CompanyName : node.BizRef.FName;
            data[rowIdx, 6] = node.BizRef.LName;
            data[rowIdx, 7] = node.BizRef.SSN;
            data[rowIdx, 8] = node.BizRef.EconomicalCode;
            data[rowIdx, 9] = node.BizRef.Tel;
            data[rowIdx, 10] = node.BizRef.Mobile;
            data[rowIdx, 11] = node.BizRef.Mobile2;
            data[rowIdx, 12] = node.BizRef.State;
            data[rowIdx, 13] = node.BizRef.City;
            data[rowIdx, 14] = node.BizRef.PostalCode;
            data[rowIdx, 15] = node.BizRef.Address;
            data[rowIdx, 16] = node.BizRef.Address2;
            data[rowIdx, 17] = node.BizRef.Comments;
            data[rowIdx, 18] = node.BizRef.Vals0;
            data[rowIdx, 19] = node.BizRef.Vals1;
            data[rowIdx, 20] = node.BizRef.Vals2;
            data[rowIdx, 21] = node.BizRef.Vals3;
            data[rowIdx, 22] = node.BizRef.Vals4;
            data[rowIdx, 23] = ((CPerson)node.BizRef).WorkType?.Name ?? "";
            data[rowIdx, 24] = node.BizRef?.SubSb?.Code;
            data[rowIdx, 25] = node?.BizRef?.JointVenture == true ? "دارد" : "";
            data[rowIdx, 26] = node?.BizRef?.Foreign == true ? "دارد" : "";
            // Idle customers are marked with the text "1" and active ones with an empty string.
            data[rowIdx, 27] = node == null || node.IsIdle ? "1" : "";
        }
    }
}
