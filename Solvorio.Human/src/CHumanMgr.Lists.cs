/*
 * Holds the list, lookup and report queries of the human-resources manager, plus an importer that
 * fills in employee records from comma-separated tax-file lines. Most methods build an HQL
 * condition string with Condition.Make, MakeNumeric and Merge, run it through a short-lived
 * DBSession, close the session and shape the rows into report or TextValue objects. Several
 * queries depend on shared manager state: CurrentWageCycle supplies the employee group and
 * CurrentWageDoc supplies the year. The report builders key their per-period values by wage
 * document ID, so callers pass the same document list they later use as columns.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Common;
using NHibernate.Criterion;
using System.Linq;
using Solvorio.Resource;
using Solvorio.AccessControl;

namespace Solvorio.Human
{
	public partial class CHumanMgr : IMgr
	{
		#region Public Methods

		/// <summary>
		/// Returns how many lines matched an existing employee, not how many fields changed. An
		/// employee is found by SSN first and by insurance number second, and only empty fields are
		/// filled. The row's title is then looked up or created, and assigned to the employee's
		/// cycle in CurrentWageCycle. Lines that do not split into exactly 23 comma-separated
		/// fields are skipped silently. The first failure stops the import: the exception is
		/// rethrown with the failing line number prefixed.
		/// </summary>
		public int ReadEmployeeFromTaxFile1403Onwards(string[] lines)
		{
			var separator = new[] { ',' };
			int lineNo = 0;
			int count = 0;
			// The valid code sets are loaded once before the loop. A code in the file that is not
			// in its set leaves that lookup field unchanged instead of failing.
			var degrees = WageParam.GetParamIndexes("Degrees");
			var insuranceTypes = WageParam.GetParamIndexes("InsuranceTypes");
			var exemptionTypes = WageParam.GetParamIndexes("ExemptionType");
			var countries = WageParam.GetParamIndexes("Countries");
			var serviceTypes2 = WageParam.GetParamIndexes("ServiceTypes2");
			var employmentTypes3 = WageParam.GetParamIndexes("EmploymentTypes3");
			foreach (var line in lines)
			{
				try
				{
					// Counted before the split and the length check, so skipped lines still
					// advance the number and the reported line stays 1-based. A failure on the
					// third line reports 3.
					++lineNo;
					var items = line.Split(separator);
					if (items.Length != 23) continue;
					var foreign = CalrenorOther.Val(items[0]);
					string ssn = items[1];
					string fName = items[2];
					string lName = items[3];
					string dadName = items[4];
					string birthDate = CalrenorDateTime.CorrectDate(items[5]);
					string idNo = items[6];
					string birthPlace = items[7];
					int degree = CalrenorOther.Val(items[8]);
					int insuranceType = CalrenorOther.Val(items[9]);
					string insureNo = items[10];
					items[11].Trim();
					int exemptionType = CalrenorOther.Val(items[12]);
					int citizenshipCountry = CalrenorOther.Val(items[13]);
					int residenceCountry = CalrenorOther.Val(items[14]);
					string postalCode = items[15];
					string address = items[16];
					int serviceType = CalrenorOther.Val(items[17]);
					string title = items[18];
					int employmentType = CalrenorOther.Val(items[19]);
					string insureArriveDate = CalrenorDateTime.CorrectDate(items[20]);
					CalrenorDateTime.CorrectDate(items[21]);
					CalrenorDateTime.CorrectDate(items[22]);

					// SSN wins when both match different employees; the insurance-number lookup
					// runs only when the SSN finds nothing.
					CEmployee wEmployee = CEmployee.LoadBySSN(ssn, false);
					if (wEmployee == null) wEmployee = CEmployee.LoadByInsureNo(insureNo);
					if (wEmployee != null)
					{
						++count;
						// Unlike the other fields this flag is always overwritten: a value of 2
						// sets Foreign, and any other value, including an unparsable one, clears
						// it.
						wEmployee.Foreign = (foreign == 2);
						// Fill-only rule: a field is set only when the stored value is empty and
						// the file value is not, so repeated imports never overwrite data already
						// entered.
						if (CalrenorOther.Empty(wEmployee.SSN) && !CalrenorOther.Empty(ssn)) wEmployee.SSN = ssn;
						if (CalrenorOther.Empty(wEmployee.FName) && !CalrenorOther.Empty(fName)) wEmployee.FName = fName;
						if (CalrenorOther.Empty(wEmployee.LName) && !CalrenorOther.Empty(lName)) wEmployee.LName = lName;
						if (CalrenorOther.Empty(wEmployee.DadName) && !CalrenorOther.Empty(dadName)) wEmployee.DadName = dadName;
						if (CalrenorOther.Empty(wEmployee.BirthDate) && !CalrenorOther.Empty(birthDate)) wEmployee.BirthDate = birthDate;
						if (CalrenorOther.Empty(wEmployee.IdNo) && !CalrenorOther.Empty(idNo)) wEmployee.IdNo = idNo;
						if (CalrenorOther.Empty(wEmployee.BirthPlace) && !CalrenorOther.Empty(birthPlace)) wEmployee.BirthPlace = birthPlace;
						// Lookup fields are replaced only when still null and the code exists in
						// its parameter set, for example a degree code missing from "Degrees" is
						// ignored.
						if (wEmployee.Degree == null && degrees.Contains(degree)) wEmployee.Degree = WageParam.Get("Degrees", degree);
						if (wEmployee.InsuranceType == null && insuranceTypes.Contains(insuranceType)) wEmployee.InsuranceType = WageParam.Get("InsuranceTypes", insuranceType);
						if (CalrenorOther.Empty(wEmployee.InsureNo) && !CalrenorOther.Empty(insureNo)) wEmployee.InsureNo = insureNo;
						if (wEmployee.ExemptionType == null && exemptionTypes.Contains(exemptionType)) wEmployee.ExemptionType = WageParam.Get("ExemptionType", exemptionType);
						if (wEmployee.CitizenshipCountry == null && countries.Contains(citizenshipCountry)) wEmployee.CitizenshipCountry = WageParam.Get("Countries", citizenshipCountry);
						if (wEmployee.ResidenceCountry == null && countries.Contains(residenceCountry)) wEmployee.ResidenceCountry = WageParam.Get("Countries", residenceCountry);
						if (CalrenorOther.Empty(wEmployee.PostalCode) && !CalrenorOther.Empty(postalCode)) wEmployee.PostalCode = postalCode;
						if (CalrenorOther.Empty(wEmployee.Address) && !CalrenorOther.Empty(address)) wEmployee.Address = address;
						if (wEmployee.ServiceType2 == null && serviceTypes2.Contains(serviceType)) wEmployee.ServiceType2 = WageParam.Get("ServiceTypes2", serviceType);
						if (wEmployee.EmploymentType3 == null && employmentTypes3.Contains(employmentType)) wEmployee.EmploymentType3 = WageParam.Get("EmploymentTypes3", employmentType);
						if (CalrenorOther.Empty(wEmployee.StartDate) && !CalrenorOther.Empty(insureArriveDate)) wEmployee.StartDate = insureArriveDate;
						// The employee is saved before the title and cycle work, so a later
						// failure on this line leaves the employee changes saved.
						wEmployee.Save(false, false, false, false);

						// Titles are matched by exact text. A new one gets the next code after the
						// current maximum, so with codes up to 14 it receives 15.
						var wEmployeeTitle = CEmployeeTitle.GetByTitle(title);
						if (wEmployeeTitle == null)
						{
							wEmployeeTitle = new CEmployeeTitle();
							wEmployeeTitle.Title = title;
							wEmployeeTitle.Code = CEmployeeTitle.GetMaxCode() + 1;
							wEmployeeTitle.Save();
						}

						// Only the current wage cycle receives the title. If the employee has no
						// cycle there, a newly created title is still saved but assigned to
						// nobody.
						var wEmployeeCycle = wEmployee.GetEmployeeCycle(CurrentWageCycle);
						if (wEmployeeCycle != null)
						{
							wEmployeeCycle.EmployeeTitle = wEmployeeTitle;
							wEmployeeCycle.Save();
						}
					}
				}
				catch (Exception ex)
				{
					throw new Exception("خطا در خط " + lineNo + CalrenorOther.newline + ex.Message);
				}
			}

			return count;
		}

		public IList<CEmployeeGroup> GetEmpGroups()
		{
			return CEmployeeGroup.GetList();
		}

		/// <summary>
		/// The session is closed before the non-generic result is copied into a typed list, so the
		/// entities are used detached from their session.
		/// </summary>
		public List<CWageDebtTitle> GetDebtTitles()
		{
			DBSession wSess = new DBSession();
			IList wList = wSess.Session.CreateQuery("From CWageDebtTitle l Order By Code").List();
			wSess.Close();
			List<CWageDebtTitle> wRet = new List<CWageDebtTitle>();
			foreach (CWageDebtTitle wRec in wList)
			{
				wRet.Add(wRec);
			}

			return wRet;
		}

		/// <summary>
		/// Same query and ordering as GetDebtTitles, projected to pairs of title text and record ID
		/// for list controls.
		/// </summary>
		public List<TextValue> GetDebtTitlesTxVl()
		{
			DBSession wSess = new DBSession();
			IList wList = wSess.Session.CreateQuery("From CWageDebtTitle l Order By Code").List();
			wSess.Close();
			List<TextValue> wRet = new List<TextValue>();
			for (int i = 0; i < wList.Count; i++)
			{
				TextValue wTxVl = new TextValue(((CWageDebtTitle)wList[i]).Title, ((CWageDebtTitle)wList[i]).ID);
				wRet.Add(wTxVl);
			}

			return wRet;
		}

		/// <summary>
		/// Zero is treated as "no employee" and returns null without querying; any other value must
		/// match EmployeeNo exactly.
		/// </summary>
		public CEmployee GetEmployeeByNo(int xEmpNo)
		{
			return (xEmpNo == 0 ? null : CPersistable.Get<CEmployee>(Condition.MakeNumeric("{0}.EmployeeNo", xEmpNo, true)));
		}
		/// <summary>
		/// Returns the generic documents of wage cycles, newest first, filtered by date range,
		/// optional document-number bounds and an optional status mask. Zero for either number
		/// bound, or a non-positive status, means that filter is not applied.
		/// </summary>
		public static IList GetWageCycles(string xStartDate, string xEndDate, int xStartNo, int xEndNo, int xDocStatus)
		{
			string Cnd = "";
			Cnd = "";
			Cnd = Condition.Merge(Cnd, Condition.Make("w.GenericDoc.DocDate", xStartDate, xEndDate), true);
			if (xStartNo != 0) Cnd = Condition.Merge(Cnd, "w.GenericDoc.DocNo>=" + xStartNo.ToString(), true);
			if (xEndNo != 0) Cnd = Condition.Merge(Cnd, "w.GenericDoc.DocNo<=" + xEndNo.ToString(), true);
			// Bitmask test: a document passes if it shares any bit with the mask, for example
			// status 5 against mask 4 gives 4, which is non-zero.
			if (xDocStatus > 0) Cnd = Condition.Merge(Cnd, "w.GenericDoc.DocStatus & " + xDocStatus.ToString() + "<>0", true);
			// Only documents whose GenLdItems collection is non-empty are listed.
			Cnd = Condition.Merge(Cnd, "size(w.GenericDoc.GenLdItems) >0", true);
			if (Cnd != "") Cnd = " Where " + Cnd;

			DBSession wSess = new DBSession();
			IList wLst = wSess.GetList("select w.GenericDoc from CWageCycle w " + Cnd + " Order By w.GenericDoc.DocDate Desc");
			wSess.Close();
			return wLst;
		}

		/// <summary>
		/// Builds the selectable employee columns as pairs of translated caption and field key.
		/// Place, project and center columns appear only when the matching setting is on. Loan
		/// remainder, file number, loan type code, installment and loan amount are added only when
		/// xWithDueItems is true.
		/// </summary>
		public List<TextValue> GetEmployeeColumnTypes(bool xWithDueItems)
		{
			var wRet = new List<TextValue>();
			if (Instance().UsePlace) wRet.Add(new TextValue("محل".Translate(), "PlaceName"));
			if (CKernelMgr.Instance().UseProject) wRet.Add(new TextValue("پروژه".Translate(), "ProjectName"));
			if (CKernelMgr.Instance().UseCenter) wRet.Add(new TextValue("مركزهزينه".Translate(), "CenterName"));
			wRet.Add(new TextValue("آدرس".Translate(), "EmployeeAddress"));
			if (xWithDueItems) wRet.Add(new TextValue("باقيمانده وام".Translate(), "DebtRemain"));//باقیمانده وام
			wRet.Add(new TextValue("تاريخ تولد".Translate(), "EmployeeBirthDate"));
			wRet.Add(new TextValue("تاريخ خاتمه كار".Translate(), "EmployeeEndDate"));
			wRet.Add(new TextValue("تاريخ شروع به كار".Translate(), "EmployeeStartDate"));
			wRet.Add(new TextValue("تلفن".Translate(), "EmployeeTel"));
			wRet.Add(new TextValue("توضيحات".Translate(), "EmployeeComments"));
			wRet.Add(new TextValue("حساب تفصيلي".Translate(), "EmployeeSubSbName"));
			wRet.Add(new TextValue("كد تفصيلي".Translate(), "EmployeeSubSbCode"));

			wRet.Add(new TextValue("رديف".Translate(), "LineNumber"));
			wRet.Add(new TextValue("سابقه قبلي بيمه".Translate(), "EmployeeOldInsureHistoryDays"));
			wRet.Add(new TextValue("سال جاري".Translate(), "Year"));
			wRet.Add(new TextValue("سمت".Translate(), "EmployeeTitleText"));
			wRet.Add(new TextValue("سنوات خدمت".Translate(), "EmployeeExperienceYears"));
			wRet.Add(new TextValue("شغل".Translate(), "EmployeeInsureJob"));
			wRet.Add(new TextValue("شغل طرح طبقه بندي".Translate(), "EmployeeJob"));
			wRet.Add(new TextValue("شماره بيمه".Translate(), "EmployeeInsureNo"));
			wRet.Add(new TextValue("شماره حساب بانكي".Translate(), "EmployeeAccountNo"));
			wRet.Add(new TextValue("شماره شبا".Translate(), "EmployeeAccountIBNO"));
			wRet.Add(new TextValue("شماره كارت".Translate(), "EmployeeAccountBDCNO"));
			wRet.Add(new TextValue("شماره شناسنامه".Translate(), "EmployeeIdNo"));
			wRet.Add(new TextValue("شماره كارگاه".Translate(), "EmployeeWorkShopNo"));
			if (xWithDueItems) wRet.Add(new TextValue("شماره پرونده وام".Translate(), "FileNo"));
			wRet.Add(new TextValue("شعبه".Translate(), "EmployeeBranchName"));
			wRet.Add(new TextValue("غير ايراني".Translate(), "EmployeeForeign"));
			wRet.Add(new TextValue("كد پرسنلي".Translate(), "EmployeeNo"));
			wRet.Add(new TextValue("كد پستي".Translate(), "EmployeePostalCode"));
			wRet.Add(new TextValue("كد ملي".Translate(), "EmployeeSSN"));
			if (xWithDueItems) wRet.Add(new TextValue("كد نوع وام".Translate(), "DebtTitleCode"));
			wRet.Add(new TextValue("ماه جاري".Translate(), "Month"));
			if (xWithDueItems)
			{ wRet.Add(new TextValue("مبلغ قسط".Translate(), "DueAmount")); wRet.Add(new TextValue("مبلغ وام".Translate(), "DebtAmount")); }
			wRet.Add(new TextValue("محل صدور".Translate(), "EmployeeRegisterPlace"));
			wRet.Add(new TextValue("مدرك تحصيلي ماليات".Translate(), "EmployeeStudyDegreeValue"));
			wRet.Add(new TextValue("نام".Translate(), "EmployeeFName"));
			wRet.Add(new TextValue("نام پدر".Translate(), "EmployeeDadName"));
			wRet.Add(new TextValue("نام خانوادگي".Translate(), "EmployeeLName"));
			wRet.Add(new TextValue("نام خانوادگي و نام".Translate(), "EmployeeName"));
			wRet.Add(new TextValue("نام كارگاه".Translate(), "EmployeeWorkShopName"));
			wRet.Add(new TextValue("نام كشور".Translate(), "EmployeeCountryName"));
			wRet.Add(new TextValue("نوع استخدام".Translate(), "EmployeeEmployeementTypeValue"));
			wRet.Add(new TextValue("نوع حساب".Translate(), "EmployeeAccountTypeTitle"));

			return wRet;
		}

		/// <summary>
		/// Builds one row per employee of the current wage cycle's group within the optional number
		/// range. Each row gets an opening balance and then one value per wage document. Both are
		/// the debit account's remains minus the credit account's remains for the employee's SubSb.
		/// xWageDocs must hold at least one document, and its first element is treated as the
		/// starting period.
		/// </summary>
		public List<CRptWagePayStatusItem> GetWagePayStatusList(CAccount xDebitAccount, CAccount xCreditAccount, int xFromNo, int xToNo, IList<CWageDoc> xWageDocs)
		{
			var wResult = new List<CRptWagePayStatusItem>();
			string Cnd = "{0}.ID > 0";
			// A bound of zero adds an empty condition, so 0 means "no lower/upper limit" on
			// EmployeeNo.
			Cnd = Condition.Merge(Cnd, xFromNo > 0 ? " {0}.EmployeeNo >= " + xFromNo.ToString() : "", xToNo > 0 ? " {0}.EmployeeNo <= " + xToNo.ToString() : "", Condition.MakeNumeric("isnull(empGroup.ID,0) ", Instance().CurrentWageCycle?.EmployeeGroup?.ID.ToString(), true));

			IList<CEmployee> wEmployees = CPersistable.GetList<CEmployee>(new QueryParam()
			{ Join = " join {0}.EmployeeGroup empGroup", Condition = Cnd + " order by {0}.EmployeeNo" }, false);
			var wStartDoc = xWageDocs[0];
			double wCreditOld = 0, wDebitOld = 0;
			// Debit and Credit are for each SubSb
			var wDebits = xDebitAccount.GetSubSbRemains("", CalrenorDateTime.AddDay(wStartDoc.StartDate, -1));
			var wCredits = xCreditAccount.GetSubSbRemains("", CalrenorDateTime.AddDay(wStartDoc.StartDate, -1));
			foreach (var wEmployee in wEmployees)
			{
				var wStatus = new CRptWagePayStatusItem();
				wStatus.SubSb = wEmployee.SubSb;
				wStatus.EmployeeNo = wEmployee.EmployeeNo;
				wStatus.EmployeeName = wEmployee.FullName;
				wDebitOld = 0;
				wCreditOld = 0;
				// Remains are matched by SubSbID and the first match wins; an employee with no
				// matching entry counts as 0. With a debit of 500 and a credit of 200 the opening
				// value is 300.
				foreach (var wDebit in wDebits)
					if (wDebit.SubSbID == wStatus.SubSbID)
					{
						wDebitOld = wDebit.Debit;
						break;
					}
				foreach (var wCredit in wCredits)
					if (wCredit.SubSbID == wStatus.SubSbID)
					{
						wCreditOld = wCredit.Credit;
						break;
					}
				wStatus.OldValue = wDebitOld - wCreditOld;
				wResult.Add(wStatus);
			}

			// Each document's own date range gives a separate net movement, stored under the
			// document ID so report columns line up with xWageDocs.
			foreach (var wWageDoc in xWageDocs)
			{
				wDebits = xDebitAccount.GetSubSbRemains(wWageDoc.StartDate, wWageDoc.EndDate);
				wCredits = xCreditAccount.GetSubSbRemains(wWageDoc.StartDate, wWageDoc.EndDate);
				foreach (var wStatus in wResult)
				{
					wDebitOld = 0;
					wCreditOld = 0;
					foreach (var wDebit in wDebits)
						if (wDebit.SubSbID == wStatus.SubSbID)
						{
							wDebitOld = wDebit.Debit;
							break;
						}
					foreach (var wCredit in wCredits)
						if (wCredit.SubSbID == wStatus.SubSbID)
						{
							wCreditOld = wCredit.Credit;
							break;
						}
					wStatus.AddItemValue(wWageDoc.ID, wDebitOld - wCreditOld);
				}
			}

			return wResult;
		}

		/// <summary>
		/// Sums every summable, non-selective base item over the employee cycles of one wage
		/// document and group, with optional employee range and extra condition. Each sum becomes a
		/// report row. With a group-by field, one set of sums is produced per group, ordered by
		/// that field.
		/// </summary>
		public List<CRptBriefItem> GetBriefItemList(CWageDoc xWageDoc, CEmployeeGroup xEmployeeGroup, int xStartNo, int xEndNo,
			bool xHasDataOnly, string xExtraCnd, string xGroupByValue, string xGroupByText)
		{
			DBSession Ses = new DBSession();
			string Cnd = "";
			Cnd = Condition.MakeNumeric("ec.WageCycle.WageDoc.ID", xWageDoc.ID.ToString(), true);
			Cnd = Condition.Merge(Cnd, Condition.MakeNumeric("ec.WageCycle.EmployeeGroup.ID", xEmployeeGroup.ID.ToString(), true));
			if (xStartNo > 0 || xEndNo > 0)
				Cnd = Condition.Merge(Cnd, Condition.MakeNumeric("ec.Employee.EmployeeNo", xStartNo.ToString(), xEndNo.ToString(), true));
			// The extra condition is a format string whose {0} is replaced by the alias "ec", so
			// callers write "{0}.Field = 1".
			if (!CalrenorOther.Empty(xExtraCnd)) Cnd = Condition.Merge(Cnd, string.Format(xExtraCnd, "ec"));
			string GrpCnd = "";
			string OrderCnd = "";
			if (!CalrenorOther.Empty(xGroupByValue))
			{
				OrderCnd = " order by ec." + xGroupByValue;
				GrpCnd = " ec." + xGroupByValue + ", ec." + xGroupByText;
			}

			// Refreshed first so the selected columns reflect the current base items; the order of
			// Items must match the order of the sum columns.
			CBaseItemHelper.Refresh();
			ArrayList Items = new ArrayList();
			string Fld = "";
			foreach (CBaseItem wItem in CBaseItemHelper.AllBaseItems)
				if (wItem.ItemType != EItemType.Selective && wItem.HasSum)
				{
					// Each item's stored slot is its ValueIndex, so index 7 produces
					// sum(ec.Value7).
					Fld = Fld + (Fld == "" ? "" : ",") + "sum(ec.Value" + wItem.ValueIndex.ToString().Trim() + ")";
					Items.Add(wItem);
				}
			string HqLStr = "select " + Fld + (GrpCnd == "" ? "" : "," + GrpCnd) + " from CEmployeeCycle ec";
			HqLStr = HqLStr + " where " + Cnd + (GrpCnd == "" ? "" : " group by " + GrpCnd + OrderCnd);
			IList wLst = Ses.GetList(HqLStr);

			var wItems = new List<CRptBriefItem>();
			// Each result row holds the sums first, then the group value and text. With three
			// items the sums are at 0 to 2, the group value at 3 and the text at 4.
			foreach (Array wArr in wLst)
				for (int i = 0; i < Items.Count; i++)
				{
					CBaseItem wItem = (CBaseItem)Items[i];
					double wValue = CalrenorOther.GetDoubleArrayValue(wArr, i);
					// With xHasDataOnly, zero sums are dropped; otherwise every item yields a row
					// even when zero.
					if (!xHasDataOnly || wValue != 0)
					{
						CRptBriefItem wRptItem = new CRptBriefItem();
						if (!CalrenorOther.Empty(xGroupByValue))
						{
							wRptItem.GroupByValue = CalrenorOther.GetLongArrayValue(wArr, Items.Count);
							wRptItem.GroupByText = CalrenorOther.GetStringArrayValue(wArr, Items.Count + 1);
						}
						wRptItem.Title = wItem.Title;
						wRptItem.Value = wValue;
						// HM items are stored in minutes and reported in hours: 150 becomes 2.5.
						if (wItem.ItemType == EItemType.HM)
						{
							wRptItem.Title += "(ساعت)";
							wRptItem.Value /= 60;
						}
						wItems.Add(wRptItem);
					}
				}
			Ses.Close();
			return wItems;
		}
		/// <summary>
		/// Returns one history row per employee of the current wage cycle's group, holding the
		/// chosen base item's display value for each requested wage document.
		/// </summary>
		public List<CRptItemHistory> GetItemHistoryList(int xFromNo, int xToNo,
		CBaseItem xBaseItem, IList<CWageDoc> xWageDocs, string xExtraCondition)
		{
			string HqLStr = "from CEmployeeCycle c";
			string Cnd = "c.Employee.EmployeeGroup.ID=" + Instance().CurrentWageCycle.EmployeeGroup.ID.ToString();
			if (xFromNo > 0 || xToNo > 0) Cnd = Condition.Merge(Cnd, Condition.MakeNumeric("c.Employee.EmployeeNo", xFromNo.ToString(), xToNo.ToString(), true));
			List<string> wYearMonths = new List<string>();
			foreach (var wWageDoc in xWageDocs)
				wYearMonths.Add(wWageDoc.YearMonth.ToString());
			// Periods are matched as Year*100+Month, so year 12 month 3 becomes 1203, which must
			// equal each document's YearMonth.
			Cnd = Condition.Merge(Cnd, "c.WageCycle.WageDoc.Year*100+c.WageCycle.WageDoc.Month In (" + string.Join(",", wYearMonths.ToArray()) + ")");
			if (!CalrenorOther.Empty(xExtraCondition)) Cnd = Condition.Merge(Cnd, string.Format(xExtraCondition, "c"));
			HqLStr = HqLStr + " where " + Cnd;

			// Ordering by employee number is what lets the loop below start a new row whenever the
			// number changes; unsorted rows would split one employee into several rows.
			HqLStr += " order by c.Employee.EmployeeNo, c.WageCycle.WageDoc.Year*100+c.WageCycle.WageDoc.Month";
			DBSession Ses = new DBSession();
			IList wLst = Ses.GetList(HqLStr);
			Ses.Close();

			var wItemHistory = new List<CRptItemHistory>();
			int LastEmpNo = 0;
			CRptItemHistory wH = null;
			foreach (CEmployeeCycle wCycle in wLst)
			{
				if (LastEmpNo != wCycle.EmployeeNo)
				{
					wH = new CRptItemHistory();
					wH.EmployeeNo = wCycle.EmployeeNo;
					wH.EmployeeName = wCycle.Employee.Name;
					wItemHistory.Add(wH);
					LastEmpNo = wCycle.EmployeeNo;
				}
				// Values are keyed by wage document ID, matching the columns built from xWageDocs.
				wH.AddItemValue(wCycle.WageCycle.WageDoc.ID, wCycle.GetDisplayValue(xBaseItem));
			}
			return wItemHistory;
		}

		/// <summary>
		/// Produces one row per base item that has a sum. Every matching cycle's raw stored value
		/// is passed to AddItemValue under its wage document ID, so the row collects the item
		/// across employees and months. Unlike GetBriefItemList, HM items are not converted to
		/// hours here.
		/// </summary>
		public List<CRptItemMonthly> GetItemMonthlyList(int xFromNo, int xToNo,
			CEmployeeGroup xEmployeeGroup, IList<CWageDoc> xWageDocs, IList<CBaseItem> xBaseItems,
			string xExtraCondition)
		{
			string HqLStr = "from CEmployeeCycle c";
			string Cnd = "";
			if (xFromNo > 0 || xToNo > 0) Cnd = Condition.Merge(Cnd, Condition.MakeNumeric("c.Employee.EmployeeNo", xFromNo.ToString(), xToNo.ToString(), true));
			Cnd = Condition.Merge(Cnd, Condition.MakeNumeric("c.WageCycle.EmployeeGroup.ID", xEmployeeGroup.ID.ToString(), true));
			List<string> wYearMonths = new List<string>();
			foreach (var wWageDoc in xWageDocs)
				wYearMonths.Add(wWageDoc.YearMonth.ToString());
			Cnd = Condition.Merge(Cnd, "c.WageCycle.WageDoc.Year*100+c.WageCycle.WageDoc.Month In (" + string.Join(",", wYearMonths.ToArray()) + ")");
			// The extra condition's {0} is replaced by the alias "c".
			if (!CalrenorOther.Empty(xExtraCondition)) Cnd = Condition.Merge(Cnd, string.Format(xExtraCondition, "c"));
			HqLStr = HqLStr + " where " + Cnd;

			HqLStr += " order by c.WageCycle.WageDoc.Year*100+c.WageCycle.WageDoc.Month";
			DBSession Ses = new DBSession();
			IList wLst = Ses.GetList(HqLStr);
			Ses.Close();
			List<CRptItemMonthly> wItemHistory = new List<CRptItemMonthly>();
			CRptItemMonthly vMonthly = null;
			foreach (CBaseItem wBaseItem in xBaseItems)
				if (wBaseItem.HasSum)
				{
					vMonthly = new CRptItemMonthly(wBaseItem);
					wItemHistory.Add(vMonthly);
					foreach (CEmployeeCycle wCycle in wLst)
						vMonthly.AddItemValue(wCycle.WageCycle.WageDoc.ID, Convert.ToDouble(wCycle.Values[wBaseItem.ValueIndex]));
				}
			return wItemHistory;
		}
		/// <summary>
		/// Latest month recorded for the current wage document's year, or 0 when that year has no
		/// documents.
		/// </summary>
		public int CurrentYearMaxMonth
		{
			get
			{
				DBSession Ses = new DBSession();
				IList wLst = Ses.GetList("select max(d.Month) from CWageDoc d where d.Year = " + CurrentWageDoc.Year);
				Ses.Close();
				if (wLst != null && wLst.Count > 0 && wLst[0] != null) return (int)wLst[0];
				return 0;
			}
		}
		#endregion
		#region Privates
		public void Avtivate()
		{
		}

		/// <summary>
		/// Returns every CDefaultEmp record ordered by year, with the session closed before
		/// returning.
		/// </summary>
		public IList GetContractYear()
		{
			DBSession wSess = new DBSession();
			IList wList = wSess.Session.CreateQuery("from CDefaultEmp emp order by emp.Year").List();
			wSess.Close();
			return wList;
		}

		/// <summary>
		/// Loads insurance job data from XML files in stages, choosing which files to read by
		/// comparing the existing row count with fixed thresholds. The first five checks all use
		/// the count taken at the start, so a nearly empty table reads every file in that group in
		/// one call. The count is then re-read before the added jobs and again before the last two
		/// files, so those stages see the rows inserted earlier. Any failure is rethrown to the
		/// caller.
		/// </summary>
		private void CreateInsureJobs()
		{
			try
			{
				int wCount = CInsureJob.GetCount();
				if (wCount < 2000) readInsureJobs("InsureJobs.xml");
				if (wCount < 103000) readInsureJobs("InsureJobs91.xml");
				if (wCount < 140000) readInsureJobs("InsureJobs98.xml");
				if (wCount < 160000) readInsureJobs("InsureJobs99.xml");
				if (wCount < 170000) readInsureJobs("InsureJobs02.xml");

				if (CInsureJob.GetCount() < 171225) readAddedInsureJobs();

				wCount = CInsureJob.GetCount();
				if (wCount < 175000) readInsureJobs("InsureJobs03.xml");
				if (wCount < 182000) readInsureJobs("InsureJobs032.xml");
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion
	}
}
