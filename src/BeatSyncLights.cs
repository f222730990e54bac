using Kitae;
using Microsoft.Xna.Framework;

namespace Damage
{
    /// <summary>
    /// Pulses a light of the Light layer on a steady beat, with the club strobe's timing: 300 ms
    /// hidden, then 30 ms shown, repeating.
    /// </summary>
    public class BeatSyncLights : Controller
    {
        private ElapsedTimer beatTimer = new ElapsedTimer(true, 300);
        private ElapsedTimer beatOffTimer = new ElapsedTimer(true, 0);
        private bool beat;

        public override bool Update(UpdateState state, Kitae.Layer layer, Kitae.Actor actor, Vector2 originalLocation, bool removedPreviously)
        {
            if (removedPreviously)
            {
                return false;
            }
            beatTimer.Update(state.GameTime);
            beatOffTimer.Update(state.GameTime);
            // As in the club strobes, the on-to-off check runs first, so one frame never flips the
            // light twice.
            if (beatOffTimer.IntervalReached && beat)
            {
                beat = false;
                beatTimer.Interval = 300;
                beatTimer.Reset();
            }
            if (beatTimer.IntervalReached && !beat)
            {
                beat = true;
                beatOffTimer.Interval = 30;
                beatOffTimer.Reset();
            }
            actor.Visible = beat;
            return false;
        }
    }
}
