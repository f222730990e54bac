/*
 * The game-over screen. Start switches to a 1280x720 render size, zooms the main game camera and
 * restarts the timer and counters. The first Update after each Start sets this scene's own camera
 * and shows the scanline overlay. Every Update fades the Bomb layer, keeps the mouse at screen
 * centre and counts frames. A pad A press, a timeout or a late mouse click leaves for the
 * Highscore scene, and pad B or Escape quits.
 */
using Kitae;
using Kitae.Animations;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Kitae.Collections;

namespace Damage
{
    public class GameOverScene : Scene
    {
        public MiniTimer hiTimer = new MiniTimer(true, 2000);

        Vector2Range zoomRange = new Vector2Range(Vector2.Zero, Vector2.Zero, InterpolationMethod.Linear);
        Vector2Range zoomLocationRange = new Vector2Range(Vector2.Zero, Vector2.Zero, InterpolationMethod.Linear);

        /// <summary>
        /// The integer division gives exactly (2, 2), while totalZoom2 uses float division and
        /// gives about (1.333, 1.333).
        /// </summary>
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
        int startc = 1;
        float speed = 0.06f;
        int timeout;
        Game game;

        public override void Load()
        {
            game = this.Game as Game;
        }

        public override void Start()
        {
            game.Project.RenderResolution = new Size(1280, 720);
            // Looked up again on every Start, so the first Update can make the Scanlines2 scene
            // visible.
            this.scanlines = game.Modules["DamageIntro"].Scenes["Scanlines2"];
            this.hiTimer.Stop();
            this.hiTimer.Reset();
            this.hiTimer.Interval = 1000;
            this.hiTimer.Start();
            this.zoomCurrent = 1;
            // A later game over runs the setup and the timeout again.
            this.timeout = 0;
            this.startc = 1;
            this.loadhi = true;

            this.roomOffset.X = 0;
            // This offset is only used for the main game camera in Start; the first Update resets
            // it to (0, 0) for this scene's own camera.
            this.roomOffset.Y = -412;

            zoomRange.Start = Vector2.One;
            zoomRange.End = this.totalZoom2;

            // defaultCameraLocation is never assigned here, so it stays at (0, 0).
            zoomLocationRange.Start = this.defaultCameraLocation;
            zoomLocationRange.End = this.roomOffset;

            game.Ticker.Cameras[0].Location = zoomLocationRange.Interpolate(this.zoomCurrent);
            game.Ticker.Cameras[0].Scale = zoomRange.Interpolate(this.zoomCurrent);
            game.Ticker.Cameras[0].CustomViewPort = false;
        }

        public override void Stop()
        {
        }

        public override void Update(UpdateState state)
        {
            base.Update(state);
            Size s = this.Game.Project.ScreenResolution;
            int cx = s.Width / 2;
            int cy = this.Game.Project.ScreenResolution.Height / 2;
            Color bombColor = this["Bomb"].ClearColor;
            // Color.A is a byte, so it is clamped to 0 instead of subtracting past zero and
            // wrapping. From 255 it falls by 5 for 50 updates to 5, and on the 51st update it is
            // set to 0 and the layer is hidden.
            if (bombColor.A > 5)
            { bombColor.A -= 5; }
            else
            {
                bombColor.A = 0;
                this["Bomb"].Visible = false;
            }
            this["Bomb"].ClearColor = bombColor;
            MouseManager mouse = this.Game.Mouse;
            // Runs on every Update, so the system pointer stays at the centre of the screen while
            // this scene is active.
            Mouse.SetPosition(cx, cy);
            KeyboardManager keyboard = this.Game.Keyboard;
            if (keyboard.IsKeyPressed(Keys.Escape))
            {
                this.Game.Exit();
            }            
            // Start sets startc to 1, so the high-score setup below runs on the first Update after
            // each start, and loadhi stops it from running again.
            this.startc--;
            // Counts updates since Start. It gates the automatic exit after 600 and mouse clicks
            // after 200.
            this.timeout++;
            if (this.startc < 0) {
                this.startc = 0;
            };

            

            if (this.loadhi && this.startc == 0)
            {
                this.Layers["Background"].Visible = true;
                this.loadhi = false;
                this.zoomCurrent = 1;

                this.roomOffset.X = 0;
                this.roomOffset.Y = 0;

                // Sets the Scanlines2 scene to fully opaque white and shows it.
                this.scanlines.Color = new Color(255, 255, 255, 255);
                this.scanlines.Visible = true;

                zoomRange.Start = Vector2.One;
                zoomRange.End = this.totalZoom;

                zoomLocationRange.Start = this.defaultCameraLocation;
                zoomLocationRange.End = this.roomOffset;

                this.Cameras[0].Location = zoomLocationRange.Interpolate(this.zoomCurrent);
                this.Cameras[0].Scale = zoomRange.Interpolate(this.zoomCurrent);
            }


            // Any of the four pads' A, more than 600 updates, or a left click after more than 200
            // updates ends the screen.
            if (base.Pads[0].APressed || base.Pads[1].APressed || base.Pads[2].APressed || base.Pads[3].APressed || timeout > 600 || (mouse.LeftButtonPressed && timeout > 200))
            {
                // Input is flushed before handing over, so the press that ends this screen is not
                // also read by the Highscore scene.
                this.Game.FlushInput();
                    this.Layers["Background"].Visible = false;
                    Game.Modules["DamageIntro"].Scenes["Highscore"].Activate();
                this.Deactivate();
            }
            else
            {
                // B is only checked when no exit condition fired in the same update.
                if (base.Pads[0].BPressed || base.Pads[1].BPressed || base.Pads[2].BPressed || base.Pads[3].BPressed)
                {
                    this.Game.Exit();
                }
            }
        }
    }
}
