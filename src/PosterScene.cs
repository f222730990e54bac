/*
 * Shows a poster screen that waits for the player to start. Each frame it centres the mouse, exits
 * on Escape and shows the controls sprite when C is pressed. A confirm (A on any of four pads, a
 * left click or Enter) deactivates the scene and calls SetupGameStart. B on any pad or the B key
 * exits.
 */
using Microsoft.Xna.Framework.Graphics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using Kitae;

namespace Damage
{
    public class PosterScene : Scene
    {
        Game game;
        
        float speed = 0.06f;

        public override void Load()
        {
            //used for menu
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

            int x, y;
            Size SRes = Parent.Game.Project.ScreenResolution;
            x = SRes.Width / 2;
            y = Parent.Game.Project.ScreenResolution.Height / 2;

            // test keyboard
            MouseManager mouse = Parent.Game.Mouse;
            Microsoft.Xna.Framework.Input.Mouse.SetPosition(x,y);

            KeyboardManager key = Parent.Game.Keyboard;
            if (key.IsKeyPressed(Keys.Escape) == true)
            {
                Parent.Game.Exit();
            }

            if (key.IsKeyPressed(Keys.C) == true)
            {
                base["Background"]["controls"].Visible = true;
            }

            // While the controls sprite is visible, a confirm only hides it and flushes input, so
            // a second confirm is needed to start.
            if (Pads[0].APressed == true || Pads[1].APressed == true || Pads[2].APressed == true || Pads[3].APressed == true || mouse.LeftButtonPressed == true || Keyboard.IsKeyPressed(Keys.Enter) == true)
            {
                if (base["Background"]["controls"].Visible == false)
                {
                    base.Game.FlushInput();
                    Deactivate();
                    game.SetupGameStart();
                }
                else
                {
                    base.Game.FlushInput();
                    base["Background"]["controls"].Visible = false;
                }
                
            }
            else if (Pads[0].BPressed == true || Pads[1].BPressed == true || Pads[2].BPressed == true || Pads[3].BPressed == true || Keyboard.IsKeyPressed(Keys.B) == true)
            {
                Game.Exit();
            }
        }

    }
}
