namespace RalviDex.Messaging
{
    /// <summary>
    /// A message from one entity to another; Message is the name of a Messages member.
    /// </summary>
    public class Telegram
    {
        public Telegram(GameEntity sender, GameEntity receiver, string message)
        {
            Sender = sender;
            Receiver = receiver;
            Message = message;
        }

        public GameEntity Sender { get; private set; }
        public GameEntity Receiver { get; private set; }
        public string Message { get; private set; }
    }
}
