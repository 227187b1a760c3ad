/*
 * Connects support tickets to the ClickUp REST API: it creates, reads, updates and deletes tasks,
 * posts and reads task comments, and uploads ticket attachments through VirtualDrive. Each call
 * builds a fresh WebProjectManagementApi with this instance's AccessToken, sends the request,
 * parses the JSON reply with Newtonsoft and maps it onto a new ClickUpStrategy or ApiComment.
 * Attachment links are posted as comments that start with "~", and both comment readers drop those
 * comments. GetComments and GetNewComments share a per-ticket last chat time kept through
 * ApiComment.SetLastChatTime and GetLastChatTime, which GetNewComments uses to return only
 * comments newer than the stored time.
 */
using Solvorio.Common;
using Solvorio.Resource;
using Dropbox.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;



namespace Solvorio.AccessControl
{
    public class ClickUpStrategy : IApiStrategy
    {
        public string AccessToken { get; set; } = "<CLICKUP_API_TOKEN>";
        public string TicketNumber { get; set; }

        /// <summary>
        /// Fixed client account name; AssignPerson treats an assignee with this name (compared in
        /// lower case) as no real assignee.
        /// </summary>
        public string ClientUser
        {
            get { return "ticket"; }
        }


        public string ApiId { get; set; }



        private string _assignPerson;
        public string AssignPerson
        {
            // Returns the stored name unless Empty() reports it empty or it equals ClientUser
            // ignoring case; in those cases it returns a fixed fallback text, so callers never see
            // null here.
            get
            {
                if (!_assignPerson.Empty() && _assignPerson.ToLower() != ClientUser)
                    return _assignPerson;
                return "نامشخص";
            }
            set
            {
                _assignPerson = value;
            }
        }

        public bool IsComplete { get; set; }





        /// <summary>
        /// Reads one task. A reply with an "id" becomes a new ClickUpStrategy holding the id, the
        /// first assignee's username and IsComplete, which is true only when status.status is
        /// exactly "complete".
        /// </summary>
        public IApiStrategy GetTicket(string ClickUpTicketId, bool SendNotif)
        {
            WebProjectManagementApi apiCom = new WebProjectManagementApi();
            apiCom.AccessToken = AccessToken;
            apiCom.EndPoint = "https://api.clickup.com/api/v2/task/" + ClickUpTicketId;

            string getResponse = apiCom.MakeRequest(HttpMethod.GET, AuthorizationType.NoAuth, true);

            JObject responseJson = JObject.Parse(getResponse);



            // A reply without "id" is treated as an error. On a 403 or 404 the stored SupportInfo
            // for this ticket id is deleted. Then it either throws for the user or returns an
            // empty ClickUpStrategy whose ApiId is null.
            if (responseJson.SelectToken("id") == null)
            {
                var errorMessage = responseJson.SelectToken("errorMessages").ToString();

                if (errorMessage.Contains("(403)")  || errorMessage.Contains("(404)") ) 
                {
                    //For all not correct  client id -> support info
                    // ie:TaskId(f42bas) or Oauth(..)
                    // This is a tricky section: Reset SupportInfo
                    SupportInfo.DeleteById(0, ClickUpTicketId);
                }

                if (SendNotif)
                {
                    throw new CException(Resource.ResourceMgr.Instance().GetString(" پيگيري انجام نشد "));
                }
                else 
                {
                    return new ClickUpStrategy();
                }
            }

            // The ?. means a task with no assignees gives a null name, which the AssignPerson
            // getter turns into the fallback text.
            return new ClickUpStrategy()
            {
                ApiId = (string)responseJson.SelectToken("id"),
                AssignPerson = AssignPerson = (string)responseJson.SelectToken("assignees[0]")?.SelectToken("username"),
                IsComplete = responseJson.SelectToken("status.status").ToString() == "complete" ? true : false,
            };
        }


        /// <summary>
        /// Creates a task in a fixed list, tagged with the configured support tag id. The new task
        /// starts in status "TO DO" with priority 3.
        /// </summary>
        public IApiStrategy SendTicket(string Subject, string Description)
        {


            WebProjectManagementApi apiCom = new WebProjectManagementApi();
            apiCom.AccessToken = AccessToken;
            apiCom.EndPoint = "https://api.clickup.com/api/v2/list/31343522/task";

            var tagId = AccessMgr.Instance().SupportTagId;
            // JsonConvert.ToString quotes and escapes Subject and Description, so quotes or
            // newlines in user text keep the hand-built JSON valid. tagId is placed between the
            // quotes without escaping.
            apiCom.PostJSON = "{\"name\": " + JsonConvert.ToString(Subject) + ",\"description\": " + JsonConvert.ToString(Description) + ",\"assignees\": [ 4697665 ],\"tags\": [\"" + tagId + "\"],\"status\": \"TO DO\",\"priority\": 3,\"due_date_time\": false,\"start_date_time\": false,\"notify_all\": true,\"parent\": null,\"links_to\": null}";

            var s = apiCom.MakeRequest(HttpMethod.POST, AuthorizationType.NoAuth, true);

            JObject responseJson = JObject.Parse(s);
            // On failure the whole JSON reply is appended to the error text, so the ClickUp error
            // reaches the exception message.
            if (responseJson.SelectToken("id") == null)
            {
                throw new CException(Resource.ResourceMgr.Instance().GetString(" درخواست پشتيباني ارسال نشد " + Environment.NewLine + responseJson.ToString()));
            }



            return new ClickUpStrategy()
            {
                ApiId = (string)responseJson.SelectToken("id"),
                AssignPerson = (string)responseJson.SelectToken("assignees[0]")?.SelectToken("username"),
                IsComplete = (string)responseJson.SelectToken("status.status") == "complete" ? true : false,
            };

        }


