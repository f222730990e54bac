/*
 * Shows a warning screen with four rotating spotlights and passes control to the Intro scene of
 * the DamageIntro module on a confirm press, while B or Escape ends the game.
 */
using Kitae;

namespace Damage
{
    public class WarningScene : Scene
    {
        private float speed = 0.06f;

        public override void Load()
        {

        }

        public override void Start()
        {

        }

        public override void Stop()
        {

        }

        public override void Update(UpdateState state)
        {
            base.Update(state);

            int x = Game.Project.ScreenResolution.Width / 2;
            int y = Game.Project.ScreenResolution.Height / 2;

            var mouse = Game.Mouse;

            // Holds the cursor at the screen centre on every frame, with the resolution halved by
            // integer division.
            Microsoft.Xna.Framework.Input.Mouse.SetPosition(x, y);

            var keyboard = Game.Keyboard;

            if (keyboard.IsKeyPressed(Microsoft.Xna.Framework.Input.Keys.Escape))
            {
                Game.Exit();
            }

            // Spotlights 1 and 2 turn one way and 3 and 4 the other, each by speed times
            // FrameMultiplier per update, for example 0.06 rad at a multiplier of 1 and 0.12 at 2.
            this["Warning"]["Spotlight1"].RotationRadians -= speed * state.FrameMultiplier; 
            this["Warning"]["Spotlight2"].RotationRadians -= speed * state.FrameMultiplier; 
            this["Warning"]["Spotlight3"].RotationRadians += speed * state.FrameMultiplier; 
            this["Warning"]["Spotlight4"].RotationRadians += speed * state.FrameMultiplier;

            if (Pads[0].APressed || Pads[1].APressed || Pads[2].APressed || Pads[3].APressed || mouse.LeftButtonPressed || Keyboard.IsKeyPressed(Microsoft.Xna.Framework.Input.Keys.Enter))
            {
                // Flushing first keeps the same press from being read again by Intro.
                Game.FlushInput();
                Game.Modules["DamageIntro"].Scenes["Intro"].Activate();
                Deactivate();

            }
            else if (Pads[0].BPressed || Pads[1].BPressed || Pads[2].BPressed || Pads[3].BPressed || Keyboard.IsKeyPressed(Microsoft.Xna.Framework.Input.Keys.B))
            {
                Game.Exit();
            }
        }
    }
}
