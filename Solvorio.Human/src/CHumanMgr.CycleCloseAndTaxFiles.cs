/*
 * Defines the default pay items and the formulas that compute them, closes and reopens the current
 * wage cycle together with its accounting document, and assembles insurance totals and tax data
 * for reporting. GetDefaultFormulae refers to item codes that GetDefaultBaseItems declares. The
 * cycle and report methods share the manager's CurrentWageCycle and CurrentWageDoc: the close path
 * sets CurrentWageCycle after a commit, the reopen path reloads it, and the report methods filter
 * and read through it. GetWageTaxFiles turns employee cycles into two comma-separated text files
 * held in memory streams.
 */
namespace Solvorio.Human
{
	using Solvorio.Common;
	using Solvorio.Kernel;
	using Solvorio.Resource;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.IO;
	using System.Data;
	using NHibernate;
	using System.Threading.Tasks;
	using Translator = Solvorio.Resource.CalrenorExtensionMethods;


	public partial class CHumanMgr : IMgr
	{
		/// <summary>
		/// Builds a new list on every call, in a fixed order. Each entry passes a code, an
		/// EItemType, the same title twice, three flags and an EBillDisplay, and most also pass a
		/// trailing flag.
		/// </summary>
		public static IList<CBaseItem> GetDefaultBaseItems()
		{
			//تعيين پيش فرض عناوين مقادير
			List<CBaseItem> items = new List<CBaseItem>();
			CBaseItem.AddIfNew(items, "Bmrk", EItemType.Editable, "روزهای کارکرد", "روزهای کارکرد", true, true, false, EBillDisplay.Other, true);           //روزهای کارکرد
			CBaseItem.AddIfNew(items, "Bmdr", EItemType.Editable, "دستمزد روزانه", "دستمزد روزانه", true, true, false, EBillDisplay.Other, true);            //دستمزد روزانه
			CBaseItem.AddIfNew(items, "Bmdm", EItemType.Calculative, "دستمزد ماهانه", "دستمزد ماهانه", true, true, true, EBillDisplay.Income,true);         //دستمزد ماهانه = روزهای کارکرد * دستمزد روزانه

			CBaseItem.AddIfNew(items, "BK", EItemType.Calculative, "بن كارگري", "بن كارگري", true, false, true, EBillDisplay.Income,true);                 //بن کارگر

			CBaseItem.AddIfNew(items, "HM", EItemType.Calculative, "حق مسكن", "حق مسكن", true, false, true, EBillDisplay.Income,true);         //حق مسکن ماهانه
			CBaseItem.AddIfNew(items, "Bmht", EItemType.Calculative, "حق تأهل", "حق تأهل", true, false, true, EBillDisplay.Income,true);              //حق تأهل ماهانه
			CBaseItem.AddIfNew(items, "HO", EItemType.Calculative, "حق اولاد", "حق اولاد", false, false, true, EBillDisplay.Income,true);              //حق اولاد ماهانه

			CBaseItem.AddIfNew(items, "MEK", EItemType.Calculative, "مبلغ اضافه كار", "مبلغ اضافه كار", true, false, true, EBillDisplay.Income,true);        //مبلغ اضافه کاری
			CBaseItem.AddIfNew(items, "Mshab", EItemType.Calculative, "مبلغ شب کاری", "مبلغ شب کاری", true, false, true, EBillDisplay.Income,true);       //مبلغ شب کاری
			CBaseItem.AddIfNew(items, "MN", EItemType.Calculative, "مبلغ نوبت کاری ", "مبلغ نوبت کاری ", true, false, true, EBillDisplay.Income,true);            //مبلغ نوبت کاری
			CBaseItem.AddIfNew(items, "MMA", EItemType.Calculative, "مبلغ ماموریت ", "مبلغ ماموریت ", true, false, true, EBillDisplay.Income,true);               //مبلغ ماموریت
			CBaseItem.AddIfNew(items, "MHMA", EItemType.Calculative, "مبلغ حق مسئولیت ", "مبلغ حق مسئولیت ", true, false, true, EBillDisplay.Income,true);
			CBaseItem.AddIfNew(items, "MHJ", EItemType.Calculative, "مبلغ حق جذب", "مبلغ حق جذب", true, false, true, EBillDisplay.Income,true);
			CBaseItem.AddIfNew(items, "MHS", EItemType.Calculative, "مبلغ حق سرپرستی", "مبلغ حق سرپرستی", true, false, true, EBillDisplay.Income,true);                       //مبلغ حق سرپرستی
			CBaseItem.AddIfNew(items, "MSM", EItemType.Calculative, "مبلغ سایر مزایا", "مبلغ سایر مزایا", true, false, true, EBillDisplay.Income,true);          //مبلغ سایر مزایا
			CBaseItem.AddIfNew(items, "MHsabet", EItemType.Calculative, "مبلغ حقوق ثابت", "مبلغ حقوق ثابت", true, false, true, EBillDisplay.Income,true);

			CBaseItem.AddIfNew(items, "Eidi", EItemType.Calculative, "عيدي", "عيدي", true, false, true, EBillDisplay.Income,true);                     //عيدي
			CBaseItem.AddIfNew(items, "Snvt", EItemType.Calculative, "سنوات", "سنوات", true, false, true, EBillDisplay.Income,true);                      //سنوات

			// From here on, some calls leave out the trailing argument, so those entries take
			// whatever default AddIfNew declares. Bmskk, RM and HDR pass false for it explicitly.
			CBaseItem.AddIfNew(items, "Bmmmb", EItemType.Calculative, "مزایای مشمول", "مزایای مشمول", true, true, true, EBillDisplay.None);             //مزايای مشمول = بن كارگر + حق مسكن
			CBaseItem.AddIfNew(items, "BmJmdm", EItemType.Calculative, "دستمزد و مزایای مشمول", "دستمزد و مزایای مشمول", true, true, true, EBillDisplay.None);  //جمع دستمزد و مزايای مشمول = دستمزد ماهانه + مزایای مشمول

			CBaseItem.AddIfNew(items, "BmJmkm", EItemType.Calculative, "جمع مشمول و غیر مشمول", "جمع مشمول و غیر مشمول", true, true, true, EBillDisplay.None);     //جمع مشمول و غیر مشمول = دستمزد و مزایای مشمول + حق اولاد

			CBaseItem.AddIfNew(items, "Bmsbs", EItemType.Calculative, "سهم بیمه شده", "سهم بیمه شده", true, true, true, EBillDisplay.Outcome);            //سهم بيمه شده
			CBaseItem.AddIfNew(items, "Bmskf", EItemType.Calculative, "سهم کارفرما", "سهم کارفرما", true, true, true, EBillDisplay.None);  //سهم كارفرما = جمع دستمزد مشمول ماهانه + % 20 سهم كارفرما
			CBaseItem.AddIfNew(items, "Bmb", EItemType.Calculative, "بیکاری", "بیکاری", true, true, true, EBillDisplay.None);              //بيمه بيكاري = جمع دستمزد مشمول ماهانه + % 3 بيمه بيكاري

			CBaseItem.AddIfNew(items, "Bmskk", EItemType.Calculative, "سختی کار", "سختی کار", true, true, true, EBillDisplay.None, false);             //سختي کار + به عنوان منبع سختي کار

			CBaseItem.AddIfNew(items, "DMM", EItemType.Calculative, "درآمد مشمول ماليات", "درآمد مشمول ماليات", true, true, true, EBillDisplay.None);	//درآمد مشمول مالیات
			CBaseItem.AddIfNew(items, "Maliat", EItemType.Editable, "مالیات", "مالیات", true, true, true, EBillDisplay.Outcome);                  //ماليات
			CBaseItem.AddIfNew(items, "Bmsk", EItemType.Calculative, "سایر کسور", "سایر کسور", true, true, true, EBillDisplay.None);               //ساير کسور = مالیات
			CBaseItem.AddIfNew(items, "Mos", EItemType.Calculative, "مساعده", "مساعده", true, false, true, EBillDisplay.Outcome);             //مساعده
			CBaseItem.AddIfNew(items, "JmA", EItemType.Calculative, "جمع اقساط", "جمع اقساط", true, true, true, EBillDisplay.Outcome);               //جمع اقساط
			CBaseItem.AddIfNew(items, "MKK", EItemType.Calculative, "مبلغ كسر كار", "مبلغ كسر كار", true, false, true, EBillDisplay.Outcome);              //مبلغ كسر كار

			CBaseItem.AddIfNew(items, "JmM", EItemType.Calculative, "جمع مزایا", "جمع مزایا", true, true, true, EBillDisplay.None);                   //جمع مزايا
			CBaseItem.AddIfNew(items, "JmK", EItemType.Calculative, "جمع کسورات", "جمع کسورات", true, true, true, EBillDisplay.None);					//جمع کسورات

			CBaseItem.AddIfNew(items, "Bmmgp", EItemType.Calculative, "پرداختنی", "پرداختنی", true, true, true, EBillDisplay.None);					//پرداختنی (مشمول)
			CBaseItem.AddIfNew(items, "JmP", EItemType.Calculative, "خالص پرداختی", "خالص پرداختی", true, true, true, EBillDisplay.None);			//جمع مزايای پرداختی

			CBaseItem.AddIfNew(items, "Bmps", EItemType.Calculative, "پايه سنوات", "پايه سنوات", true, true, true, EBillDisplay.Other);		             //پايه سنوات

			CBaseItem.AddIfNew(items, "RM", EItemType.Calculative, "روزهاي ماه", "روزهاي ماه", false, false, true, EBillDisplay.None, false);             //روزهای ماه
			CBaseItem.AddIfNew(items, "DS", EItemType.Calculative, "دستمزد ساعتي", "دستمزد ساعتي", false, false, true, EBillDisplay.Other);               //دستمزد ساعتی
			CBaseItem.AddIfNew(items, "HDR", EItemType.Calculative, "حداقل دستمزد", "حداقل دستمزد", false, false, true, EBillDisplay.None,false);           //حداقل دستمزد
			CBaseItem.AddIfNew(items, "TF", EItemType.Editable, "تعداد فرزند", "تعداد فرزند", true, false, false, EBillDisplay.Other);               //تعداد فرزند
			// SEK, Sshab and SKK are the only EItemType.HM entries; the formulas read SEK and SKK
			// through Hour(...) rather than as plain numbers.
			CBaseItem.AddIfNew(items, "SEK", EItemType.HM, "ساعت اضافه كار", "ساعت اضافه كار", true, false, true, EBillDisplay.Other);				//ساعت اضافه کاری
			CBaseItem.AddIfNew(items, "Sshab", EItemType.HM, "ساعت شب کاری ", "ساعت شب کاری ", true, false, true, EBillDisplay.Other);				//ساعت شب کاری 
			CBaseItem.AddIfNew(items, "SKK", EItemType.HM, "ساعت كسر كار", "ساعت كسر كار", true, false, true, EBillDisplay.Other);				//ساعت کسر کاری
			CBaseItem.AddIfNew(items, "RMA", EItemType.Editable, "روز ماموریت ", "روز ماموریت ", true, false, true, EBillDisplay.Other);					//روز ماموریت
			CBaseItem.AddIfNew(items, "HMA", EItemType.Editable, "حق مسئولیت ", "حق مسئولیت ", true, false, false, EBillDisplay.None);
			CBaseItem.AddIfNew(items, "HJ", EItemType.Editable, "حق جذب ", "حق جذب ", true, false, false, EBillDisplay.None);
			CBaseItem.AddIfNew(items, "HS", EItemType.Editable, "حق سرپرستی ", "حق سرپرستی ", true, false, false, EBillDisplay.None);					//حق سرپرستی
			CBaseItem.AddIfNew(items, "SM", EItemType.Editable, "ساير مزايا", "ساير مزايا", true, false, true, EBillDisplay.None);					//ساير مزايا


			CBaseItem.AddIfNew(items, "MOE", EItemType.Calculative, "مرخصی استفاده شده", "مرخصی استفاده شده", true, false, true, EBillDisplay.Other);
			CBaseItem.AddIfNew(items, "MMO", EItemType.Calculative, "مانده مرخصی قبلی", "مانده مرخصی قبلی", true, false, true, EBillDisplay.Other);

			CBaseItem.AddIfNew(items, "Hmodir", EItemType.Selective, "هیئت مدیره", "هیئت مدیره", false, false, false, EBillDisplay.None);
			CBaseItem.AddIfNew(items, "VT", EItemType.Selective, "وضعيت تاهل", "وضعيت تاهل", false, false, false, EBillDisplay.Other);					//وضعیت تأهل
			CBaseItem.AddIfNew(items, "VN", EItemType.Selective, "وضعیت نوبت کاری", "وضعیت نوبت کاری", false, false, false, EBillDisplay.Other);
			CBaseItem.AddIfNew(items, "SB", EItemType.Calculative, "سقف بیمه ", "سقف بیمه ", true, false, true, EBillDisplay.None);
			CBaseItem.AddIfNew(items, "FB", EItemType.Selective, "فقط بیمه ", "فقط بیمه ", false, false, false, EBillDisplay.None);
			CBaseItem.AddIfNew(items, "HSabet", EItemType.Editable, "حقوق ثابت", "حقوق ثابت", true, false, true, EBillDisplay.Other);				//حقوق ثابت
			return items;
		}

