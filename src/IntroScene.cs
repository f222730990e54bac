/*
 * Runs a splash screen that fades in over one second and then waits on a 4000 interval timer.
 * Every frame it pins the mouse to the screen centre and lets Escape exit the game. When the timer
 * fires, it activates the RenteDex scene of the DamageIntro module and deactivates itself. A left
 * click or Enter instead deactivates it and calls SetupGameStart on the project's Game.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Kitae;
using TextActor = Kitae.TextActor;


namespace Damage
{
    /// <summary>
    /// Splash scene. It hands over to RenteDex once the timer expires, or skips straight to the
    /// game start on a click or Enter.
    /// </summary>
    public class IntroScene : Scene
    {
        Game game;
        private ElapsedTimer shotgunTimer;
        private Layer overlay1;
        private Layer overlay2;
        private Layer whiteOut;
        private Layer shotgun;
        private SpriteActor whiteBit;
        private bool scrollOverlay1 = false;
        private bool scrollOverlay2 = false;
        private float scrollSpeed = 8.0f;

        /// <summary>
        /// The 3000 set here is replaced with 4000 in Start before the timer is restarted.
        /// </summary>
        public MiniTimer suomiTimer = new MiniTimer(true, 3000);

        public override void Load()
        {
            game = Game as Game;
        }

        public override void Start()
        {
            whiteOut = base["WhiteOut"];
            overlay1 = base["TextOverlay1"];
            overlay2 = base["TextOverlay2"];
            whiteBit = ((SpriteActor)whiteOut.Actors["WhiteBit"]);
            shotgun = base["Shotgun"];
            shotgun.Visible = false;

            // Stop, Reset, a new Interval and Start make each activation wait the full 4000 from
            // scratch.
            suomiTimer.Stop();
            suomiTimer.Reset();
            suomiTimer.Interval = 4000;
            suomiTimer.Start();

            base.FadeIn(InterpolationMethod.EaseInOut, new TimeSpan(0, 0, 1));
            // The handler removes itself, so it fires for this fade only and does not pile up
            // across activations.
            FadeComplete += new EventHandler(IntroScene_InFadeComplete);
        }

        void IntroScene_InFadeComplete(object sender, EventArgs e)
        {
            FadeComplete -= new EventHandler(IntroScene_InFadeComplete);
        }
        void IntroScene_FadeComplete(object sender, EventArgs e)
        {
            FadeComplete -= new EventHandler(IntroScene_FadeComplete);

            Parent.Game.Modules["DamageIntro"].Scenes["RenteDex"].Activate();

            Deactivate();
        }

        public override void Stop()
        {
        }

        public override void Update(UpdateState state)
        {
            base.Update(state);

            Size size = Parent.Game.Project.ScreenResolution;
            int x = size.Width / 2;
            int y = Parent.Game.Project.ScreenResolution.Height / 2;

            // test keyboard
            MouseManager mouse = Parent.Game.Mouse;
            // Re-centred every frame so the cursor stays put during the splash; clicks are still
            // read through the MouseManager.
            Microsoft.Xna.Framework.Input.Mouse.SetPosition(x, y);

            KeyboardManager key = Parent.Game.Keyboard;
            // Escape is handled before the timer and skip checks.
            if (key.IsKeyPressed(Keys.Escape) == true)
            {
                Parent.Game.Exit();
            }


            if (suomiTimer.Enabled && suomiTimer.IntervalReached)
            {
                Parent.Game.Modules["DamageIntro"].Scenes["RenteDex"].Activate();

                Deactivate();
            }

            // A skip deactivates the scene and starts the game, unless the timer fired in the same
            // frame and already activated RenteDex.
            else if (mouse.LeftButtonPressed == true || key.IsKeyPressed(Keys.Enter) == true)
            {
                Deactivate();
                game.SetupGameStart();
            }
        }

        void Game_TransitionComplete(object sender, EventArgs e)
        {
            Parent.Game.TransitionComplete -= Game_TransitionComplete;
        }
    }
}
