// 001.3: support tickets via a tracker. SupportInfo sends, follows and comments tickets through the strategy its settings
// pick (Odoo when a support customer is set, else AlsaNo under the Persian culture); the Asana, ClickUp and AlsaNo
// strategies talk REST through WebProjectManagementApi. The trackers are the stubs/Trackers server on this machine,
// reached through Param WebApiHost (REST) and OdooPortalURL (Odoo); ClickUp attachments go to the Dropbox folder.
using Newtonsoft.Json.Linq;
using Solvorio.AccessControl;
using Solvorio.Common;
using Trackers;
using Xunit;

namespace Solvorio.Tests.P001
{
    [Collection("Program")]
    public class Job001_3Tests
    {
        // One server for the whole run: OdooStrategy keeps the Odoo address it read first.
        static readonly TrackerServer Server = new TrackerServer();

        static string PointAtServer()
        {
            Param.SetParam("WebApiHost", Server.Url);
            Param.SetParam("OdooPortalURL", Server.Url);
            Param.SetParam("odooDBName", "support");
            var user = CAppUser.New();
            user.LoginName = "j3" + Guid.NewGuid().ToString("N").Substring(0, 10);
            user.Mobile = "09120000000";
            user.Save();
            AccessMgr.Instance().CurrentUser = user;
            return user.LoginName;
        }

        static JObject OdooTask(string id) => Server.Odoo["project.task"].Single(t => (string)t["id"] == id);

        static void StaffReply(string taskId, long author, string body, int subType, int minutes) => Server.OdooCreate("mail.message",
            new JObject { ["model"] = "project.task", ["message_type"] = "comment", ["res_id"] = long.Parse(taskId), ["author_id"] = author,
                ["body"] = body, ["subtype_id"] = subType, ["create_date"] = DateTime.UtcNow.AddMinutes(minutes) });

        // With a support customer set, SupportInfo works through Odoo: saving sends the task, comments come back without
        // internal notes, and a task moved to the done stage completes the stored ticket.
        [Fact]
        public void Job001_3()
        {
            var login = PointAtServer();
            var customer = Server.OdooCreate("res.partner", new JObject { ["name"] = "Customer " + login });
            var staff = Server.OdooCreate("res.partner", new JObject { ["name"] = "Sara" });
            Param.SetParam("OdooSupportCustomerID", customer.ToString());
            try
            {
                Assert.IsType<OdooStrategy>(SupportInfo.ApiStrategy);
                var ticket = SupportInfo.NewObject();
                ticket.Title = "Job001_3 printer " + login;
                ticket.Description += "The printer stops.";
                ticket.Save();

                var task = OdooTask(ticket.ApiResponseId);
                Assert.Equal(ticket.Title, (string)task["name"]);
                Assert.Equal(customer, (long)task["partner_id"]);
                Assert.Equal((string)task["x_taskno"], ticket.TicketNumber);
                Assert.False(ticket.IsComplete);

                SupportInfo.SendComment(ticket.ApiResponseId, "Still broken");
                Assert.Equal("done", (string)task["kanban_state"]);
                StaffReply(ticket.ApiResponseId, staff, "<p>We are on it</p>", 1, 1);
                StaffReply(ticket.ApiResponseId, staff, "<p>internal note</p>", OdooStrategy.OdooNoteSubTypeID, 1);
                var comments = SupportInfo.GetComments(ticket.ApiResponseId);
                Assert.Equal(new[] { "Still broken", "We are on it" }, comments.Skip(1).Select(c => c.Messeage.Trim()));
                Assert.Equal("Sara", comments.Last().OwnerPerson);
                Assert.Contains("The printer stops.", comments[0].Messeage);
                StaffReply(ticket.ApiResponseId, staff, "<p>Fixed</p>", 1, 2);
                Assert.Equal("Fixed", SupportInfo.GetNewComments(ticket.ApiResponseId).Single().Messeage.Trim());

                task["stage_id"] = OdooStrategy.OdooCompleteTaskStageID;
                Assert.True(SupportInfo.GetTicketById(ticket.ID, false).IsComplete);
                Assert.True(CPersistable.Get<SupportInfo>(ticket.ID).IsComplete);
                Assert.Contains(SupportInfo.GetList(IsComplete: true), s => s.ID == ticket.ID);
                // A list of today, or from yesterday to today, holds today's ticket: the to date counts whole.
                var today = CalrenorDateTime.ShamsiToday();
                Assert.Contains(SupportInfo.GetList(today, today), s => s.ID == ticket.ID);
                Assert.Contains(SupportInfo.GetList(CalrenorDateTime.AddDay(today, -1), today), s => s.ID == ticket.ID);
            }
            finally
            {
                Param.DelParam("OdooSupportCustomerID");
            }
        }