		/// <summary>
		/// Each entry pairs an item code with an expression over other codes. Multiplying by
		/// HasInsure or HasTax sets an amount to 0 for employees without that flag, and
		/// iif(Month=12, ..., 0) limits Eidi and Snvt to month 12.
		/// </summary>
		public static List<CImportFormula> GetDefaultFormulae()
		{
			List<CImportFormula> formulae = new List<CImportFormula>();

			// HDR is a literal and RM takes MonthDays; both come before Bmht, HM, BK and HO, which
			// read them.
			CImportFormula.AddIfItemExists(formulae, "HDR", "2388728");	//حداقل دستمزد
			CImportFormula.AddIfItemExists(formulae, "RM", "MonthDays");	//روزهای ماه
			CImportFormula.AddIfItemExists(formulae, "Bmps", "Round(PayeSanavat)");		//پايه سنوات
			// Prorates by days worked, e.g. for HM with HasInsure 1, Bmrk 15 and RM 30:
			// Round(1000000*15/30) = 500,000.
			CImportFormula.AddIfItemExists(formulae, "Bmht", "Round(HasInsure*5000000*Bmrk/RM)");	//حق تأهل
			CImportFormula.AddIfItemExists(formulae, "Bmdm", "Round(Bmrk*Bmdr)");	//دستمزد ماهانه = روزهای کارکرد * دستمزد روزانه
			CImportFormula.AddIfItemExists(formulae, "HM", "Round(HasInsure*1000000*Bmrk/RM)");	//حق مسکن
			CImportFormula.AddIfItemExists(formulae, "BK", "Round(HasInsure*1900000*Bmrk/RM)");	//بن کارگر
			// Example: HasInsure 1, TF 2, Bmrk 30 and RM 30 give Round(1*2*2388728*3*30/30) =
			// 14,332,368.
			CImportFormula.AddIfItemExists(formulae, "HO", "Round(HasInsure*TF*HDR*3*Bmrk/RM)");	//حق اولاد
			CImportFormula.AddIfItemExists(formulae, "Bmmmb", "Round(HasInsure*(HM+BK))");	//مزايای مشمول = بن كارگر + حق مسكن
			CImportFormula.AddIfItemExists(formulae, "BmJmdm", "Round(HasInsure*(Bmdm+Bmmmb))");	//جمع دستمزد و مزايای مشمول = دستمزد ماهانه + مزایای مشمول

			CImportFormula.AddIfItemExists(formulae, "BmJmkm", "Round(HasInsure*(BmJmdm+HO))");	//جمع مشمول و غیر مشمول = دستمزد و مزایای مشمول + حق اولاد

			// All three shares are taken from BmJmdm, e.g. BmJmdm 20,000,000 gives Bmsbs
			// 1,400,000, Bmskf 4,000,000 and Bmb 600,000.
			CImportFormula.AddIfItemExists(formulae, "Bmsbs", "Round(HasInsure*BmJmdm*0.07)");	//سهم بيمه شده = % 7 سهم بيمه شده
			CImportFormula.AddIfItemExists(formulae, "Bmskf", "Round(HasInsure*BmJmdm*0.2)");	//سهم كارفرما = % 20 سهم كارفرما
			CImportFormula.AddIfItemExists(formulae, "Bmb", "Round(HasInsure*BmJmdm*0.03)");	//بيمه بيكاري = % 3 بيمه بيكاري

			// Takes the smaller of Bmdr*60 and Hdr*90 and scales it by (B4Bmrk+Bmrk)/365, e.g.
			// Bmdr 1,000,000 with 365 days gives 60,000,000, because 60,000,000 is below
			// 2388728*90.
			CImportFormula.AddIfItemExists(formulae, "Eidi", "iif(Month=12,Round(iif(Bmdr*60<Hdr*90,Bmdr*60,Hdr*90)*(B4Bmrk+Bmrk)/365),0)");	//عيدي
			// Example: Bmdr 1,000,000 over 365 days gives 30,000,000 in month 12 and 0 in other
			// months.
			CImportFormula.AddIfItemExists(formulae, "Snvt", "iif(Month=12,Round(Bmdr*30*(B4Bmrk+Bmrk)/365),0)");	//سنوات


			// Multiplying by HasTax makes DMM 0 for employees without that flag, whatever the
			// inner sum is.
			CImportFormula.AddIfItemExists(formulae, "DMM", "Round(HasTax*(BmJmkm + Pos(Eidi-Round(Taxmpt*(B4Bmrk+Bmrk)/365))))");	//دستمزد ماهانه مشمول مالیات	 BmJmkm: دستمزد و مزايای مشمول +  TaxMpt: معادل ماهانه تخفيف بند الف		
			CImportFormula.AddIfItemExists(formulae, "Maliat", "Round(TAX)");	//مالیات
			CImportFormula.AddIfItemExists(formulae, "Bmsk", "Round(HasInsure*Maliat)");  //سایر کسور 
			CImportFormula.AddIfItemExists(formulae, "Bmmgp", "Round(HasInsure*(BmJmKm-Bmsbs-Bmsk))");	//پرداختنی (مشمول)	= جمع مزايای مشمول و غیرمشمول - مالیات - سهم بیمه شده
			// Example: Bmdr 733,000 gives DS 100,000, so 10 hours of SEK gives MEK
			// Round(100000*10*1.4) = 1,400,000. MKK uses the same rate with SKK.
			CImportFormula.AddIfItemExists(formulae, "DS", "Round(Bmdr/7.33)");	//دستمزد ساعتي
			CImportFormula.AddIfItemExists(formulae, "MEK", "Round(DS*Hour(Sek)*1.4)");	//مبلغ اضافه کاری
			CImportFormula.AddIfItemExists(formulae, "MKK", "Round(DS*Hour(Skk)*1.4)"); //مبلغ کسر کاری
			// These three totals come last and read amounts from earlier lines. Mos and JmA have
			// no formula in this list.
			CImportFormula.AddIfItemExists(formulae, "JmM", "BmJmkm+SM+Mek+Eidi+Snvt");	//جمع مزايا = جمع مشمول و غیر مشمول + سایر مزایا + اضافه کاری + عیدی + سنوات
			CImportFormula.AddIfItemExists(formulae, "JmK", "Bmsbs+Maliat+Mos+JmA+MKK");	//جمع کسورات = سهم بيمه شده + مالیات + مساعده + جمع اقساط + مبلغ کسر کار
			CImportFormula.AddIfItemExists(formulae, "JmP", "JmM-JmK"); //خالص پرداختی = جمع مزايا - جمع کسورات
			return formulae;
		}

