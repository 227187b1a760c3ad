/*
 * Validates the settings and payee rows for a wage payment file and hands them to a per-format
 * writer on CHumanMgr. New fills the fields from stored parameters and today's Shamsi date. The
 * caller then fills DataSource and picks a tab. Save checks the row count and total, then the
 * fields the chosen format needs, calls the writer when asked and writes the entered settings back
 * through Param.SetParam. BankWageFile turns the tab name plus the IsSepah and IsMelatJam flags
 * into the format, and AmountSum and EmpCount are recomputed from DataSource on every read.
 */
using Solvorio.Common;
using System.Collections.Generic;

namespace Solvorio.Human
{
	public class CBankWageFile
	{
		/// <summary>
		/// This default makes a fresh instance resolve to MeliSiba until the tab is changed.
		/// </summary>
		private string _banksSelectedTab = "tpMeli";
		public string BanksSelectedTab
		{
			get { return _banksSelectedTab; }
			set { _banksSelectedTab = value; }
		}

		public bool IsSepah { get; set; }
		public bool IsMelatJam { get; set; }
		/// <summary>
		/// Matching is exact and case-sensitive. For "tpSepah", IsSepah true gives Sepah and false
		/// gives SepahGolden; "tpMellat" splits on IsMelatJam the same way. Any other string,
		/// including null, yields None. Save has no case for None, so it returns an empty string
		/// once its count and sum checks pass.
		/// </summary>
		public EBankWageFile BankWageFile
		{
			get
			{
				EBankWageFile ret = EBankWageFile.None;

				if (BanksSelectedTab == "tpMeli")
					ret = EBankWageFile.MeliSiba;
				else if (BanksSelectedTab == "tpSepah")
					ret = IsSepah ? EBankWageFile.Sepah : EBankWageFile.SepahGolden;
				else if (BanksSelectedTab == "tpTejarat")
					ret = EBankWageFile.Tejarat;
				else if (BanksSelectedTab == "tpSaman")
					ret = EBankWageFile.Saman;
				else if (BanksSelectedTab == "tpMellat")
					ret = IsMelatJam ? EBankWageFile.MellatJam : EBankWageFile.MellatInt;
				else if (BanksSelectedTab == "tpMehrIran")
					ret = EBankWageFile.MehrIran;
				else if (BanksSelectedTab == "tpPasargad")
					ret = EBankWageFile.Pasargad;
				else if (BanksSelectedTab == "tpKeshavarzi")
					ret = EBankWageFile.Keshavarzi;
				else if (BanksSelectedTab == "tpSaderat")
					ret = EBankWageFile.Saderat;
				else if (BanksSelectedTab == "tpToseeTaavon")
					ret = EBankWageFile.ToseeTaavon;

				return ret;
			}
		}

		public string ReportTitle { get; set; }
		public List<CRptBankFile> DataSource { get; set; }

		/// <summary>
		/// Each Amount is rounded before it is added, using Math.Round's default round-half-to-even
		/// rule, so amounts 2.5 and 3.5 give 2 + 4 = 6. A null DataSource throws
		/// NullReferenceException here, unlike EmpCount.
		/// </summary>
		public double AmountSum
		{
			get
			{
				double ret = 0;

				foreach (var it in DataSource)
				{
					ret += System.Math.Round(it.Amount);
				}

				return ret;
			}
		}

		public int EmpCount
		{
			// Null-safe: a null DataSource counts as 0 rows.
			get { return DataSource?.Count ?? 0; }
		}

		public string MeliSettleDate { get; set; }
		public string Path { get; set; }
		public string SaderatAccountNo { get; set; }
		public string SaderatPayNo { get; set; }
		public string MeliBranchCode { get; set; }
		public string MeliOrganCode { get; set; }
		public string MeliStageCode { get; set; }
		public string SepahBranchCode { get; set; }
		public string PasargadAccountNo { get; set; }
		public string PasargadAccountName { get; set; }
		public string MehrIranAccountNo { get; set; }
		public string MellatSettleDate { get; set; }
		public string SamanOfficeAccountNo { get; set; }
		public string GoldenOfficeAccountNo { get; set; }
		public string TejaratSettleDate { get; set; }
		public string TejaratChqDate { get; set; }
		public string TejaratOfficeAccountNo { get; set; }

