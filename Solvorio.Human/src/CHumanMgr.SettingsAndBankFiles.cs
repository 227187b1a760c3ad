/*
 * Holds settings, data-import and export helpers for the human-resources manager. Insurance job
 * codes are loaded from an XML file or from the addedInsureJobs list. Configuration properties
 * read and write named values through Param; several of them store a default the first time they
 * are read. ChangeEmployeeGroup moves an employee's record in the latest wage document to another
 * group's wage cycle. A family of methods writes net-pay lists to bank transfer files in fixed
 * layouts. ApplyUserCondition filters employee cycles by an expression evaluated per cycle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NHibernate;
using Microsoft.Office.Interop.Excel;
using Solvorio.Common;
using Solvorio.AccessControl;
using System.Xml;
using Solvorio.Kernel;
using Solvorio.Messenger;
using System.Collections;
using Solvorio.Person;
using Solvorio.Resource;

namespace Solvorio.Human
{
    public partial class CHumanMgr : IMgr
    {
		#region read insurees

		/// <summary>
		/// Loads every Tab_Job child of the root element as a new CInsureJob and saves all of them
		/// in one session. The commit runs only after the loop, so the jobs are written together.
		/// There is no duplicate-code check here, unlike readAddedInsureJobs. A missing file throws
		/// CException before any session or document is created.
		/// </summary>
		private void readInsureJobs(string xFileName)
        {
            if (!File.Exists(xFileName))
            {
                throw new CException("فايل " + xFileName + " يافت نشد");
            }
            DBSession dbs = new DBSession();
            XmlDocument doc = new XmlDocument();
            doc.Load(xFileName);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.Name == "Tab_Job")
                {
                    CInsureJob job = new CInsureJob();
                    // GetSubNodeText accepts either child elements or attributes, so both the
                    // element form and the attribute form of a Tab_Job row are read the same way.
                    job.Code = GetSubNodeText(node, "Job_Code");
                    job.Dsc = GetSubNodeText(node, "Job_Desc").Trim();
                    dbs.Save(job);
                }
            }
            dbs.Commit();
        }

        /// <summary>
        /// Each entry of addedInsureJobs must have the form "code:description"; the part before the
        /// first colon is the code and the part after it is the description. For example, an entry
        /// "X : Y" gives code "X" and description "Y" after trimming. A code that already exists is
        /// skipped, so running this twice adds nothing new. An entry without a colon throws an
        /// index error at the second Split.
        /// </summary>
        private void readAddedInsureJobs()
        {
            foreach (string str in addedInsureJobs)
            {
                string code = str.Split(':')[0].Trim();
                if (CInsureJob.GetByCode(code) == null)
                {
                    CInsureJob job = new CInsureJob();
                    job.Code = code;
                    job.Dsc = str.Split(':')[1].Trim();
                    job.Save();
                }
            }
        }

        /// <summary>
        /// Returns a named value from a node in one of two forms. A node with no children is read
        /// as having attributes, and the named attribute must exist. A node with children is
        /// searched for the first child element with that name, and its InnerText is returned. If
        /// no child matches, the result is an empty string.
        /// </summary>
        private string GetSubNodeText(XmlNode node, string Name)
        {
            if (node.ChildNodes.Count == 0)
            {
                return node.Attributes[Name].Value;
            }
            else
            {
                foreach (XmlNode sub in node.ChildNodes)
                {
                    if (sub.Name == Name)
                        return sub.InnerText;
                }
                return "";
            }
        }

		#endregion

		#region Configuration

        /// <summary>
        /// Flag stored as "1" or "0". The getter treats any integer above zero as true.
        /// </summary>
        public bool DeleteCommentsInNewMonth
        {
            get { return Param.GetIntParam("DeleteCommentsInNewMonth", true) > 0; }
            set { Param.SetParam("DeleteCommentsInNewMonth", value ? "1" : "0"); }
        }

        public bool BmskfExemption
        {
            get { return Param.GetIntParam("BmskfExemption", true) > 0; }
            set { Param.SetParam("BmskfExemption", value ? "1" : "0"); }
        }

        /// <summary>
        /// On first read, an empty or missing value is replaced by "1" and written back. From then
        /// on the flag is on until it is set off.
        /// </summary>
        public bool PrintStartDateInInsureList
        {
            get
            {
                string Value = Param.GetParam("PrintStartDateInInsureList", true);
                if (Value == null || Value == "")
                {
                    Value = "1";
                    Param.SetParam("PrintStartDateInInsureList", Value);
                }
                return CalrenorOther.Val(Value) > 0;
            }
            set { Param.SetParam("PrintStartDateInInsureList", value ? "1" : "0"); }
        }

        /// <summary>
        /// Same default-on-first-read pattern as PrintStartDateInInsureList, with a stored default
        /// of "1".
        /// </summary>
        public bool PrintEmpTitleInFish
        {
            get
            {
                string Value = Param.GetParam("PrintEmpTitleInFish", true);
                if (Value == null || Value == "")
                {
                    Value = "1";
                    Param.SetParam("PrintEmpTitleInFish", Value);
                }
                return CalrenorOther.Val(Value) > 0;
            }
            set { Param.SetParam("PrintEmpTitleInFish", value ? "1" : "0"); }
        }

        /// <summary>
        /// When no title is stored, the value is derived once from the PrintOwnerNameInFish flag:
        /// OwnerName if it is above zero, otherwise None. That choice is then saved under
        /// WageFishTitle, so later changes to PrintOwnerNameInFish no longer affect it.
        /// </summary>
        public String WageFishTitle
        {
            get 
            {
                string Value = Param.GetParam("WageFishTitle", true);
                if (Value == null || Value == "")
                {
                    if (CalrenorOther.Val(Param.GetParam("PrintOwnerNameInFish", true)) > 0)
                        Value = EWageFishTitle.OwnerName.ToString();
                    else
                        Value = EWageFishTitle.None.ToString();
                    Param.SetParam("WageFishTitle", Value);
                }
                return Value;
            }
            set { Param.SetParam("WageFishTitle", value); }
        }

        /// <summary>
        /// The default written on first read is "0", so this flag starts off, unlike the other
        /// print flags in this region.
        /// </summary>
        public bool PrintPlaceInFish
        {
            get 
            {
                string Value = Param.GetParam("PrintPlaceInFish", true);
                if (Value == null || Value == "")
                {
                    Value = "0";
                    Param.SetParam("PrintPlaceInFish", Value);
                }
                return CalrenorOther.Val(Value) > 0; 
            }
            set { Param.SetParam("PrintPlaceInFish", value ? "1" : "0"); }
        }

        /// <summary>
        /// The default written on first read is "1".
        /// </summary>
        public bool PrintCommentsInFish
        {
            get 
            {
                string Value = Param.GetParam("PrintCommentsInFish", true);
                if (Value == null || Value == "")
                {
                    Value = "1";
                    Param.SetParam("PrintCommentsInFish", Value);
                }
                return CalrenorOther.Val(Value) > 0; 
            }
            set { Param.SetParam("PrintCommentsInFish", value ? "1" : "0"); }
        }

        /// <summary>
        /// Uses GetParam with CalrenorOther.Val instead of GetIntParam; nothing is stored when the
        /// value is missing.
        /// </summary>
        public bool RequireEmployeeSubSb
        {
            get { return CalrenorOther.Val(Param.GetParam("RequireEmployeeSubSb", true)) > 0; }
            set { Param.SetParam("RequireEmployeeSubSb", value ? "1" : "0"); }
        }

        public bool GenerateWageGenLd
        {
            get { return CalrenorOther.Val(Param.GetParam("GenerateWageGenLd", true)) > 0; }
            set { Param.SetParam("GenerateWageGenLd", value ? "1" : "0"); }
        }

        /// <summary>
        /// Backed by the dailyWorkMinutes field, which caches the value after the first read. A
        /// cached value of 0 counts as not loaded, so a stored zero is read again on every call.
        /// When nothing is stored, 440 is written and returned. The setter updates both the cache
        /// and the stored parameter.
        /// </summary>
        public int DailyWorkMinutes
        {
            get
            {
                if (dailyWorkMinutes != 0) 
                    return dailyWorkMinutes;
                
                string str = Param.GetParam("DailyWorkMinutes", true);
                if (CalrenorOther.Empty(str))
                {
                    str = "440";
                    Param.SetParam("DailyWorkMinutes", str);
                }
                dailyWorkMinutes = CalrenorOther.Val(str);
                return dailyWorkMinutes;
            }
            set
            {
                dailyWorkMinutes = value;
                Param.SetParam("DailyWorkMinutes", value.ToString());
            }
        }

        /// <summary>
        /// The property name differs from the stored key, which is WageCenterGenLdMethod. Any code
        /// that reads the parameter directly must use that key.
        /// </summary>
        public int WageCenterProjectGenLdMethod
        {
            get { return Param.GetIntParam("WageCenterGenLdMethod", true); }
            set { Param.SetParam("WageCenterGenLdMethod", value.ToString()); }
        }

        public int EmpSubSbGroupID
        {
            get { return Param.GetIntParam("EmpSubSbGroupID", true); }
            set { Param.SetParam("EmpSubSbGroupID", value.ToString()); }
        }

        public bool IgnoreBriefWageDoc
        {
            get { return Param.GetIntParam("IgnoreBriefWageDoc", true) > 0; }
            set { Param.SetParam("IgnoreBriefWageDoc", value ? "1" : "0"); }
        }

        public bool IgnoreControlEmployeeDate
        {
            get { return Param.GetIntParam("IgnoreControlEmployeeDate", true) > 0; }
            set { Param.SetParam("IgnoreControlEmployeeDate", value ? "1" : "0"); }
        }

        public bool TaxExemptionByBmrk
        {
            get { return Param.GetIntParam("TaxExemptionByBmrk", true) > 0; }
            set { Param.SetParam("TaxExemptionByBmrk", value ? "1" : "0"); }
        }

        /// <summary>
        /// Read-only here. The value can only be changed by writing the UseEmployeeDoc parameter
        /// elsewhere.
        /// </summary>
        public bool UseEmployeeDoc
        {
            get { return Param.GetIntParam("UseEmployeeDoc", true) > 0; }
        }

        /// <summary>
        /// Not stored in this manager. It passes through the kernel manager's UsePlace setting.
        /// </summary>
        public bool UsePlace
        {
            get
            {
                return CKernelMgr.Instance().UsePlace;
            }
        }

		public bool UseDefaultPlaceInWageDoc
		{
			get
			{
				return Param.GetIntParam("UseDefaultPlaceInWageDoc", true) > 0;
			}

			set
			{
				Param.SetParam("UseDefaultPlaceInWageDoc", value ? "1" : "0");
			}
		}

		public int WageDocRoundAccountID
		{
			get { return Param.GetIntParam("WageDocRoundAccountID", true); }
			set { Param.SetParam("WageDocRoundAccountID", value.ToString()); }
		}

		public string WageFishSmtpServerHost
		{
			get { return Param.GetParam("WageFishSmtpServerHost", true); }
			set { Param.SetParam("WageFishSmtpServerHost", value); }
		}

		public int WageFishSmtpServerPort
		{
			get { return Param.GetIntParam("WageFishSmtpServerPort", true); }
			set { Param.SetParam("WageFishSmtpServerPort", value.ToString()); }
		}

		public string WageFishEmailID
		{
			get { return Param.GetParam("WageFishEmailID", true); }
			set { Param.SetParam("WageFishEmailID", value); }
		}

		/// <summary>
		/// Kept as a plain string parameter, like the other mail settings for sending wage slips.
		/// </summary>
		public string WageFishEmailPassword
		{
			get { return Param.GetParam("WageFishEmailPassword", true); }
			set { Param.SetParam("WageFishEmailPassword", value); }
		}

		public bool WageFishEmailUseSSL
		{
			get { return Param.GetIntParam("WageFishEmailUseSSL", true) > 0; }
			set { Param.SetParam("WageFishEmailUseSSL", value ? "1" : "0"); }
		}

		public double WageDocMaxRoundAmount
		{
			get
			{
				string str = Param.GetParam("WageDocMaxRoundAmount", true);
				if (!string.IsNullOrEmpty(str))
				{
					return Convert.ToDouble(str);
				}
				else
				{
					return 100;
				}
			}
			set { Param.SetParam("WageDocMaxRoundAmount", value.ToString()); }
		}

		public bool WageProjectRequired
		{
			get { return Param.GetIntParam("WageProjectRequired", true) > 0; }
			set { Param.SetParam("WageProjectRequired", value ? "1" : "0"); }
		}

		#endregion

		/// <summary>
		/// Moves the employee into xGroup for the latest wage document only. If the current wage
		/// cycle belongs to an earlier document, it throws. The method reloads the document and
		/// employee in a new session and finds the employee's cycle for that document. It then
		/// finds or creates the target group's wage cycle and builds a new employee cycle there
		/// with the same assignment fields and stored values. Finally it deletes the old employee
		/// cycle and commits everything in one transaction. The returned text reports the old and
		/// new group titles.
		/// </summary>
		public string ChangeEmployeeGroup(CEmployee xEmployee, CEmployeeGroup xGroup)
		{
			CEmployeeGroup oldGroup = xEmployee.EmployeeGroup;
			CWageDoc wageDoc = CWageDoc.GetLast();
			// CWageDoc.GetLast gives the newest wage document. Past months cannot be regrouped
			// because their cycles would no longer match the latest document.
			if (this.CurrentWageCycle.WageDoc.ID != wageDoc.ID)
			{
				throw new CException("تغيير گروه فقط در آخرين ماه امكان پذير است");
			}

			DBSession dbs = new DBSession();
			// Reloading through dbs attaches both objects to this session, so the collection
			// changes below are saved by its commit.
			wageDoc = (CWageDoc)dbs.Get(typeof(CWageDoc), wageDoc.ID);
			xEmployee = (CEmployee)dbs.Get(typeof(CEmployee), xEmployee.ID);

			CEmployeeCycle empCycle = null;
			if (xEmployee.EmployeeCycles.Count == 0)
			{
				throw new Exception("هيچ پرونده حقوقي براي شخص يافت نشد");
			}

			foreach (CEmployeeCycle tmpCycle in xEmployee.EmployeeCycles)
			{
				if (tmpCycle.WageCycle.WageDoc.ID == wageDoc.ID)
				{
					empCycle = tmpCycle;
					break;
				}
			}
			if (empCycle == null)
			{
				throw new Exception("پرونده اي در ماه " + wageDoc.Title + " براي شخص يافت نشد"); 
			}

			// find old empCycle and remove
			CWageCycle oldCycle = empCycle.WageCycle;

			// find new empCycle. if not found creat and add.
			CWageCycle newCycle = null;
			foreach (CWageCycle tmpCycle in wageDoc.WageCycles)
			{
				if (tmpCycle.EmployeeGroup.ID == xGroup.ID)
				{
					newCycle = tmpCycle;
					break;
				}
			}
			// A group with no cycle in this document gets a new one. ImportLastWageCycle is called
			// before saving so the new cycle starts from the earlier cycle's data.
			if (newCycle == null)
			{
				newCycle = CWageCycle.New(wageDoc);
				newCycle.EmployeeGroup = xGroup;
				newCycle.ImportLastWageCycle();
				newCycle.Save(dbs);
			}

			// The old employee cycle is taken out of both the employee's and the old wage cycle's
			// collections before deletion, so neither keeps a reference to a deleted row.
			xEmployee.EmployeeCycles.Remove(empCycle);
			oldCycle.EmployeeCycles.Remove(empCycle);
			CEmployeeCycle newEmpCycle = CEmployeeCycle.New();
			newEmpCycle.WorkShop = empCycle.WorkShop;
			newEmpCycle.Comments = empCycle.Comments;
			newEmpCycle.Place = empCycle.Place;
			newEmpCycle.Center = empCycle.Center;
			newEmpCycle.Project = empCycle.Project;
			newEmpCycle.Branch = empCycle.Branch;
			newEmpCycle.EmployeeTitle = empCycle.EmployeeTitle;
			newEmpCycle.HasInsure = empCycle.HasInsure;
			newEmpCycle.HasTax = empCycle.HasTax;

			xEmployee.AddEmployeeCycle(newEmpCycle);
			newCycle.AddNewEmployeeCycle(newEmpCycle);

			// Only non-calculative item values are copied, index by index through ValueIndex. For
			// example, an input item with ValueIndex 3 copies Values[3] from the old cycle.
			// Calculative items keep whatever the new cycle gives them. Indexes come from the new
			// cycle's base items, so the old Values array must have the same slots.
			foreach (CBaseItem baseItem in newCycle.BaseItems)
			{
				if (baseItem.ItemType != EItemType.Calculative)
				{
					newEmpCycle.Values[baseItem.ValueIndex] = empCycle.Values[baseItem.ValueIndex];
				}
			}

			// Deleting and saving in the same session before the commit means a failure leaves
			// both the old and the new record unchanged.
			empCycle.Delete(dbs);
			newEmpCycle.Save(dbs);
			
			xEmployee.EmployeeGroup = xGroup;
			xEmployee.Save(dbs);
			dbs.Commit();
			
			// oldGroup was captured before the reload, so it is the group the employee had on
			// entry.
			return "گروه پرسنلي " + xEmployee.EmployeeNoName +
				CalrenorOther.newline + " از " + oldGroup.Title +
				CalrenorOther.newline + " به " + xGroup.Title +
				CalrenorOther.newline + "تغيير يافت";
		}

		#region create bank files
		
		/// <summary>
		/// Writes a header of record count (width 10) and total amount (width 15), then one record
		/// per item with account number (10) and rounded amount (15). Each record is preceded by
		/// WriteLine, so the file has no trailing newline. The file name takes the settle date,
		/// drops its first two characters and removes the slashes, then adds ".PAY". For example, a
		/// date shaped "AAAA/BB/CC" gives "FLAABBCC.PAY". FileMode.Create overwrites an existing
		/// file.
		/// </summary>
		public string bankMellatJamWageFile(List<CRptBankFile> xDataSource, string xPath, string xMellatSettleDate, double amountSum)
        {
            // Adds a trailing backslash when it is missing, so the name can be appended directly.
            xPath = xPath + (xPath.EndsWith("\\") ? "" : "\\");
            string fileName = xPath + "FL" + xMellatSettleDate.Substring(2).Replace("/", "") + ".PAY";
            FileStream file = new FileStream(fileName, FileMode.Create);
            StreamWriter writer = new StreamWriter(file);
            try
            {
                string str = null;
                str += CalrenorString.StrZero(xDataSource.Count, 10);
                str += CalrenorString.StrZero(amountSum, 15);
                writer.Write(str);
                writer.Flush();
                foreach (CRptBankFile item in xDataSource)
                {
                    str = null;
                    str += CalrenorString.StrZero(item.AccountNo.Trim(), 10);
                    str += CalrenorString.StrZero(Math.Round(item.Amount), 15);
                    writer.WriteLine();
                    writer.Write(str);
                    writer.Flush();
                }
                file.Flush();
            }
            finally
            {
                writer.Close();
                file.Close();
            }
            return fileName;
        }

        /// <summary>
        /// Uses the same header and record layout as the .PAY export, but each record also carries
        /// a zero field of width 17 and 30 spaces. The writer uses Encoding.UTF8, which writes a
        /// byte-order mark at the start of the file, while the other StreamWriter exports use the
        /// default encoding without one. The file name is "ELFL" plus the shortened date, with no
        /// extension.
        /// </summary>
        public string bankMellatIntWageFile(List<CRptBankFile> xDataSource, string xPath, string xMellatSettleDate, double amountSum)
        {
            xPath = xPath + (xPath.EndsWith("\\") ? "" : "\\");
            string fileName = xPath + "ELFL" + xMellatSettleDate.Substring(2).Replace("/", "");
            FileStream file = new FileStream(fileName, FileMode.Create);
            StreamWriter writer = new StreamWriter(file, System.Text.Encoding.UTF8);
            try
            {
                string str = null;
                str += CalrenorString.StrZero(xDataSource.Count, 10);
                str += CalrenorString.StrZero(amountSum, 15);
                writer.Write(str);
                writer.Flush();
                foreach (CRptBankFile item in xDataSource)
                {
                    str = null;
                    str += CalrenorString.StrZero(item.AccountNo.Trim(), 10);
                    str += CalrenorString.StrZero(Math.Round(item.Amount), 15);
                    str += CalrenorString.StrZero(0, 17);
                    str += CalrenorString.Repeat(" ", 30);
                    writer.WriteLine();
                    writer.Write(str);
                    writer.Flush();
                }
                file.Flush();
            }
            finally
            {
                writer.Close();
                file.Close();
            }
            return fileName;
        }

        /// <summary>
        /// Has no header row. Each line holds the branch code (width 4), the account (8), the
        /// rounded amount (12) and a literal "+". File.WriteAllLines ends every line, including the
        /// last, with a newline, unlike the streaming exports.
        /// </summary>
        public string bankSepahWageFile(List<CRptBankFile> xDataSource, string xPath, int xBranchCode)
        {
            List<string> lines = new List<string>();
            string str = "";
            foreach (CRptBankFile item in xDataSource)
            {
                str = CalrenorString.StrZero(xBranchCode, 4);
                str += CalrenorString.StrZero(item.AccountNo.Trim(), 8);
                str += CalrenorString.StrZero(Math.Round(item.Amount), 12);
                str += "+";
                lines.Add(str);
            }
            xPath = xPath + (xPath.EndsWith("\\") ? "" : "\\");
            string fileName = xPath + "NETPAY.TXT";
            File.WriteAllLines(fileName, lines.ToArray());
            return fileName;
        }

        /// <summary>
        /// The header uses the office account (width 13), a zero field of width 10 and "+1", so the
        /// header carries no total. Item lines follow the same 13/10/"+1" layout with the rounded
        /// amount.
        /// </summary>
        public string bankSepahGoldenWageFile(List<CRptBankFile> xDataSource, string xPath, string xGoldenOfficeAccountNo)
        {
            xPath = xPath + (xPath.EndsWith("\\") ? "" : "\\");
            string fileName = xPath + "HOGH.TXT";
            FileStream file = new FileStream(fileName, FileMode.Create);
            StreamWriter writer = new StreamWriter(file);
            try
            {
                string str = null;
                str += CalrenorString.StrZero(xGoldenOfficeAccountNo.Trim(), 13);
                str += CalrenorString.StrZero(0, 10);
                str += "+1";
                writer.Write(str);
                writer.Flush();
                foreach (CRptBankFile item in xDataSource)
                {
                    str = null;
                    str += CalrenorString.StrZero(item.AccountNo.Trim(), 13);
                    str += CalrenorString.StrZero(Math.Round(item.Amount), 10);
                    str += "+1";
                    writer.WriteLine();
                    writer.Write(str);
                    writer.Flush();
                }
                file.Flush();
            }
            finally
            {
                writer.Close();
                file.Close();
            }
            return fileName;
        }

        /// <summary>
        /// The header holds the office account (10), the total (13) and the cheque date. Each
        /// record holds the account (10), the rounded amount (13) and the settle date. The header
        /// total uses amountSum.ToString() without rounding, while item amounts are rounded.
        /// </summary>
        public string bankTejaratWageFile(List<CRptBankFile> xDataSource, string xPath, string xTejaratOfficeAccountNo, double amountSum, string xTejaratChqDate, string xTejaratSettleDate)
        {
            xPath = xPath + (xPath.EndsWith("\\") ? "" : "\\");
            string fileName = xPath + "trans.dat";
            FileStream file = new FileStream(fileName, FileMode.Create);
            StreamWriter writer = new StreamWriter(file);
            try
            {
                string str = null;
                str += CalrenorString.StrZero(xTejaratOfficeAccountNo.Trim(), 10);
                str += CalrenorString.StrZero(amountSum.ToString(), 13);
                // Slashes are removed first, then six characters are taken from index 2. A date
                // shaped "AAAA/BB/CC" becomes "AAAABBCC" and then "AABBCC". A date with fewer than
                // eight digits throws.
                str += CalrenorString.StrZero(xTejaratChqDate.Replace("/", "").Trim().Substring(2, 6), 6);
                writer.Write(str);
                writer.Flush();
                foreach (CRptBankFile item in xDataSource)
                {
                    str = null;
                    str += CalrenorString.StrZero(item.AccountNo.Trim(), 10);
                    str += CalrenorString.StrZero(Math.Round(item.Amount), 13);
                    str += CalrenorString.StrZero(xTejaratSettleDate.Replace("/", "").Trim().Substring(2, 6), 6);
                    writer.WriteLine();
                    writer.Write(str);
                    writer.Flush();
                }
                file.Flush();
            }
            finally
            {
                writer.Close();
                file.Close();
            }
            return fileName;
        }

        /// <summary>
        /// Uses a space-separated layout with no fixed widths. The header is "N", the record count,
        /// the office account and the total. Each following line is the trimmed account and the
        /// rounded amount.
        /// </summary>
        public string bankSamanWageFile(List<CRptBankFile> xDataSource, string xPath, string xSamanOfficeAccountNo, double amountSum)
        {
            xPath = xPath + (xPath.EndsWith("\\") ? "" : "\\");
            string fileName = xPath + "Saman.Txt";
            FileStream file = new FileStream(fileName, FileMode.Create);
            StreamWriter writer = new StreamWriter(file);
            try
            {
                string str = "N " + xDataSource.Count.ToString() + " " + xSamanOfficeAccountNo + " " + amountSum.ToString();
                writer.Write(str);
                writer.Flush();
                foreach (CRptBankFile item in xDataSource)
                {
                    str = null;
                    str += item.AccountNo.Trim();
                    str += " ";
                    str += Math.Round(item.Amount).ToString();
                    writer.WriteLine();
                    writer.Write(str);
                    writer.Flush();
                }
                file.Flush();
            }
            finally
            {
                writer.Close();
                file.Close();
            }
            return fileName;
        }

        /// <summary>
        /// Written through File.WriteAllLines. The header holds branch (4), organ (6), stage (6),
        /// the settle date shortened to six characters, total (15), employee count (5) and two zero
        /// fields of width 3. Records are numbered from 1 because ix is incremented before use.
        /// Each record holds that number (5), account (13), rounded amount (15) and a zero field
        /// (15). The count and total come from the caller, not from xDataSource.
        /// </summary>
        public string bankMeliWageFile(List<CRptBankFile> xDataSource, string xSettleDate, string xPath, int xOrganCode, int xBranchCode, int xStageCode, double xAmountSum, int xEmpCount)
        {
            List<string> lines = new List<string>();
            string str = "";
            str += CalrenorString.StrZero(xBranchCode, 4);
            str += CalrenorString.StrZero(xOrganCode, 6);
            str += CalrenorString.StrZero(xStageCode, 6);
            str += xSettleDate.Substring(2).Replace("/", "");
            str += CalrenorString.StrZero(xAmountSum, 15);
            str += CalrenorString.StrZero(xEmpCount, 5);
            str += CalrenorString.StrZero(0, 3);
            str += CalrenorString.StrZero(0, 3);
            lines.Add(str);
			int ix = 0;
            foreach (CRptBankFile item in xDataSource)
            {
                str = CalrenorString.StrZero(++ix, 5);
                str += CalrenorString.StrZero(item.AccountNo.Trim(), 13);
                str += CalrenorString.StrZero(Math.Round(item.Amount), 15);
                str += CalrenorString.StrZero(0, 15);
                lines.Add(str);
            }
            xPath = xPath + (xPath.EndsWith("\\") ? "" : "\\");
            // The file name is organ code (6) plus branch code (4), then "." and the stage code
            // (6).
            string fileName = xPath + CalrenorString.StrZero(xOrganCode, 6) + CalrenorString.StrZero(xBranchCode, 4) + "." + CalrenorString.StrZero(xStageCode, 6);
            File.WriteAllLines(fileName, lines.ToArray());
            return fileName;
        }

        /// <summary>
        /// Same space-separated layout as the other "N"-header export, with only the file name and
        /// account parameter changed.
        /// </summary>
        public string bankMehrIranWageFile(List<CRptBankFile> xDataSource, string xPath, string xMehrIranAccountNo, double amountSum)
        {
            xPath = xPath + (xPath.EndsWith("\\") ? "" : "\\");
            string fileName = xPath + "MehrIran.Txt";
            FileStream file = new FileStream(fileName, FileMode.Create);
            StreamWriter writer = new StreamWriter(file);
            try
            {
                string str = "N " + xDataSource.Count.ToString() + " " + xMehrIranAccountNo + " " + amountSum.ToString();
                writer.Write(str);
                writer.Flush();
                foreach (CRptBankFile item in xDataSource)
                {
                    str = null;
                    str += item.AccountNo.Trim();
                    str += " ";
                    str += Math.Round(item.Amount).ToString();
                    writer.WriteLine();
                    writer.Write(str);
                    writer.Flush();
                }
                file.Flush();
            }
            finally
            {
                writer.Close();
                file.Close();
            }
            return fileName;
        }

        /// <summary>
        /// Uses comma-separated lines that start with "d". The header carries the office account,
        /// total, flag 1, account name and a payment title built from the month. Each item carries
        /// its account, rounded amount, flag 0, first and last name, and the same title. Names and
        /// titles are written without quoting, so a comma inside them adds a field.
        /// </summary>
        public string bankPasargadWageFile(List<CRptBankFile> xDataSource, string xPath, string xPasargadAccountNo, double amountSum, string xPasargadAccountName, string xMonthTitle)
        {
            xPath = xPath + (xPath.EndsWith("\\") ? "" : "\\");
            string fileName = xPath + "Pasargad.Txt";
            FileStream file = new FileStream(fileName, FileMode.Create);
            StreamWriter writer = new StreamWriter(file);
            try
            {
                string title = "پرداخت حقوق " + xMonthTitle;
                string str = "d," + xPasargadAccountNo + "," + amountSum.ToString() + ",1," + xPasargadAccountName + "," + title;
                writer.Write(str);
                writer.Flush();
                foreach (CRptBankFile item in xDataSource)
                {
                    str = null;
                    str = "d," + item.AccountNo.Trim();
                    str = str + "," + Math.Round(item.Amount).ToString();
                    str += ",0";
                    str = str + "," + item.FName + " " + item.LName;
                    str = str + "," + title;
                    writer.WriteLine();
                    writer.Write(str);
                    writer.Flush();
                }
                file.Flush();
            }
            finally
            {
                writer.Close();
                file.Close();
            }
            return fileName;
        }

        /// <summary>
        /// Has no header. Each item is written with WriteLine as account, rounded amount and
        /// payment title, so the file ends with a newline.
        /// </summary>
        public string bankToseeTaavonWageFile(List<CRptBankFile> xDataSource, string xPath, string xMonthTitle)
        {
            xPath = xPath + (xPath.EndsWith("\\") ? "" : "\\");
            string fileName = xPath + "BatchTM.Txt";
            FileStream file = new FileStream(fileName, FileMode.Create);
            StreamWriter writer = new StreamWriter(file);
            try
            {
                string title = "پرداخت حقوق " + xMonthTitle;
                string str = "";
                foreach (CRptBankFile item in xDataSource)
                {

                    str = null;
                    str = item.AccountNo.Trim();
                    str = str + "," + Math.Round(item.Amount).ToString();
                    str = str + "," + title;
                    writer.WriteLine(str);
                    writer.Flush();
                }
                file.Flush();
            }
            finally
            {
                writer.Close();
                file.Close();
            }
            return fileName;
        }

        /// <summary>
        /// The file name is the office account (width 13), a dot and the pay number (width 4). The
        /// header joins the account, employee count (5) and total (20) with commas. Records hold
        /// the account (13) and rounded amount (15).
        /// </summary>
        public string bankSaderatWageFile(List<CRptBankFile> xDataSource, string xPath, string xSaderatAccountNo, string xSaderatPayNo, double amountSum, int empCount)
        {
            xPath = xPath + (xPath.EndsWith("\\") ? "" : "\\");
            string fileName = xPath + CalrenorString.StrZero(xSaderatAccountNo, 13) + "." + CalrenorString.StrZero(xSaderatPayNo, 4);
            FileStream file = new FileStream(fileName, FileMode.Create);
            StreamWriter writer = new StreamWriter(file);
            try
            {
                string str = CalrenorString.StrZero(xSaderatAccountNo, 13) + "," + CalrenorString.StrZero(empCount, 5) + "," + CalrenorString.StrZero(amountSum, 20);
                writer.Write(str);
                writer.Flush();
                foreach (CRptBankFile item in xDataSource)
                {
                    str = null;
                    str = CalrenorString.StrZero(item.AccountNo.Trim(), 13);
                    str = str + "," + CalrenorString.StrZero(Math.Round(item.Amount), 15);
                    writer.WriteLine();
                    writer.Write(str);
                    writer.Flush();
                }
                file.Flush();
            }
            finally
            {
                writer.Close();
                file.Close();
            }
            return fileName;
        }

        /// <summary>
        /// Builds an array with one row per item (amount first, then account) plus a final row
        /// holding amountSum and an empty account. For example, three items fill rows 0 to 2 and
        /// the total goes in row 3. Amounts are written unrounded. The workbook comes from
        /// CalrenorExcel.ExportToExcel and is saved through Excel interop as file.xlsx.
        /// </summary>
        public string bankKeshavarziWageFile(List<CRptBankFile> xDataSource, string xPath, double amountSum)
        {
            xPath = xPath + (xPath.EndsWith("\\") ? "" : "\\");
            string fileName = xPath + "file.xlsx";
            int nRows = xDataSource.Count;
            object[,] arr = new object[nRows + 1, 2];
            int i = 0;
            foreach (CRptBankFile item in xDataSource)
            {
                arr[i, 0] = item.Amount;
                arr[i, 1] = item.AccountNo;
                i++;
            }
            arr[i, 0] = amountSum;
            arr[i, 1] = "";
            Microsoft.Office.Interop.Excel.Workbook wrkbnew = CalrenorExcel.ExportToExcel(nRows + 1, 2, arr);
            wrkbnew.SaveAs(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            return fileName;
        }

		#endregion

		#region Printing

		/// <summary>
		/// Passed through Translate on every read, so the text follows the current language.
		/// </summary>
		public static string ReadOnlyMessage
		{
			get
			{
				return "به دليل صدور سند حسابداري يا بسته بودن اطلاعات، اطلاعات دوره جاري قابل ويرايش نيست".Translate();
			}
		}

		#endregion

		/// <summary>
		/// Returns the employee cycles whose Calculate result for the user condition is above zero.
		/// An empty condition returns the input list itself, not a copy. A session is created only
		/// when none is passed, and only that created session is closed here. The caller's session
		/// stays open.
		/// </summary>
		public IList<CEmployeeCycle> ApplyUserCondition(IList<CEmployeeCycle> xEmpCycles, 
			string xUserCondition, DBSession xDbs = null)
		{
			bool createSession = xDbs == null;
			if (createSession)
			{
				xDbs = new DBSession();
			}
			if (CalrenorOther.Empty(xUserCondition))
			{
				if (createSession)
				{
					xDbs.Close();
				}
				return xEmpCycles;
			}

			IList taxTable = null;
			List<CEmployeeCycle> cycles = new List<CEmployeeCycle>();
			int currentCycle = 0;
			foreach (CEmployeeCycle empCycle in xEmpCycles)
			{
				// The tax table is reloaded whenever the wage cycle ID differs from the previous
				// item's. Input sorted by wage cycle loads each table once; interleaved cycles
				// reload it on each switch.
				if (currentCycle != empCycle.WageCycle.ID)
				{
					currentCycle = empCycle.WageCycle.ID;
					taxTable = empCycle.WageCycle.GetTaxTable(xDbs);
				}
				if (empCycle.Calculate(xUserCondition, taxTable) > 0)
				{
					cycles.Add(empCycle);
				}
			}

			if (createSession)
			{
				xDbs.Close();
			}

			return cycles;
		}
	}
}
