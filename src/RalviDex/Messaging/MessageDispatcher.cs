/*
 * Wraps a message name with its sender and receiver in a Telegram and hands it to the receiver
 * through one shared instance, returning the receiver's answer to the caller.
 */
namespace RalviDex.Messaging
{
    /// <summary>
    /// Delivers telegrams between entities at once, in the caller's frame.
    /// </summary>
    public class MessageDispatcher
    {
        private static readonly MessageDispatcher _instance = new MessageDispatcher();

        private MessageDispatcher()
        {
        }

        public static MessageDispatcher Instance
        {
            get
            {
                return _instance;
            }
        }

        public bool DispatchMsg(GameEntity sender, GameEntity receiver, string message)
        {
            // Nothing is queued or stored; each call builds a new Telegram, and a null receiver
            // throws here.
            return receiver.HandleMessage(new Telegram(sender, receiver, message));
        }
    }
}
