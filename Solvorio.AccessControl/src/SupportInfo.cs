/*
 * Stores support tickets locally and mirrors each one to an external ticketing API, which is
 * picked once per process by the lazily built ApiStrategy. The static wrappers pass ticket,
 * comment and attachment calls straight to that strategy. Save validates a new record, creates the
 * remote ticket or reads it back again, copies the remote id, assignee, completion and ticket
 * number onto the record, and then persists it. The query methods build condition strings with {0}
 * placeholders, limiting non-admins to their own tickets and filtering by date range and by the
 * complete and open flags.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Messenger;
using Solvorio.Resource;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Solvorio.AccessControl {
	public class SupportInfo : CPersistable, ILoggable {
		#region embedded
		#endregion

		#region variables




		#endregion

		#region ctor
		public SupportInfo(){ }
		#endregion

		#region delegates
		#endregion

		#region properties
		public string ApiResponseId { get; set; } // Id on third party Api; Asana, Odoo,...
		static IApiStrategy apiStrategy;
		/// <summary>
		/// The choice is made once and kept in the static field: Odoo when its support customer ID
		/// is above zero; otherwise, for a Farsi culture or a SupportTagId longer than 20
		/// characters that contains a hyphen, the AlsaNo strategy wrapped in RefreshTokenWrapper;
		/// otherwise Asana.
		/// </summary>
		public static IApiStrategy ApiStrategy { //that holds ApiService's Type
			get {
				if (apiStrategy == null) {
					//if Odoo SupportCustomerId is set then pass OdooStrategy
					if (OdooStrategy.GetSupportCustomerID() > 0) {
						apiStrategy = new OdooStrategy();
					} else if (AppConfig.Instance().CultureIsFa || (AccessMgr.Instance().SupportTagId?.Length > 20 && AccessMgr.Instance().SupportTagId.Contains("-"))) {
						apiStrategy = new RefreshTokenWrapper(new AlsaNoStrategy());
					} else {
						apiStrategy = new AsanaStrategy();

					}
				}
				return apiStrategy;
			}
		}

		public string Title { get; set; }
		public string Description { get; set; }
		public DateTime LastCommentTime { get; set; }
		public DateTime Time { get; set; }
		public string TimeToShow {
			get {
				var a = CalrenorDateTime.M2SDateTime(this.Time);
				// Drops the last three characters of the converted string, so the result is always
				// three characters shorter than the converted value.
				return a.Substring(0, a.Length - 3);
			}
		}
		public CAppUser CreatorUser { get; set; }
		public string TicketNumber { get; set; }
		public bool IsComplete { get; set; }
		public bool IsOpen { get; set; }
		public string StatusToShow {
			get {
				// Depends only on IsComplete; IsOpen plays no part in the shown status.
				if (!this.IsComplete) return "در حال بررسي";
				return "پايان يافته";
			}
		}
		public string ApiId { get; set; }
		public string AssignPerson { get; set; }
		#endregion

		#region static methods
		/// <summary>
		/// The ticket wrappers return the strategy object itself, and callers read ApiId,
		/// AssignPerson, IsComplete and TicketNumber from it.
		/// </summary>
		public static IApiStrategy GetTicket(string APITicketId, bool xShowMsg) {

			return ApiStrategy.GetTicket(APITicketId, xShowMsg);

		}
		public static IApiStrategy SendTicket(string Subject, string Description) {

			return ApiStrategy.SendTicket(Subject, Description);

		}
		public static IApiStrategy UpdateTicket(string Subject, string Description, string APITicketId) {

			return ApiStrategy.UpdateTicket(Subject, Description, APITicketId);
		}
		public static void DeleteTicket(string APITicketId) {
			ApiStrategy.DeleteTicket(APITicketId);
		}
		public static void SendAttachmets(string APITicketId, IList<Attachment> att) {
			ApiStrategy.SendAttachmets(APITicketId, att);
		}

		public static ApiComment SendComment(string APITicketId, string Message) {
			return ApiStrategy.SendComment(APITicketId, Message);
		}
		public static IList<ApiComment> GetComments(string APITicketId) {

			return ApiStrategy.GetComments(APITicketId);

		}

		public static IList<ApiComment> GetNewComments(string ApiTicketId) {
			return ApiStrategy.GetNewComments(ApiTicketId);
		}

		public static string ClientUser {
			get {
				return ApiStrategy.ClientUser;
			}
		}

		// validates a new Support Info before it is sent
		public void Validate(bool xCheckMobile = true) {
			// Records that are already stored skip every check. Missing-field messages are
			// gathered and thrown together as one exception.
			if (!IsNew) return;
			string msg = "";


			if (AppConfig.Instance().CultureIsFa && CalrenorOther.Empty(AccessMgr.Instance().OdooSupportCustomerID)) {
				msg += @"تنظيمات ارسال درخواست نامشخص است، با پشتيباني به انديش تماس تلفني حاصل شود".Translate();
			}
			if (CalrenorOther.Empty(this.Title)) {
				msg += @"موضوع نامشخص است".Translate() + Environment.NewLine;
			}
			if (CalrenorOther.Empty(this.Description)) {
				msg += @"شرح نامشخص است".Translate() + Environment.NewLine;
			}
			if (!msg.Empty()) {
				throw new Exception(msg);
			}

			string checkedText = this.Title + this.Description;

			// Runs only after the required fields pass: a double quote, single quote or backtick
			// anywhere in the title or description rejects the ticket.
			if (checkedText.Any(i =>
				"\"'`".Contains(i))) {
				throw new Exception("موضوع نبايد شامل نمادهای \" و ' و ` باشد");
			}

			// A missing phone number only raises an alert; it does not stop the save.
			if (xCheckMobile && AccessMgr.Instance().CurrentUser.Tel.Empty() && AccessMgr.Instance().CurrentUser.Mobile.Empty()) {
				CMessengerMgr.Instance().ShowAlert(@"شماره تماس، در مشخصات كاربر وارد نشده است".Translate());
			}

		}

		public override void Save(DBSession dbs) {
			this.Validate();

			IApiStrategy Ticket = null;
			// A new record creates the remote ticket. A stored one is only read back by
			// ApiResponseId, so Save sends no Title or Description edits for an existing ticket.
			if (this.ID == 0)
				Ticket = ApiStrategy.SendTicket(this.Title, this.Description);
			else
				//this.ApiResponseId must set when first time creating SupportInfo object ... should work properly
				Ticket = ApiStrategy.GetTicket(this.ApiResponseId, false);


			this.ApiResponseId = Ticket.ApiId;
			this.AssignPerson = Ticket.AssignPerson;
			this.IsComplete = Ticket.IsComplete;
			// LastCommentTime is refreshed on every save; Time and CreatorUser are set only on the
			// first.
			if (this.ID == 0) {
				this.Time = DateTime.Now;
				this.CreatorUser = AccessMgr.Instance().CurrentUser;
			}
			this.LastCommentTime = DateTime.Now;


			// An empty number from the API leaves any earlier TicketNumber in place.
			if (!Ticket.TicketNumber.Empty())
				this.TicketNumber = Ticket.TicketNumber;

			// Caps the stored text at 9999 characters, so a 12000-character description keeps its
			// first 9999. The remote ticket has already received the full text.
			this.Description = this.Description.Substring(0, this.Description.Length >= 9999 ? 9999 : this.Description.Length);

			base.Save(dbs);




		}

		public static SupportInfo GetlastTicket() {
			var curUser = AccessMgr.Instance().CurrentUser;
			string Today = CalrenorDateTime.ShamsiToday();
			// Looks for incomplete tickets whose Time falls in the last two months, newest id
			// first, taking one; returns null when there is none.
			var cond = Condition.Merge(curUser.IsAdmin ? "" : "{0}.CreatorUser=" + curUser.ID.ToString(), 
				getDateCondition(CalrenorDateTime.AddMonth(Today, -2), "", "{0}.Time"),
				"{0}.IsComplete = 0");
			var lastOpenTicket = CPersistable.Get<SupportInfo>(new Common.QueryParam() { 
				Condition = cond + " order by {0}.id desc" , Limit = 1});
			if (lastOpenTicket != default)
				return lastOpenTicket;
			else
				return default;
		}

		public static SupportInfo GetTicketById(int xID,bool xSendNotif,bool xCheckedByUser=false) {

			// An id of zero or an unknown id gives the blank template from NewObject and no API
			// call.
			var obj = xID == 0 ? null : CPersistable.Get<SupportInfo>(xID);
			if (obj == default) return NewObject();

			IApiStrategy Ticket = ApiStrategy.GetTicket(obj.ApiResponseId, xSendNotif);

			// A failed or empty API answer also gives the template, not the stale stored record.
			if(Ticket==null || Ticket.ApiId == null) {
				return NewObject();
			}

			if (obj != null) {
				obj.AssignPerson = Ticket.AssignPerson;
				var wasComplete = obj.IsComplete;
				obj.IsComplete = Ticket.IsComplete;
				// Runs when completion changed or the user checked the ticket. A check sets IsOpen
				// to the opposite of IsComplete, and any incomplete ticket is reopened. Example:
				// stored complete, API now incomplete, so IsComplete becomes false, IsOpen becomes
				// true, and the record is saved because IsComplete is dirty.
				if (!(wasComplete == obj.IsComplete) || xCheckedByUser) {
					if (xCheckedByUser) {
						obj.IsOpen = !obj.IsComplete;
					}
					if (!obj.IsComplete) {
						obj.IsOpen = true;
					}
					if (obj.IsDirty("IsComplete", true) || (xCheckedByUser && obj.IsDirty("IsOpen", true))) {
						obj.Save();
					}
				}

			}
			if (obj != null)
				return obj;
			return NewObject();
		}

		public static IList<SupportInfo> GetList(string FromDate = "", string ToDate = "",
			bool? IsComplete =null, bool? IsOpen = null
			) {


			var curUser = AccessMgr.Instance().CurrentUser;
			var cond = Condition.Merge(curUser.IsAdmin ? "" : "{0}.CreatorUser=" + curUser.ID.ToString(),
				
				getDateCondition(FromDate, ToDate, "{0}.Time"),
				true);


			string cond1 = IsComplete.HasValue ? "{0}.IsComplete = " + (IsComplete.Value ? "1" : "0") : "";
			string cond2 = IsOpen.HasValue ? "{0}.IsOpen = " + (IsOpen.Value ? "1" : "0") : "";

			// Asking for incomplete and open tickets joins the two filters through MergeOr, so a
			// ticket that meets either one is listed. Any other combination adds each given filter
			// separately.
			if (IsComplete == false && IsOpen == true) {
				cond = Condition.Merge(cond, Condition.MergeOr(cond1, cond2), true);
			} else {
				cond = Condition.Merge(cond, cond1, cond2);
			}

			string query = (cond.Empty() ? "" : "WHERE " + cond) + " order by {0}.id desc ";
			return CPersistable.GetList<SupportInfo>(query, true);
		}

		private static string getDateCondition(string fromDate = "", string toDate = "", string alias = "{0}.Time") {




			// Shamsi input is turned into Gregorian yyyy/MM/dd with the invariant culture; any
			// other input passes through unchanged.
			fromDate = fromDate.Empty() ? "" : (CalrenorDateTime.IsShamsi ? CalrenorDateTime.S2M(fromDate).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) : fromDate);
			toDate = toDate.Empty() ? "" : (CalrenorDateTime.IsShamsi ? CalrenorDateTime.S2M(toDate).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) : toDate);

			// The to date, Gregorian by now, counts whole: its bound is midnight of the next day.
			toDate = toDate.Empty() ? toDate : CalrenorDateTime.AddDay(toDate, 1, false);

			// Both bounds get a midnight time, making full timestamps for the comparison built by
			// Condition.Make.
			if (!fromDate.Empty())
				fromDate += " 00:00:00.000";

			if (!toDate.Empty())
				toDate += " 00:00:00.000";

			return Condition.Make(alias, fromDate, toDate);
		}


		public static void DeleteById(int ID = 0, string ApiResponseId = null) {
			// With neither key given, nothing is looked up or deleted.
			if (ID == 0 && ApiResponseId.Empty())
				return;

			// Matches on the ID, the ApiResponseId or both. Single quotes in the API id are
			// doubled so the literal stays intact.
			var obj = CPersistable.Get<SupportInfo>(Condition.Merge(ID != 0 ? "{0}.ID = " + ID.ToString() : null,
					!ApiResponseId.Empty() ? "{0}.ApiResponseId='" + ApiResponseId.Replace("'", "''") + "'" : null, true));

			obj.Delete();
		}

		public static SupportInfo NewObject() {
			SupportInfo sup = new SupportInfo();
			// ID zero makes a later Save create a remote ticket. The description is prefilled with
			// labelled lines for subject, sender name and login, database and phone; a null
			// current user leaves those values blank.
			sup.ID = 0;
			sup.Time = DateTime.Now;
			sup.IsComplete = false;
			sup.IsOpen = true;
			sup.AssignPerson = ApiStrategy.ClientUser;
			sup.Description = @"موضوع".Translate() + " : " + Environment.NewLine
				+ @"نام فرستنده".Translate() + " : " + AccessMgr.Instance().CurrentUser?.Name + " - " + AccessMgr.Instance().CurrentUser?.LoginName + Environment.NewLine
				+ @"نام ديتابيس".Translate() + " : " + HBFactory.Instance().Database + Environment.NewLine
				+ @"شماره تماس".Translate() + " : " + AccessMgr.Instance().CurrentUser?.Tel + " " +  AccessMgr.Instance().CurrentUser?.Mobile + Environment.NewLine + Environment.NewLine
				+ @"شرح".Translate() + " : " + Environment.NewLine;
			return sup;

		}

		#endregion

		#region instancemethods
		#endregion

		#region ILoggable Interface
		public string LogSystem {
			get {
				return "AccesControl";
			}
		}

		public string LogDocTitle {
			get {
				return "درخواست پستيباني";
			}
		}

		public string LogDocDate => this.TimeToShow;

		public long LogDocNo
		{
			get
			{

				// A null or non-numeric TicketNumber logs as document number 0.
				if(!long.TryParse(TicketNumber, out long a))
                {
					return 0;
                }
				return a;
			}
		}
		#endregion
	}
}