        /// <summary>
        /// Sends a PUT with the same body shape as SendTicket, but with the literal tag
        /// "CustomerTag", and maps the reply the same way.
        /// </summary>
        public IApiStrategy UpdateTicket(string Subject, string Description, string ClickUpTicketId)
        {


            WebProjectManagementApi apiCom = new WebProjectManagementApi();
            apiCom.AccessToken = AccessToken;
            apiCom.EndPoint = "https://api.clickup.com/api/v2/list/31343522/task/" + ClickUpTicketId;
            apiCom.PostJSON = "{\"name\": " + JsonConvert.ToString(Subject) + ",\"description\": " + JsonConvert.ToString(Description) + ",\"assignees\": [ 4697665 ],\"tags\": [\"CustomerTag\"],\"status\": \"TO DO\",\"priority\": 3,\"due_date_time\": false,\"start_date_time\": false,\"notify_all\": true,\"parent\": null,\"links_to\": null}";

            var s = apiCom.MakeRequest(HttpMethod.PUT, AuthorizationType.NoAuth, true);

            JObject responseJson = JObject.Parse(s);
            if (responseJson.SelectToken("id") == null)
            {
                throw new CException(Resource.ResourceMgr.Instance().GetString(" درخواست پشتيباني ارسال نشد " + Environment.NewLine + responseJson.ToString()));
            }



            return new ClickUpStrategy()
            {
                ApiId = (string)responseJson.SelectToken("id"),
                AssignPerson = (string)responseJson.SelectToken("assignees[0]").SelectToken("username"),
                IsComplete = (string)responseJson.SelectToken("status.status") == "complete" ? true : false,
            };

        }




        /// <summary>
        /// Sends a DELETE and ignores the reply, so a failed delete is not reported unless
        /// MakeRequest itself throws.
        /// </summary>
        public void DeleteTicket(string ClickUpTicketId)
        {
            WebProjectManagementApi api = new WebProjectManagementApi();
            api.AccessToken = AccessToken;
            api.EndPoint = "https://api.clickup.com/api/v2/task/" + ClickUpTicketId;
            var s = api.MakeRequest(HttpMethod.DELETE, AuthorizationType.NoAuth, true);
        }



        /// <summary>
        /// Recursive, with a 1-based index. A call with index greater than att.Count stops, so an
        /// empty list uploads nothing. Each step uploads att[index - 1], posts its shared link as a
        /// comment and then calls itself with index + 1.
        /// </summary>
        private void uploadAttToDropBox(IList<Attachment> att, int index, string ClickUpTicketId)
        {
            if (index > att.Count) return;

            //For other Attachment
            var attachment = att[index - 1];

            // Example: Name "report", ticket "abc", index 2, extension ".pdf" gives
            // "/ticket_attachments/reportabc2.pdf". The index keeps two files with the same name
            // on one ticket apart.
            var DropboxUrl = $"/ticket_attachments/{attachment.Name}{ClickUpTicketId}{index}{attachment.FileExtension}";

            try
            {
                VirtualDrive.CreateUploadTask(attachment.Data, DropboxUrl, "آپلود پيوست تيكت");
                // create Sharing Link
                var url = VirtualDrive.CreateSharedLink(DropboxUrl);
                // The "~" prefix marks this comment as a system message, so GetComments and
                // GetNewComments skip it.
                SendComment(ClickUpTicketId, "~ لينك دانلود پيوست از دراپ باكس :" + Environment.NewLine + url);
            }
            catch (Exception ex)
            {
                // Any upload, link or comment failure stops the chain. Attachments already sent
                // stay posted and the later ones are not tried.
                throw new Exception("uoload or share problem for " + DropboxUrl, ex);
            }

            uploadAttToDropBox(att, ++index, ClickUpTicketId);

        }


        public void SendAttachmets(string ClickUpTicketId, IList<Attachment> att)
        {
            uploadAttToDropBox(att, 1, ClickUpTicketId);
        }



