/*
 * A countdown in seconds that the game loop advances with each frame's elapsed time.
 */
using Microsoft.Xna.Framework;

namespace GameEngine
{
    public class Timer
    {
        public bool Running { get; private set; }
        public double TimeRemaining { get; private set; }

        public Timer()
        {
            Stop();
        }

        public Timer(double timeRemaining)
        {
            Start(timeRemaining);
        }

        public void Start(double timeRemaining)
        {
            Running = true;
            this.TimeRemaining = timeRemaining;
        }

        public void Stop()
        {
            Running = false;
            TimeRemaining = 0;
        }

        public void EndTimer()
        {
            // Keeps Running true, so the next Advance with elapsed time stops it.
            TimeRemaining = 0;
        }

        public Timer Advance(GameTime gameTime)
        {
            if (Running)
            {
                var elapsedSeconds = gameTime.ElapsedGameTime.TotalSeconds;
                // It stops only once less time is left than has elapsed. Reaching exactly 0 keeps
                // it running until the next advance.
                if (TimeRemaining < elapsedSeconds)
                    Stop();
                else
                {
                    TimeRemaining -= elapsedSeconds;
                }
            }

            return this;
        }
    }
}
