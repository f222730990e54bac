/*
 * A scene whose Update blinks its Background layer and quits the game on Escape. Load keeps the
 * host Game, and Start and Stop do nothing. Most fields are copies of the game-over scene's, and
 * only blink is used.
 */
using Kitae;
using Kitae.Animations;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Kitae.Collections;

namespace Damage
{
    public class GuruScene : Scene
    {
        public MiniTimer hiTimer = new MiniTimer(true, 2000);

        Vector2Range zoomRange = new Vector2Range(Vector2.Zero, Vector2.Zero, InterpolationMethod.Linear);
        Vector2Range zoomLocationRange = new Vector2Range(Vector2.Zero, Vector2.Zero, InterpolationMethod.Linear);

        Vector2 totalZoom = new Vector2((800 / 400), 720 / 360);
        Vector2 totalZoom2 = new Vector2((768f / 576), 576f / 432); 
        Vector2 roomOffset = new Vector2(0, 0);

        float zoomSpeed = 0.02f;
        public Scene scanlines;
        bool ready = false;
        bool readyout = false;
        float zoomCurrent;
        Vector2 defaultCameraLocation;
        int cucount = 0;
        bool loadhi = true;
        int c = 21;
        int startc = 200;
        float speed = 0.06f;

        Game game;
        /// <summary>
        /// Counts updates from 0 to 50. Start does not reset it, so the blink phase carries over
        /// when the scene is shown again.
        /// </summary>
        int blink;

        public override void Load()
        {
            game = this.Game as Game;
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

            // The counter reaches 50 after 50 updates, and the 51st update flips visibility and
            // resets it. The layer therefore toggles once every 51 updates.
            if (blink == 50)
            {
                blink = 0;
                this.Layers["Background"].Visible = !this.Layers["Background"].Visible;
            }
            else
            {
                blink++;
            }
            KeyboardManager keyboard = this.Game.Keyboard;
            if (keyboard.IsKeyPressed(Keys.Escape))
            {
                this.Game.Exit();
            }
        }
    }
}
