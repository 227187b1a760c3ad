/*
 * Serves the tax-book (TTMS) screens of the web layer. It builds filter forms for TTMS lists,
 * control reports and the tax review, and flattens TTMS records, contracts, rentals and control
 * rows into ViewModel dictionaries for the client. Deleting a TTMS takes two calls: DeleteTTMS
 * only reports what would be removed as a confirmation question, and DeleteTTMSContinue then
 * removes it. GetRptTaxReport runs the seasonal report through TTMSReport, can export it to an
 * .mdb file and mark items as reported, and appends control-report and error entries. Most
 * long-running methods wrap their work in a started Task so that it runs on the thread pool.
 */
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.TaxBook;
using Solvorio.TaxGov;
using Solvorio.Tree;
using Solvorio.Treasury;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using TaxCollectData;
using static Solvorio.TaxBook.TaxReview;
using IPerson = Solvorio.Kernel.IPerson;
using Newtonsoft.Json.Linq;
using NHibernate.Type;
using NHibernate.Util;
namespace Solvorio.WebData.Repositories
{
	/// <summary>
	/// Apart from GetRelatedKeyToFactory, the methods hold no per-instance state and call the
	/// static domain managers and CPersistable directly.
	/// </summary>
	public class TaxBookRepository : ITaxBookRepository
	{
		/// <summary>
		/// Asked first in GetRelatedKeyToFactory; a non-empty key from it ends the lookup.
		/// </summary>
		private readonly IKernelRepository _kernelRepository = null;
		/// <summary>
		/// Asked second in GetRelatedKeyToFactory, and only when the kernel repository returned an
		/// empty key.
		/// </summary>
		private readonly IPersonRepository _personRepository = null;
		public TaxBookRepository(IKernelRepository kernelRepository, IPersonRepository personRepository)
		{
			_kernelRepository = kernelRepository;
			_personRepository = personRepository;
		}
		/// <summary>
		/// Builds the side-view filter form for one TTMS list. It maps the list name to the TTMS
		/// class that AddTaxListSideView lays the form out for, and any unknown name falls back to
		/// CTTMSBase. The form is reset before its controls are built, and saved filter values are
		/// applied last so that they land on controls that already exist.
		/// </summary>
		public IFormFieldContainer GetTTMSList(string xTTMSType, ITreeFactory xCustomerFactory, ITreeFactory xVendorFactory, ViewModel xFiltersValue = null)
		{
			FormFieldCollection tmsFormFieldCollection = new FormFieldCollection();
			IFormFieldContainer rptControlFormFieldContainer = null;
			switch (xTTMSType)
			{
				case "PurchaseTTMSList":
					rptControlFormFieldContainer = tmsFormFieldCollection.AddTaxListSideView(xCustomerFactory, xVendorFactory, typeof(CTTMSPurchase)).Reset();
					break;

				case "SaleTTMSList":
					rptControlFormFieldContainer = tmsFormFieldCollection.AddTaxListSideView(xCustomerFactory, xVendorFactory, typeof(CTTMSSale)).Reset();
					break;

				case "RentTTMSList":
					rptControlFormFieldContainer = tmsFormFieldCollection.AddTaxListSideView(xCustomerFactory, xVendorFactory, typeof(CTTMSRent)).Reset();
					break;

				case "ImportTTMSList":
					rptControlFormFieldContainer = tmsFormFieldCollection.AddTaxListSideView(xCustomerFactory, xVendorFactory, typeof(CTTMSImport)).Reset();
					break;

				case "ExportTTMSList":
					rptControlFormFieldContainer = tmsFormFieldCollection.AddTaxListSideView(xCustomerFactory, xVendorFactory, typeof(CTTMSExport)).Reset();
					break;

				case "ContractOutTTMSList":
					rptControlFormFieldContainer = tmsFormFieldCollection.AddTaxListSideView(xCustomerFactory, xVendorFactory, typeof(CTTMSContractOut)).Reset();
					break;

				case "ContractInTTMSList":
					rptControlFormFieldContainer = tmsFormFieldCollection.AddTaxListSideView(xCustomerFactory, xVendorFactory, typeof(CTTMSContractIn)).Reset();
					break;

				default:
					rptControlFormFieldContainer = tmsFormFieldCollection.AddTaxListSideView(xCustomerFactory, xVendorFactory, typeof(CTTMSBase)).Reset();
					break;
			}
			// Null-conditional because Reset may hand back null; the later SetValues call has no
			// such guard.
			rptControlFormFieldContainer?.BuildControls();

			if (xFiltersValue != null)
				rptControlFormFieldContainer.SetValues(xFiltersValue);

			return rptControlFormFieldContainer;
		}
		/// <summary>
		/// First step of a TTMS delete: it works out which document lines would go with the TTMS
		/// and returns them as a "question" entry for the user to confirm. DeleteTTMSContinue makes
		/// the same branch choice and removes what was counted here. When the question comes back
		/// empty, no journal or receive/pay lines are linked to this TTMS.
		/// </summary>
		public async Task<ViewModel> DeleteTTMS(string xUrl, int xID)
		{
			Task<ViewModel> tsk = new Task<ViewModel>(() =>
			{
				// Each delete step opens its own database session, so nothing loaded here is
				// shared with DeleteTTMSContinue.
				DBSession dbs = new DBSession(false, true);
				string question;
				CGenericDoc genDoc;
				try
				{
					question = "";
					// Finds the generic document that owns a TTMS item with ID xID, through an
					// Exists sub-condition on CTTMSBase.GenericDoc. The TTMS itself is read from
					// genDoc.TTMSItems further down.
					genDoc = CPersistable.GetX<CGenericDoc>(dbs, Condition.Exists<CTTMSBase>("{0}.GenericDoc",
						Condition.MakeNumeric("{0}", xID, true), "{0}", ""));
					// In mini tax-book mode the generic document is deleted at once, with no
					// parent-document check and no confirmation; DeleteTTMSContinue returns null
					// in this mode.
					if (AppConfig.Instance(false).UseTaxBookMini == true)
					{
						genDoc.Delete(dbs);
						return new ViewModel() { { "question", question } };
					}
					// The parent document has to be loaded before its status and lines are read
					// below.
					genDoc.LoadParentDoc(dbs, true, true);
					// Only draft documents can lose a TTMS; any other status raises an exception
					// whose message holds the parent document's description.
					if (genDoc.DocStatus != EDocStatus.Draft)
						throw new Exception(((IDoc)genDoc.ParentDoc).DocDescription + " در وضعيت پيش نويس نمي باشد و امكان حذف وجود ندارد!");

					CTTMSBase tms = genDoc.TTMSItems?.FirstOrDefault(ti => ti.ID == xID);
					// This branch runs only when the journal also holds lines that belong to other
					// TTMS items. If every line belongs to this TTMS, the else branch below offers
					// to delete the whole journal instead.
					if (genDoc.ParentDoc is CJournal && (genDoc.ParentDoc as CJournal).Items.All(ji => ji.TTMS == tms) == false)
					{
						CJournal journal = (CJournal)genDoc.ParentDoc;
						// Counts the journal lines linked to this TTMS. For example, a journal
						// with 5 lines of which 2 point to this TTMS produces a question naming 2
						// lines.
						var items = journal.Items.Where(i => i.TTMS == tms).ToList();
						if (items?.Count > 0)
							question = $"با حذف اين ايتم تعداد {items.Count} سطر از {((IDoc)genDoc.ParentDoc).DocDescription} نيز حذف خواهد شد،آيا حذف انجام شود؟";

					}
					else if (genDoc.ParentDoc is CRcvPay && !((genDoc.ParentDoc as CRcvPay).RcvSbjItems.All(i => i.SubjDoc == tms) && (genDoc.ParentDoc as CRcvPay).PaySbjItems.All(i => i.SubjDoc == tms)))
					{
						CRcvPay rcvPay = (CRcvPay)genDoc.ParentDoc;
						var rcvItems = rcvPay.RcvSbjItems.Where(i => i.SubjDoc == tms).ToList();
						var payItems = rcvPay.PaySbjItems.Where(i => i.SubjDoc == tms).ToList();
						// Receive and pay lines are added together; for example, 1 receive line
						// and 2 pay lines give a count of 3.
						int itemCnt = rcvItems.Count + payItems.Count;
						if (itemCnt > 0)
							question = $"با حذف اين ايتم تعداد {(itemCnt)} سطر از {((IDoc)genDoc.ParentDoc).DocDescription} نيز حذف خواهد شد،آيا حذف انجام شود؟";
					}
					else
					{
						// The parent document is entirely about this TTMS, so the question warns
						// that the whole parent document will be deleted with it.
						question = "با حذف اين ايتم " + ((IDoc)genDoc.ParentDoc).DocDescription + " نيز حذف مي شود. آيا حذف انجام شود؟";
					}

					return new ViewModel() { { "question", question } };
				}
				catch (Exception ex)
				{
					dbs?.Rollback();
					throw new Exception(ex.Message);
				}
				finally
				{
					dbs.Commit();
					dbs.Close();
				}
			});
			// A Task built with its constructor does not run until Start is called; Start
			// schedules it on the default scheduler.
			tsk.Start();
			return await tsk; ;
		}

