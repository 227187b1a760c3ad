/*
 * Treats Odoo project tasks as support tickets and task messages as ticket comments, reading and
 * writing them through the JSON-RPC repositories. The first constructor call builds one static
 * config and the repositories that every later instance reuses. Each method blocks on the async
 * repository calls through CalrenorOther.RunSync. GetComments and GetNewComments drop messages
 * that start with "~" or carry the note subtype, and record a per-ticket last chat time through
 * ApiComment; GetNewComments then uses that time to return only later messages. Delete, update and
 * token refresh throw NotSupportedException.
 */
using System; 
using System.Collections.Generic;
using System.Linq;
using System.IO; 
using Solvorio.Common; 
using Newtonsoft.Json;
using PortaCapena.OdooJsonRpcClient;
using PortaCapena.OdooJsonRpcClient.Models;
using PortaCapena.OdooJsonRpcClient.Converters;
using PortaCapena.OdooJsonRpcClient.Consts;
using Solvorio.Resource; 

namespace Solvorio.AccessControl  
{
    public class OdooStrategy : IApiStrategy
    {
        /// <summary>
        /// These are Odoo record ids given to new tasks by SendTicket. As public static fields,
        /// they are shared by every instance.
        /// </summary>
        public static int OdooSupportProjectID = 1;
        public static int OdooDefaultStageID = 1;
        /// <summary>
        /// GetTicket reports a task as complete only when its Stage_Id equals this value.
        /// </summary>
        public static long OdooCompleteTaskStageID = 5; 
        /// <summary>
        /// GetComments and GetNewComments skip messages that have this subtype.
        /// </summary>
        public static int OdooNoteSubTypeID = 2;
        /// <summary>
        /// SendComment gives this subtype to every message it posts.
        /// </summary>
        public static int OdooCustomerCommentSubTypeID = 43; 

        /// <summary>
        /// This stays null until the first constructor call, so it also marks whether the
        /// repositories have been built.
        /// </summary>
        static OdooConfig config = null;
        public static OdooRepository<OdooTaskModel> TaskRepository = null;
        public static OdooRepository<OdooProjectModel> ProjectRepository = null;
        public static OdooRepository<OdooUserModel> UserRepository = null;
        public static OdooRepository<OdooPartnerModel> PartnerRepository = null;
        public static OdooRepository<OdooMessageModel> MessageRepository = null;
        public static OdooRepository<OdooAttachmentModel> AttachmentRepository = null;
        /// <summary>
        /// Caches partner names by id for the life of the process, with no eviction. Being static,
        /// the cache is shared across instances.
        /// </summary>
        private static Dictionary<long, string> partnerNames = new Dictionary<long, string>(); 

        public string TicketNumber { get; set; }
        public OdooStrategy()
        {
            // Later instances return here, so they keep the config and repositories built by the
            // first instance.
            if (config != null)
                return;

            var portalURL = Solvorio.Common.Param.GetParam("OdooPortalURL", true);
            var dbName = Solvorio.Common.Param.GetParam("odooDBName", true);
            var password = "<odoo-password>";   
            var login = "<odoo-login>"; 

            // Every repository call made through this config uses a 55 second timeout.
            config = new OdooConfig(portalURL, dbName, login, password, new TimeSpan(0, 0, 55));

            TaskRepository = new OdooRepository<OdooTaskModel>(config);
            ProjectRepository = new OdooRepository<OdooProjectModel>(config);
            UserRepository = new OdooRepository<OdooUserModel>(config);
            PartnerRepository = new OdooRepository<OdooPartnerModel>(config);
            MessageRepository = new OdooRepository<OdooMessageModel>(config);
            AttachmentRepository = new OdooRepository<OdooAttachmentModel>(config);
        }

        public string ApiId { get; set; }
        public string AssignPerson { 
            get { 
                    // The stored name is returned unless it is empty or, once lowercased, equals
                    // ClientUser; in those cases a fixed fallback label is returned instead.
                    if (!_assignPerson.Empty() && _assignPerson.ToLower() != ClientUser)
                        return _assignPerson;

                    return "نامشخص";
                }
            set { _assignPerson = value; } }
        string _assignPerson;
        public bool IsComplete { get; set; }

       public string ClientUser { get { return "تيكت"; } }
        public string AccessToken { get; set; }

        private string getPartnerName(long xPartnerID)
        {
          // Id 0 returns an empty name without a query, since tasks and messages with no partner
          // carry 0.
          if (xPartnerID == 0)
            return "";

          if (partnerNames.ContainsKey(xPartnerID))
            return partnerNames[xPartnerID];


          // RunSync blocks until the query finishes. Its Value is the array of partners that match
          // the id.
          var partners = CalrenorOther.RunSync(() => PartnerRepository.Query().Where(p => p.Id, OdooOperator.EqualsTo, xPartnerID).ToListAsync()).Value;
          // When no partner is found, nothing is cached, so a later lookup of the same id queries
          // Odoo again.
          if (partners == null || partners.Length == 0)
            return "";
          OdooPartnerModel partner = partners[0];
          if (partner == null)
            return "";

          partnerNames[xPartnerID] = partner.Name;
          return partner.Name;
        }


