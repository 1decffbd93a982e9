using RalviDex.Messaging;

namespace RalviDex.FiniteStateMachine
{
    /// <summary>
    /// Runs its owner's current state. A change can be delayed: Update carries it out once its timer
    /// has run out, and any later change replaces the pending one.
    /// </summary>
    public class FiniteStateMachine<T>
    {
        #region Attributes
        private T owner;
        private GameState<T> currentState;
        private GameState<T> pendingState;
        private Timer pendingTimer;
        #endregion

        public FiniteStateMachine(T owner)
        {
            this.owner = owner;
        }

        public GameState<T> CurrentState
        {
            get
            {
                return currentState;
            }
        }

        /// <summary>
        /// The new state is current before its OnEnter runs, so OnEnter may change state again.
        /// </summary>
        public void ChangeState(GameState<T> newState)
        {
            pendingState = null;

            if (currentState != null)
                currentState.OnExit(owner);

            currentState = newState;
            currentState.OnEnter(owner);
        }

        public void ChangeState(GameState<T> newState, float delay)
        {
            pendingState = newState;
            pendingTimer = new Timer(delay);
        }

        public void Update(float timeElapsed)
        {
            if (pendingState != null)
            {
                pendingTimer.Update(timeElapsed);
                if (pendingTimer.IsDone)
                    ChangeState(pendingState);
            }

            if (currentState != null)
                currentState.OnExecute(owner, timeElapsed);
        }

        public bool HandleMessage(Telegram msg)
        {
            return currentState != null && currentState.OnMessage(owner, msg);
        }
    }
}