		/// <summary>
		/// Second step of a TTMS delete, called after the user confirms the question from
		/// DeleteTTMS. It redoes the same lookup and branch test, then either removes only the
		/// linked lines and the TTMS from a shared journal or receive/pay document, or deletes the
		/// parent document as a whole. It returns a "result" entry on success and null in mini
		/// mode.
		/// </summary>
		public async Task<ViewModel> DeleteTTMSContinue(string xUrl, int xID)
		{
			if (AppConfig.Instance(false).UseTaxBookMini == true)
				return null;
			Task<ViewModel> tsk = new Task<ViewModel>(() =>
			{
				DBSession dbs = new DBSession(false, true);
				try
				{
					CGenericDoc genDoc = CPersistable.GetX<CGenericDoc>(dbs, Condition.Exists<CTTMSBase>("{0}.GenericDoc",
						Condition.MakeNumeric("{0}", xID, true), "{0}", ""));
					genDoc.LoadParentDoc(dbs, true, true);
					CTTMSBase tms = genDoc.TTMSItems?.FirstOrDefault(ti => ti.ID == xID);
					if (genDoc.ParentDoc is CJournal && (genDoc.ParentDoc as CJournal).Items.All(ji => ji.TTMS == tms) == false)
					{
						CJournal journal = (CJournal)genDoc.ParentDoc;
						// ToList is taken before filtering so that RemoveItem does not change the
						// collection while it is being enumerated.
						var items = journal.Items.ToList().Where(i => i.TTMS == tms).ToList();
						// Each linked journal line is removed through the journal's own
						// RemoveItem, and then the TTMS is detached from the journal's generic
						// document before one Save writes all of it.
						items.ForEach(i => journal.RemoveItem(i, true));
						journal.GenericDoc.TTMSItems.Remove(tms);
						journal.Save(dbs);
					}
					else if (genDoc.ParentDoc is CRcvPay && !((genDoc.ParentDoc as CRcvPay).RcvSbjItems.All(i => i.SubjDoc == tms) && (genDoc.ParentDoc as CRcvPay).PaySbjItems.All(i => i.SubjDoc == tms)))
					{
						CRcvPay rcvPay = (CRcvPay)genDoc.ParentDoc;
						var rcvItems = rcvPay.RcvSbjItems.Where(i => i.SubjDoc == tms).ToList();
						var payItems = rcvPay.PaySbjItems.Where(i => i.SubjDoc == tms).ToList();
						int itemCnt = rcvItems.Count + payItems.Count;
						// The matching lines were gathered into lists first, so removing them from
						// the live collections does not disturb the enumeration.
						rcvItems.ForEach(c => rcvPay.RcvSbjItems.Remove(c));
						payItems.ForEach(c => rcvPay.PaySbjItems.Remove(c));
						rcvPay.GenericDoc.TTMSItems.Remove(tms);
						rcvPay.Save(dbs);
					}
					else
					{
						((IPersistable)genDoc.ParentDoc).Delete(dbs);
					}

					return new ViewModel() { { "result", "حذف شد" } };
				}
				catch (Exception ex)
				{
					dbs?.Rollback();
					throw new Exception(ex.Message);
				}
				finally
				{
					dbs.Commit();
					dbs.Close();
				}
			});
			tsk.Start();
			return await tsk; ;
		}
		/// <summary>
		/// Flattens one TTMS record into the field set its report grid expects. The branch is
		/// chosen by comparing ClassName with the full name of each TTMS class. Sale and purchase
		/// share one layout, as do the contract types and import/export; rent and estate activity
		/// each have their own. A record whose class matches none of them yields an empty
		/// ViewModel.
		/// </summary>
		public ViewModel ConvertTTMSToViewModel(CTTMSBase xTTmsBase)
		{
			ViewModel vm = new ViewModel();
			if (xTTmsBase.ClassName == typeof(CTTMSSale).FullName || xTTmsBase.ClassName == typeof(CTTMSPurchase).FullName)
			{
				vm = new ViewModel
				{
					{ "ID", xTTmsBase.ID },
					{ "DocNo", xTTmsBase.DocNo },
					{ "DocDate", xTTmsBase.DocDate },
					{ "DocID", xTTmsBase.DocID },
					{ "CreatorName", xTTmsBase.CreatorName },
					{ "BillDate", xTTmsBase.BillDate },
					{ "BillNo", xTTmsBase.BillNo },
					{ "PersonName", xTTmsBase.PersonName },
					{ "PersonSSN", xTTmsBase.PersonSSN },
					{ "PersonEconomicalCode", xTTmsBase.PersonEconomicalCode },
					{ "TTMSGoodTitle", xTTmsBase.TTMSGoodTitle },
					{ "Comment", xTTmsBase.Comment },
					{ "Amount", xTTmsBase.Amount },
					{ "AmountOfDiscount", xTTmsBase.AmountOfDiscount },
					{ "PayTaxToll", xTTmsBase.PayTaxToll },
					{ "Tax", xTTmsBase.Tax },
					{ "Toll", xTTmsBase.Toll },
					{ "OtherToll", xTTmsBase.OtherToll },
					{ "Total", xTTmsBase.Total },
					{ "ErrorText", xTTmsBase.ErrorText }
				};
			}
			else if (xTTmsBase.ClassName == typeof(CTTMSContractIn).FullName
				|| xTTmsBase.ClassName == typeof(CTTMSContract).FullName
				|| xTTmsBase.ClassName == typeof(CTTMSContractOut).FullName)
			{
				// Contract-out is checked by runtime type, and every other class name in this
				// branch is read as contract-in. The ?? defaults of "" and 0 cover a subtype field
				// that is null.
				var isOut = xTTmsBase is CTTMSContractOut;
				CTTMSContractOut ttmsContractOut = null;
				CTTMSContractIn ttmsContractIn = null;
				if (isOut)
					ttmsContractOut = (CTTMSContractOut)xTTmsBase;
				else
					ttmsContractIn = (CTTMSContractIn)xTTmsBase;
				var contractTitle = isOut ? ttmsContractOut?.ContractTitle ?? "" : ttmsContractIn?.ContractTitle ?? "";
				var confirmedBillAmount = isOut ? ttmsContractOut?.ConfimedBillAmount ?? 0 : ttmsContractIn?.ConfimedBillAmount ?? 0;
				var confirmedPureBillAmount = isOut ? ttmsContractOut?.ConfimedPureBillAmount ?? 0 : ttmsContractIn?.ConfimedPureBillAmount ?? 0;
				var deductible = isOut ? ttmsContractOut?.Deductible ?? 0 : ttmsContractIn?.Deductible ?? 0;
				vm = new ViewModel
				{
					{ "ID", xTTmsBase.ID },
					{ "DocNo", xTTmsBase.DocNo },
					{ "DocID", xTTmsBase.DocID },
					{ "DocDate", xTTmsBase.DocDate },
					{ "CreatorName", xTTmsBase.CreatorName },
					{ "BillDate", xTTmsBase.BillDate },
					{ "BillNo", xTTmsBase.BillNo },
					{ "ContractTitle", contractTitle },
					{ "ConfimedBillAmount", confirmedBillAmount },
					{ "ConfimedPureBillAmount", confirmedPureBillAmount },
					{ "Deductible", deductible },
					{ "PayTaxToll", xTTmsBase.PayTaxToll },
					{ "Tax", xTTmsBase.Tax },
					{ "Toll", xTTmsBase.Toll },
					{ "OtherToll", xTTmsBase.OtherToll },
					{ "ErrorText", xTTmsBase.ErrorText }
				};
			}
			else if (xTTmsBase.ClassName == typeof(CTTMSExport).FullName
				|| xTTmsBase.ClassName == typeof(CTTMSImport).FullName)
			{
				// Same pattern as the contract branch: export is tested by runtime type, and
				// anything else in this branch is cast to CTTMSImport.
				var isExport = xTTmsBase is CTTMSExport;
				CTTMSImport ttmsImport = null;
				CTTMSExport ttmsExport = null;
				if (isExport)
					ttmsExport = (CTTMSExport)xTTmsBase;
				else
					ttmsImport = (CTTMSImport)xTTmsBase;
				var countryTitle = isExport ? ttmsExport?.CountryTitle ?? "" : ttmsImport?.CountryTitle ?? "";
				var amountAccordingOffice = isExport ? ttmsExport?.AmountAccordingOffice ?? 0 : ttmsImport?.AmountAccordingOffice ?? 0;
				var amountAccordingOfficeCurrency = isExport ? ttmsExport?.AmountAccordingOfficeCurrency ?? 0 : ttmsImport?.AmountAccordingOfficeCurrency ?? 0;
				vm = new ViewModel
				{
					{ "ID", xTTmsBase.ID },
					{ "DocNo", xTTmsBase.DocNo },
					{ "DocID", xTTmsBase.DocID },
					{ "DocDate", xTTmsBase.DocDate },
					{ "CreatorName", xTTmsBase.CreatorName },
					{ "BillDate", xTTmsBase.BillDate },
					{ "BillNo", xTTmsBase.BillNo },
					{ "PersonName", xTTmsBase.PersonName },
					{ "TTMSGoodTitle", xTTmsBase.TTMSGoodTitle },
					{ "CountryTitle", countryTitle },
					{ "AmountAccordingOffice", amountAccordingOffice },
					{ "AmountAccordingOfficeCurrency", amountAccordingOfficeCurrency },
					{ "CurrencyTitle", CurrencyUtility.CurrencyTitle(xTTmsBase) },
					{ "PayTaxToll", xTTmsBase.PayTaxToll },
					{ "Tax", xTTmsBase.Tax },
					{ "Toll", xTTmsBase.Toll },
					{ "OtherToll", xTTmsBase.OtherToll },
					{ "ErrorText", xTTmsBase.ErrorText }
				};
			}
			else if (xTTmsBase.ClassName == typeof(CTTMSRent).FullName)
			{
				var ttmsRent = (CTTMSRent)xTTmsBase;
				vm = new ViewModel
				{
					{ "ID", xTTmsBase.ID },
					{ "DocNo", xTTmsBase.DocNo },
					{ "DocID", xTTmsBase.DocID },
					{ "DocDate", xTTmsBase.DocDate },
					{ "CreatorName", xTTmsBase.CreatorName },
					{ "ContractNo", ttmsRent.ContractNo },
					{ "ContractDate", ttmsRent.ContractDate },
					{ "ContractTypeTitle", ttmsRent.ContractTypeTitle },
					{ "PersonName", xTTmsBase.PersonName },
					{ "RentSideTypeTitle", ttmsRent.RentSideTypeTitle },
					{ "PaymentSubjectTitle", ttmsRent.PaymentSubjectTitle },
					{ "Amount", xTTmsBase.Amount },
					{ "AmountOfDiscount", xTTmsBase.AmountOfDiscount },
					{ "PayTaxToll", xTTmsBase.PayTaxToll },
					{ "Tax", xTTmsBase.Tax },
					{ "ErrorText", xTTmsBase.ErrorText },
					{ "Toll", xTTmsBase.Toll },
					{ "OtherToll", xTTmsBase.OtherToll }
				};
			}
			else if (xTTmsBase.ClassName == typeof(CTTMSEstateActivity).FullName)
			{
				var ttmsEstate = (CTTMSEstateActivity)xTTmsBase;
				vm = new ViewModel
				{
					{ "ID", xTTmsBase.ID },
					{ "DocNo", xTTmsBase.DocNo },
					{ "DocID", xTTmsBase.DocID },
					{ "DocDate", xTTmsBase.DocDate },
					{ "CreatorName", xTTmsBase.CreatorName },
					{ "ContractNo", ttmsEstate.ContractNo },
					{ "ContractDate", ttmsEstate.ContractDate },
					{ "ContractTypeTitle", ttmsEstate.ContractTypeTitle },
					{ "PersonName", xTTmsBase.PersonName },
					{ "Address", ttmsEstate.Address },
					{ "Amount", xTTmsBase.Amount },
					{ "ErrorText", xTTmsBase.ErrorText }
				};
			}
			return vm;
		}
		/// <summary>
		/// Maps a URL to the TTMS class whose name it contains, testing substrings in a fixed
		/// order. "Rental" is tested before "Rent", because a URL containing "Rental" also contains
		/// "Rent" and would otherwise map to CTTMSRent. An empty URL or one that matches nothing
		/// gives CTTMSBase.
		/// </summary>
		public Type GetTTMSBaseTypeFromURL(string xUrl)
		{
			if (CalrenorOther.Empty(xUrl))
				return typeof(CTTMSBase);
			else if (xUrl.Contains("Purchase"))
				return typeof(CTTMSPurchase);
			else if (xUrl.Contains("Sale"))
				return typeof(CTTMSSale);
			else if (xUrl.Contains("Rental"))
				return typeof(CTTMSRental);
			else if (xUrl.Contains("Rent"))
				return typeof(CTTMSRent);
			else if (xUrl.Contains("Import"))
				return typeof(CTTMSImport);
			else if (xUrl.Contains("ContractOut"))
				return typeof(CTTMSContractOut);
			else if (xUrl.Contains("Export"))
				return typeof(CTTMSExport);
			else if (xUrl.Contains("ContractIn"))
				return typeof(CTTMSContractIn);
			else
				return typeof(CTTMSBase);
		}

