/*
 * Describes a financial document that adds to IDoc a status, GenLd items, the users in each role
 * and document numbering. Status changes come as paired Up and Down methods: UpToConfirm,
 * UpToObserved, DownToConfirm and DownToDraft. Each has a synchronous form and a Task-returning
 * async form, and each form can be called with no session, with a DBSession, or with an NHibernate
 * ISession. OnChangeStatus receives the status before and after a change, together with the flag
 * that asks for GenLd items.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solvorio.Kernel
{
    public interface IFinDoc : IDoc, ILoggable
    {
        bool IsSystemObj { get; set; }
        bool IgnoreCurrentYearValidation { get; set; }
        bool IgnoreDocKindForDocTypeCondition { get; set; }
        CSubSb SubSb { get; set; }
		/// <summary>
		/// Adds a ready-made item; the account check runs unless IgnoreCheckGenAccounts is passed
		/// as true.
		/// </summary>
		CGenLdItem AddGenLdItem(DBSession dbs, CGenLdItem xGenLdItem, bool IgnoreCheckGenAccounts = false);
		/// <summary>
		/// Builds an item from its parts. The account, place, center, project, SubSb, debit, credit
		/// and description must be given. The reference number, subject, currency and exchange
		/// document default to null, 0, ECurrency.None and null, and the account-check flag
		/// defaults to false.
		/// </summary>
		CGenLdItem AddGenLdItem(DBSession dbs, CAccount xAccount, CPlace xPlace, CCenter xCenter, CProject xProject, CSubSb xSubSb, double xDebit, double xCredit, string xDsc, string xDocRefNo = null, int xSubjectID = 0, ECurrency xCurrency = ECurrency.None, bool xIgnoreCheckGenAccounts = false, IDoc xDocForCurrencyExchange = null);
		bool AddEpsilonItems { get; set; }
		bool CanEdit { get; set; }
		bool CanDelete { get; set; }
        bool AllowAutoGenerateGenLdItems();
		double DocAmount { get; set; }
		double BalanceAmount { get; }
        void BalanceBy(ICurrencyable xItem);
		bool IsDebited { get; }
		string Comments { get; set; }
		EDocStatus DocStatus { get; set; }
		CAppUser Creator { get; set; }
		CAppUser Editor { get; set; }
		CAppUser Confirmer { get; set; }		
		CAppUser Observer { get; set; }		
		EDocKind DocKind { get; set; }
		string ConfirmDate { get; set; }		
		string LogDescription {get;}
		string FullLogDescription {get;}
		string DocKey();
		/// <summary>
		/// A new number can be asked for with no session, a DBSession or an NHibernate ISession,
		/// the same three choices the status methods offer.
		/// </summary>
		int GetNewDocNo();
		int GetNewDocNo(DBSession dbs);
		int GetNewDocNo(NHibernate.ISession s);
		void ValidateDocNo();
		void ValidateDocNo(DBSession dbs);
		string ClassName {get; }
        string DocStatusTitle { get; }
		void DrivedDocDelete(CGenericDoc xDoc, NHibernate.ISession s);
		void DrivedDocSave(CGenericDoc xDoc, NHibernate.ISession s);
		void GenerateGenLdItems(NHibernate.ISession s);		
		void GenerateGenLdItemsFor(NHibernate.ISession s, CFinDoc doc);
		ISet<CGenLdItem> GenLdItems { get; set; }
		CGenericDoc RefDoc { get; set; }
		/// <summary>
		/// generateGenldItems is false unless passed, so a caller must pass true to have GenLd
		/// items generated on the way up.
		/// </summary>
		void UpToConfirm(bool generateGenldItems = false);
		void UpToConfirm(DBSession dbs, bool generateGenldItems = false);
		void UpToConfirm(NHibernate.ISession s, bool generateGenldItems = false);
		void UpToObserved();
		void UpToObserved(DBSession dbs);		
		void UpToObserved(NHibernate.ISession s);		
		void DownToConfirm();
		void DownToConfirm(DBSession dbs);
		void DownToConfirm(NHibernate.ISession s);
		void DownToDraft(bool generateGenldItems = false);
		void DownToDraft(DBSession dbs, bool generateGenldItems = false);
		void DownToDraft(NHibernate.ISession s, bool generateGenldItems = false);
		void ChangeStatusLog(NHibernate.ISession s);
		Task UpToConfirmAsync(bool generateGenldItems = false) ;
		Task UpToConfirmAsync(DBSession dbs, bool generateGenldItems = false) ;
		Task UpToConfirmAsync(NHibernate.ISession s, bool generateGenldItems = false) ;
		Task UpToObservedAsync();
		/// <summary>
		/// Unlike the synchronous UpToObserved overloads, the async forms that take a session also
		/// require the current user as a CAppUser.
		/// </summary>
		Task UpToObservedAsync(DBSession dbs, CAppUser currentUser);		
		Task UpToObservedAsync(NHibernate.ISession s, CAppUser currentUser);		
		Task DownToConfirmAsync();
		Task DownToConfirmAsync(DBSession dbs);
		Task DownToConfirmAsync(NHibernate.ISession s);
		Task DownToDraftAsync(bool generateGenldItems = false);
		Task DownToDraftAsync(DBSession dbs, bool generateGenldItems = false);
		Task DownToDraftAsync(NHibernate.ISession s, bool generateGenldItems = false);
		void SetDocKind(EDocKind docKind);
		bool OnChangeStatusControlRefDoc { get; }
		void OnChangeStatus(NHibernate.ISession s, EDocStatus fromStatus, EDocStatus toStatus, bool generateGenldItems = false);
		bool UserAllowConfirm();
		bool CanApproved { get; }
	}
}
