using RalviDex.Messaging;

namespace RalviDex.FiniteStateMachine
{
    /// <summary>
    /// One state of an entity's FiniteStateMachine. The states are singletons, so anything they
    /// keep lives between visits.
    /// </summary>
    public abstract class GameState<T>
    {
        public abstract void OnEnter(T entity);

        public abstract void OnExit(T entity);

        public abstract void OnExecute(T entity, float timeElapsed);

        public abstract void OnFixedUpdate(T entity);

        /// <summary>
        /// False when the state leaves the message to the entity.
        /// </summary>
        public abstract bool OnMessage(T entity, Telegram msg);
    }
}