		/// <summary>
		/// Uses the same substring mapping as GetTTMSBaseTypeFromURL but has no "Rental" case, so a
		/// URL containing "Rental" resolves to CTTMSRent here. An empty URL returns CTTMSBase
		/// straight away.
		/// </summary>
		public Type GetTTMsTypeFromURL(string xUrl, TTMSReport xttmsReport)
		{
			var baseType = typeof(CTTMSBase);
			if (CalrenorOther.Empty(xUrl))
			{
				return baseType;
			}
			else
			{
				if (xUrl.Contains("Purchase"))
					baseType = typeof(CTTMSPurchase);
				else if (xUrl.Contains("Sale"))
					baseType = typeof(CTTMSSale);
				else if (xUrl.Contains("Rent"))
					baseType = typeof(CTTMSRent);
				else if (xUrl.Contains("Import"))
					baseType = typeof(CTTMSImport);
				else if (xUrl.Contains("ContractOut"))
					baseType = typeof(CTTMSContractOut);
				else if (xUrl.Contains("Export"))
					baseType = typeof(CTTMSExport);
				else if (xUrl.Contains("ContractIn"))
					baseType = typeof(CTTMSContractIn);
				return baseType;
			}

		}
		/// <summary>
		/// Lists the TTMS contracts of one contract type, newest ID first. A projection query with
		/// left joins pulls the person, account and project columns, so contracts without them
		/// still appear with null fields. Each flat row is then regrouped into nested PersonSide,
		/// Project and ContractAccount objects for lookup controls.
		/// </summary>
		public async Task<IList<ViewModel>> GetTTMSContractList(ETTMSContractType xType)
		{
			Task<IList<ViewModel>> tsk = new Task<IList<ViewModel>>(() =>
			{
				// Condition.Merge is given one condition here; the order-by clause is appended to
				// the merged string in the query below.
				var condition = Condition.Merge(
								Condition.MakeNumeric("{0}.ContractType", (int)xType, true));
				IList<ViewModel> ttmsContractList = CPersistable.GetList<ViewModel, CTTMSContract>(new QueryParam
				{
					Select = @"{0}.Title As Title,{0}.ContractDate As ContractDate,{0}.Amount as ContractAmount,{0}.ContractNo As ContractNo,
                              person.Name As PersonName,person.ID As PersonID,{0}.ID As ID,
                              acc.ID As AccountID, acc.Name As AccountName, acc.TTMSChapterType As AccountTTMSChapterType, acc.Code As AccountCode,
                              acc.HasSubSb As AccountHasSubSb, acc.HasCenter As AccountHasCenter, acc.HasProject As AccountHasProject, acc.HasMultiCurrency As AccountHasMultiCurrency,
                              project.ID As ProjectID, project.Name As ProjectName, project.Code As ProjectCode, {0}.PerformancePercent as PerformancePercent,
                              {0}.InsurePercent as InsurePercent",
					Join = @"left join {0}.PersonSide person left join {0}.ContractAccount acc left join {0}.Project as project",
					Condition = condition + " Order By {0}.ID Desc"
				}, false)?.Select(vm => new ViewModel
				{
					{ "ID", vm["ID"] },
					{ "Title", vm["Title"] },
					{ "ContractDate", vm["ContractDate"] },
					{ "ContractAmount", vm["ContractAmount"] },
					{ "PerformancePercent", vm["PerformancePercent"] },
					{ "InsurePercent", vm["InsurePercent"] },
					{ "ContractNo", vm["ContractNo"] },
					{ "PersonName", vm["PersonName"] },
					{
						"PersonSide", new ViewModel
						{
							{ "Name", vm["PersonName"] },
							{ "ID", vm["PersonID"] }
						}
					},
					{
						"Project", CKernelMgr.Instance().UseProject
						? new ViewModel
						{
							{ "ID", vm["ProjectID"] },
							{ "Name", vm["ProjectName"] },
							{ "Code", vm["ProjectCode"] },
							{ "CodeName", Convert.ToInt32($"{vm["ProjectCode"] ?? 0}") <= 0 ? vm["ProjectName"] : $"{vm["ProjectCode"]} \u200F {vm["ProjectName"]}" },
							{ "IsLeaf", true }
						}
						: null
					},
					{
						"ContractAccount", new ViewModel
						{
							{ "ID", vm["AccountID"] },
							{ "TTMSChapterType", vm["AccountTTMSChapterType"] },
							{ "Code", vm["AccountCode"] },
							{ "CodeName", Convert.ToInt32($"{vm["AccountCode"] ?? 0}") <= 0 ? vm["AccountName"] : $"{vm["AccountCode"]} \u200F {vm["AccountName"]}" },
							{ "IsLeaf", true },
							{ "HasSubSb", vm["AccountHasSubSb"] },
							{ "HasCenter", vm["AccountHasCenter"] },
							{ "HasProject", vm["AccountHasProject"] },
							{ "HasMultiCurrency", vm["AccountHasMultiCurrency"] },


						}
					}
				}).ToList();
				return ttmsContractList;
			});
			tsk.Start();
			return await tsk;
		}

