/*
 * Waits on a story screen for a confirm press, then plays a sound and starts a 1500 ms blood
 * transition to the parent module's Enlightenment scene.
 */
using System;

using Kitae;

namespace Damage
{
    public class StoryScene : Scene
    {
        private Game game;

        public override void Load()
        {
            game = Game as Game;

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

            // Input is ignored while a transition runs, so repeated presses cannot start a second
            // transition.
            if (!game.IsTransitionActive)
            {
                if (game.MainPad.APressed || Keyboard.IsKeyPressed(Microsoft.Xna.Framework.Input.Keys.Enter)
                    || Keyboard.IsKeyPressed(Microsoft.Xna.Framework.Input.Keys.A))
                {
                    // Flushing keeps this press from reaching the next scene.
                    game.FlushInput();

                    Parent.Sounds["TitleShoot"].Play();

                    game.StartTransition(this, Parent.Scenes["Enlightenment"], TimeSpan.FromMilliseconds(1500),
                        InterpolationMethod.Linear, game.bloodTransition, game.transitionBuffer);

                }
            }
        }
    }
}
