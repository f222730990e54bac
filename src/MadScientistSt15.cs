/*
 * Makes the foreground LightMap tile map flicker by toggling its visibility whenever the timer
 * interval is reached, then drawing a new random interval.
 */
using System;
using Kitae;

namespace Damage
{
    public class MadScientistSt15 : BaseWorldScene
    {
        ElapsedTimer flickerTimer = new ElapsedTimer(true, 1);
        bool light = false;

        public override void Load()
        {
            base.Load();
        }

        public override void Start()
        {
            base.Start();
        }

        public override void Stop()
        {
            base.Stop();
        }

        public override void Update(Kitae.UpdateState state)
        {
            base.Update(state);

            flickerTimer.Update(state.GameTime);

            if (flickerTimer.Enabled && flickerTimer.IntervalReached)
            {
                flickerTimer.Interval = Mathematics.Random.Next(100, 2000);
                flickerTimer.Reset();
                // The flag is applied before it is inverted, so with light starting false the
                // first flicker hides the map and the next shows it.
                Layers["Foreground"].Actors["LightMap"].TileMapActor.Visible = light;
                light = !light;

            }
        }

    }
}