		/// <summary>
		/// An ID of 0 returns a new, unsaved contract of the requested type; any other ID is loaded
		/// from the store.
		/// </summary>
		public async Task<CTTMSContract> GetTTMSContract(ETTMSContractType xType, int xID = 0)
		{
			return xID == 0 ? CTTMSContract.New(xType) : await CPersistable.GetXAsync<CTTMSContract>(xID);
		}

		/// <summary>
		/// Loads the contract on the calling thread and returns false when it does not exist; only
		/// the Delete call runs inside the started task.
		/// </summary>
		public async Task<bool> DeleteTTMSContract(int xID)
		{
			CTTMSContract ttmsContract = CPersistable.Get<CTTMSContract>(xID);
			if (ttmsContract == null)
				return false;
			Task<bool> tsk = new Task<bool>(() =>
			{
				ttmsContract?.Delete();
				return true;
			});
			tsk.Start();
			return await tsk;
		}
		/// <summary>
		/// "ContractIn" is tested first, and any kind containing neither name falls back to
		/// ContractIn.
		/// </summary>
		public ETTMSContractType GetTTMSContractTypeByTTMSKind(string xTTMSKind)
		{
			if (xTTMSKind.Contains("ContractIn"))
				return ETTMSContractType.ContractIn;
			else if (xTTMSKind.Contains("ContractOut"))
				return ETTMSContractType.ContractOut;
			else
				return ETTMSContractType.ContractIn;
		}
		/// <summary>
		/// Reads the province list from the person manager on a thread-pool task; xBaseDirectory is
		/// handed on to it unchanged.
		/// </summary>
		public async Task<IList<string>> GetTTMSState(string xBaseDirectory = "")
		{
			Task<IList<string>> tsk = new Task<IList<string>>(() =>
			{
				return CPersonMgr.GetTTMSOstanList(true, xBaseDirectory);
			});
			tsk.Start();
			return await tsk;
		}

		public async Task<IList<string>> GetTTMSCity(string xState, string xBaseDirectory = "")
		{
			Task<IList<string>> tsk = new Task<IList<string>>(() =>
			{
				return CPersonMgr.GetTTMSOstanList(true, xBaseDirectory);
			});
			tsk.Start();
			return await tsk;
		}
		/// <summary>
		/// Lists all TTMS rental contracts with their person and two accounts. The query selects
		/// the joined account entities as whole objects, so each row's "RentDepositAccount" and
		/// "RentAccount" values are cast back to CAccount. Enum fields are sent both as raw values
		/// and as description titles for display.
		/// </summary>
		public async Task<IList<ViewModel>> GetTTMSTTMSRentalList()
		{
			IList<ViewModel> ttmsRentalList = (await CPersistable.GetListAsync<ViewModel, CTTMSRental>(new QueryParam
			{
				Select = @"{0}.ContractType As ContractType,{0}.ContractDate As ContractDate,{0}.ContractNo As ContractNo
                            ,person.Name As PersonName,person.ID As PersonID,{0}.Comment As Comment,{0}.KarbariType As KarbariType
                            ,{0}.RentSideType As RentSideType,{0}.ID As ID,{0}.RentAmount As RentAmount,{0}.Deposit As Deposit
                            ,rentDepositAccount As RentDepositAccount, rentAccount As RentAccount",
				Join = @" left join {0}.Person person left join {0}.RentDepositAccount rentDepositAccount left join {0}.RentAccount rentAccount"

			}, false))?.Select(vm =>
			{
				var rentDepositAccount = (vm["RentDepositAccount"] as CAccount);
				var rentAccount = (vm["RentAccount"] as CAccount);
				return new ViewModel
				{
					{ "ID", vm["ID"] },
					{ "ContractDate", vm["ContractDate"] },
					{ "ContractNo", vm["ContractNo"] },
					{ "PersonName", vm["PersonName"] },
					{ "RentAmount", vm["RentAmount"] },
					{ "Deposit", vm["Deposit"] },
					{
						"Person", new ViewModel
						{
							{ "Name", vm["PersonName"] },
							{ "ID", vm["PersonID"] }
						}
					},
					{ "Comment", vm["Comment"] },
					{ "ContractTypeTitle", CalrenorOther.GetEnumDescription(typeof(ECTTMSRentContractType), vm["ContractType"]) },
					{ "RentSideTypeTitle", CalrenorOther.GetEnumDescription(typeof(ECTTMSRentSideType), vm["RentSideType"]) },
					{ "KarbariTypeTitle", CalrenorOther.GetEnumDescription(typeof(ECTTMSRentKarbariType), vm["KarbariType"]) },
					{ "KarbariType", vm["KarbariType"]},
					{ "RentSideType", vm["RentSideType"]},

					{
						"RentDepositAccount", rentDepositAccount is CAccount
							 ? new ViewModel
							 {
								{ "ID", rentDepositAccount.ID },
								{ "Code", rentDepositAccount.Code.ToString() },
								{"CodeName", rentDepositAccount.AccountCodeName },
								{ "IsLeaf", rentDepositAccount != null ? rentDepositAccount.IsLeaf : false },
								{ "HasSubSb", rentDepositAccount?.HasSubSb ?? false },
								{ "HasCenter", rentDepositAccount?.HasCenter ?? false },
								{ "HasProject", rentDepositAccount?.HasProject ?? false },
								{ "HasMultiCurrency", rentDepositAccount?.HasMultiCurrency ?? false },
							 }
							 : null
					},
					{
						"RentAccount", rentAccount is CAccount
						? new ViewModel
						{
							{ "ID", rentAccount.ID },
							{ "Code", rentAccount.Code.ToString() },
							{"CodeName", rentAccount.AccountCodeName },
							{ "IsLeaf", rentAccount != null ? rentAccount.IsLeaf : false },
							{ "HasSubSb", rentAccount?.HasSubSb ?? false },
							{ "HasCenter", rentAccount?.HasCenter ?? false },
							{ "HasProject", rentAccount?.HasProject ?? false },
							{ "HasMultiCurrency", rentAccount?.HasMultiCurrency ?? false }
						}
						: null
					}

				};

			}).ToList();
			return ttmsRentalList;
		}

		/// <summary>
		/// Like DeleteTTMSContract: a missing rental returns false before any task is created, and
		/// otherwise the delete runs on a thread-pool task.
		/// </summary>
		public async Task<bool> DeleteTTMSRental(int xID)
		{
			CTTMSRental ttmsRental = CPersistable.Get<CTTMSRental>(xID);
			if (ttmsRental == null)
				return false;
			Task<bool> tsk = new Task<bool>(() =>
			{
				ttmsRental?.Delete();
				return true;
			});
			tsk.Start();
			return await tsk;
		}