		/// <summary>
		/// Confirms a wage cycle in one session and, if asked, first generates its ledger items.
		/// Item2 of the result is the user's answer to "view the document?", and Item3 is false
		/// only when the generated document is unbalanced.
		/// </summary>
		public Tuple<CWageCycle, bool, bool> CloseWageCycle(int xWageCycleID, string xDocDate, int xDocNo, bool xGenerateGenLd)
		{
			DBSession session = new DBSession(false, true);
			CWageCycle wCycle = CPersistable.GetX<CWageCycle>(session, xWageCycleID);
			try
			{
				// Any status at or above Confirmed is rejected before anything is written.
				if (wCycle.DocStatus >= EDocStatus.Confirmed)
					throw new Exception("اطلاعات گروه جاري قبلا بسته شده است.");

				if (xGenerateGenLd)
				{
					try
					{
						wCycle.DocDate = xDocDate;
						wCycle.DocNo = xDocNo;

						// DocDate and DocNo are assigned before the ledger items are generated.
						// Save, OnUpdate, UpToConfirm and the log entry all use the same session,
						// so they take effect together at Commit.
						wCycle.GenerateGenLdItems(session);

						wCycle.Save(session);
						wCycle.GenericDoc.OnUpdate(session.Session);
						wCycle.UpToConfirm(session);

						Solvorio.Common.Log.AddLog("WAGE", "سند حقوق", wCycle.DocDate, wCycle.DocNo, CurrentWageCycleTitle + "؛ " + CurrentWageDocTitle, "صدور سند حسابداري حقوق گروه جاري", wCycle.ID, session);
						session.Commit();

						// The shared current cycle is replaced only after a successful commit.
						CurrentWageCycle = wCycle;

						bool showLedNow;
						showLedNow = Solvorio.Messenger.CMessengerMgr.Instance().ShowConfirm(("سند حسابداري حقوق گروه جاري -در وضعيت تاييد- صادر شد. آيا مايل به مشاهده سند هستيد؟").Translate());

						return new Tuple<CWageCycle, bool, bool>(wCycle, showLedNow, true);
					}
					catch (Exception ex)
					{
						// Failures are sorted by outcome: no generated items gives a wrapped
						// error, an unbalanced document lets the user inspect it, and anything
						// else is rethrown with the same message.
						if (wCycle.GenLdItems.Count < 1)
							throw new Exception("اشكال در صدور سند:" + ex.Message);
						else if (!wCycle.Balanced)
						{
							// This path returns without calling Commit, and Item3 is false.
							bool showLedNow = Solvorio.Messenger.CMessengerMgr.Instance().ShowConfirm(ex.Message + Environment.NewLine + "آيا مايل به مشاهده سند هستيد؟");
							return new Tuple<CWageCycle, bool, bool>(wCycle, showLedNow, false);
						}
						else
						{
							throw new Exception(ex.Message);
						}
					}
				}
				else
				{
					// Without ledger generation the cycle is only confirmed; Item2 is always false
					// here.
					wCycle.UpToConfirm(session);
					session.Commit();
					return new Tuple<CWageCycle, bool, bool>(wCycle, false, true);
				}
			}
			finally
			{
				// Runs on every exit, including rethrows, and closes the session only if it is
				// still open.
				if (session.Session.IsOpen)
					session.Close();
			}
		}