        /// <summary>
        /// Posts a comment with notify_all set and maps the created comment from the reply. The
        /// "date" field is read as milliseconds and turned into a date string by CalrenorDateTime.
        /// </summary>
        public ApiComment SendComment(string ClickUpTicketId, string Message)
        {
            WebProjectManagementApi api = new WebProjectManagementApi();
            api.EndPoint = "https://api.clickup.com/api/v2/task/" + ClickUpTicketId + "/comment";
            api.PostJSON = "{\"comment_text\":" + JsonConvert.ToString(Message) + ",\"assignee\":4697665,\"notify_all\": true}";
            api.AccessToken = AccessToken;

            var s = api.MakeRequest(HttpMethod.POST, AuthorizationType.NoAuth, true);

            JObject jsonObject = JObject.Parse(s);

            return new ApiComment()
            {
                Messeage = (string)jsonObject.SelectToken("comment_text"),
                OwnerPerson = (string)jsonObject.SelectToken("user.username"),
                CreatedTime = CalrenorDateTime.ConvertMilisecondToDateTime((double)jsonObject.SelectToken("date")).ToString()
            };


        }


        /// <summary>
        /// Returns null for an empty ticket id or a reply with no "comments" array. Otherwise it
        /// returns the comments without a "~" prefix, in the reverse of the reply's order.
        /// </summary>
        public IList<ApiComment> GetComments(string ClickUpTicketId)
        {
            if (ClickUpTicketId.Empty()) return null;
            IList<ApiComment> comments = new List<ApiComment>();

            WebProjectManagementApi api = new WebProjectManagementApi();
            api.EndPoint = "https://api.clickup.com/api/v2/task/" + ClickUpTicketId + "/comment";
            api.AccessToken = AccessToken;

            var result = api.MakeRequest(HttpMethod.GET, AuthorizationType.NoAuth, true);

            JObject jsonObject = JObject.Parse(result);

            if (jsonObject == null || jsonObject.SelectToken("comments") == null) return null;

            foreach (var _item in jsonObject.SelectToken("comments").Children().ToArray())
            {
                var comment = new ApiComment()
                {
                    Messeage = (string)_item.SelectToken("comment_text"),
                    OwnerPerson = (string)_item.SelectToken("user.username"),
                    CreatedTime = CalrenorDateTime.ConvertMilisecondToDateTime((double)_item.SelectToken("date")).ToString()
                };
                //Do not return system message like sent private dropbox link
                if(!comment.Messeage.Trim().StartsWith("~")) comments.Add(comment);
            }
            // For set Last Chat time
            if (comments.Count != 0)
            {
                // The first kept comment in reply order is stored as the last chat time.
                // GetNewComments later compares against this value.
                ApiComment.SetLastChatTime(ClickUpTicketId, comments.FirstOrDefault()?.CreatedTime);

            }


            if (comments == null) return null;
            return comments.Reverse().ToList();

        }


        /// <summary>
        /// Example: with the stored time T2 and kept comments T3, T2, T1 in reply order, only T3 is
        /// strictly later, so only T3 is returned and T3 becomes the stored time.
        /// </summary>
        public IList<ApiComment> GetNewComments(string ClickUpTicketId)
        {

            IList<ApiComment> comments = new List<ApiComment>();

            WebProjectManagementApi api = new WebProjectManagementApi();
            api.EndPoint = "https://api.clickup.com/api/v2/task/" + ClickUpTicketId + "/comment";
            api.AccessToken = AccessToken;

            var result = api.MakeRequest(HttpMethod.GET, AuthorizationType.NoAuth, false);

            JObject jsonObject = JObject.Parse(result);

            if (jsonObject?.SelectToken("comments")?.Children().ToArray() != null)
            {

                foreach (var _item in jsonObject.SelectToken("comments").Children().ToArray())
                {
                    var comment = new ApiComment()
                    {
                        Messeage = (string)_item.SelectToken("comment_text"),
                        OwnerPerson = (string)_item.SelectToken("user.username"),
                        CreatedTime = CalrenorDateTime.ConvertMilisecondToDateTime((double)_item.SelectToken("date")).ToString()
                    };



                    if (!comment.Messeage.Trim().StartsWith("~"))
                    {
                        // With no stored time the comment is added and its time is stored at once,
                        // so later comments in the same loop are compared against it. In reply
                        // order T3, T2, T1 this returns only T3.
                        if (ApiComment.GetLastChatTime(ClickUpTicketId).Empty())
                        {
                            comments.Add(comment);
                            ApiComment.SetLastChatTime(ClickUpTicketId, comment.CreatedTime);
                        }
                        else if (DateTime.Parse(comment.CreatedTime) > DateTime.Parse(ApiComment.GetLastChatTime(ClickUpTicketId)))
                        {
                            comments.Add(comment);
                        }
                    }
                }

                // For set Last Chat time
                if (comments.Count != 0)
                {
                    // Moves the stored time to the first returned comment, so the next call
                    // returns only comments after this batch.
                    ApiComment.SetLastChatTime(ClickUpTicketId, comments.FirstOrDefault()?.CreatedTime);
                }

            }


            if (comments == null) return null;
            return comments.Reverse().ToList();
        }

        /// <summary>
        /// Token refresh is not available for this strategy. Any call through IApiStrategy throws
        /// NotSupportedException.
        /// </summary>
        string IApiStrategy.RefreshToken()
        {
            throw new NotSupportedException();
        }
    }
}
