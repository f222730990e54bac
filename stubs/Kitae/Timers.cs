// Stand-in for the Kitae engine: it draws nothing and plays no sound.
using System;
using Microsoft.Xna.Framework;

namespace Kitae
{
    /// <summary>
    /// A timer advanced by Update with the frame's game time while enabled. IntervalReached stays
    /// true until Reset.
    /// </summary>
    public class ElapsedTimer
    {
        private TimeSpan elapsed;

        public ElapsedTimer(bool enabled) : this(enabled, 0)
        {
        }

        public ElapsedTimer(bool enabled, int interval)
        {
            Enabled = enabled;
            Interval = interval;
        }

        public bool Enabled { get; set; }

        /// <summary>
        /// In milliseconds.
        /// </summary>
        public int Interval { get; set; }

        public bool IntervalReached
        {
            get { return elapsed.TotalMilliseconds >= Interval; }
        }

        public void Update(GameTime gameTime)
        {
            if (Enabled)
            {
                elapsed += gameTime.ElapsedGameTime;
            }
        }

        public void Reset()
        {
            elapsed = TimeSpan.Zero;
        }
    }

    /// <summary>
    /// A timer with no Update: it runs on the game clock, the game time of the frames run so far
    /// (on this thread). Start counts from zero; Stop clears Enabled and holds the count;
    /// IntervalReached stays true until Reset.
    /// </summary>
    public class MiniTimer
    {
        [ThreadStatic]
        private static TimeSpan clock;

        private TimeSpan startedAt;
        private TimeSpan held;
        private bool enabled;

        public MiniTimer(bool enabled) : this(enabled, 0)
        {
        }

        public MiniTimer(bool enabled, int interval)
        {
            Interval = interval;
            if (enabled)
            {
                Start();
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (value && !enabled)
                {
                    Start();
                }
                else if (!value && enabled)
                {
                    Stop();
                }
            }
        }

        /// <summary>
        /// In milliseconds.
        /// </summary>
        public int Interval { get; set; }

        public bool IntervalReached
        {
            get { return Elapsed.TotalMilliseconds >= Interval; }
        }

        private TimeSpan Elapsed
        {
            get { return enabled ? clock - startedAt : held; }
        }

        public void Start()
        {
            startedAt = clock;
            enabled = true;
        }

        public void Stop()
        {
            held = Elapsed;
            enabled = false;
        }

        public void Reset()
        {
            startedAt = clock;
            held = TimeSpan.Zero;
        }

        internal static void Advance(TimeSpan elapsed)
        {
            clock += elapsed;
        }
    }
}
