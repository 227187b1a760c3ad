// AlsaNoStrategy: the support tickets of the AlsaNo service (REST, bearer token), the default under the Persian culture.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.AccessControl
{
    /// <summary>
    /// Starts without a token: the first call fails with 401 and RefreshTokenWrapper gets one through RefreshToken.
    /// </summary>
    public class AlsaNoStrategy : IApiStrategy
    {
        public const string BaseUrl = "https://alsano.example/api/support/";

        public string AccessToken { get; set; }
        public string TicketNumber { get; set; }
        public string ApiId { get; set; }
        public bool IsComplete { get; set; }
        public string ClientUser { get { return "تيكت"; } }

        string _assignPerson;
        public string AssignPerson
        {
            get
            {
                // No assignee, or the client's own name, shows as unknown.
                if (_assignPerson.Empty() || _assignPerson == ClientUser)
                    return "نامشخص";
                return _assignPerson;
            }
            set { _assignPerson = value; }
        }

        /// <summary>
        /// Sends one request; an error answer is thrown with its text, so a 401 reaches RefreshTokenWrapper.
        /// </summary>
        JToken send(HttpMethod xMethod, string xPath, string xJson = null, IList<Attachment> xAtt = null)
        {
            var api = new WebProjectManagementApi { EndPoint = BaseUrl + xPath, AccessToken = AccessToken, PostJSON = xJson, AttachmentFiles = xAtt };
            var result = api.MakeRequest(xMethod, AuthorizationType.BearerToken, true);
            var json = xAtt == null ? JToken.Parse(result) : null;
            if (json?.SelectToken("errorMessages") != null)
                throw new CException(json.SelectToken("errorMessages").ToString());
            return json;
        }

        static AlsaNoStrategy ticket(JToken xJson) => new AlsaNoStrategy
        {
            ApiId = (string)xJson["id"],
            TicketNumber = (string)xJson["number"],
            AssignPerson = (string)xJson["assignee"],
            IsComplete = (bool)xJson["isComplete"]
        };

        public IApiStrategy GetTicket(string xApiTicketId, bool xShowMsg)
        {
            try
            {
                return ticket(send(HttpMethod.GET, "tickets/" + xApiTicketId));
            }
            catch (CException ex) when (!ex.Message.Contains("401"))
            {
                // A ticket the service no longer knows is removed here, as the other services do.
                if (ex.Message.Contains("(404)"))
                    SupportInfo.DeleteById(0, xApiTicketId);
                if (xShowMsg)
                    throw new CException(ResourceMgr.Instance().GetString(@" پيگيري انجام نشد "));
                return new AlsaNoStrategy();
            }
        }

        public IApiStrategy SendTicket(string xSubject, string xDescription)
            => ticket(send(HttpMethod.POST, "tickets", "{\"subject\": " + JsonConvert.ToString(xSubject) + ", \"description\": " + JsonConvert.ToString(xDescription)
                + ", \"tag\": \"" + AccessMgr.Instance().SupportTagId + "\"}"));

        public IApiStrategy UpdateTicket(string xSubject, string xDescription, string xAPITicketId)
            => ticket(send(HttpMethod.PUT, "tickets/" + xAPITicketId, "{\"subject\": " + JsonConvert.ToString(xSubject) + ", \"description\": " + JsonConvert.ToString(xDescription) + "}"));

        public void DeleteTicket(string xApiTicketId)
        {
            send(HttpMethod.DELETE, "tickets/" + xApiTicketId);
        }

        public void SendAttachmets(string xApiTicketId, IList<Attachment> xAtt)
        {
            send(HttpMethod.POST, "tickets/" + xApiTicketId + "/attachments", null, xAtt);
        }

        static ApiComment comment(JToken xJson) => new ApiComment
        {
            ApiId = (string)xJson["id"],
            Messeage = (string)xJson["text"],
            OwnerPerson = (string)xJson["author"],
            CreatedTime = (string)xJson["createdTime"]
        };

        public ApiComment SendComment(string xApiTicketId, string xMessage)
            => comment(send(HttpMethod.POST, "tickets/" + xApiTicketId + "/comments", "{\"text\": " + JsonConvert.ToString(xMessage) + "}"));

        /// <summary>
        /// The visible comments, oldest first; text starting with "~" is for the support staff only. The last chat time
        /// becomes the newest one's.
        /// </summary>
        public IList<ApiComment> GetComments(string xApiTicketId)
        {
            var comments = send(HttpMethod.GET, "tickets/" + xApiTicketId + "/comments").Select(comment)
                .Where(c => !c.Messeage.Trim().StartsWith("~")).ToList();
            foreach (var c in comments)
                ApiComment.SetLastChatTime(xApiTicketId, c.CreatedTime);
            return comments;
        }

        /// <summary>
        /// The comments after the last chat time; times are "yyyy/MM/dd HH:mm:ss.fff", so they compare as text.
        /// </summary>
        public IList<ApiComment> GetNewComments(string xApiTicketId)
        {
            var last = ApiComment.GetLastChatTime(xApiTicketId);
            return GetComments(xApiTicketId).Where(c => string.CompareOrdinal(c.CreatedTime, last) > 0).ToList();
        }

        /// <summary>
        /// Signs in as this customer (its support tag) and returns the new access token.
        /// </summary>
        public string RefreshToken()
        {
            var user = new WebApiUser { UserName = AccessMgr.Instance().SupportTagId, Title = HBFactory.Instance().Database };
            user.GeneratePassword("<ALSANO_API_PASSWORD>");
            var api = new WebProjectManagementApi { EndPoint = BaseUrl + "token", PostJSON = JsonConvert.SerializeObject(user) };
            return (string)JObject.Parse(api.MakeRequest(HttpMethod.POST, AuthorizationType.NoAuth, true)).SelectToken("access_token");
        }
    }
}
