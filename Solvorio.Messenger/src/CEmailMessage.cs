/*
 * Builds and sends one HTML email from the message's fields. The constructor fills in the SMTP
 * host, the sender and receiver addresses, the subject, the password and an empty attachment list,
 * and Send reads all of them. Send lays out the header, subject and body as HTML. Image
 * attachments are embedded inline through content IDs, and other attachments are added as ordinary
 * files. The message then goes out through an SmtpClient.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using Solvorio.Common;

namespace Solvorio.Messenger 
{
    /// <summary>
    /// NormalizeReceiver returns Receiver unchanged, because email addresses need no rewriting.
    /// </summary>
    public class CEmailMessage : CMessengerMessage 
    {
        public CEmailMessage() 
        {
            // The host and port come from the SMTPHOST and SMTPPORT settings; when the host contains
            // "gmail", Send uses port 587 with SSL.
            SmtpServerHost = Param.GetParam("SMTPHOST");
            Sender = "notifier@mail.example";
            Receiver = "notifier@mail.example";
            Subject = AppConfig.OwnerName();
            SenderPassword = "SMTP_PASSWORD_PLACEHOLDER";
            AttachmentList = AttachmentList.New();
        }

        public override string NormalizeReceiver
        {
            get
            {
                return Receiver;
            }
        }

        public string SmtpServerHost { get; set; }
        private string SenderPassword { get; set; }
        public string Subject { get; set; }
        public AttachmentList AttachmentList { get; set; }
        public void Send() 
        {
            MailMessage msg = new MailMessage();
            msg.From = new MailAddress(Sender);
            msg.To.Add(new MailAddress(Receiver));
            msg.Subject = Subject;
            msg.BodyEncoding = Encoding.UTF8;
            msg.IsBodyHtml = true;

            // Subject and MessageBody are joined into the markup exactly as given.
            string mailContent = "<html dir=\"rtl\"><body><div>" + AppConfig.OwnerName() + " - " + HBFactory.Instance().Database +"</div><br/>";
            mailContent += "<div>"+Subject+"</div><br/>";
            mailContent += "<div>" + MessageBody + "</div>";

            // Only images advance i. For attachments [report.pdf, a.png, b.jpg], a.png gets
            // content0 and b.jpg gets content1.
            int i = 0;
            List<System.Net.Mail.LinkedResource> resources = new List<System.Net.Mail.LinkedResource>();
            foreach (var x in AttachmentList) 
            {
                if (x.IsImage) 
                {
                    System.Net.Mail.LinkedResource res = new System.Net.Mail.LinkedResource(new MemoryStream(x.Data), x.MediaType);
                    res.ContentId = "content" + (i++);
                    resources.Add(res);

                    mailContent += "<br/><br/><span>"+x.Name+"</span><br/>";
                    mailContent += "<img src =\"cid:" + res.ContentId + "\">";
                }
                else 
                {
                    System.Net.Mail.Attachment att = new System.Net.Mail.Attachment(new MemoryStream(x.Data), x.Name, x.MediaType);
                    msg.Attachments.Add(att);
                }
            }

            mailContent += "</body></html>";
            // The linked resources must go on this view, not into msg.Attachments, or the cid:
            // image references would find nothing.
            AlternateView view = AlternateView.CreateAlternateViewFromString(
                    mailContent,
                    null,
                    "text/html");
            foreach (var resource in resources) 
            {
                view.LinkedResources.Add(resource);
            }
            msg.AlternateViews.Add(view);

            using (var smtp = new SmtpClient(SmtpServerHost, Param.GetIntParam("SMTPPORT"))) 
            {
                if(SmtpServerHost.ToLower().Contains("gmail")) 
                {
                    smtp.Port = 587;
                    smtp.EnableSsl = true;
                }
                // The Sender address doubles as the SMTP user name.
                smtp.Credentials = new NetworkCredential(Sender, SenderPassword);
                smtp.Send(msg);
            }
        }
    }
}