		/// <summary>
		/// Returns false if the user declines; otherwise it clears the ledger items of the current
		/// cycle, sets it back to draft, and stores it as CurrentWageCycle.
		/// </summary>
		public bool OpenCurrentWageCycle(CWageCycle cycle)
		{
			if (!Solvorio.Messenger.CMessengerMgr.Instance().ShowConfirm("آيا اطلاعات " + CurrentWageDocTitle + " " + CurrentWageCycleTitle + " باز شود؟"))
				return false;

			// Confirmed cycles may be reopened; only higher statuses block it.
			if (cycle.DocStatus > EDocStatus.Confirmed)
				throw new Exception("سند اطلاعات گروه جاري رسيدگي شده است و قابل بازكردن نمي باشد");

			try
			{
				// The parameter is used only for the status check above. From here the cycle is
				// reloaded by CurrentWageCycle.ID.
				cycle = CPersistable.GetX<CWageCycle>(CurrentWageCycle.ID);
				// The count is taken before Clear, so the removal is logged only if ledger items
				// existed.
				int ledCount = cycle.GenLdItems.Count;

				cycle.GenLdItems.Clear();
				cycle.DownToDraft(false);

				string msg = "اطلاعات گروه جاري باز شد";
				if (ledCount > 0)
				{
					Solvorio.Common.Log.AddLog("WAGE", "سند حقوق", cycle.DocDate, cycle.DocNo, CurrentWageCycleTitle + "؛ " + CurrentWageDocTitle, "حذف سند حسابداري حقوق گروه جاري", cycle.ID);
					msg += Solvorio.Common.CalrenorOther.newline + "سند حسابداري حقوق گروه جاري حذف شد";
				}

				Instance().CurrentWageCycle = cycle;

				return true;
			}
			catch (Exception ex)
			{
				// Any failure is rethrown with a prefix and the original message.
				throw new Exception("خطا: " + ex.Message);
			}
		}

