/*
 * A scene whose Load, Stop and fade handler are empty. Start clears the done flag, and Update only
 * runs the base update.
 */
namespace Damage
{
    using Kitae;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;

    public class EnlightenmentScene : Scene
    {
        private bool done;

        public override void Load()
        {
        }

        public override void Start()
        {
            // Reset on every Start, so a scene that is shown again begins not done.
            this.done = false;
        }

        public override void Stop()
        {
        }

        public override void Update(UpdateState state)
        {
            base.Update(state);
        }

        private void EnlightenmentScene_FadeComplete(object sender, EventArgs e)
        {
        }
    }
}