        public void DeleteTicket(string xApiTicketId)
        {
            throw new NotSupportedException();
        }

        public IList<ApiComment> GetComments(string xApiTicketId)
        {
          IList<ApiComment> result = new List<ApiComment>();
          // An empty ticket id returns an empty list without any query.
          if (xApiTicketId.Empty())
            return result; 

          // The first entry in the list is the task itself: its description becomes the message,
          // and its partner becomes the owner.
          OdooTaskModel task = GetTaskModel(xApiTicketId); 
          // Create_Date is moved forward 3 h 30 min and then formatted with the invariant culture.
          // For example, a stored 08:45:00 becomes 12:15:00.
          ApiComment taskMsg = new ApiComment 
          {
            CreatedTime =   task.Create_Date.AddHours(3).AddMinutes(30).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture),
            Messeage = task.Description.HtmlToPlainText(), 
            OwnerID = task.Partner_Id.ToString(), 
            OwnerPerson = getPartnerName (task.Partner_Id) 
          }; 
          result.Add(taskMsg);
 

          // The query returns comment-type messages attached to this task, ordered by id. Because
          // of that order, the last chat time saved in the loop ends on the newest kept message.
          IList<OdooMessageModel> msgs = CalrenorOther.RunSync(() => MessageRepository.Query()
                                  .Where(m => m.Model, OdooOperator.EqualsTo, "project.task")
                                  .Where(m => m.Message_Type, OdooOperator.EqualsTo, "comment")
                                  .Where(m => m.Res_Id, OdooOperator.EqualsTo, xApiTicketId)
                                  .OrderBy(m => m.Id).ToListAsync()).Value;
          foreach (OdooMessageModel msg in msgs)
          {
             ApiComment apiMsg = new ApiComment 
             {
                CreatedTime = msg.Create_Date.AddHours(3).AddMinutes(30).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), 
                Messeage = msg.Body.HtmlToPlainText(), 
                OwnerID = msg.Author_Id.ToString(), 
                OwnerPerson = getPartnerName(msg.Author_Id)
             };
  
             // Comments that begin with "~" after trimming, and note-subtype messages, are left
             // out of the result.
             if (apiMsg.Messeage.Trim().StartsWith("~") || msg.SubType_Id == OdooNoteSubTypeID)
               continue;

             result.Add(apiMsg);
             // The last chat time is written after each kept message. This seeds the cutoff that
             // GetNewComments uses.
             ApiComment.SetLastChatTime(xApiTicketId, apiMsg.CreatedTime);
          }