		/// <summary>
		/// Grouping choices for reports: an empty first entry, then text/value pairs, with Place,
		/// Center and Project added only when their usage flags are on.
		/// </summary>
		public IList<TextValue> GetRptWageCycleGroupList()
		{
			IList<TextValue> groupList = new List<TextValue>();
			groupList.Add(new TextValue("", ""));
			groupList.Add(new TextValue("گروه پرسنلي", "EmployeeGroup"));
			groupList.Add(new TextValue("شعبه مالياتي سازمان", "TaxBranch"));
			if (Instance().UsePlace)
				groupList.Add(new TextValue("محل", "Place"));
			if (Solvorio.Kernel.CKernelMgr.Instance().UseCenter)
				groupList.Add(new TextValue("مركزهزينه", "Center"));
			if (Solvorio.Kernel.CKernelMgr.Instance().UseProject)
				groupList.Add(new TextValue("پروژه", "Project"));
			return groupList;
		}

		/// <summary>
		/// Loads insured employee cycles of the current wage document for one workshop and
		/// insurance type, and sums their Bmsbs, Bmskf and Bmb values; xWithDiff is passed on to
		/// GetValue.
		/// </summary>
		public async Task<Tuple<IList<CEmployeeCycle>, double, double, double>> GetRptInsurancePrerequisiteAsync(CWorkShop xWorkshop, string placeCondition, WageParam xInsuranceType, bool orderByEmployeeName, bool xWithDiff)
		{
			var rptCond = Condition.MakeNumeric("{0}.WorkShop", xWorkshop.ID);
			rptCond = Condition.Merge("{0}.HasInsure = 1", new object[]{
								rptCond,
								CalrenorOther.Format(placeCondition, "{0}.Place"),
								Condition.MakeNumeric("wd", CurrentWageCycle.WageDoc.ID),
								Condition.MakeNumeric("emp.InsuranceType", xInsuranceType.ID)});
			string orderBy = orderByEmployeeName ? "emp.Person.LName, emp.Person.FName" : "emp.EmployeeNo";
			IList<CEmployeeCycle> empCycles = await CEmployeeCycle.GetListAsync(rptCond, orderBy, true, true);

			double bmsbs = 0, bmskf = 0, bmb = 0;

			// Called before the GetValue loop below.
			CBaseItemHelper.Refresh();

			var permittedgroups = CEmployeeGroup.GetPermittedList();

			foreach (CEmployeeCycle cycle in empCycles)
			{
				// A single cycle from a group the user may not access aborts the whole report; a
				// null permitted list rejects any non-empty result.
				if (permittedgroups == null || !permittedgroups.Any(s => s.ID == cycle.WageCycle.EmployeeGroupID))
					throw new UnauthorizedAccessException("دسترسي به گروه: \"" + cycle.EmployeeGroupTitle + "\" مربوطه به پرسنل: \"" + cycle.EmployeeNoName + "\" وجود ندارد");

				bmsbs += cycle.GetValue("BmSBS", xWithDiff);
				bmskf += cycle.GetValue("Bmskf", xWithDiff);
				bmb += cycle.GetValue("Bmb", xWithDiff);
			}
			// #63616
			if (BmskfExemption)
			{
				// With 5 or fewer cycles, bmskf is 0 for years before 1404. From 1404 on it is
				// capped at count*103909680*0.2, e.g. 3 cycles cap it at 62,345,808. An empty list
				// leaves it at 0.
				if (empCycles.Count <= 5)
				{
					if (CurrentWageDoc.Year < 1404)
						bmskf = 0;
					else
					{
						double maxInsureDaily = 103909680;
						double m5 = empCycles.Count * maxInsureDaily * 0.2d;
						bmskf = bmskf > m5 ? m5 : bmskf;
					}
				}
				else
				{
					// With more than 5 cycles, five average shares are removed, e.g. 8 cycles
					// totalling 80,000,000 leave 30,000,000.
					double avg = bmskf / empCycles.Count;
					bmskf -= avg * 5;
				}
			}
			return new Tuple<IList<CEmployeeCycle>, double, double, double>(empCycles, bmsbs, bmskf, bmb);
		}

