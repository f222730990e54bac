/*
 * Plays a looped sound on a scene that waits for a timer or a confirm press, then moves to the
 * Poster scene of the DamageIntro module. Load builds the sound instance, and Start restarts the
 * timer and fades the sound in. Update checks exit keys, the timer and confirm input on every
 * frame, and both ways out activate Poster before deactivating this scene.
 */
using System;

using Kitae;

namespace Damage
{
    public class RenteDexScene : Scene
    {
        private Game game;
        public Sound sakkiSound;
        public SoundInstance sakkiSoundInstance;

        private float speed = 0.06f;

        /// <summary>
        /// Start overwrites the interval with 5200 ms, so the 5000 given here does not decide when
        /// the scene ends.
        /// </summary>
        public MiniTimer posterTimer = new MiniTimer(true, 5000);

        public override void Load()
        {
            game = Game as Game;

            sakkiSound = game.Modules["DamageIntro"].Sounds["sakkijarvi"];
            sakkiSoundInstance = sakkiSound.CreateInstance();
            // Looping keeps the sound going until the timer path stops it or a confirm press fades
            // it out and disposes it.
            sakkiSoundInstance.IsLooped = true;
            sakkiSoundInstance.Volume = 1.0f;
            sakkiSoundInstance.Pitch = 0.75f;
        }

        public override void Start()
        {
            // Stop and Reset come before Start so that each activation counts the full interval
            // from zero instead of resuming an earlier run.
            posterTimer.Stop();
            posterTimer.Reset();
            posterTimer.Interval = 5200;
            posterTimer.Start();

            sakkiSoundInstance.FadeInPlay(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(100));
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

            // Recentres the cursor on every frame by integer halving, for example (640, 360) at
            // 1280x720.
            Microsoft.Xna.Framework.Input.Mouse.SetPosition(x, y);

            var keyboard = Game.Keyboard;

            if ( keyboard.IsKeyPressed(Microsoft.Xna.Framework.Input.Keys.Escape) ) {
                Game.Exit();
            }

            // Check timer
            if (posterTimer.Enabled && posterTimer.IntervalReached)
            {
                Game.Modules["DamageIntro"].Sounds["kotti"].Play();
                sakkiSoundInstance.Stop();

                Game.Modules["DamageIntro"].Scenes["Poster"].Activate();
                Deactivate();
            }

            if (Pads[0].APressed || Pads[1].APressed || Pads[2].APressed || Pads[3].APressed || mouse.LeftButtonPressed || Keyboard.IsKeyPressed(Microsoft.Xna.Framework.Input.Keys.Enter))
            {
                Game.FlushInput();

                sakkiSoundInstance.FadeOutDispose(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(100));

                Game.Modules["DamageIntro"].Scenes["Poster"].Activate();
                Deactivate();

            } else if(Pads[0].BPressed || Pads[1].BPressed || Pads[2].BPressed || Pads[3].BPressed || Keyboard.IsKeyPressed(Microsoft.Xna.Framework.Input.Keys.B)) {
                Game.Exit();
            }

        }
    }
}
