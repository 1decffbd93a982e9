using UnityEngine;

namespace RalviDex.Messaging
{
    /// <summary>
    /// A scene object that takes telegrams from the MessageDispatcher.
    /// </summary>
    public abstract class GameEntity : MonoBehaviour
    {
        /// <summary>
        /// True when the message was handled.
        /// </summary>
        public abstract bool HandleMessage(Telegram msg);
    }
}