		/// <summary>
		/// Fills each tax formula's Amount by summing per-line tax values over all cycles,
		/// optionally adding each employee's difference cycle.
		/// </summary>
		public IList<CTaxFormula3> GetTaxFormula3ListForUcTaxFile3(IList<CEmployeeCycle> empCycles, IList<CEmployeeCycle> difEmpCycles, bool WithDiff)
		{
			var taxFormulae = CurrentWageCycle.GetSortedTaxFormulas3();
			// If the current cycle has no formulas yet, they are created, saved and read again, so
			// the list is filled only after the Save.
			if (taxFormulae.Count == 0)
			{
				var c = CurrentWageCycle.GetWithTaxFormulas();

				c.CreateTaxFormulas3(1);
				c.Save();

				taxFormulae = CurrentWageCycle.GetSortedTaxFormulas3();
			}

			//// Tax Values
			double[] taxValues = new double[100];
            for (int i = 0; i < taxValues.Length; i++)
                taxValues[i] = 0;
            foreach (CEmployeeCycle cycle in empCycles)
			{
				for (int i = 7; i <= 39; i++)
				{
					double value = 0;
					value = cycle.TaxValues[i - 7];

					if (WithDiff && difEmpCycles != null)
					{
						// Only the first difference cycle with the same employee ID is added;
						// employees with no match add nothing.
						foreach (CEmployeeCycle difCycle in difEmpCycles)
						{
							if (difCycle.Employee.ID == cycle.Employee.ID)
							{
								double dif = difCycle.TaxValues[i - 7];
								value += dif;
								break;
							}
						}
					}

					taxValues[i] += value;
				}
			}

			// A formula whose PNo lies outside 7..39 gets 0, and a PNo of 100 or more throws.
			foreach (CTaxFormula3 formula in taxFormulae)
				formula.Amount = taxValues[formula.PNo];

			return taxFormulae.Cast<CTaxFormula3>().ToList();
		}