		/// <summary>
		/// An ID of 0 gives a new rental from CTTMSRental.NewTTMS; otherwise the rental is loaded
		/// asynchronously.
		/// </summary>
		public async Task<CTTMSRental> GetTTMSRental(int xID = 0)
		{
			return xID == 0 ? CTTMSRental.NewTTMS() : await CPersistable.GetXAsync<CTTMSRental>(xID);
		}
		/// <summary>
		/// Finds the single person linked to a sub-ledger (SubSb) for a TTMS chapter, so that a
		/// person can be filled in from the chosen account. Sale and export search customers,
		/// purchase and import search vendors, and estate searches all persons. It returns null
		/// when matching is switched off in the book manager, when xSubSbID is 0, when the SubSb
		/// does not exist, for any other chapter, and when zero or several persons match.
		/// </summary>
		public async Task<IPerson> GetTTMSPerson(ETTMSChapter xChapterType, int xSubSbID)
		{
			if (CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb == true || xSubSbID == 0)
				return null;
			var subsb = await CPersistable.GetAsync<CSubSb>(xSubSbID);
			if (subsb == null)
				return null;
			IList<IPerson> personList = null;
			if (xChapterType == ETTMSChapter.Sale || xChapterType == ETTMSChapter.Export)
				personList = AbstractTreeFactory<IPersonNode, IPerson>.GetFactory<ICustomer>()
																	 .GetBizList($"{{0}}.SubSb={subsb.ID}", true)
																			.Cast<IPerson>().ToList();
			else if (xChapterType == ETTMSChapter.Purchase || xChapterType == ETTMSChapter.Import)
				personList = AbstractTreeFactory<IPersonNode, IPerson>.GetFactory<IVendor>()
															.GetBizList($"{{0}}.SubSb={subsb.ID}", true)
																				.Cast<IPerson>().ToList();

			else if (xChapterType == ETTMSChapter.Estate)
				personList = CPersistable.GetList<IPerson>($"{{0}}.SubSb={subsb.ID}", false);
			// Two customers on the same SubSb count as ambiguous and give null, not the first
			// match.
			return personList?.Count == 1 ? personList?.First() : null;
		}
		/// گزارشات دفتر مخصوص فروش و خرید و مالیاتی
		public IFormFieldContainer GetRptControlTTMS(string xReportName, ViewModel xFiltersValue = null)
		{
			FormFieldCollection RptControlTTMSFormFieldCollection = new FormFieldCollection();
			bool isControlJournalItemNoTTMS = false;
			bool isControlJournalItemHasNoTTMS = false;
			bool isControlPersonVsSubSb = false;
			bool isControlTaxToll = false;

			switch (xReportName)
			{
				case "ControlJournalItemHasNoTTMS":
					isControlJournalItemHasNoTTMS = true;
					break;
				case "ControlJournalItemNoTTMS":
					isControlJournalItemNoTTMS = true;
					break;
				case "ControlPersonVsSubSb":
					isControlPersonVsSubSb = true;
					break;
				case "ControlTaxToll":
					isControlTaxToll = true;
					break;

			}

			// At most one flag is true, since the switch sets only the one that matches
			// xReportName.
			var rptControlFormFieldContainer = (isControlJournalItemNoTTMS || isControlJournalItemHasNoTTMS || isControlPersonVsSubSb) ?

					RptControlTTMSFormFieldCollection.AddRptControlJournalItemSideView(isControlJournalItemNoTTMS, isControlJournalItemHasNoTTMS, isControlPersonVsSubSb) : isControlTaxToll ?

					RptControlTTMSFormFieldCollection.AddRptControlDocTTMSSideView() : null;

			if (rptControlFormFieldContainer == null)
				return null;
			rptControlFormFieldContainer.Reset()?.BuildControls();
			if (xFiltersValue != null)
				rptControlFormFieldContainer.SetValues(xFiltersValue);
			return rptControlFormFieldContainer;
		}

