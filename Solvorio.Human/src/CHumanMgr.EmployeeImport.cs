/*
 * Imports employees from two sources and builds reports of the rows that were not imported. One
 * source is an Excel sheet read into a DataTable; the other is a pair of insurance .dbf files
 * parsed byte by byte. Both import paths first require the base items Bmrk, Bmdr and Bmdm to exist
 * and load the current wage cycle. For each row they then fill and save a CEmployee, stamp
 * workshop, title, insure job and flags on its employee cycles, write three amounts into the
 * current month's cycle, and save again. The Excel path skips known insure numbers and keeps going
 * past failing rows, while the insurance path updates existing employees and stops at the first
 * failing record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate;

namespace Solvorio.Human
{
    public partial class CHumanMgr : IMgr
    {
        #region ReadEmployeeFromExcelFile

        /// <summary>
        /// Builds the report of rows the Excel import rejected; each TextValue carries the sheet
        /// row number in Value and the exception message in Text, which the two columns bind to by
        /// property name.
        /// </summary>
        public CReport2 RptReadEmployeeFromExcelFile(List<TextValue> xErrorEmps)
        {
            // The null-conditional makes a null list compare false, so only a non-null empty list
            // throws here; a null list goes on to become the data source.
            if (xErrorEmps?.Count == 0)
            {
                throw new Exception("موردي يافت نشد");
            }
            CReport2 rpt = new CReport2("ReadEmployeeFromExcelFileReport")
            {
                ReportTitle = "ليست پرسنل منتقل نشده",
                Alignment = EAlignment.Right,
            };

            rpt.AddColumn(EReportCellType.String, "", "رديف", 15, false, "Value", ContentAlignment.MiddleRight, false, false,
                EAggType.None);
            rpt.AddColumn(EReportCellType.String, "", "خطا", 40, false, "Text", ContentAlignment.MiddleRight, false,
                false, EAggType.None);
            rpt.DataSource = xErrorEmps;
            rpt.SetPageOrientationByColumnsSize();
            return rpt;
        }

        /// <summary>
        /// Checks that the file exists, reads it into a DataTable through CalrenorExcel.ReadFile
        /// and passes the table and all other arguments unchanged to ReadEmployeeFromDataTable,
        /// returning its count of created employees.
        /// </summary>
        public int ReadEmployeeFromExcelFile(string xFilePath, List<TextValue> xErrorEmps, bool xCreateSubSb,
            CSubSb xParentSubSb, bool xFromCurrentMonth, CWorkShop xWorkShop)
        {
            if (!File.Exists(xFilePath))
            {
                throw new CException("فايل " + xFilePath + " يافت نشد");
            }

            DataTable data = CalrenorExcel.ReadFile(xFilePath);

            return ReadEmployeeFromDataTable(data, xErrorEmps, xCreateSubSb, xParentSubSb, xFromCurrentMonth, xWorkShop);
        }

        public int ReadEmployeeFromDataTable(DataTable xData, List<TextValue> xErrorEmps, bool xCreateSubSb,
            CSubSb xParentSubSb, bool xFromCurrentMonth, CWorkShop xWorkShop)
        {
            if (xData == null || xData.Rows.Count == 0)
            {
                throw new CException("هيچ اطلاعاتي وجود ندارد!".Translate());
            }

            int rowsCount = xData.Rows.Count;
            // Cells are read by position up to column 26, so a sheet with fewer than 27 columns is
            // rejected before anything is saved.
            if (xData.Columns.Count < 27)
            {
                throw new CException("تعداد ستونها اشتباه است".Translate());
            }

            CBaseItemHelper.Refresh(); // در فایل آیتم‌های پایه بدهی در آخرین ستون‌ها قرار دارند

            // GetIndex can return -1 here, so, as in the insurance-file import, all three base
            // items must exist before any row is read.
            int index1 = CBaseItemHelper.GetIndex("Bmrk", false);
            int index2 = CBaseItemHelper.GetIndex("Bmdr", false);
            int index3 = CBaseItemHelper.GetIndex("Bmdm", false);
            if (index1 == -1 || index2 == -1 || index3 == -1)
            {
                throw new CException("آيتمهاي پايه بيمه بطور كامل ايجاد نشده\u200Cاند");
            }
            // The current wage cycle supplies the group for new employees, the fallback start date
            // through its WageDoc, and the YearMonth that selects which employee cycle receives
            // the three amounts.
            CWageCycle wc = CWageCycle.GetWithEmployeeCyclesValues(Instance().CurrentWageCycle.ID);

            int empCount = 0;
            CEmployee emp = null;
            for (int i = 0; i < rowsCount; i++)
            {
                // Only rows whose first cell is numeric are imported, so header rows, titles and
                // blank lines are passed over without being reported.
                if (xData.Rows[i][0].ToString().IsNumber())
                {
                    // The row number is read before the try so the catch can report it; it is the
                    // sheet's own numbering, not the DataTable index i.
                    int rowNo = xData.Rows[i][0].ToString().Val(); // حتماً رديف غير خالي است
                    try
                    {
                        var insureNo = xData.Rows[i][1].ToString().Trim();

                        // The insure number is passed through Val64 and back to a string before
                        // the lookup, so the lookup and the stored InsureNo share one form; no
                        // zero padding is added here, unlike the insurance-file path.
                        insureNo = insureNo.Val64(false).ToString();

                        emp = CEmployee.LoadByInsureNo(insureNo);

                        // An employee already stored under this insure number is skipped entirely:
                        // none of its fields change and it is not counted.
                        if (emp != null)
                        {
                            continue;
                        }

                        emp = CEmployee.New();
                        emp.InsureNo = insureNo;
                        // EmployeeNo starts as the numeric value of the insure number and is
                        // replaced further down only when column 15 holds a number above zero.
                        emp.EmployeeNo = emp.InsureNo.Val();
                        emp.EmployeeGroup = wc.EmployeeGroup;
                        emp.FName = xData.Rows[i][2].ToString().Trim();
                        emp.LName = xData.Rows[i][3].ToString().Trim();
                        emp.DadName = xData.Rows[i][4].ToString().Trim();
                        emp.IdNo = xData.Rows[i][5].ToString().Trim();
                        emp.RegisterPlace = xData.Rows[i][6].ToString().Trim();
                        emp.BirthPlace = xData.Rows[i][7].ToString().Trim();
                        emp.BirthDate = xData.Rows[i][8].ToString().CorrectDate();
                        // Any text in column 9 other than the exact string compared here,
                        // including a blank cell, gives Female.
                        emp.Sex = (xData.Rows[i][9].ToString().Trim()) == "مرد" ? EGender.Male : EGender.Female;
                        string nationality = xData.Rows[i][10].ToString().Trim();
                        // A blank nationality counts as not foreign; any other text that
                        // CalrenorEqual does not match with the compared string marks the employee
                        // as foreign.
                        emp.Foreign = !nationality.Empty() && !"ايراني".CalrenorEqual(nationality, true);
                        emp.StartDate = xData.Rows[i][11].ToString().CorrectDate();
                        // A missing start date falls back to the current wage document's start
                        // date, and unlike the insurance path the employee is not collected in any
                        // list.
                        if (emp.StartDate.Empty())
                        {
                            emp.StartDate = wc.WageDoc.StartDate;
                        }

                        var date = xData.Rows[i][12].ToString().Trim();
                        // A cell made only of separators counts as blank, e.g. "//" becomes ""
                        // once the slashes are removed, so EndDate is stored as an empty string
                        // instead of going through CorrectDate.
                        if (date.Empty() || date.Replace("/", "").Empty())
                        {
                            emp.EndDate = "";
                        }
                        else
                        {
                            emp.EndDate = date.CorrectDate();
                        }

                        // Column 14 keeps only its digit characters through correctSSN.
                        emp.SSN = correctSSN(xData.Rows[i][14].ToString().Trim());

                        int employeeNo = xData.Rows[i][15].ToString().Trim().Val();
                        if (employeeNo > 0)
                        {
                            emp.EmployeeNo = employeeNo;
                        }

                        emp.Tel = xData.Rows[i][17].ToString().Trim();
                        emp.Address = xData.Rows[i][18].ToString().Trim();
                        emp.PostalCode = xData.Rows[i][19].ToString().Trim();
                        emp.Email = xData.Rows[i][20].ToString().Trim();
                        string accTitle = xData.Rows[i][21].ToString().Trim();
                        CAccountType accType = CAccountType.GetByTitle(accTitle);
                        // An unknown non-empty account type title is created and saved at once, so
                        // it stays even if this row fails later; a blank title leaves the employee
                        // with no account type and no account number.
                        if (accType == null && !accTitle.Empty())
                        {
                            accType = new CAccountType();
                            accType.Title = accTitle;
                            accType.Save();
                        }

                        if (accType != null)
                        {
                            emp.AccountType = accType;
                            emp.AccountNo = xData.Rows[i][22].ToString().Trim();
                        }

                        emp.Degree = WageParam.Get("Degrees", xData.Rows[i][23].ToString().Trim());
                        if (xCreateSubSb)
                        {
                            // An existing CSubSb with the same full name is reused, so two
                            // employees with the same full name are attached to the same CSubSb;
                            // only when none exists is a new one created under xParentSubSb.
                            CSubSb sbEmp = CSubSb.GetByName(emp.FullName);
                            if (sbEmp == null)
                            {
                                sbEmp = CSubSb.New(xParentSubSb, true);
                                sbEmp.FName = emp.FName;
                                sbEmp.LName = emp.LName;
                                sbEmp.Name = emp.FullName;
                                sbEmp.SSN = emp.SSN;
                            }

                            emp.SubSb = sbEmp;
                        }

                        // The count rises right after this first save, so a failure in the cycle
                        // updates below leaves the employee saved and counted while the row is
                        // also added to xErrorEmps.
                        emp.Save(true, xCreateSubSb, xFromCurrentMonth);
                        empCount++;

                        // وقتی که کارکنان جدید ایجاد می‌شوند جای دوره‌ها در رکوردهای ابزاری همان ماه بگونه‌ای تنظیم شده که از نظر اتصال به بیمه مشکل پیش ایجاد نشود به دلیل ایجاد
                        // جای خالی در اطلاعات دوره جاری
                        string title = xData.Rows[i][16].ToString().Trim();
                        CEmployeeTitle empTitle = CEmployeeTitle.GetByTitle(title);
                        // Titles follow the same create-if-missing rule as account types; an empty
                        // title puts a null EmployeeTitle on every cycle.
                        if (empTitle == null && !title.Empty())
                        {
                            empTitle = new CEmployeeTitle();
                            empTitle.Title = title;
                            empTitle.Save();
                        }

                        CEmployeeCycle ecCurrent = null;
                        // Every cycle of the employee receives the same workshop, title, insure
                        // job and both flags; the last cycle whose month equals the current wage
                        // cycle's month is kept for the amounts.
                        foreach (CEmployeeCycle ec in emp.EmployeeCycles)
                        {
                            ec.WorkShop = xWorkShop;
                            ec.EmployeeTitle = empTitle;
                            ec.HasInsure = true;
                            // The insure job code is looked up with the untrimmed text of column
                            // 13.
                            string insureJob = xData.Rows[i][13].ToString();
                            ec.InsureJob = CInsureJob.GetByCode(insureJob);
                            ec.HasTax = true;
                            if (ec.WageCycle.WageDoc.YearMonth == wc.WageDoc.YearMonth)
                            {
                                ecCurrent = ec;
                            }
                        }

                        if (ecCurrent != null)
                        {
                            // The amounts are written only when a current-month cycle was found,
                            // into the Values slots of the three base items; GetDoubleArrayValue
                            // reads columns 24, 25 and 26.
                            ecCurrent.Values[index1] =
                                xData.Rows[i].ItemArray.GetDoubleArrayValue(24); // مسکونی - شامل حق بیمه و نه تکمیلی
                            ecCurrent.Values[index2] =
                                xData.Rows[i].ItemArray.GetDoubleArrayValue(25); // غیرمسکونی - شامل حق بیمه و نه تکمیلی
                            ecCurrent.Values[index3] =
                                xData.Rows[i].ItemArray.GetDoubleArrayValue(26); // پیمانکاری - شامل حق بیمه و نه تکمیلی
                        }

                        // The second save stores the cycle changes made after the first save.
                        emp.Save(false, false);
                    }
                    catch (Exception e)
                    {
                        // A failure is recorded with its message and row number and the loop goes
                        // on to the next row, so xErrorEmps must be non-null whenever a row can
                        // fail.
                        xErrorEmps.Add(new TextValue(e.Message, rowNo));
                    }
                }
            }

            // Counts only newly created employees; skipped rows and rows that failed before the
            // first save are not included.
            return empCount;
        }

        /// <summary>
        /// Keeps the characters for which char.IsDigit is true, e.g. "123-45 678" gives "12345678";
        /// char.IsDigit also accepts non-Latin decimal digits, which are kept unchanged. Input with
        /// no digits gives "".
        /// </summary>
        private string correctSSN(string xSSN)
        {
            string result = "";
            foreach (char ch in xSSN.ToArray())
            {
                if (char.IsDigit(ch))
                {
                    result += ch.ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the two file names in one folder: DSKKAR00.dbf, whose record 1 holds the
        /// workshop, and DSKWOR00.dbf, which holds the employee records. A backslash is added only
        /// to a non-empty path lacking one, so an empty path resolves both names against the
        /// current directory. Both files are read whole and passed to the byte overload.
        /// </summary>
        public int ReadEmployeeFromInsureFile(string xPath, List<CEmployee> xNoStartDateEmps, bool xCreateSubSb,
            CSubSb xParentSubSb, bool xFromCurrentMonth)
        {
            if (!xPath.Empty() && !xPath.EndsWith("\\"))
            {
                xPath += "\\";
            }

            string karPath = xPath + "DSKKAR00.dbf";
            string workPath = xPath + "DSKWOR00.dbf";
            if (!File.Exists(karPath))
            {
                throw new CException("فايل " + karPath + " يافت نشد");
            }

            if (!File.Exists(workPath))
            {
                throw new CException("فايل " + workPath + " يافت نشد");
            }

            byte[] karFilebytes = File.ReadAllBytes(karPath);
            byte[] workFileBytes = File.ReadAllBytes(workPath);

            return ReadEmployeeFromInsureFile(karFilebytes, workFileBytes, xNoStartDateEmps, xCreateSubSb, xParentSubSb,
                xFromCurrentMonth);
        }

        /// <summary>
        /// Reads the workshop from record 1 of the first file, finds or creates the matching
        /// CWorkShop, and then imports each record of the second file into an employee.
        /// </summary>
        public int ReadEmployeeFromInsureFile(byte[] karFilebytes, byte[] workFileBytes, List<CEmployee> xNoStartDateEmps,
            bool xCreateSubSb, CSubSb xParentSubSb, bool xFromCurrentMonth)
        {
            CBaseItemHelper.Refresh();

            int index1 = CBaseItemHelper.GetIndex("Bmrk", false);
            int index2 = CBaseItemHelper.GetIndex("Bmdr", false);
            int index3 = CBaseItemHelper.GetIndex("Bmdm", false);

            if (index1 == -1 || index2 == -1 || index3 == -1)
            {
                throw new CException("آيتمهاي پايه بيمه بطور كامل ايجاد نشده\u200Cاند");
            }

            // Field numbers are 1-based positions in the .dbf field list; text fields pass through
            // sinatowin before trimming, while the workshop number and the value of field 23 are
            // taken as stored.
            string workShopNo = getStringField("k", karFilebytes, 1, 1).Trim();
            string workShopName = getStringField("k", karFilebytes, 1, 2).sinatowin().Trim();
            string employerName = getStringField("k", karFilebytes, 1, 3).sinatowin().Trim();
            string workShopAddress = getStringField("k", karFilebytes, 1, 4).sinatowin().Trim();
            int x6 = getStringField("k", karFilebytes, 1, 6).Val();
            int x7 = getStringField("k", karFilebytes, 1, 7).Val();
            string peymanNo = getStringField("k", karFilebytes, 1, 23).Trim();
            // A blank value in field 23 becomes null, so the workshop is both looked up and saved
            // with null rather than an empty string.
            peymanNo = peymanNo.Empty() ? null : peymanNo;
            CWorkShop workShop = CWorkShop.GetByNo(workShopNo, peymanNo);
            if (workShop == null)
            {
                workShop = new CWorkShop
                {
                    PeymanNo = peymanNo,
                    WorkShopNo = workShopNo,
                    WorkShopName = workShopName,
                    EmployerName = employerName,
                    WorkShopAddress = workShopAddress
                };
                workShop.Save();
            }

            CWageCycle wc = CWageCycle.GetWithEmployeeCyclesValues(Instance().CurrentWageCycle.ID);

            int numRecords = getRecCount(workFileBytes);

            int fieldCount = getFieldCount(workFileBytes);

            int empCount = 0;
            // Records are numbered from 1, which is the numbering getStringField expects.
            for (int i = 1; i <= numRecords; i++)
            {
                try
                {
                    // The lookup uses the trimmed field as read. A new employee's InsureNo is
                    // stored as its numeric value padded by StrZero(8), e.g. "123" becomes
                    // "00000123".
                    string insureNo = getStringField("w", workFileBytes, i, 5).sinatowin().Trim();
                    CEmployee emp = CEmployee.LoadByInsureNo(insureNo);
                    // An existing employee is not skipped here: every field below overwrites the
                    // stored value.
                    if (emp == null)
                    {
                        emp = CEmployee.New();
                        emp.InsureNo = insureNo.Val64(false).StrZero(8);
                        emp.EmployeeNo = emp.InsureNo.Val();
                        emp.EmployeeGroup = wc.EmployeeGroup;
                    }

                    emp.FName = getStringField("w", workFileBytes, i, 6).sinatowin().Trim();
                    emp.LName = getStringField("w", workFileBytes, i, 7).sinatowin().Trim();
                    emp.DadName = getStringField("w", workFileBytes, i, 8).sinatowin().Trim();
                    emp.IdNo = getStringField("w", workFileBytes, i, 9).sinatowin().Trim();
                    emp.RegisterPlace = getStringField("w", workFileBytes, i, 10).sinatowin().Trim();
                    emp.BirthDate = getStringField("w", workFileBytes, i, 12).sinatowin().CorrectDate();
                    emp.Sex = (getStringField("w", workFileBytes, i, 13).sinatowin().Trim()) == "مرد"
                        ? EGender.Male
                        : EGender.Female;
                    string nationality = getStringField("w", workFileBytes, i, 14).sinatowin().Trim();
                    emp.Foreign = !nationality.Empty() && nationality != "ايراني";
                    emp.StartDate = getStringField("w", workFileBytes, i, 16).sinatowin().CorrectDate();
                    if (emp.StartDate.Empty())
                    {
                        emp.StartDate = wc.WageDoc.StartDate;
                        // Employees with no start date get the current wage document's start date
                        // and are collected so RptReadEmployeeFromInsureFile can list them.
                        xNoStartDateEmps.Add(emp);
                    }

                    emp.EndDate = getStringField("w", workFileBytes, i, 17).sinatowin().CorrectDate();
                    // An all-numeric SSN is kept as stored; anything else is converted with
                    // sinatowin.
                    emp.SSN = getStringField("w", workFileBytes, i, 27).Trim();
                    if (!emp.SSN.IsNumber())
                    {
                        emp.SSN = emp.SSN.sinatowin();
                    }

                    if (xCreateSubSb)
                    {
                        CSubSb sbEmp = CSubSb.GetByName(emp.FullName);
                        if (sbEmp == null)
                        {
                            sbEmp = CSubSb.New(xParentSubSb, true);
                            sbEmp.FName = emp.FName;
                            sbEmp.LName = emp.LName;
                            sbEmp.Name = emp.FullName;
                            sbEmp.SSN = emp.SSN;
                        }

                        emp.SubSb = sbEmp;
                    }

                    // Uses the same save, stamp and save-again sequence as the Excel path, with a
                    // fourth argument of true on both saves; the count rises after the first save.
                    emp.Save(true, xCreateSubSb, xFromCurrentMonth, true);
                    empCount++;

                    // وقتي كه کارکنان جديد اغجاد مي شوند جاي دوره ها در رکوردهاي ابزاري همان ماه بگونه اي تنظيم شده که از نظر اتصال به بيمه مشکل پيش ايجاد نشود به دليل ايجاد جاي خالي در اطلاعات دوره جاري
                    string title = getStringField("w", workFileBytes, i, 15).sinatowin().Trim();
                    CEmployeeTitle empTitle = CEmployeeTitle.GetByTitle(title);
                    if (empTitle == null && !title.Empty())
                    {
                        empTitle = new CEmployeeTitle();
                        empTitle.Title = title;
                        empTitle.Save();
                    }

                    CEmployeeCycle ecCurrent = null;
                    foreach (CEmployeeCycle ec in emp.EmployeeCycles)
                    {
                        ec.WorkShop = workShop;
                        ec.EmployeeTitle = empTitle;
                        ec.HasInsure = true;
                        string insureJob = getStringField("w", workFileBytes, i, 26);
                        ec.InsureJob = CInsureJob.GetByCode(insureJob);
                        ec.HasTax = true;
                        if (ec.WageCycle.WageDoc.YearMonth == wc.WageDoc.YearMonth)
                        {
                            ecCurrent = ec;
                        }
                    }

                    if (ecCurrent != null)
                    {
                        ecCurrent.Values[index1] =
                            Convert.ToDouble(getStringField("w", workFileBytes, i, 18)); // مسکونی - شامل حق بیمه و نه تکمیلی
                        ecCurrent.Values[index2] =
                            Convert.ToDouble(getStringField("w", workFileBytes, i, 19)); // غیرمسکونی - شامل حق بیمه و نه تکمیلی
                        ecCurrent.Values[index3] =
                            Convert.ToDouble(getStringField("w", workFileBytes, i, 20)); // پیمانکاری - شامل حق بیمه و نه تکمیلی
                    }

                    emp.Save(false, false, false, true);
                }
                catch (Exception e)
                {
                    // Any failure ends the import and is rethrown with the 1-based record number;
                    // employees, titles and the workshop already saved remain.
                    throw new CException("خطا در خط " + i + CalrenorOther.newline + e.Message);
                }
            }

            return empCount;
        }

        /// <summary>
        /// Returns field fieldNo of record recNo, both counted from 1, as text decoded with Windows
        /// code page 1256; fieldNo must be at least 1.
        /// </summary>
        public string getStringField(string wk, byte[] array, int recNo, int fieldNo)
        {
            int fieldCount = getFieldCount(array);
            // A field number beyond the field count gives "" rather than an index error.
            if (fieldNo > fieldCount)
            {
                return "";
            }

            int[] fieldLength = new int[fieldCount];
            int recLength = 0;
            for (int i = 0; i < fieldCount; i++)
            {
                // Field descriptors are 32 bytes each starting at offset 32, and byte 16 of a
                // descriptor is the field length, so each field is 0 to 255 bytes; their sum is
                // the record length without its deletion flag.
                fieldLength[i] = array[(i + 1) * 32 + 16];
                recLength += fieldLength[i];
            }

            // The header is 32 bytes, plus 32 per field, plus a one-byte terminator, and each
            // record starts with a one-byte deletion flag, so the first field of record 1 starts
            // at fieldCount*32 + 34 and each earlier record adds recLength + 1. E.g. 8 fields,
            // recLength 100, record 3: 256 + 34 + 200 + 2 = 492.
            int recStart = fieldCount * 32 + 34 + (recNo - 1) * recLength + (recNo - 1);
            // Adds the lengths of the fields before fieldNo; for field 3 that is fieldLength[0] +
            // fieldLength[1].
            for (int i = 1; i < fieldNo; i++)
            {
                recStart += fieldLength[i - 1];
            }

            // A record that runs past the end of the data gives "" instead of reading out of
            // range.
            if (recStart + fieldLength[fieldNo - 1] > array.Length)
            {
                return "";
            }

            byte[] fieldData = new byte[fieldLength[fieldNo - 1]];
            for (int i = 0; i < fieldLength[fieldNo - 1]; i++)
            {
                fieldData[i] = array[i + recStart];
            }

            return System.Text.Encoding.GetEncoding(1256).GetString(fieldData);
        }

        /// <summary>
        /// The record count is stored little-endian in header bytes 4 to 7; e.g. bytes 2C 01 00 00
        /// give 44 + 1*256 = 300.
        /// </summary>
        public int getRecCount(byte[] bytes)
        {
            return bytes[7] * 256 * 256 * 256 + bytes[6] * 256 * 256 + bytes[5] * 256 + bytes[4];
        }

        public int getFieldCount(byte[] array)
        {
            // Bytes 8 and 9 hold the header length little-endian; removing the 32-byte file header
            // and dividing by 32 gives the field count, and integer division drops the terminator
            // byte. E.g. a header length of 289 gives (289 - 32) / 32 = 8.
            return (array[8] + array[9] * 256 - 32) / 32;
        }

        /// <summary>
        /// Adds the number of employees without a start date to xMsg and asks for confirmation; a
        /// confirmed prompt returns the report and a declined one returns null. A null list adds an
        /// empty count to the message.
        /// </summary>
        public CReport2 RptReadEmployeeFromInsureFile(string xMsg, List<CEmployee> xNoStartDateEmps)
        {
            xMsg += "براي " + (xNoStartDateEmps != null ? xNoStartDateEmps.Count + "" : null) + " نفر" + CalrenorOther.newline + "تاريخ شروع به کار ثبت نشده است" + CalrenorOther.newline + "ليست افراد فاقد تاريخ شروع به کار" + CalrenorOther.newline + "آيا مايل به مشاهده هستيد؟";

            if (CMessengerMgr.Instance().ShowConfirm(xMsg))
            {
                // As in the Excel report, only a non-null empty list throws, and only after the
                // user has confirmed.
                if (xNoStartDateEmps?.Count == 0)
                {
                    throw new Exception("موردي يافت نشد");
                }

                CReport2 rpt = new CReport2("ReadEmployeeFromInsureFile")
                {
                    ReportTitle = "ليست پرسنل فاقد تاريخ شروع به کار",
                    Alignment = EAlignment.Right,
                };

                rpt.AddColumn(EReportCellType.String, "", "رديف", 12, false, "LineNumber", ContentAlignment.MiddleRight, false, false, EAggType.None);
                rpt.AddColumn(EReportCellType.String, "", "شماره پرسنلي", 40, false, "EmployeeNo", ContentAlignment.MiddleRight, false, false, EAggType.None);
                rpt.AddColumn(EReportCellType.String, "", "نام و نام خانوادگي", 40, false, "FullName", ContentAlignment.MiddleRight, false, false, EAggType.None);
                // This column shows the fallback date the import already wrote, not a blank.
                rpt.AddColumn(EReportCellType.String, "", "تاريخ شروع به کار", 40, false, "StartDate", ContentAlignment.MiddleRight, false, false, EAggType.None);
                rpt.SetPageOrientationByColumnsSize();
                rpt.DataSource = xNoStartDateEmps;
                return rpt;
            }

            return null;
        }

        #endregion
    }
}
