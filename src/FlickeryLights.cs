using Kitae;
using Microsoft.Xna.Framework;

namespace Damage
{
    /// <summary>
    /// Flickers a light of the Light layer: the light is hidden and shown in turn, each time after
    /// a random wait of 100 to 2000 ms, as MadScientistSt15 flickers its LightMap.
    /// </summary>
    public class FlickeryLights : Controller
    {
        private ElapsedTimer flickerTimer = new ElapsedTimer(true, Mathematics.Random.Next(100, 2000));

        public override bool Update(UpdateState state, Kitae.Layer layer, Kitae.Actor actor, Vector2 originalLocation, bool removedPreviously)
        {
            if (removedPreviously)
            {
                return false;
            }
            flickerTimer.Update(state.GameTime);
            if (flickerTimer.IntervalReached)
            {
                flickerTimer.Interval = Mathematics.Random.Next(100, 2000);
                flickerTimer.Reset();
                actor.Visible = !actor.Visible;
            }
            return false;
        }
    }
}