		/// <summary>
		/// Lists TTMS records with defence/control errors in a date range, adding the owning
		/// document's status title and comments. The null arguments leave TTMSReport's other
		/// filters unset; xChapter is passed through as an int.
		/// </summary>
		public async Task<IList<ViewModel>> GetRptControlDefendTTMSList(string xFromDate, string xToDate, int xChapter = 0, string xBaseDirectory = "")
		{
			var ttmsBaseList = TTMSReport.GetControlDefendTTMS(xFromDate, xToDate, null, null, null, null, null, xChapter);
			IList<ViewModel> ttmsList = ttmsBaseList?.Select(ttms => new ViewModel
			{
				{ "DocStatusTitle", CalrenorOther.GetEnumDescription(typeof(EDocStatus), ttms.GenericDoc.DocStatus) },
				{ "DocDate", ttms.DocDate },
				{ "Comments", ttms.GenericDoc.Comments },
				{ "DocNo", ttms.DocNo },
				{ "TTMSChapterTitle", ttms.TTMSChapterTitle },
				{ "ErrorText", ttms.ErrorText }
			}).ToList();
			return ttmsList;
		}
		/// <summary>
		/// When xCheckAllPerson is true every person is checked through GetControlPerson, and the
		/// dates, chapter and person IDs are ignored. Otherwise only persons used in TTMS records
		/// within the dates are checked, with -1 cast to EPersonType as the person type. Each
		/// result is flattened by GetControlPersonInTTMSViewModel.
		/// </summary>
		public async Task<IList<ViewModel>> GetRptControlPerson(string xFromDate, string xToDate, bool xCheckAllPerson = false, string xPersonIDs = "", bool xIsAggregateSmallAmounts = false,
																int xChapter = 0, string xBaseDirectory = "")
		{
			var personBaseList = xCheckAllPerson == true ? TTMSReport.GetControlPerson(xBaseDirectory)

														   : TTMSReport.GetControlPersonInTTMS(xFromDate, xToDate, xChapter, xIsAggregateSmallAmounts, xPersonIDs
																						, unchecked((EPersonType)(-1)), null, xBaseDirectory);
			return personBaseList?.Select(ttms => GetControlPersonInTTMSViewModel(ttms))?.ToList();
		}
		/// <summary>
		/// xChapter is cast straight to ETTMSChapter, so 0 is passed as the zero value of that
		/// enum.
		/// </summary>
		public async Task<IList<ViewModel>> GetRptControlDetectList(string xFromDate, string xToDate, int xChapter = 0, string xBaseDirectory = "")
		{
			var detectBaseList = TTMSReport.GetControlTTMS(xFromDate, xToDate, (ETTMSChapter)xChapter, xBaseDirectory);
			IList<ViewModel> ttmsList = detectBaseList?.Select(ttms => new ViewModel
			{
				{ "DocDate", ttms.DocDate },
				{ "DocNo", ttms.DocNo },
				{ "TTMSChapterTitle", ttms.TTMSChapterTitle },
				{ "ErrorText", ttms.ErrorText }
			}).ToList();
			return ttmsList;
		}
		/// <summary>
		/// Runs the seasonal TTMS report and returns a list of ViewModels, each tagged by
		/// "TTMSName": one entry per chapter with data when exporting, then any control-report
		/// entries for errors the report flagged, an optional "ErrorMessage" entry, and always a
		/// final "FileName" entry. The ttmsReport object built here carries the error flags,
		/// chapter bitmask and info messages that RptTTMS sets and the later steps read.
		/// </summary>
		public async Task<IList<ViewModel>> GetRptTaxReport(string xFYear = null, int xTTMSSeasons = 0, ETTMSChapter[] xTTMSChapter = null, string xPersonIDs = "", string xFilePath = "", int xDocStatus = 0, EPersonType xPersonType = 0, bool xPersonHasTaxGov = false,
															bool xNoZeroOnly = false, bool xOnlyNotReported = false, bool xExportTTMS = false, bool xMarkAsReported = false, bool xIsNotAggregateLargeAmounts = false,
															bool xIsAggregateByPerson = false, bool xIsAggregateSmallAmounts = false, bool xApartByRentType = false, bool xReplaceExistFile = false, string xBaseDirectory = "",
															bool xHasSaleInFile = false, bool xHasPurchaseInFile = false, bool xHasRentInFile = false, bool xHasImportInFile = false, bool xHasExportInFile = false, bool xHasEstateInFile = false, bool xHasContractInInFile = false, bool xHasContractOutInFile = false)
		{
			// The season picks a three-month window: season 2 starts 3 months after the first day
			// of xFYear, and the end is one day before the date 3 months after the start, so the
			// window covers exactly three months.
			var startDate = CalrenorDateTime.AddMonth(xFYear + "/01/01", (xTTMSSeasons - 1) * 3);
			var endDate = CalrenorDateTime.AddDay(CalrenorDateTime.AddMonth(startDate, 3), -1);

			FileInfo accessFile = null;
			if (xExportTTMS)
			{
				// The file name uses the first and third month numbers of the season; if
				// ToYearMonthNumber gives N for the start, the file is TTMS_N-(N+2).mdb in
				// xFilePath. CheckFileExistForTaxReport builds the same name.
				var path = $"TTMS_{CalrenorDateTime.ToYearMonthNumber(startDate)}-{CalrenorDateTime.ToYearMonthNumber(startDate) + 2}.mdb";
				accessFile = new FileInfo(xFilePath + @"\" + path);
				if (accessFile.Exists)
					while (true)
					{
						try
						{
							// An existing export file is deleted first so that RptTTMS writes a
							// fresh one. If deletion throws, for example because the file is open,
							// the method stops with an exception that names the file.
							accessFile.Delete();
							break;
						}
						catch
						{
							throw new Exception($"فايل {accessFile.FullName} در حال استفاده و غير قابل جايگزيني است. مايل به ادامه هستيد؟");
						}
					}
			}

			var ttmsReport = new TTMSReport()
			{
				OnlyNotReported = xOnlyNotReported,
				PersonCnd = xPersonIDs,
				DocStatus = xDocStatus,
				PersonType = xPersonType,
				PersonHasTaxGov = xPersonHasTaxGov,
				StartDate = startDate,
				EndDate = endDate
			};
			IList<ViewModel> result = new List<ViewModel>();
			DBSession dbs = new DBSession(false, true);
			try
			{

				// RptTTMS writes to the session, exports to the file and sets the error flags; the
				// xHas...InFile flags control which chapters count towards the error flags read
				// below.
				IEnumerable reports = ttmsReport.RptTTMS(dbs, null, xMarkAsReported, accessFile, xExportTTMS, xTTMSChapter, xIsAggregateSmallAmounts
																, xIsAggregateByPerson, xIsNotAggregateLargeAmounts, xBaseDirectory, xHasSaleInFile, xHasPurchaseInFile, xHasRentInFile
																, xHasImportInFile, xHasExportInFile, xHasContractInInFile, xHasContractOutInFile, xHasEstateInFile);

				if (xExportTTMS)
				{
					var seasonText = CalrenorOther.GetEnumDescription<ETTMSSeason>(xTTMSSeasons);
					// Each element of reports is one chapter's list of TTMS records, or null when
					// that chapter has nothing; its class is read from the first item.
					foreach (IEnumerable<CTTMSBase> ttmss in reports)
					{
						if (ttmss != null)
						{
							var itemType = ttmss.First().GetType();
							IEnumerable<CTTMSBase> ttmsList = ((IList)ttmss).Cast<CTTMSBase>();
							if (itemType == typeof(CTTMSSale))
							{
								// The error flag for a chapter is raised only when that chapter
								// was requested in the file and TTMSReport reports an error for
								// it.
								bool saleError = xHasSaleInFile && ttmsReport.chapterHasError(ETTMSChapter.Sale);
								result.Add(new ViewModel
								{
									{ "TTMSName", "Sale" },
									{ "HasSaleError", saleError },
									{ "TTMSReportName", string.Format(ResourceMgr.Instance().GetString("گزارش فصلي فروش {0} سال {1}"), seasonText, xFYear) },
									{ "IsAgrrementByPerson", xIsAggregateByPerson },
									{ "DataSource", ttmsList.Select(ttmsBase => ConvertTTMSToViewModel(ttmsBase)) }
								});
							}
							else if (itemType == typeof(CTTMSPurchase))
							{
								bool purchaseError = xHasPurchaseInFile && ttmsReport.chapterHasError(ETTMSChapter.Purchase);
								result.Add(new ViewModel
								{
									{ "TTMSName", "Purchase" },
									{ "HasPurchaseError", purchaseError },
									{ "TTMSReportName", string.Format(ResourceMgr.Instance().GetString("گزارش فصلي خريد {0} سال {1}"), seasonText, xFYear) },
									{ "IsAgrrementByPerson", xIsAggregateByPerson },
									{ "DataSource", ttmsList.Select(ttmsBase => ConvertTTMSToViewModel(ttmsBase)) }
								});
							}
							else if (itemType == typeof(CTTMSImport))
							{
								bool importError = xHasImportInFile && ttmsReport.chapterHasError(ETTMSChapter.Import);
								result.Add(new ViewModel
								{
									{ "TTMSName", "Import" },
									{ "HasImportError", importError },
									{ "TTMSReportName", string.Format(ResourceMgr.Instance().GetString("گزارش فصلي واردات {0} سال {1}"), seasonText, xFYear) },
									{ "IsAgrrementByPerson", xIsAggregateByPerson },
									{ "DataSource", ttmsList.Select(ttmsBase => ConvertTTMSToViewModel(ttmsBase)) }
								});
							}
							else if (itemType == typeof(CTTMSExport))
							{
								bool exportError = xHasExportInFile && ttmsReport.chapterHasError(ETTMSChapter.Export);
								result.Add(new ViewModel
								{
									{ "TTMSName", "Export" },
									{ "HasExportError", exportError },
									{ "TTMSReportName", string.Format(ResourceMgr.Instance().GetString("گزارش فصلي صادرات {0} سال {1}"), seasonText, xFYear) },
									{ "IsAgrrementByPerson", xIsAggregateByPerson },
									{ "DataSource", ttmsList.Select(ttmsBase => ConvertTTMSToViewModel(ttmsBase)) }
								});
							}
							else if (itemType == typeof(CTTMSRent))
							{
								// When rent is split by type, two entries are produced from the
								// same records, filtered on their EventText: "Rent" holds the rent
								// items and "Rent2" the deposit items. Both share the same rent
								// error flag.
								if (xApartByRentType == true)
								{
									bool rentError = xHasRentInFile && ttmsReport.chapterHasError(ETTMSChapter.Rent);
									result.Add(new ViewModel
									{
										{ "TTMSName", "Rent" },
										{ "HasRentError", rentError },
										{ "TTMSReportName", string.Format(ResourceMgr.Instance().GetString("گزارش فصلي اجاره {0} سال {1}"), seasonText, xFYear) },
										{ "IsAgrrementByPerson", xIsAggregateByPerson },
										{ "DataSource", ttmsList.Where(a => a.EventText?.Contains("اجاره") == true).ToList().Select(ttmsBase => ConvertTTMSToViewModel(ttmsBase)) }
									});
									result.Add(new ViewModel
									{
										{ "TTMSName", "Rent2" },
										{ "HasRentError", rentError },
										{ "TTMSReportName", string.Format(ResourceMgr.Instance().GetString("گزارش فصلي وديعه {0} سال {1}"), seasonText, xFYear) },
										{ "IsAgrrementByPerson", xIsAggregateByPerson },
										{ "DataSource", ttmsList.Where(a => a.EventText?.Contains("وديعه") == true).ToList().Select(ttmsBase => ConvertTTMSToViewModel(ttmsBase)) }
									});
								}
								else
								{
									bool rentError = xHasRentInFile && ttmsReport.chapterHasError(ETTMSChapter.Rent);
									result.Add(new ViewModel
									{
										{ "TTMSName", "Rent" },
										{ "HasRentError", rentError },
										{ "TTMSReportName", string.Format(ResourceMgr.Instance().GetString("گزارش فصلي اجاره {0} سال {1}"), seasonText, xFYear) },
										{ "IsAgrrementByPerson", xIsAggregateByPerson },
										{ "DataSource", ttmsList.Select(ttmsBase => ConvertTTMSToViewModel(ttmsBase)) }
									});
								}
							}
							else if (itemType == typeof(CTTMSEstateActivity))
							{
								bool estateError = xHasEstateInFile && ttmsReport.chapterHasError(ETTMSChapter.Estate);
								result.Add(new ViewModel
								{
									{ "TTMSName", "EstateActivity" },
									{ "TTMSReportName", string.Format(ResourceMgr.Instance().GetString("گزارش فصلي پيش فروش املاك {0} سال {1}"), seasonText, xFYear) },
									{ "HasEstateError", estateError },
									{ "IsAgrrementByPerson", xIsAggregateByPerson },
									{ "DataSource", ttmsList.Select(ttmsBase => ConvertTTMSToViewModel(ttmsBase)) }
								});
							}
							else if (itemType == typeof(CTTMSContractIn))
							{
								bool contractInError = xHasContractInInFile && ttmsReport.chapterHasError(ETTMSChapter.ContractIn);
								result.Add(new ViewModel
								{
									{ "TTMSName", "ContractIn" },
									{ "TTMSReportName", string.Format(ResourceMgr.Instance().GetString("گزارش فصلي صورت وضعيت پيمانکاري {0} سال {1}"), seasonText, xFYear) },
									{ "HasContractInError", contractInError },
									{ "IsAgrrementByPerson", xIsAggregateByPerson },
									{ "DataSource", ttmsList.Select(ttmsBase => ConvertTTMSToViewModel(ttmsBase)) }
								});
							}
							else if (itemType == typeof(CTTMSContractOut))
							{
								bool contractOutError = xHasContractOutInFile && ttmsReport.chapterHasError(ETTMSChapter.ContractOut);
								result.Add(new ViewModel
								{
									{ "TTMSName", "ContractOut" },
									{ "HasContractOutError", contractOutError },
									{ "TTMSReportName", string.Format(ResourceMgr.Instance().GetString("گزارش فصلي صورت وضعيت کارفرمايي {0} سال {1}"), seasonText, xFYear) },
									{ "IsAgrrementByPerson", xIsAggregateByPerson },
									{ "DataSource", ttmsList.Select(ttmsBase => ConvertTTMSToViewModel(ttmsBase)) }
								});
							}
						}
					}
				}
				// Items marked as reported are committed only when the file was also exported and
				// the report raised no export, person or incomplete-data error; in every other
				// case no commit is made here.
				if (xMarkAsReported)
				{
					if (xExportTTMS && !ttmsReport.ExportTTMSError && !ttmsReport.PersonError && !ttmsReport.InComplateError)
						dbs.Commit();
				}

				dbs.Close();

				if (ttmsReport.InComplateError == true)
				{
					var chapters = 0;
					// Requested chapters are combined as bit flags into one int, so the client can
					// reopen the control report for the same chapters; a null chapter array gives
					// 0.
					xTTMSChapter?.ForEach(x => chapters |= (int)x);
					result.Add(new ViewModel
					{
						{ "TTMSName", "RptControlDefendTTMSList" },
						{ "StartDate", startDate },
						{ "EndDate", endDate },
						{ "Chapter", chapters },
						{ "TTMSReportName", "گزارش کنترلي اطلاعات ناقص معاملات" },
						{ "DataSource", "" }

					});
				}
				if (ttmsReport.DateError == true)
				{
					var chapters = 0;
					xTTMSChapter?.ForEach(x => chapters |= (int)x);
					result.Add(new ViewModel
					{
						{ "TTMSName", "TTMSControlList" },
						{ "PersonCnd", xPersonIDs },
						{ "StartDate", startDate },
						{ "EndDate", endDate },
						{ "Chapter", chapters },
						{ "IsAggregateSmallAmounts ", xIsAggregateSmallAmounts },
						{ "TTMSReportName", "گزارش کنترلي اطلاعات ناقص معاملات" },
						{ "IsAgrrementByPerson", xIsAggregateByPerson },
						{ "DataSource", "" }

					});
				}
				if (ttmsReport.PersonError == true)
				{
					var chapters = 0;
					xTTMSChapter?.ForEach(x => chapters |= (int)x);
					result.Add(new ViewModel
					{
						{ "TTMSName", "TTMSControlPerson" },
						{ "PersonCnd", xPersonIDs },
						{ "StartDate", startDate },
						{ "EndDate", endDate },
						{ "Chapter", chapters },
						{ "IsAggregateSmallAmounts ", xIsAggregateSmallAmounts },
						{ "TTMSReportName", "" },
						{ "IsAgrrementByPerson", xIsAggregateByPerson },
						{ "DataSource", "" }
					});
				}
				// Incomplete data whose last processed chapter was import or export also adds a
				// detect-list entry for that chapter, besides the defend-list entry above.
				if (ttmsReport.InComplateError == true && (ttmsReport.lastChapter == ETTMSChapter.Import ||
															  ttmsReport.lastChapter == ETTMSChapter.Export))
				{
					result.Add(new ViewModel
					{
						{ "TTMSName", "TTMSControlDetectList" },
						{ "Chapter", ttmsReport.lastChapter },
						{ "StartDate", startDate },
						{ "EndDate", endDate },
						{ "TTMSReportName", "" },
						{ "DataSource", "" }

					});
				}
				// If the export finished with any person, incomplete-data or date error, the file
				// is renamed with " Warn" added to its name, so it can be told apart from a file
				// without errors.
				if (xExportTTMS == true && (ttmsReport.PersonError == true || ttmsReport.InComplateError == true || ttmsReport.DateError == true))
				{
					TTMSReport.AppendNameFile(accessFile, " Warn");
				}
				// The error message is built only when TTMSReport collected info lines and one of
				// the three error flags is set. It notes that marking was not saved, adds one
				// sentence per chapter bit set in ChapterWithPersonError, and ends with the info
				// lines joined by ". ".
				if (ttmsReport.infoList.Count > 0 && (ttmsReport.PersonError == true || ttmsReport.InComplateError == true || ttmsReport.DateError == true))
				{
					StringBuilder msgText = new StringBuilder();
					if (xMarkAsReported == true)
						msgText.Append("به دليل وجود اشكال اعلام شدن موارد در سيستم ثبت نشده است. ");
					if ((ttmsReport.ChapterWithPersonError & (int)ETTMSChapter.ContractIn) != 0)
						msgText.Append("گزارش پيمانکاري با اشکال مواجه شد. ");
					if ((ttmsReport.ChapterWithPersonError & (int)ETTMSChapter.ContractOut) != 0)
						msgText.Append("گزارش کارفرمايي با اشکال مواجه شد .");
					if ((ttmsReport.ChapterWithPersonError & (int)ETTMSChapter.Purchase) != 0)
						msgText.Append("گزارش خريد با اشکال مواجه شد .");
					if ((ttmsReport.ChapterWithPersonError & (int)ETTMSChapter.Sale) != 0)
						msgText.Append("گزارش فروش با اشکال مواجه شد .");
					if ((ttmsReport.ChapterWithPersonError & (int)ETTMSChapter.Export) != 0)
						msgText.Append("گزارش صادرات با اشکال مواجه شد .");
					if ((ttmsReport.ChapterWithPersonError & (int)ETTMSChapter.Import) != 0)
						msgText.Append("گزارش واردات با اشکال مواجه شد .");
					if ((ttmsReport.ChapterWithPersonError & (int)ETTMSChapter.Rent) != 0)
						msgText.Append("گزارش اجاره با اشکال مواجه شد .");
					if ((ttmsReport.ChapterWithPersonError & (int)ETTMSChapter.Estate) != 0)
						msgText.Append("گزارش فعاليت ساخت املاک با اشکال مواجه شد .");
					// The generic "check the errors" prompt is added only when no chapter bit is
					// set.
					if (ttmsReport.ChapterWithPersonError == 0)
						msgText.Append(" لطفا خطا ها را بررسي کنيد \n ");
					msgText.Append(String.Join(". ", ttmsReport.infoList));
					result.Add(new ViewModel
					{
						{ "TTMSName", "ErrorMessage" },
						{ "Message", msgText }
					});
				}

				// Always the last entry; FileName and FileFullName are null when no export was
				// requested.
				result.Add(new ViewModel
				{
					{ "TTMSName", "FileName" },
					{ "FileName", accessFile?.Name },
					{ "FileFullName", accessFile?.FullName }
				});
				return result;
			}
			catch (Exception ex)
			{
				dbs.Rollback();
				throw new Exception(ex.Message);
			}
			finally
			{
				dbs.Close();
			}
		}

		/// <summary>
		/// Lets the caller ask before GetRptTaxReport deletes the file: it builds the same season
		/// file name and reports whether that file exists. It returns false whenever xExportTTMS is
		/// false.
		/// </summary>
		public async Task<bool> CheckFileExistForTaxReport(string xFYear = null, int xTTMSSeasons = 0, string xFilePath = "", bool xExportTTMS = false)
		{
			var startDate = CalrenorDateTime.AddMonth(xFYear + "/01/01", (xTTMSSeasons - 1) * 3);
			var endDate = CalrenorDateTime.AddDay(CalrenorDateTime.AddMonth(startDate, 3), -1);

			FileInfo accessFile;
			if (xExportTTMS)
			{
				var path = $"TTMS_{CalrenorDateTime.ToYearMonthNumber(startDate)}-{CalrenorDateTime.ToYearMonthNumber(startDate) + 2}.mdb";
				accessFile = new FileInfo(xFilePath + @"\" + path);
				return accessFile.Exists;
			}
			return false;
		}

		/// <summary>
		/// Copies one control-account row into a new ViewModel and adds a readable status title
		/// taken from the EDocStatus description.
		/// </summary>
		public ViewModel ConvertControlAccountsToViewModel(ViewModel x)
		{
			ViewModel vo = new ViewModel
			{
				{ "ID", x["ID"] },
				{ "Debit", x["Debit"] },
				{ "Credit", x["Credit"] },
				{ "Place", x["Place"] },
				{ "DocNo", x["DocNo"] },
				{ "DocDate", x["DocDate"] },
				{ "DocStatus", x["DocStatus"] },
				{ "DocStatusTitle", CalrenorOther.GetEnumDescription(typeof(EDocStatus), x["DocStatus"]) },
				{ "CreatorName", x["CreatorName"] },
				{ "EditorName", x["EditorName"] },
				{ "ConfirmerName", x["ConfirmerName"] },
				{ "ObserverName", x["ObserverName"] },
				{ "Comments", x["Comments"] }
			};
			return vo;

		}

		/// <summary>
		/// Same copy for journal items without a TTMS; the status title is worked out from the raw
		/// DocStatus value.
		/// </summary>
		public ViewModel ConvertControlNoTTMSJournalItemsViewModel(ViewModel x)
		{
			ViewModel vo = new ViewModel
			{
				{ "ID", x["ID"] },
				{ "Debit", x["Debit"] },
				{ "Credit", x["Credit"] },
				{ "Place", x["Place"] },
				{ "DocNo", x["DocNo"] },
				{ "DocStatus", x["DocStatus"] },
				{ "DocDate", x["DocDate"] },
				{ "DocStatusTitle", CalrenorOther.GetEnumDescription(typeof(EDocStatus), x["DocStatus"]) },
				{ "CreatorName", x["CreatorName"] },
				{ "EditorNam", x["EditorName"] },
				{ "ConfirmerName", x["ConfirmerName"] },
				{ "ObserverName", x["ObserverName"] },
				{ "Comments", x["Comments"] }
			};
			return vo;

		}

		/// <summary>
		/// Same fields as the control-account row, plus the TTMS person name and the article's
		/// SubSb name, which the person-vs-SubSb report compares.
		/// </summary>
		public ViewModel GetControlPersonVsSubSbViewModel(ViewModel x)
		{
			ViewModel vo = new ViewModel
			{
				{ "ID", x["ID"] },
				{ "Debit", x["Debit"] },
				{ "Credit", x["Credit"] },
				{ "Place", x["Place"] },
				{ "DocNo", x["DocNo"] },
				{ "DocDate", x["DocDate"] },
				{ "DocStatus", x["DocStatus"] },
				{ "DocStatusTitle", CalrenorOther.GetEnumDescription(typeof(EDocStatus), x["DocStatus"]) },
				{ "CreatorName", x["CreatorName"] },
				{ "EditorName", x["EditorName"] },
				{ "ConfirmerName", x["ConfirmerName"] },
				{ "ObserverName", x["ObserverName"] },
				{ "TTMSPersonName", x["TTMSPersonName"] },
				{ "ArticleSubSbName", x["ArticleSubSbName"] },
				{ "Comments", x["Comments"] }
			};
			return vo;

		}
		/// <summary>
		/// A null person gives null ID, type, name and error text, and false for both flags.
		/// </summary>
		public ViewModel GetControlPersonInTTMSViewModel(IPerson x)
		{
			ViewModel vo = new ViewModel
			{
				{ "ID", x?.ID },
				{ "IsCustomer", x is ICustomerNode},
				{ "IsVendor", x is IVendor},
				{ "PersonType", x?.PersonType },
				{ "Name", x?.Name },
				{ "ErrorText", x?.ErrorText }

			};
			return vo;
		}

		/// <summary>
		/// Reads a positional query row that must have at least ten items; index 8 is the document
		/// status, used both raw and as its description title.
		/// </summary>
		public ViewModel ConvertControlTaxTollToViewModel(object[] x)
		{
			ViewModel vo = new ViewModel
			{
				{ "ID", x[0] },
				{ "DocDate", x[1] },
				{ "DocNo", x[2] },
				{ "DocType", x[3] },
				{ "Credit", x[4] },
				{ "Debit", x[5] },
				{ "CreditGenld", x[6] },
				{ "DebitGenld", x[7] },
				{ "DocStatus", x[8] },
				{ "DocStatusTitle", CalrenorOther.GetEnumDescription(typeof(EDocStatus), x[8]) },
				{ "Comments", x[9] }
			};
			return vo;

		}
		///گزارش مرور مالیاتی
		public async Task<IFormFieldContainer> RptReviewTax(ViewModel xFiltersValue = null)
		{
			FormFieldCollection reviewCol = new FormFieldCollection();
			var formContainer = reviewCol.AddTaxReviewSideView().Reset();
			formContainer.BuildControls();
			if (xFiltersValue != null)
				formContainer.SetValues(xFiltersValue);
			return formContainer;
		}
		/// <summary>
		/// Returns one grid of the tax review. A detail type, when given, takes priority over the
		/// master type. For sale or purchase details with a non-zero xMasterRowNo, the detail list
		/// is first filled from the master row with that RowNo; with 0, whatever detail list
		/// TaxReview already holds is returned. Types not handled give null.
		/// </summary>
		public async Task<IList> RptReviewTax(ERptTaxMasterType? xMasterType, ERptTaxDetailType? xDetailType, int xMasterRowNo = 0, ViewModel xFiltersValue = null)
		{
			var formContainer = await RptReviewTax(xFiltersValue);
			Boolean isDetail = xDetailType.HasValue;
			// The form's master data is expected to be a TaxReview; any other object leaves
			// taxReview null.
			TaxReview taxReview = await formContainer?.GetMasterDataAsync() as TaxReview;
			IList result = null;
			if (isDetail == true)
			{
				switch (xDetailType)
				{
					case ERptTaxDetailType.Sale:
						if (xMasterRowNo != 0)
						{
							TaxReviewMaster masterRow = taxReview.SaleList.FirstOrDefault(w => w.RowNo == xMasterRowNo);
							taxReview.FillSaleDetailList(masterRow);
						}
						result = taxReview.SaleDetailList?.Select(s => new ViewModel
						{
							{ "GoodName", s.GoodName },
							{ "Amount", s.Amount },
							{ "TaxAmount", s.TaxAmount },
							{ "TollAmount", s.TollAmount },
							{ "TTMSClass", s.TTMSClass }
						})?.ToList();
						break;
					case ERptTaxDetailType.Purchase:
						if (xMasterRowNo != 0)
						{
							TaxReviewMaster masterRow = taxReview.PurchaseList.FirstOrDefault(w => w.RowNo == xMasterRowNo);
							taxReview.FillPurchaseDetailList(masterRow);
						}
						result = taxReview.PurchaseDetailList?.Select(s => new ViewModel
						{
							{ "GoodName", s.GoodName },
							{ "Amount", s.Amount },
							{ "TaxAmount", s.TaxAmount },
							{ "TollAmount", s.TollAmount },
							{ "TTMSClass", s.TTMSClass }
						})?.ToList();
						break;
				}
			}
			else
			{
				switch (xMasterType)
				{
					case ERptTaxMasterType.Sale:
						result = taxReview.SaleList?.Select(s => new ViewModel
						{
							{ "RowNo", s.RowNo },
							{ "Description", s.Description },
							{ "Amount", s.Amount },
							{ "TaxAmount", s.TaxAmount },
							{ "TollAmount", s.TollAmount },
							{ "IsExportImport", s.IsExportImport },
						})?.ToList();
						break;
					case ERptTaxMasterType.Purchase:
						result = taxReview.PurchaseList?.Select(s => new ViewModel
						{
							{ "RowNo", s.RowNo },
							{ "Description", s.Description },
							{ "Amount", s.Amount },
							{ "TaxAmount", s.TaxAmount },
							{ "TollAmount", s.TollAmount },
							{ "IsExportImport", s.IsExportImport },
						})?.ToList();
						break;
					case ERptTaxMasterType.PaidRemain:
						result = taxReview.PaidRemainList?.Select(s => new ViewModel
						{
							{ "RowNo", s.RowNo },
							{ "Description", s.Description },
							{ "TaxAmount", s.TaxAmount },
							{ "TollAmount", s.TollAmount }
						})?.ToList();
						break;

				}
			}

			return result;
		}
		/// <summary>
		/// Resolves the related key for a lookup's factory. It returns "" when there is no factory,
		/// the kernel repository's key when that is non-empty, and otherwise whatever the person
		/// repository returns.
		/// </summary>
		public string GetRelatedKeyToFactory(LookupInfo xLookupInfo)
		{
			if (xLookupInfo?.Factory == null)
				return "";
			string result = "";
			result = _kernelRepository.GetRelatedKeyToFactory(xLookupInfo);
			if (!CalrenorOther.Empty(result))
				return result;
			result = result = _personRepository.GetRelatedKeyToFactory(xLookupInfo);
			return result;

		}
	}
}
