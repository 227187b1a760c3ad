/*
 * Abstract base for messengers. Subclasses supply init, Validate and SendInstantMessage.
 * Enqueueing validates first, so an invalid message throws before anything is saved. In the list
 * overload, a failing message stops the loop and leaves the earlier ones saved as Waited.
 */
using System.Collections.Generic;
using Solvorio.Common;

namespace Solvorio.Messenger
{
    public abstract class CMessenger
    {
        #region Method

        public abstract void init();

        public abstract void Validate(CMessengerMessage msg);
        public abstract void SendInstantMessage(CMessengerMessage MessengerMessage, object param);
        public virtual void EnqueueMessage(CMessengerMessage MessengerMessages)
        {
            Validate(MessengerMessages);
            MessengerMessages.MessageStatus = EMessageStatus.Waited;
            MessengerMessages.Save();
        }
        public virtual void EnqueueMessage(List<CMessengerMessage> MessengerMessagesList)
        {
            foreach (CMessengerMessage msg in MessengerMessagesList)
            {
                EnqueueMessage(msg);
            }
        }
        #endregion
    }
}
