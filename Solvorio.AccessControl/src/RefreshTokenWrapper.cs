/*
 * Wraps another API strategy and forwards every operation and property to it, retrying once after
 * an authorization failure. When a call throws, refreshToken checks the message for "401", asks
 * the wrapped strategy for a new token through the RefreshTokenMethod delegate and writes it back
 * into that strategy. It then repeats the same call. Any other failure, or a refresh that returns
 * the unchanged token, rethrows the original exception.
 */
namespace Solvorio.AccessControl
{
    using Solvorio.Common;
    using System;
    using System.Collections.Generic;

    public class RefreshTokenWrapper : IApiStrategy
    {
        private RefreshToken _refreshTokenMethod;

        #region IApiStrategy Members
        public IApiStrategy Strategy { get; set; }
        /// <summary>
        /// Kept only on the wrapper and not forwarded to the wrapped strategy.
        /// </summary>
        public string TicketNumber { get; set; }
        public RefreshTokenWrapper(IApiStrategy xApApiStrategy) 
        {
            Strategy = xApApiStrategy; 
            // The delegate is bound to the wrapped strategy's own RefreshToken, so refreshing is
            // done by the inner strategy. A null argument fails here.
            RefreshTokenMethod = new RefreshToken(xApApiStrategy.RefreshToken); 
        }

        string IApiStrategy.ApiId 
        {
            get{ return Strategy.ApiId; }
            set{ Strategy.ApiId = value;}
        }
        string IApiStrategy.AssignPerson {
            get { return Strategy.AssignPerson; }
            set { Strategy.AssignPerson = value; }
        }
        bool IApiStrategy.IsComplete {
            get { return Strategy.IsComplete; }
            set { Strategy.IsComplete = value; }
        }
        /// <summary>
        /// Read-only, so only the wrapped strategy can change it.
        /// </summary>
        string IApiStrategy.ClientUser => Strategy.ClientUser;
        public string AccessToken {
            get{ return Strategy.AccessToken; }
            set{ Strategy.AccessToken = value; }
        }
        void IApiStrategy.DeleteTicket(string xApiTicketId)
        {
            try
            {
                Strategy.DeleteTicket(xApiTicketId);
            }
            catch (Exception ex)
            {
                // The retry sits outside the try, so a second failure goes straight to the caller
                // and no further refresh is tried.
                if(refreshToken(ex))
                    Strategy.DeleteTicket(xApiTicketId);
            }
        }
        IList<ApiComment> IApiStrategy.GetComments(string xApiTicketId)
        {
            // Stays null only if the wrapped strategy itself returns null.
            IList<ApiComment> comments = null;
            try
            {
                // If the first attempt throws and the retry succeeds, the retry's list is
                // returned.
                comments = Strategy.GetComments(xApiTicketId);
            }
            catch(Exception ex)
            {
                if(refreshToken(ex))
                    comments = Strategy.GetComments(xApiTicketId);
            }
            return comments;
        }
        IList<ApiComment> IApiStrategy.GetNewComments(string xApiTicketId)
        {
            IList<ApiComment> comments = null;
            try
            {
                comments = Strategy.GetNewComments(xApiTicketId);
            }
            catch(Exception ex)
            {
                if(refreshToken(ex))
                    comments = Strategy.GetNewComments(xApiTicketId);
            }
            return comments;
        }
        /// <summary>
        /// Like the other forwarded calls, this returns what the wrapped strategy returns, not the
        /// wrapper itself.
        /// </summary>
        IApiStrategy IApiStrategy.GetTicket(string xApiTicketId,bool xShowMsg)
        {
            IApiStrategy result = null;
            try
            {
                result = Strategy.GetTicket(xApiTicketId, xShowMsg);
            }
            catch(Exception ex)
            {
                if(refreshToken(ex))
                    result = Strategy.GetTicket(xApiTicketId, xShowMsg);
            }
            return result;
        }
        void IApiStrategy.SendAttachmets(string xApiTicketId, IList<Attachment> xAtt)
        {
            try
            {
                Strategy.SendAttachmets(xApiTicketId, xAtt);
            }
            catch(Exception ex)
            {
                if(refreshToken(ex))
                    Strategy.SendAttachmets(xApiTicketId, xAtt);
            }
        }
        ApiComment IApiStrategy.SendComment(string xApiTicketId, string xMessage)
        {
            ApiComment result = null;
            try
            {
                result = Strategy.SendComment(xApiTicketId, xMessage);
            }
            catch(Exception ex)
            {
                if(refreshToken(ex))
                    result = Strategy.SendComment(xApiTicketId, xMessage);
            }
            return result;
        }
        IApiStrategy IApiStrategy.SendTicket(string xSubject, string xDescription)
        {
            IApiStrategy result = null;
            try
            {
                result = Strategy.SendTicket(xSubject, xDescription);
            }
            catch (Exception ex)
            {
                if(refreshToken(ex))
                    result = Strategy.SendTicket(xSubject, xDescription);
            }
            return result;
        }
        IApiStrategy IApiStrategy.UpdateTicket(string xSubject, string xDescription, string xAPITicketId)
        {
            IApiStrategy result = null;
            try
            {
                result = Strategy.UpdateTicket(xSubject, xDescription, xAPITicketId);
            }
            catch (Exception ex)
            {
                if(refreshToken(ex))
                    result = Strategy.UpdateTicket(xSubject, xDescription, xAPITicketId);
            }
            return result;
        }
        string IApiStrategy.RefreshToken()
        {
            // The wrapper does no refreshing of its own; it refreshes through RefreshTokenMethod.
            throw new NotSupportedException();
        }
        #endregion
        /// <summary>
        /// Either returns true or throws, so callers' if checks only ever gate the retry on
        /// success.
        /// </summary>
        private bool refreshToken(Exception ex)
        {
            // The test looks only at the message text. For example, "Response status code 401"
            // matches, and so does any message with "401" anywhere in it. When RefreshTokenMethod
            // is null, every failure is rethrown.
            if(ex.Message.Contains("401") && RefreshTokenMethod != null)
            {
                string currentAccessToken = AccessToken;
                // The setter stores the token in the wrapped strategy, so the repeated call there
                // uses the new value.
                AccessToken = RefreshTokenMethod();
                // When the refresh returned the same token, the original failure is rethrown
                // below instead of being retried.
                if(AccessToken != currentAccessToken)
                    return true;
            }
            throw ex;
        }
        /// <summary>
        /// Settable, so the refresh routine can be replaced after construction, or cleared to turn
        /// off retrying.
        /// </summary>
        public RefreshToken RefreshTokenMethod {
            get { return _refreshTokenMethod; }
            set { _refreshTokenMethod = value; }
        }
        public delegate string RefreshToken();
    }
}