        // AlsaNo starts without a token and, like a token the service no longer knows, gets one on the 401 through
        // RefreshTokenWrapper; the call then runs once more.
        [Fact]
        public void Job001_3_AlsaNo()
        {
            PointAtServer();
            var alsaNo = new AlsaNoStrategy();
            IApiStrategy api = new RefreshTokenWrapper(alsaNo);
            var sent = api.SendTicket("Job001_3 AlsaNo", "line 1\r\nline 2");
            var ticket = Server.Tickets.Single(t => t.Id == sent.ApiId);
            Assert.Equal("line 1\r\nline 2", ticket.Notes);
            Assert.Equal(ticket.Number.ToString(), sent.TicketNumber);
            Assert.Equal("نامشخص", sent.AssignPerson);

            alsaNo.AccessToken = "expired";
            api.SendComment(sent.ApiId, "Hello");
            Assert.NotEqual("expired", alsaNo.AccessToken);
            ticket.Comments.Add(new Comment { Id = Server.NewId(), Text = "~ staff only", Author = "Sara" });
            ticket.Comments.Add(new Comment { Id = Server.NewId(), Text = "Answer", Author = "Sara", Time = DateTime.Now.AddMinutes(1) });
            Assert.Equal(new[] { "Hello", "Answer" }, api.GetComments(sent.ApiId).Select(c => c.Messeage));
            ticket.Comments.Add(new Comment { Id = Server.NewId(), Text = "Later", Author = "Sara", Time = DateTime.Now.AddMinutes(2) });
            Assert.Equal(new[] { "Later" }, api.GetNewComments(sent.ApiId).Select(c => c.Messeage));

            (ticket.Assignee, ticket.Completed) = ("Sara", true);
            var followed = api.GetTicket(sent.ApiId, true);
            Assert.True(followed.IsComplete);
            Assert.Equal("Sara", followed.AssignPerson);
            api.DeleteTicket(sent.ApiId);
            Assert.DoesNotContain(ticket, Server.Tickets);
        }

        // Asana: a ticket, its attachment and comments; only comment stories without "~" reach the customer.
        [Fact]
        public void Job001_3_Asana()
        {
            PointAtServer();
            IApiStrategy api = new AsanaStrategy();
            var sent = api.SendTicket("Job001_3 Asana", "notes");
            var ticket = Server.Tickets.Single(t => t.Id == sent.ApiId);
            Assert.Equal("نامشخص", sent.AssignPerson);
            api.UpdateTicket("Job001_3 Asana 2", "notes", sent.ApiId);
            Assert.Equal("Job001_3 Asana 2", ticket.Name);
            api.SendAttachmets(sent.ApiId, new List<Attachment> { new Attachment { Name = "log" + sent.ApiId, FileExtension = ".txt", Data = new byte[] { 1, 2, 3 } } });
            Assert.Equal(new byte[] { 1, 2, 3 }, ticket.Attachments.Single().Data);

            Assert.Equal("Hello", api.SendComment(sent.ApiId, "Hello").Messeage);
            ticket.Comments.Add(new Comment { Id = Server.NewId(), Text = "~ hidden", Author = "Sara", Time = DateTime.Now.AddMinutes(1) });
            Assert.Equal(new[] { "Hello" }, api.GetComments(sent.ApiId).Select(c => c.Messeage));
            ticket.Comments.Add(new Comment { Id = Server.NewId(), Text = "Answer", Author = "Sara", Time = DateTime.Now.AddMinutes(2) });
            Assert.Equal(new[] { "Answer" }, api.GetNewComments(sent.ApiId).Select(c => c.Messeage));
            Assert.Equal("say \"hi\" from C:\\temp\r\nbye", api.SendComment(sent.ApiId, "say \"hi\" from C:\\temp\r\nbye").Messeage);
            api.DeleteTicket(sent.ApiId);
            Assert.DoesNotContain(ticket, Server.Tickets);
        }

        // ClickUp: attachments go to the drive and the ticket gets a "~" comment with their link, which the customer
        // does not see; comments come newest first from the service and oldest first to the caller.
        [Fact]
        public void Job001_3_ClickUp()
        {
            PointAtServer();
            Environment.SetEnvironmentVariable("DROPBOX_ROOT", Directory.CreateTempSubdirectory("j3drive").FullName);
            IApiStrategy api = new ClickUpStrategy();
            var sent = api.SendTicket("Job001_3 ClickUp", "description");
            var ticket = Server.Tickets.Single(t => t.Id == sent.ApiId);
            api.SendAttachmets(sent.ApiId, new List<Attachment> { new Attachment { Name = "shot", FileExtension = ".png", Data = new byte[] { 7, 8 } } });
            var text = ticket.Comments.Single().Text;
            var link = text.Substring(text.IndexOf("file:"));
            Assert.Equal(new byte[] { 7, 8 }, File.ReadAllBytes(new Uri(link).LocalPath));

            api.SendComment(sent.ApiId, "First");
            ticket.Comments.Add(new Comment { Id = Server.NewId(), Text = "Second", Author = "Sara", Time = DateTime.Now.AddMinutes(1) });
            Assert.Equal(new[] { "First", "Second" }, api.GetComments(sent.ApiId).Select(c => c.Messeage));
            ticket.Completed = true;
            Assert.True(api.GetTicket(sent.ApiId, true).IsComplete);
        }
    }
}