          return result;
        }

        /// <summary>
        /// Unlike GetComments, this method leaves out the task description entry and returns only
        /// messages later than the stored last chat time.
        /// </summary>
        public IList<ApiComment> GetNewComments(string xApiTicketId)
        {
             IList<ApiComment> result = new List<ApiComment>();
             IList<OdooMessageModel> msgs = CalrenorOther.RunSync(() => MessageRepository.Query()
                                  .Where(m => m.Model, OdooOperator.EqualsTo, "project.task")
                                  .Where(m => m.Message_Type, OdooOperator.EqualsTo, "comment")
                                  .Where(m => m.Res_Id, OdooOperator.EqualsTo, xApiTicketId)
                                  .OrderBy(m => m.Id).ToListAsync()).Value;
             foreach (OdooMessageModel msg in msgs)
             {
               ApiComment apiMsg = new ApiComment 
               {
                  CreatedTime = msg.Create_Date.AddHours(3).AddMinutes(30).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), 
                  Messeage = msg.Body.HtmlToPlainText(), 
                  OwnerID = msg.Author_Id.ToString(),
                  OwnerPerson = getPartnerName(msg.Author_Id)
               };
    
                if (apiMsg.Messeage.Trim().StartsWith("~") || msg.SubType_Id == OdooNoteSubTypeID)
                   continue;

                //add just new chats
                if (ApiComment.GetLastChatTime(xApiTicketId).Empty())
                {
                   result.Add(apiMsg);
                   ApiComment.SetLastChatTime(xApiTicketId, apiMsg.CreatedTime);
                }
                else 
                if (DateTime.Parse(apiMsg.CreatedTime, System.Globalization.CultureInfo.InvariantCulture) > DateTime.Parse (ApiComment.GetLastChatTime(xApiTicketId), System.Globalization.CultureInfo.InvariantCulture))
                {
                    result.Add(apiMsg);
                    ApiComment.SetLastChatTime(xApiTicketId, apiMsg.CreatedTime);
                }
             }
 

             return result;
        }

 

        /// <summary>
        /// Returns the first task whose id matches, or null when the query gives no result.
        /// </summary>
        public OdooTaskModel GetTaskModel(string xApiTicketId)
        {
            var tkRes = CalrenorOther.RunSync(() => TaskRepository.Query().Where(p => p.Id, OdooOperator.EqualsTo, xApiTicketId).ToListAsync());

            if (tkRes == null || tkRes.Value == null || tkRes.Value.Length == 0)
                return null;
 
            return tkRes.Value[0];
        }

        public IApiStrategy GetTicket(string xApiTicketId, bool xShowMsg )
        {
            OdooTaskModel tk = GetTaskModel(xApiTicketId);
            if (tk == null)
            {
                // For a missing task, an error with a translated message is thrown only if
                // xShowMsg is set. Otherwise a blank strategy with no ApiId is returned.
                if (xShowMsg)
                    throw new Exception(" پيگيري انجام نشد ".Translate());
                return new OdooStrategy();
            }

           return new OdooStrategy() 
            {
             ApiId = tk.Id.ToString(),
             AssignPerson = getPartnerName(tk.Partner_Id), 
             IsComplete = tk.Stage_Id == OdooCompleteTaskStageID 
           };
        }

        public string RefreshToken()
        {
            throw new NotSupportedException();
        }

        public void SendAttachmets(string xApiTicketId, IList<Solvorio.Common.Attachment> xAtt)
        {
           // Each attachment is created as a separate record linked to the task through Res_Id and
           // Res_Model. A ticket id that does not parse as Int32 makes Convert throw.
           foreach (var attach in xAtt)
           {
              var att = OdooDictionaryModel.Create<OdooAttachmentModel>(() => new OdooAttachmentModel
              {
                 Name = attach.Name,
                 Res_Id = Convert.ToInt32(xApiTicketId),
                 Res_Model = "project.task",
                 Datas = attach.Data
              });
             CalrenorOther.RunSync(() => AttachmentRepository.CreateAsync(att));
           }
        }

        public ApiComment SendComment(string xApiTicketId, string xMessageText)
        {
           // The message is authored as the configured support customer, which is 0 when none is
           // set.
           long customerID = GetSupportCustomerID();
           var msg = OdooDictionaryModel.Create<OdooMessageModel>(() => 
                 new OdooMessageModel {
                     Create_Date = DateTime.Now,
                    Res_Id = Convert.ToInt32(xApiTicketId),
                    Author_Id = Convert.ToInt32(customerID),
                    Message_Type = "comment",
                    Model = "project.task",
                    Body = xMessageText,
                    SubType_Id = Convert.ToInt32(OdooCustomerCommentSubTypeID)});

           CalrenorOther.RunSync(() => MessageRepository.CreateAsync(msg));


           // The returned comment is built locally rather than read back. It uses the current
           // user's login and the unshifted local time.
           ApiComment api = new ApiComment
           {
                Messeage = xMessageText,
                OwnerPerson = AccessMgr.Instance().CurrentUser.LoginName, 
                OwnerID = customerID.ToString(),
                CreatedTime = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)
           }; 

           // After the message is posted, the task is updated with Kanban_State set to "done".
           var task = OdooDictionaryModel.Create<OdooTaskModel>(() => 
                 new OdooTaskModel { Kanban_State =  "done"});

           CalrenorOther.RunSync(() => TaskRepository.UpdateAsync(task, Convert.ToInt64(xApiTicketId)));

           return api;
         }

        public IApiStrategy SendTicket(string xSubject, string xDescription)
        {
            // Each CRLF becomes a paragraph break in the HTML description. For example, "a\r\nb"
            // becomes "a</p><p>\r\nb".
            xDescription = xDescription.Replace("\r\n", "</p><p>\r\n");
            int customerID = GetSupportCustomerID();
            var t = OdooDictionaryModel.Create<OdooTaskModel>(() => new OdooTaskModel
            {
                Project_Id = Convert.ToInt64(OdooSupportProjectID),
                Name = xSubject,
                Description = xDescription,
                Partner_Id = customerID,
                Stage_Id = Convert.ToInt64(OdooDefaultStageID), 
                User_Ids = new long[]{},  
                Is_Closed = false       
            });


            // The Value returned by the create call is the new task id. An empty id raises
            // CException.
            string taskID = CalrenorOther.RunSync(() => TaskRepository.CreateAsync(t)).Value.ToString();
            if (taskID.Empty())
              throw new CException("ايجاد تيکت با خطا مواجه شد");

            // The new task is read back to fill TicketNumber from its x_TaskNo field.
            int no = GetTaskModel(taskID).x_TaskNo; 
            return 
                new OdooStrategy 
                {
                   ApiId = taskID , 
                   AssignPerson = AccessMgr.Instance().CurrentUser.LoginName,
                   IsComplete = false, 
                   TicketNumber = no.ToString()
                };
        }

        public IApiStrategy UpdateTicket(string xSubject, string xDescription, string xAPITicketId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns 0 when the configured id is empty. Otherwise the string is converted with Val.
        /// </summary>
        public static int GetSupportCustomerID()
        {
            string id = AccessMgr.Instance().OdooSupportCustomerID;
            if (id.Empty())
                return 0;

            return id.Val(); 
        }
    }
}