		#region Method
		/// <summary>
		/// MeliStageCode is the stored stage plus one, e.g. stored 4 gives "5". The date fields all
		/// start at today. SaderatPayNo is set only here, and Save trims it in the Saderat case, so
		/// an instance made with the plain constructor would throw there.
		/// </summary>
		public static CBankWageFile New(string xPath)
		{
			var ret = new CBankWageFile
			{
				DataSource = new List<CRptBankFile>(),
				ReportTitle = CHumanMgr.Instance()?.CurrentWageCycle?.WageDoc?.Title ?? "",
				Path = xPath,
				MeliBranchCode = Param.GetParam("BankMeliBranchCode", true),
				MeliOrganCode = Param.GetParam("BankMeliOrganCode", true),
				MeliStageCode = (Param.GetIntParam("BankMeliStageCode", true) + 1).ToString(),
				MeliSettleDate = CalrenorDateTime.ShamsiToday(),
				MellatSettleDate = CalrenorDateTime.ShamsiToday(),
				SepahBranchCode = Param.GetParam("BankSepahBranchCode", true),
				TejaratOfficeAccountNo = Param.GetParam("BankTejaratAccountNo", true),
				TejaratChqDate = CalrenorDateTime.ShamsiToday(),
				TejaratSettleDate = CalrenorDateTime.ShamsiToday(),
				SamanOfficeAccountNo = Param.GetParam("BankSamanAccountNo", true),
				MehrIranAccountNo = Param.GetParam("BankMehrIranAccountNo", true),
				PasargadAccountNo = Param.GetParam("BankPasargadAccountNo", true),
				PasargadAccountName = Param.GetParam("BankPasargadAccountName", true),
				GoldenOfficeAccountNo = Param.GetParam("BankSepahGoldenOfficeAccountNo", true),
				SaderatAccountNo = Param.GetParam("BankSaderatAccountNo", true),
				SaderatPayNo = "1"
			};
			return ret;
		}

