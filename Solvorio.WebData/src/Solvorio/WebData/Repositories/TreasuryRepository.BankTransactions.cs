/*
 * Manages bank-statement transactions for the treasury repository. It finds statement rows not yet
 * recorded, saves, edits and deletes them, and maps them to and from the loosely typed ViewModel
 * dictionaries the web layer exchanges. It also builds the filter forms for checking and reading
 * statements, and turns selected rows into invoices or receive/pay documents. Most public methods
 * wrap their work in a task, so validation thrown inside a task reaches the caller as a faulted
 * task, not as an immediate exception.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Purchase;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.WebData.RestApiResult;
using Solvorio.Treasury;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Transactions;

namespace Solvorio.WebData.Repositories
{
	public partial class TreasuryRepository : ITreasuryRepository
	{
		#region BankTransaction
		/// <summary>
		/// Returns only the incoming rows that have no matching saved document, each converted to a
		/// ViewModel, with a message holding their count.
		/// </summary>
		public  Task<CalrenorOkResult> GetUnsavedTransactionItems(IList<CBankTransactionItem> items)
		{
			var task = new TaskFactory<CalrenorOkResult>().StartNew(() =>  {
				// This throw happens inside the task, so an empty or null list makes the returned
				// task faulted.
				if (items == null || items.Count == 0)
					throw new CException("هیچ سطری خوانده نشد");
				// The first row's bank account stands for the whole batch; later rows are checked
				// against the same account, and a missing account gives 0.
				var bankId = items[0].BankAccount?.ID ?? 0;
                if(AccessMgr.UseMarketAsVaset)
                {
					// With this access setting the duplicates come from one batch call to
					// GetRepeatedItems; the other branch queries once per row.
					var repeatedItems = GetRepeatedItems(items, bankId);
					var result = items?.ToList()?.Except(repeatedItems).ToList();
					return new CalrenorOkResult() { Message = "تعداد {0} تراکنش جدید شناسایی شد".Translate(result?.Count), Data = result?.Cast<CBankTransactionItem>()?.Select(s => this.ConvertBankTransactionItemToViewModel(s)) };
				}
                else
                {
					var repeatedItems = new List<CBankTransactionItem>();
					foreach (var item in items)
					{
						if (IsTransactionAlreadySaved(item, bankId))
							repeatedItems.Add(item);
					}

					// Except is set-based, so besides dropping saved rows it also collapses rows
					// that are equal under the item's equality into one.
					var result = items.ToList().Except(repeatedItems).ToList();
					return new CalrenorOkResult() { Message = "تعداد {0} تراکنش جدید شناسایی شد".Translate(result.Count), Data = result.Cast<CBankTransactionItem>().Select(s => this.ConvertBankTransactionItemToViewModel(s)) };
				}
			
			});
			return task;
		}
		/// <summary>
		/// Decides whether a statement row already has a matching receive/pay document.
		/// </summary>
		private bool IsTransactionAlreadySaved(CBankTransactionItem item, long bankId)
		{
			// A nonzero Debit marks a payment and supplies the amount; otherwise the row counts as
			// a receipt for its Credit. For example, Debit 500 and Credit 0 search Pay-side
			// methods for amount 500.
			var isDebit = item.Debit != 0;
			var amount = isDebit ? item.Debit : item.Credit;

			// A document matches only when all of these agree: method side, bank, document number,
			// document date and amount.
			var condition = Condition.Merge(
				Condition.MakeBitMask<ERcvPayMethodSide>("m.Side", isDebit ? ERcvPayMethodSide.Pay : ERcvPayMethodSide.Rcv),
				Condition.MakeNumeric("{0}.SubSb", bankId),
				Condition.Make("{0}.DocNo", item.DocNo),
				Condition.Make("{0}.GenericDoc.DocDate", item.ItemDate),
				Condition.MakeNumeric("{0}.Amount", amount)
			);

			var doc = CPersistable.Get<CRcvPayDocGeneral>(new QueryParam()
			{
				Join = "join {0}.Method m",
				Condition = condition
			});
			return doc != null;
		}


		/// <summary>
		/// Saves new or changed rows and deletes removed ones in a single SaveItems call.
		/// </summary>
		public Task<CalrenorOkResult> SaveCheckBankTransactionItems(List<CBankTransactionItem> xItems, List<CBankTransactionItem> xDeletedItems)
		{
			// This check runs before the task starts, so having nothing to save or delete throws
			// straight to the caller.
			if ((xItems?.Count ?? 0) == 0 && (xDeletedItems?.Count ?? 0) == 0)
				throw new Common.CException("هيچ سطري انتخاب نشده است");

			var task = new TaskFactory<CalrenorOkResult>().StartNew(() =>{
			   var isSaved = CBankTransactionItem.SaveItems(xItems, xDeletedItems);
				// The message joins only the parts with rows. Saving 3 rows and deleting none
				// gives the saved-count text followed by a lone space.
				return new CalrenorOkResult()
				{
					Message = isSaved
				   ? (((xItems?.Count ?? 0) == 0 ? "" : "تعداد {0} تراكنش ثبت شد".Translate(xItems?.Count ?? 0)) + " " +
					((xDeletedItems?.Count ?? 0) == 0 ? "" : "تعداد {0} تراكنش حذف شد".Translate(xDeletedItems?.Count ?? 0)))
				   : "موردي ثبت نشد",
					Data = xItems
				}; 
			
			});
			return task;
		}

		/// <summary>
		/// Updates one transaction, or creates it when ID is 0. It copies only account, date,
		/// comment, debit and credit onto the stored entity.
		/// </summary>
		public Task<CalrenorOkResult> SaveBankTransactionItem(CBankTransactionItem xTransaction, bool xIgnoreWarning = false)
		{
			var task = new TaskFactory<CalrenorOkResult>().StartNew(() => {
				var bankTransaction = xTransaction.ID == 0 ? new CBankTransactionItem() : CPersistable.Get<CBankTransactionItem>(xTransaction.ID);
				bankTransaction.BankAccount = xTransaction.BankAccount;
				bankTransaction.ItemDate = xTransaction.ItemDate;
				bankTransaction.Comment = xTransaction.Comment;
				bankTransaction.Debit = xTransaction.Debit;
				bankTransaction.Credit = xTransaction.Credit;
				// Validate runs before the warning check, so invalid input fails even when a
				// warning would have been returned.
				bankTransaction.Validate();
				// An existing row already linked to accounting documents, whose incoming status is
				// cleared or mapped, is not saved. The method returns only a confirmation message,
				// and the caller must repeat the call with xIgnoreWarning set to proceed.
				if (!xIgnoreWarning && !bankTransaction.IsNew && (xTransaction.DiffrenceStatus == EBankTransactionDiffrenceStatus.DiffrenceClored || xTransaction.DiffrenceStatus == EBankTransactionDiffrenceStatus.MapedToAnotherItem) && bankTransaction.RelatedObjectsID.Length != 0)
					return new CalrenorOkResult() { Message = $"چون مبلغ تراكنش را تغيير داده ايد رابطه ان با رسيد هاي حسابداري پاك خواهد شد، ايا ادامه مي دهيد؟" };

				bankTransaction.Save();
				return new CalrenorOkResult() { Message = $"ثبت شد", Data = bankTransaction };
			});
			return task;

		}

		/// <summary>
		/// Loads the rows whose IDs are listed and deletes them together through MultiDelete.
		/// </summary>
		public Task<bool> DeleteBankTransactionItem(IList<int> xIDs)
		{
			var task = new TaskFactory<bool>().StartNew(() => {
				var transactions = CPersistable.GetList<CBankTransactionItem>(Condition.MakeInNumeric("{0}", xIDs));
				// When no ID matches, the task faults instead of returning false.
				if (transactions.Count == 0)
					throw new Exception("موردي يافت نشد");
				CBankTransactionItem.MultiDelete(transactions);
				return true;
			});
			return task;
		}

		/// <summary>
		/// Converts a batch of rows and threads one bank account through it. The first row whose
		/// account resolves supplies it for every later row, so those later rows ignore their own
		/// BankAccount field.
		/// </summary>
		public IList<CBankTransactionItem> ConvertViewModelToBankTransactionItems(IList<ViewModel> xModel)
		{
			var transactions = new List<CBankTransactionItem>();
			CBankAccount bankAccount = null;

			foreach (var item in xModel)
			{
				var transaction = ConvertViewModelToBankTransactionItem(item, bankAccount);
				bankAccount = transaction.BankAccount;
				transactions.Add(transaction);
			}

			return transactions;
		}

		/// <summary>
		/// Builds an entity from a ViewModel. A positive ID loads the stored row and overwrites its
		/// fields; otherwise a new entity is filled.
		/// </summary>
		public CBankTransactionItem ConvertViewModelToBankTransactionItem(ViewModel xModel, CBankAccount xBankAccount = null)
		{
			var transaction = new CBankTransactionItem();
			//Note: Payment List Get ID FROM UI
			if (Convert.ToInt32($"{xModel["ID"] ?? "0"}") > 0)
				transaction.ID = Convert.ToInt32($"{xModel["ID"] ?? "0"}");

			if (transaction.ID > 0)
				transaction = CPersistable.GetX<CBankTransactionItem>(transaction.ID) ?? new CBankTransactionItem();

			transaction.ItemDate = $"{xModel["ItemDate"] ?? ""}";
			transaction.DocNo = $"{xModel["DocNo"] ?? ""}";
			transaction.Credit = $"{xModel["Credit"] ?? 0}".ValDouble();
			transaction.Debit = $"{xModel["Debit"] ?? 0}".ValDouble();
			transaction.Comment = $"{xModel["Comment"] ?? ""}".CalrenorPersianCharNormalization();
			// The passed account is assigned first; the lookup below runs only when none was
			// passed.
			transaction.BankAccount = xBankAccount;
			transaction.DiffrenceStatus = (EBankTransactionDiffrenceStatus)Convert.ToInt32($"{xModel["DiffrenceStatus"] ?? ""}");
            // TransactionType and SubSbCode are set only when the key yields non-empty text, so
            // absent keys keep the loaded or default values.
            if (!$"{xModel["TransactionType"] ?? ""}".Empty())
                transaction.TransactionType = (EBankTransactionType)Convert.ToInt32($"{xModel["TransactionType"] ?? ""}");
            if (!$"{xModel["SubSbCode"] ?? 0}".Empty())
                transaction.SubSbCode = Convert.ToInt64($"{xModel["SubSbCode"] ?? 0}");

            if (xBankAccount == null)
            {
				// The account may come from deserialized JSON or from a nested ViewModel. In both
				// cases only its ID is read, and the account is reloaded through an ID condition.
				if (xModel["BankAccount"] is JsonElement && ((JsonElement)xModel["BankAccount"]).Deserialize<ViewModel>() is ViewModel jsonModel)
					transaction.BankAccount = CPersistable.GetX<CBankAccount>("{0}.ID=" + Convert.ToInt32($"{jsonModel["ID"] ?? 0}").ToString());
				if (xModel["BankAccount"] is ViewModel bankAccountModel)
					transaction.BankAccount = CPersistable.GetX<CBankAccount>("{0}.ID=" + Convert.ToInt32($"{bankAccountModel["ID"] ?? 0}").ToString());
			}
            return transaction;
		}

		/// <summary>
		/// Flattens a transaction into the keys the web layer reads back in
		/// ConvertViewModelToBankTransactionItem, plus derived titles and related-document data.
		/// </summary>
		public ViewModel ConvertBankTransactionItemToViewModel(CBankTransactionItem xModel)
		{
			ViewModel result = new ViewModel();

			result.Add("ID", xModel.ID);
			result.Add("DocNo", xModel.DocNo);
			result.Add("Credit", xModel.Credit);
			result.Add("Debit", xModel.Debit);
			result.Add("BankAccount", xModel.BankAccount != null ? _kernelRepository.ConvertBankAccountToViewModel(xModel.BankAccount) : null);
			result.Add("Comment", xModel.Comment);
			result.Add("ItemDate", xModel.ItemDate);
			result.Add("DiffrenceStatus", xModel.DiffrenceStatus);
			result.Add("DiffrenceStatusTitle", xModel.DiffrenceStatusTitle);
			result.Add("RelatedDocIDs", xModel.RelatedDocIDs);
			result.Add("TransactionType", xModel.TransactionType);
			result.Add("TransactionTypeTitle", xModel.TransactionTypeTitle);
			result.Add("BankAccountNo", xModel.BankAccountNo);
			result.Add("DerivedDocNo", xModel.DerivedDocNo);
			result.Add("SubSbCode", xModel.SubSbCode);
			// DerivedDoc is always a nested ViewModel; with no derived document, all its values
			// are null instead of the entry being absent.
			result.Add("DerivedDoc", new ViewModel { { "ID", xModel.DerivedDoc?.ID }, { "DocDate", xModel.DerivedDoc?.DocDate }, { "DocNo", xModel.DerivedDoc?.DocNo }, { "DocDescription", xModel.DerivedDoc?.DocDescription }, { "Comments", xModel.DerivedDoc?.Comments } });

			return result;
		}

		public IList<ViewModel> ConvertBankTransactionItemsToViewModel(IList<CBankTransactionItem> xItems)
		{
			var items = new List<ViewModel>();
			foreach (var item in xItems)
				items.Add(ConvertBankTransactionItemToViewModel(item));

			return items;
		}

		/// <summary>
		/// Builds the check-transaction filter form synchronously and returns the container itself.
		/// </summary>
		public IFormFieldContainer GetBankTransactionItemList(ViewModel xFiltersValue = null)
		{

			FormFieldCollection formFieldContainer = new FormFieldCollection();
			// Reset runs before BuildControls, and given filter values are applied only after the
			// controls exist.
			var container = (IFormFieldContainer)formFieldContainer.AddCheckBankTransaction().Reset();
			container.BuildControls();
			if (xFiltersValue != null)
				container.SetValues(xFiltersValue);

			return container;
		}

		/// <summary>
		/// Builds the same check-transaction form as above, off the caller's thread, wrapped under
		/// the key FormContainer.
		/// </summary>
		public Task<ViewModel> GetCheckBanktransactionsFilter(ViewModel xFiltersValue = null)
		{
			return CalrenorOther.RunAsync<ViewModel>(() =>
			{
				FormFieldCollection formFieldContainer = new FormFieldCollection();
				var container = (IFormFieldContainer)formFieldContainer.AddCheckBankTransaction().Reset();
				container.BuildControls();
				if (xFiltersValue != null)
					container.SetValues(xFiltersValue);

				ViewModel result = new ViewModel();
				result.Add("FormContainer", container);

				return result;
			});
		}

		/// <summary>
		/// Same pattern as the check filter, but it builds the form for reading a bank statement
		/// file.
		/// </summary>
		public Task<ViewModel> GetReadBankTransactionsFilter(ViewModel xFiltersValue = null)
		{
			return CalrenorOther.RunAsync<ViewModel>(() =>
			{
				FormFieldCollection formFieldContainer = new FormFieldCollection();
				var container = (IFormFieldContainer)formFieldContainer.AddReadBillBankFile().Reset();
				container.BuildControls();
				if (xFiltersValue != null)
					container.SetValues(xFiltersValue);

				ViewModel result = new ViewModel();
				result.Add("FormContainer", container);

				return result;
			});
		}

		/// <summary>
		/// Returns the rows of one bank account in a date range that have the given difference
		/// status.
		/// </summary>
		public Task<IList<CBankTransactionItem>> GetBankTransactionItems(int xBankAccountID, string xStartDate, string xEndDate, EBankTransactionDiffrenceStatus xStatus)
		{

			return new TaskFactory<IList<CBankTransactionItem>>().StartNew(() => {

				return CBankTransactionItem.GetListByDate(xBankAccountID, xStatus, xStartDate, xEndDate);
			
			});
		}

		/// <summary>
		/// Converts the rows into invoices for one good. No await is reached, so the whole
		/// conversion runs on the caller's thread and the task is already complete when returned.
		/// </summary>
		public async Task<CalrenorOkResult> CreateInvoiceOfTransaction(IList<CBankTransactionItem> xBankTransactionItems, int xGoodID, bool xGroupByDate, double MakingPercent, double BenefitPercent)
		{

			//آیتم های تراکنش بانکی بر اساس تاریخ
			var msg = CAbstractSaleDoc.ConvertBankTransactionToInvoice(typeof(CInvoice), xBankTransactionItems, xGoodID, xGroupByDate, MakingPercent, BenefitPercent);

			return new CalrenorOkResult() { Message = msg };
		}

		/// <summary>
		/// Creates receive or pay documents for the rows under one method, subject and bank
		/// account, and returns them with a summary message.
		/// </summary>
		public async Task<CalrenorOkResult> SaveRcvPaysByBankTransactionItems(bool IsRcv, IList<CBankTransactionItem> xItems, int xBankAccountID, int xMethodID, int xSbjID, EDocKind xDocKind = EDocKind.Invoice)
		{
			//Get Method
			var method = (await CPersistable.GetAsync<CRcvPayMethod>(xMethodID)) ?? throw new Exception("روش انتخاب نشده است".Translate());
			//Get Sbj
			var sbj = IsRcv ? await CPersistable.GetAsync<CRcvSbj>(xSbjID) : (ISbj)await CPersistable.GetAsync<CPaySbj>(xSbjID);

			IList<CFinDoc> docs = null;
			var bankAccount = await CPersistable.GetAsync<CBankAccount>(xBankAccountID);
			await CalrenorOther.RunAsync(() =>
			{
				// The documents are built in one session that is committed only after all of them
				// are created. Closing it in finally means a failure leaves nothing committed.
				DBSession session = new DBSession(false, true);
				try
				{
					docs = CBankTransactionRcvPay.CreateRcvPayDocs(session, IsRcv, method, sbj, xItems, xDocKind, bankAccount);
					session.Commit();
				}
				finally { session.Close(); }
			});

            string msg;

            if (!docs.Any())
            {
                msg = "هیچ رسیدی ثبت نشد!";
            }
            else
            {
                var isMultiple = docs.Count > 1;
                var receiptType = IsRcv ? "رسید دریافت" : "رسید پرداخت";

                if (isMultiple)
                {
                    var docNos = string.Join("، ", docs.Select(d => d.DocNo));
                    // With several documents, the message lists every number and the date range of
                    // the first and last document.
                    msg = receiptType + "\u200cهای با شماره\u200cهای " + docNos + " " + "{0} الی {1} ثبت شد".Translate(docs.First().DocDescriptionDate, docs.Last().DocDescriptionDate);
                }
                else
                {
                    var docNo = docs.First().DocNo;
                    msg = $"{receiptType} با شماره {docNo} ثبت شد";
                }
            }

            return new CalrenorOkResult() { Data = docs, Message = msg };
		}

		/// <summary>
		/// Loads the bank's receive/pay entries for a date range, selected by difference status.
		/// </summary>
		public async Task<IList<CBankRcvPay>> GetBankRcvPays(int xBankAccountID, string xStartDate, string xEndDate, EBankTransactionDiffrenceStatus xDiffrenceStatus)
		{

			var bankAccount = await _kernelRepository.GetBankAccount(xBankAccountID);

			return await CalrenorOther.RunAsync(() =>
			{
				IList<CBankRcvPay> list = null;
				switch (xDiffrenceStatus)
				{
					case EBankTransactionDiffrenceStatus.DiffrenceClored:
					case EBankTransactionDiffrenceStatus.MapedToAnotherItem:
						list = CBankRcvPay.GetListPassed(xDiffrenceStatus, bankAccount, xStartDate, xEndDate);
						break;
					case EBankTransactionDiffrenceStatus.DiffrenceAllCorrespMoney:
					case EBankTransactionDiffrenceStatus.UnkownRelation:
						// These two statuses always yield a null list, not an empty one.
						list = null;
						break;
					case EBankTransactionDiffrenceStatus.NotPassed:
						list = CBankRcvPay.GetListNotPassed(bankAccount, xStartDate, xEndDate);
						break;
					default:
						// Any other status returns the not-passed entries first, followed by the
						// full list from GetList.
						list = CBankRcvPay.GetList(bankAccount, xStartDate, xEndDate);
						var mixedList = CBankRcvPay.GetListNotPassed(bankAccount, xStartDate, xEndDate);
						mixedList.AddRange(list);
						list = mixedList;
						break;
				}

				return list;
			});
		}




		/// <summary>
		/// Copies only the bank-side fields of an entry; ConvertViewModelToBankRcvPay reads the
		/// same keys back.
		/// </summary>
		public ViewModel ConvertBankRcvPayToViewModel(CBankRcvPay xInput)
		{
			ViewModel result = new ViewModel();

			result.Add("ID", xInput.ID);

			result.Add("BankDocNo", xInput.BankDocNo);
			result.Add("BankDocDate", xInput.BankDocDate);
			result.Add("BankCredit", xInput.BankCredit);
			result.Add("BankDebit", xInput.BankDebit);
			result.Add("BankGenericDocID", xInput.BankGenericDocID);
			result.Add("BankComment", xInput.BankComment);
			result.Add("BankClassName", xInput.BankClassName);


			return result;
		}

		/// <summary>
		/// Converts each ViewModel independently; unlike the transaction batch, no account is
		/// shared between rows.
		/// </summary>
		public IList<CBankRcvPay> ConvertViewModelToBankRcvPays(IList<ViewModel> xModel)
		{
			var transactions = new List<CBankRcvPay>();

			foreach (var item in xModel)
			{
				var transaction = ConvertViewModelToBankRcvPay(item);
				transactions.Add(transaction);
			}

			return transactions;
		}

		public CBankRcvPay ConvertViewModelToBankRcvPay(ViewModel xModel)
		{
			// Missing text keys become empty strings and missing amounts become 0 before
			// conversion.
			var result = new CBankRcvPay()
            {
				ID = Convert.ToInt32($"{xModel["ID"] ?? ""}"),
				BankDocNo = $"{xModel["BankDocNo"] ?? ""}",
				BankDocDate = $"{xModel["BankDocDate"] ?? ""}",
				BankCredit = $"{xModel["BankCredit"] ?? 0}".ValDouble(),
				BankDebit = $"{xModel["BankDebit"] ?? 0}".ValDouble(),
				BankComment = $"{xModel["BankComment"] ?? ""}".CalrenorPersianCharNormalization(),
				BankClassName = $"{xModel["BankClassName"] ?? ""}",
			    BankGenericDocID = Convert.ToInt32($"{xModel["BankGenericDocID"] ?? ""}")
            };

			return result;
		}
		#endregion
	}
}
