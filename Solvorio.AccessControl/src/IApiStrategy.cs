/*
 * Declares the operations a ticket service client offers: reading, creating, updating and deleting
 * tickets by id, sending attachments and comments, and renewing the access token. Tickets are
 * addressed by a string id throughout.
 */
using System.Collections.Generic;
using Solvorio.Common;

namespace Solvorio.AccessControl
{
    public interface IApiStrategy
    {
        string ApiId { get; set; }
        string AssignPerson { get; set; }
        bool IsComplete { get; set; }
        /// <summary>
        /// ClientUser has only a getter, so each implementation supplies it and callers cannot set
        /// it.
        /// </summary>
        string ClientUser { get; }
        string AccessToken { get; set; }
        string TicketNumber { get; set; }
        /// <summary>
        /// GetTicket, SendTicket and UpdateTicket return an IApiStrategy rather than a separate
        /// ticket type.
        /// </summary>
        IApiStrategy GetTicket(string xApiTicketId, bool xShowMsg);
        IApiStrategy SendTicket(string xSubject, string xDescription);
        IApiStrategy UpdateTicket(string xSubject, string xDescription, string xAPITicketId);
        void DeleteTicket(string xApiTicketId);
        void SendAttachmets(string xApiTicketId, IList<Attachment> xAtt);
        ApiComment SendComment(string xApiTicketId, string xMessage);
        IList<ApiComment> GetComments(string xApiTicketId);
        IList<ApiComment> GetNewComments(string xApiTicketId);
        string RefreshToken();
    }
}