		/// <summary>
		/// Checks every employee and cycle for tax-file validity and reports which employee failed.
		/// </summary>
		private void ValidateEmployeeCycle(IList<CEmployeeCycle> xEmpCycles)
		{
			var ts = CTaxSummary.Get(CurrentWageDoc.ID);
			// A disabled tax summary skips every check, including the empty-list error.
			if (ts != null && ts.Disabled)
				return;
			CEmployeeCycle processedCycle = null;
			try
			{
				if (xEmpCycles == null || xEmpCycles.Count == 0)
					throw new CException("موردي يافت نشد");

				foreach (CEmployeeCycle cycle in xEmpCycles)
				{
					processedCycle = cycle;
					cycle.Employee.ValidateTax3();
					cycle.ValidateTax3();
				}
			}
			catch (Exception exc)
			{
				// processedCycle is null only when the list was empty, so the employee name is
				// appended only to per-employee failures.
				if (processedCycle == null)
					throw new CException(exc.Message);
				throw new CException(exc.Message + CalrenorOther.newline + processedCycle.EmployeeNoName);
			}
		}

		/// <summary>
		/// Builds two UTF-8 text files, one line per employee in each. The first holds identity and
		/// employment fields, and the second holds the SSN followed by codes and amounts.
		/// </summary>
		public Tuple<MemoryStream, MemoryStream> GetWageTaxFiles(IList<CEmployeeCycle> empCycles, IList<CEmployeeCycle> difEmpCycles, bool WithDiff)
		{
			List<string> _file3Bitem = new List<string>();
			List<string> _file3BValueitem = new List<string>();

			foreach (CEmployeeCycle cycle in empCycles)
			{
				// Foreign employees get "2" and others "1". Dates have their slashes removed, and
				// fields are joined with commas without quoting.
				string input = cycle.Employee.Foreign ? "2" : "1";
				input += "," + CustomTrim(cycle.Employee.SSN);
				input += "," + cycle.Employee.FName;
				input += "," + cycle.Employee.LName;
				input += "," + cycle.Employee.DadName;
				input += "," + cycle.Employee.BirthDate.Replace("/", "");

				input += "," + cycle.Employee.IdNo;
				input += "," + cycle.Employee.BirthPlace;
				input += "," + cycle.Employee.Degree.Index;
				input += "," + cycle.Employee.InsuranceTypeCode;
				input += "," + cycle.Employee.InsureNo;

				input += "," + cycle.Employee.InsuranceTypeTitle;
				input += "," + cycle.Employee.ExemptionType.Index;
				input += "," + cycle.Employee.CitizenshipCountry.Index;
				input += "," + cycle.Employee.ResidenceCountry.Index;
				input += "," + CustomTrim(cycle.Employee.PostalCode);

				input += "," + cycle.Employee.Address;
				input += "," + cycle.Employee.ServiceType2.Index;
				input += "," + cycle.EmployeeTitleText;
				input += "," + cycle.Employee.EmploymentType3.Index;
				input += "," + cycle.Employee.StartDate.Replace("/", "");
				// A blank end or retirement date still adds a comma, so every line has the same
				// number of columns.
				if (!CalrenorOther.Empty(cycle.Employee.EndDate))
					input += "," + cycle.Employee.EndDate.Replace("/", "");
				else
					input += ",";

				if (!CalrenorOther.Empty(cycle.Employee.RetirementDate))
					input += "," + cycle.Employee.RetirementDate.Replace("/", "");
				else
					input += ",";

				_file3Bitem.Add(input);

				// The second file uses the same CustomTrim on the SSN as the first, so lines in
				// the two files can be matched by it.
				string input2 = CustomTrim(cycle.Employee.SSN);
				//فرم محل پرداختی
				input2 += ",1";
				input2 += "," + cycle.Employee.WorkPlace2.Index;
				//فرم معافیت
				input2 += "," + cycle.Employee.Exception.Index;
				//فرم سازمان پرداخت کننده
				input2 += ",84";
				//فرم شماره ردیف سازمان
				input2 += ",1";
				//فرم مبالغ
				for (int i = 7; i <= 39; i++)
				{
					// Columns 9 and 11 carry the Furniture and Vehicle indexes instead of amounts;
					// the other columns follow the same sum-with-difference rule as
					// GetTaxFormula3ListForUcTaxFile3.
					if (i == 9)
						input2 += "," + cycle.Employee.Furniture.Index;
					else if (i == 11)
						input2 += "," + cycle.Employee.Vehicle.Index;
					else
					{
						double value = 0;
						value = cycle.TaxValues[i - 7];

						if (WithDiff && difEmpCycles != null)
						{
							foreach (CEmployeeCycle difCycle in difEmpCycles)
							{
								if (difCycle.Employee.ID == cycle.Employee.ID)
								{
									double dif = difCycle.TaxValues[i - 7];
									value += dif;
									break;
								}
							}
						}
						// Convert.ToInt64 rounds halves to even, e.g. 2.5 becomes 2 and 3.5
						// becomes 4.
						input2 += "," + Convert.ToInt64(value);


					}
				}





				_file3BValueitem.Add(input2);
			}

			// The caller owns both returned streams and must dispose them.
			MemoryStream stream1 = new MemoryStream();
			MemoryStream stream2 = new MemoryStream();

			// leaveOpen is true, so disposing the writer does not close stream1. Encoding.UTF8
			// also writes a byte order mark at the start.
			using (StreamWriter filebStream = new StreamWriter(stream1, Encoding.UTF8, 1024, true))
			{
				foreach (string outItem in _file3Bitem)
					filebStream.WriteLine(outItem);

				filebStream.Flush();
				// Each stream is rewound inside the using block; the writers leave the streams open
				// for the caller.
				stream1.Seek(0, System.IO.SeekOrigin.Begin);
			}

			using (StreamWriter fileBvStream = new StreamWriter(stream2, Encoding.UTF8, 1024, true))
			{
				foreach (string outItem in _file3BValueitem)
					fileBvStream.WriteLine(outItem);

				fileBvStream.Flush();
				stream2.Seek(0, System.IO.SeekOrigin.Begin);
			}

			return new Tuple<MemoryStream, MemoryStream>(stream1, stream2);
		}

