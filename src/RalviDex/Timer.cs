namespace RalviDex
{
    /// <summary>
    /// Countdown of a number of seconds, moved on by the caller with the time elapsed each frame.
    /// </summary>
    public class Timer
    {
        private float remaining;

        public Timer(float seconds)
        {
            remaining = seconds;
        }

        public bool IsDone
        {
            get
            {
                return remaining <= 0f;
            }
        }

        public void Update(float timeElapsed)
        {
            remaining -= timeElapsed;
        }
    }
}
