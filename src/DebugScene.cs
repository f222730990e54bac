/*
 * A scene that starts hidden and keeps a reference to its own DebugOverlay layer; each Update only
 * runs the base scene update.
 */
namespace Damage
{
    using Kitae;
    using Kitae.Collections;

    public class DebugScene : Scene
    {
        private Kitae.Layer layer;

        public override void Load()
        {
            this.Visible = false;
            this.layer = this["DebugOverlay"];
        }

        public override void Update(UpdateState state)
        {
            base.Update(state);
        }
    }
}