		public string Save(bool xDoSaveFile = true)
		{
			string ret = "";
			// The count check runs first so that a null DataSource is reported here as a
			// CException instead of failing inside AmountSum.
			if (EmpCount <= 0)
			{
				throw new CException("موردي يافت نشد");
			}

			if (AmountSum <= 0)
			{
				throw new CException("جمع مبالغ نامعتبر است");
			}

			// Each case checks its required fields, then runs the writer only when xDoSaveFile is
			// true, then stores the entered values. Because storing follows the writer, a writer
			// that throws leaves stored settings unchanged, while Save(false) validates and stores
			// settings without producing a file.
			switch (BankWageFile)
			{
				case EBankWageFile.MeliSiba:
					if (CalrenorOther.Empty(MeliBranchCode))
					{
						throw new CException("كد شعبه نامشخص است");
					}
					if (CalrenorOther.Empty(MeliOrganCode))
					{
						throw new CException("كد سازمان نامشخص است");
					}
					if (CalrenorOther.Empty(MeliStageCode))
					{
						throw new CException("كد مرحله نامشخص است");
					}
					if (!CalrenorDateTime.ValidDate(MeliSettleDate))
					{
						throw new CException("تاريخ واريز نامشخص است");
					}

					if (xDoSaveFile)
					{
						// The three codes are converted with CalrenorOther.Val before the call;
						// the date and Path are passed as strings.
						ret = CHumanMgr.Instance().bankMeliWageFile(
							DataSource, MeliSettleDate, Path, CalrenorOther.Val(MeliOrganCode), CalrenorOther.Val(MeliBranchCode),
							CalrenorOther.Val(MeliStageCode), AmountSum, EmpCount);
					}

					Param.SetParam("BankMeliBranchCode", MeliBranchCode);
					Param.SetParam("BankMeliOrganCode", MeliOrganCode);
					// Storing the stage code used lets the next New call advance it by one, e.g.
					// "5" stored here becomes "6".
					Param.SetParam("BankMeliStageCode", MeliStageCode);
					break;

				case EBankWageFile.Sepah:
					if (CalrenorOther.Empty(SepahBranchCode))
					{
						throw new CException("كد شعبه نامشخص است");
					}
					if (xDoSaveFile)
					{
						ret = CHumanMgr.Instance().bankSepahWageFile(DataSource, Path, CalrenorOther.Val(SepahBranchCode));
					}
					Param.SetParam("BankSepahBranchCode", SepahBranchCode);
					break;

				case EBankWageFile.SepahGolden:
					if (CalrenorOther.Empty(GoldenOfficeAccountNo))
					{
						throw new CException("شماره حساب شرکت/سازمان نامشخص است");
					}
					if (xDoSaveFile)
					{
						ret = CHumanMgr.Instance().bankSepahGoldenWageFile(DataSource, Path, GoldenOfficeAccountNo);
					}
					Param.SetParam("BankSepahGoldenOfficeAccountNo", GoldenOfficeAccountNo);
					break;

				case EBankWageFile.Tejarat:
					if (CalrenorOther.Empty(TejaratOfficeAccountNo))
					{
						throw new CException("شماره حساب شرکت/سازمان نامشخص است");
					}
					// Both dates here are only checked for being non-empty, whereas the MeliSiba
					// and Mellat dates must pass CalrenorDateTime.ValidDate.
					if (CalrenorOther.Empty(TejaratChqDate))
					{
						throw new CException("تاريخ چک ارائه شده به بانک نامشخص است");
					}
					if (CalrenorOther.Empty(TejaratSettleDate))
					{
						throw new CException("تاريخ واريز به حساب نامشخص است");
					}
					if (xDoSaveFile)
					{
						ret = CHumanMgr.Instance().bankTejaratWageFile(DataSource, Path, TejaratOfficeAccountNo,
							AmountSum, TejaratChqDate, TejaratSettleDate);
					}
					Param.SetParam("BankTejaratAccountNo", TejaratOfficeAccountNo);
					break;

				case EBankWageFile.Saman:
					if (CalrenorOther.Empty(SamanOfficeAccountNo))
					{
						throw new CException("شماره حساب شرکت/سازمان نامشخص است");
					}
					if (xDoSaveFile)
					{
						ret = CHumanMgr.Instance().bankSamanWageFile(DataSource, Path, SamanOfficeAccountNo, AmountSum);
					}
					Param.SetParam("BankSamanAccountNo", SamanOfficeAccountNo);
					break;

				case EBankWageFile.MellatJam:
					if (!CalrenorDateTime.ValidDate(MellatSettleDate))
					{
						throw new CException("تاريخ واريز نامشخص است");
					}
					// This call and the MellatInt and MehrIran writers run only when xDoSaveFile
					// is true.
					if (xDoSaveFile)
					{
						ret = CHumanMgr.Instance().bankMellatJamWageFile(DataSource, Path, MellatSettleDate, AmountSum);
					}
					break;

				// Neither Mellat case stores a parameter, and MellatSettleDate comes from today in
				// New rather than from a stored value.
				case EBankWageFile.MellatInt:
					if (!CalrenorDateTime.ValidDate(MellatSettleDate))
					{
						throw new CException("تاريخ واريز نامشخص است");
					}
					if (xDoSaveFile)
					{
						ret = CHumanMgr.Instance().bankMellatIntWageFile(DataSource, Path, MellatSettleDate, AmountSum);
					}
					break;

				case EBankWageFile.MehrIran:
					if (CalrenorOther.Empty(MehrIranAccountNo))
					{
						throw new CException("شماره سپرده اصلي پرداخت نامشخص است");
					}
					if (xDoSaveFile)
					{
						ret = CHumanMgr.Instance().bankMehrIranWageFile(DataSource, Path, MehrIranAccountNo, AmountSum);
					}
					Param.SetParam("BankMehrIranAccountNo", MehrIranAccountNo);
					break;

				case EBankWageFile.Pasargad:
					if (CalrenorOther.Empty(PasargadAccountNo))
					{
						throw new CException("شماره سپرده اصلي پرداخت نامشخص است");
					}
					if (xDoSaveFile)
					{
						ret = CHumanMgr.Instance().bankPasargadWageFile(DataSource, Path, PasargadAccountNo, AmountSum,
							PasargadAccountName, ReportTitle);
					}
					Param.SetParam("BankPasargadAccountNo", PasargadAccountNo);
					Param.SetParam("BankPasargadAccountName", PasargadAccountName);
					break;

				// This case has no field checks and stores nothing, so only the count and sum
				// checks guard it.
				case EBankWageFile.Keshavarzi:
					if (xDoSaveFile)
					{
						ret = CHumanMgr.Instance().bankKeshavarziWageFile(DataSource, Path, AmountSum);
					}
					break;

				case EBankWageFile.Saderat:
					if (CalrenorOther.Empty(SaderatAccountNo))
					{
						throw new CException("شماره حساب پرداخت حقوق نامشخص است");
					}
					if (xDoSaveFile)
					{
						// Trimmed copies go to the writer, but the untrimmed SaderatAccountNo is
						// what gets stored below.
						ret = CHumanMgr.Instance().bankSaderatWageFile(DataSource, Path, SaderatAccountNo.Trim(),
							SaderatPayNo.Trim(), AmountSum, EmpCount);
					}
					Param.SetParam("BankSaderatAccountNo", SaderatAccountNo);
					break;

				// Like the Keshavarzi case, this one checks no fields and stores no parameters; it
				// passes ReportTitle, which is an empty string when New found no current wage
				// document.
				case EBankWageFile.ToseeTaavon:
					if (xDoSaveFile)
					{
						ret = CHumanMgr.Instance().bankToseeTaavonWageFile(DataSource, Path, ReportTitle);
					}
					break;
			}

			// This is the writer's result, or an empty string when no writer ran.
			return ret;
		}
		#endregion
	}
}
