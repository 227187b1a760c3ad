/*
 * Implements IApiStrategy against the Asana REST API. Each method builds a fresh
 * WebProjectManagementApi with an endpoint, the bearer AccessToken and an optional hand-built JSON
 * body, makes one request and reads the JSON reply with JSON.NET. The get, send and update calls
 * return a new AsanaStrategy that serves only as a result holder for gid, assignee name and
 * completion. The comment methods read the task's stories and share ApiComment's stored last chat
 * time per ticket, which both GetComments and GetNewComments move forward. Esc escapes user text
 * before it goes into the JSON bodies.
 */
using Solvorio.Common;
using Solvorio.Resource;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.AccessControl {
	/// <summary>
	/// An instance is both the caller, supplying AccessToken, and the result type returned by the
	/// ticket methods.
	/// </summary>
	public class AsanaStrategy : IApiStrategy {

		public string AccessToken { get; set; } = "YOUR_ASANA_ACCESS_TOKEN";

		public string TicketNumber { get; set; }

		public string ClientUser { get { return "تيكت"; } }
		public string ApiId { get; set; }
		string _assignPerson;
		public string AssignPerson { 
			
			get {
				// The default assignee name used in SendTicket counts as no assignee for display.
				if (_assignPerson == this.ClientUser || _assignPerson.Empty())
					return "نامشخص";
				return _assignPerson; } 
			set {
				_assignPerson = value; 
			} 
		}
		public bool IsComplete {
			get; set;
		}

		/// <summary>
		/// SendNotif is passed on to MakeRequest and also decides whether a failed lookup throws or
		/// returns an empty result.
		/// </summary>
		public IApiStrategy GetTicket(string AsanaTicketId,bool SendNotif) {

			WebProjectManagementApi asana = new WebProjectManagementApi();
			asana.EndPoint = "https://app.asana.com/api/1.0/"+ "tasks/" + AsanaTicketId;
			asana.AccessToken = this.AccessToken;
			var result = asana.MakeRequest(HttpMethod.GET, AuthorizationType.BearerToken,SendNotif);
			JObject json = JObject.Parse(result);

			// A response with no task gid is an error; on 403 or 404 the local record is deleted
			// so it is not polled again.
			if (json.SelectToken("data.gid") == null) {
				var err = json.SelectToken("errorMessages").ToString();
				if (err.Contains("(403)")
					|| err.Contains("(404)")){
					SupportInfo.DeleteById(0, AsanaTicketId);
				}
				if(SendNotif)
					throw new CException(ResourceMgr.Instance().GetString(@" پيگيري انجام نشد "));
				// When not notifying, failure returns an empty strategy whose ApiId is null, which
				// callers treat as a missing ticket.
				return new AsanaStrategy();
			}


			// The result holds only ApiId, AssignPerson and IsComplete; its AccessToken is the
			// initializer default and TicketNumber stays null.
			return new AsanaStrategy{ 
				ApiId = (string)json.SelectToken("data.gid"),
				AssignPerson = (string)json.SelectToken("data.assignee.name"),
				IsComplete = (bool)json.SelectToken("data.completed")
			};

			
		}

		/// <summary>
		/// Creates the task in a fixed workspace and project, assigned to a fixed user whose name
		/// equals ClientUser, and tags it with AccessMgr's SupportTagId.
		/// </summary>
		public IApiStrategy SendTicket(string Subject, string Description) {
			WebProjectManagementApi asana = new WebProjectManagementApi();
			asana.AccessToken = this.AccessToken;
			asana.EndPoint = "https://app.asana.com/api/1.0/"+ "workspaces/" + "YOUR_ASANA_WORKSPACE_ID" + "/tasks";
			var tags = AccessMgr.Instance().SupportTagId;
			// Subject and Description pass through Esc so quotes, backslashes and line breaks stay
			// valid inside the JSON strings; tags is inserted as is.
			asana.PostJSON = "{\"data\":{\"name\": \"" + Esc(Subject)
				+ "\",\"notes\": \"" + Esc(Description)
				+ "\",\"projects\": [\"" + "YOUR_ASANA_PROJECT_ID" + "\"],\"assignee\": {\"id\": YOUR_ASANA_ASSIGNEE_ID,\"gid\": \"" + "YOUR_ASANA_ASSIGNEE_ID" + "\",\"name\": \"تيكت\",\"resource_type\": \"user\"},\"tags\": [\""+tags+"\"]}}";

			var result = asana.MakeRequest(HttpMethod.POST, AuthorizationType.BearerToken,true);
			JObject json = JObject.Parse(result);

			if (json.SelectToken("data.gid") == null) {
				throw new CException(ResourceMgr.Instance().GetString(@" درخواست پشتيباني ارسال نشد "));

			}


			return  new AsanaStrategy{
				ApiId = (string)json.SelectToken("data.gid"),
				AssignPerson = (string)json.SelectToken("data.assignee.name"),
				IsComplete = (bool)json.SelectToken("data.completed")
			};
		}

		/// <summary>
		/// Sends only name and notes, with gid repeating the task id from the URL; the id is
		/// inserted without escaping.
		/// </summary>
		public IApiStrategy UpdateTicket(string Subject, string Description, string AsanaTicketId) {

			WebProjectManagementApi asana = new WebProjectManagementApi();



			asana.AccessToken = this.AccessToken;
			asana.EndPoint = "https://app.asana.com/api/1.0/tasks/" + AsanaTicketId;
			asana.PostJSON = "{\"data\":{" +
					"\"gid\": \"" + AsanaTicketId + "\",\"name\": \"" + Esc(Subject) + "\",\"notes\": \"" + Esc(Description) + "\"}}";

			var result = asana.MakeRequest(HttpMethod.PUT, AuthorizationType.BearerToken, true);
			JObject json = JObject.Parse(result);

			if (json.SelectToken("data.gid") == null) {
				throw new CException(ResourceMgr.Instance().GetString(@" ويرايش درخواست پشتيباني ارسال نشد "));

			}


				return new AsanaStrategy
				{
					ApiId = (string)json.SelectToken("data.gid"),
					AssignPerson = (string)json.SelectToken("data.assignee.name"),
					IsComplete = (bool)json.SelectToken("data.completed")
				};

		}

		/// <summary>
		/// The response is not read, and no local SupportInfo record is changed here.
		/// </summary>
		public void DeleteTicket(string AsanaTicketId) {
			WebProjectManagementApi asana = new WebProjectManagementApi();
			asana.AccessToken = this.AccessToken;
			asana.EndPoint = "https://app.asana.com/api/1.0/"+ "tasks/" + AsanaTicketId;

			var result = asana.MakeRequest(HttpMethod.DELETE, AuthorizationType.BearerToken,true);

		}

		/// <summary>
		/// The attachment list is handed to the request object as is, and the response is not
		/// parsed.
		/// </summary>
		public void SendAttachmets(string AsanaTicketId, System.Collections.Generic.IList<Common.Attachment> att) {

			var asana = new WebProjectManagementApi();

			asana.EndPoint = "https://app.asana.com/api/1.0/" + "tasks/" + AsanaTicketId + "/attachments";
			asana.AccessToken = this.AccessToken;
			asana.AttachmentFiles = att;



			var result = asana.MakeRequest(HttpMethod.POST, AuthorizationType.BearerToken, true);



		}

		/// <summary>
		/// ResourceType here comes from resource_type, whereas the readers use resource_subtype, so
		/// this value is not the one compared with "comment_added". The stored last chat time is
		/// not moved by sending.
		/// </summary>
		public ApiComment SendComment(string AsanaTicketId, string Message) {
			WebProjectManagementApi asana = new WebProjectManagementApi();
			asana.EndPoint = "https://app.asana.com/api/1.0/" + "tasks/" + AsanaTicketId + "/stories";
			asana.PostJSON = "{\"data\":{\"text\":\""+Esc(Message)+"\"}}";
			asana.AccessToken = AccessToken;

			var result = asana.MakeRequest(HttpMethod.POST, AuthorizationType.BearerToken, true);
			JObject json = JObject.Parse(result);


			return  new ApiComment { 
				Messeage = (string)json.SelectToken("data.text"),
				OwnerPerson = (string)json.SelectToken("data.created_by.name"),
				ResourceType = (string)json.SelectToken("data.resource_type"),
				CreatedTime = (string)json.SelectToken("data.created_at")
			};

		}

		/// <summary>
		/// After the loop, the stored last chat time equals the created_at of the last kept comment
		/// in response order.
		/// </summary>
		public IList<ApiComment> GetComments(string AsanaTicketId) {
			IList<ApiComment> ret = new List<ApiComment>();
			WebProjectManagementApi asana = new WebProjectManagementApi();
			asana.EndPoint = "https://app.asana.com/api/1.0/" + "tasks/" + AsanaTicketId + "/stories";
			asana.AccessToken = AccessToken;

			var result = asana.MakeRequest(HttpMethod.GET, AuthorizationType.BearerToken, true);
			JObject json = JObject.Parse(result);
			// A missing data array returns null rather than an empty list.
			if (json == null || json.SelectToken("data") == null)
				return default;

			
			// Each story is read from a snapshot array of the data children.
			foreach (JToken j in (json.SelectToken("data").Children()).ToArray()) {
				ApiComment comment= new ApiComment {
					Messeage = (string)j.SelectToken("text"),
					OwnerPerson = (string)j.SelectToken("created_by.name"),
					ResourceType = (string)j.SelectToken("resource_subtype"),
					CreatedTime = (string)j.SelectToken("created_at")
				};
				// Only user comments are kept, and text starting with "~" is hidden from the
				// customer.
				if (comment.ResourceType == "comment_added")
				{
					if (comment.Messeage.Trim().StartsWith("~") == false)
					{
						ret.Add(comment);
						// Each kept comment advances the stored last chat time so GetNewComments
						// later returns only newer ones.
						ApiComment.SetLastChatTime(AsanaTicketId, comment.CreatedTime);
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Unlike GetComments, a missing data array here yields an empty list, and comments are
		/// filtered against the stored time.
		/// </summary>
		public IList<ApiComment> GetNewComments(string AsanaTicketId) {
			IList<ApiComment> ret = new List<ApiComment>();
			WebProjectManagementApi asana = new WebProjectManagementApi();
			asana.EndPoint = "https://app.asana.com/api/1.0/" + "tasks/" + AsanaTicketId + "/stories";
			asana.AccessToken = AccessToken;

			var result = asana.MakeRequest(HttpMethod.GET, AuthorizationType.BearerToken, true);
			JObject json = JObject.Parse(result);
			if (json.SelectToken("data")?.Children().ToArray() != null) {

				foreach (JToken j in (json.SelectToken("data").Children()).ToArray()) {
					ApiComment comment= new ApiComment {
						Messeage = (string)j.SelectToken("text"),
						OwnerPerson = (string)j.SelectToken("created_by.name"),
						ResourceType = (string)j.SelectToken("resource_subtype"),
						CreatedTime = (string)j.SelectToken("created_at")
					};
					if (comment.Messeage.Trim().StartsWith("~") == false)
					{
						// With no stored time every comment counts as new; otherwise only those
						// strictly later than the stored time, which moves forward as the list is
						// read in order.
						if (comment.ResourceType == "comment_added" && ApiComment.GetLastChatTime(AsanaTicketId).Empty())
						{
							ret.Add(comment);
							ApiComment.SetLastChatTime(AsanaTicketId, comment.CreatedTime);
						}
						else if (comment.ResourceType == "comment_added" && DateTime.Parse(comment.CreatedTime, System.Globalization.CultureInfo.InvariantCulture) >
							DateTime.Parse(ApiComment.GetLastChatTime(AsanaTicketId), System.Globalization.CultureInfo.InvariantCulture))
						{
							ret.Add(comment);
							ApiComment.SetLastChatTime(AsanaTicketId, comment.CreatedTime);
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// JsonConvert.ToString returns the value as a quoted JSON string, and cutting the first
		/// and last character leaves only the escaped content. For example, a"b becomes "a\"b" and
		/// then a\"b; null is treated as empty and gives an empty result.
		/// </summary>
		private static string Esc(string s) {
			var q = JsonConvert.ToString(s ?? "");
			return q.Substring(1, q.Length - 2);
		}

		/// <summary>
		/// Explicit interface member, so any call through IApiStrategy gets NotSupportedException.
		/// </summary>
		string IApiStrategy.RefreshToken() {
			throw new System.NotSupportedException();
		}
	}
}