		/// <summary>
		/// Writes a fixed-width field of xLen bytes after WinToIranSystem conversion, padded left
		/// by default or right when padr is set.
		/// </summary>
		private void addStringValue(List<byte> xBytes, string xField, string xValue, int xLen, bool padr)
		{
			if (xValue == null)
				xValue = "";
			else
				xValue = xValue.WinToIranSystem();
			if (padr)
				xValue = xValue.PadRight(xLen);
			else
				xValue = xValue.PadLeft(xLen);
			// Overlong values keep their rightmost xLen characters, e.g. "abcdef" in 4 becomes
			// "cdef".
			if (xValue.Length > xLen)
				xValue = xValue.Substring(xValue.Length - xLen, xLen);
			// The byte cast keeps only the low 8 bits of each char.
			foreach (char ch in xValue.ToCharArray())
				xBytes.Add((byte)ch);
		}
		private void addStringValue(List<byte> xBytes, string xField, string xValue, int xLen)
		{
			addStringValue(xBytes, xField, xValue, xLen, false);
		}

		/// <summary>
		/// Right-aligns the number in xLen characters.
		/// </summary>
		private void addNumberValue(List<byte> xBytes, string xField, long xValue, int xLen)
		{
			string str = xValue.ToString();
			str = str.PadLeft(xLen);
			// Unlike the string helpers, an overlong number keeps its leading digits, e.g. 123456
			// in 4 becomes "1234".
			if (str.Length > xLen)
				str = str.Substring(0, xLen);
			foreach (char ch in str.ToCharArray())
				xBytes.Add((byte)ch);
		}
		private void addLatinStringValue(List<byte> xBytes, string xField, string xValue, int xLen)
		{
			addLatinStringValue(xBytes, xField, xValue, xLen, false);
		}
		/// <summary>
		/// Works like addStringValue but without conversion, and an overlong value keeps its
		/// leftmost xLen characters.
		/// </summary>
		private void addLatinStringValue(List<byte> xBytes, string xField, string xValue, int xLen, bool padr)
		{
			if (xValue == null)
				xValue = "";

			if (padr)
				xValue = xValue.PadRight(xLen);
			else
				xValue = xValue.PadLeft(xLen);
			if (xValue.Length > xLen)
				xValue = xValue.Substring(0, xLen);
			foreach (char ch in xValue.ToCharArray())
				xBytes.Add((byte)ch);
		}

		/// <summary>
		/// Returns "" for empty input; otherwise it removes hyphens, underscores and spaces, e.g.
		/// "A-1_2 3" becomes "A123".
		/// </summary>
		private string CustomTrim(string st)
		{
			if (CalrenorOther.Empty(st))
			{
				return "";
			}
			else
			{
				return st.Replace("-", "").Replace("_", "").Replace(" ", "").Trim();
			}
		}
	}
}
