/*
 * Runs a rainy scene that starts hidden and disabled, and must be enabled and shown by other code.
 * Load resolves the lightning layer and the rain and thunder sounds from the DamageCore module,
 * and makes one looped rain sound instance at half volume that Stop later halts. AddBalloon and
 * AddMikeBalloon size a frame of corner, edge, back and throat actors around a text actor, then
 * start a countdown tied to the line count. Update fades each balloon out once its countdown is
 * reached. It also runs a cycle in which the lightning timer shows the flash and starts the
 * thunder timer, and the thunder timer hides the flash, plays thunder and rearms the lightning
 * timer with a random interval.
 */
using System;
using Kitae;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Damage
{
    public class RainScene : Scene
    {
        /// <summary>
        /// Set true by AddBalloon and false when CloseBalloon hides the balloon; Update does not
        /// read it and checks the layer's visibility instead.
        /// </summary>
        public bool balloon = false;
        public bool mikeballoon = false;
        
        /// <summary>
        /// The 15000 interval is replaced by ResetLightningTimer, which Start calls before any
        /// lightning can fire.
        /// </summary>
        public MiniTimer lightningTimer = new MiniTimer(true, 15000);
        /// <summary>
        /// Started only when a flash is shown; Start stops it so a thunder pending from an earlier
        /// run cannot fire.
        /// </summary>
        public MiniTimer thunderTimer = new MiniTimer(false);
        /// <summary>
        /// The 6 * 1000 interval is overwritten by AddBalloon from the text's line count before
        /// each use.
        /// </summary>
        public MiniTimer balloonTimer = new MiniTimer(true, 6 * 1000);
        public MiniTimer mikeBalloonTimer = new MiniTimer(true, 6 * 1000);

        public Sound rainSound;
        public Sound thunderSound;
        public Layer lightning;

        /// <summary>
        /// A single instance is kept so that Stop halts the same looped sound that was set up in
        /// Load.
        /// </summary>
        public SoundInstance rainSoundInstance;

        private Game game;
        
        

        /// <summary>
        /// Count of non-empty lines in the last MikeBalloon text; it sets that balloon's display
        /// interval.
        /// </summary>
        private int mikerows = 0;

        public override void Load()
        {
            base.Load();
            // The cast is required because Modules is read from this project's Game type, not from
            // the base game.
            game = Game as Game;
            this.Visible = false;
            this.Enabled = false;
            
            lightning = this["Lightning"];

            rainSound = game.Modules["DamageCore"].Sounds["Rain"];
            thunderSound = game.Modules["DamageCore"].Sounds["Thunder"];

            // Looping and volume are set once here, so every later play of this instance uses
            // them.
            rainSoundInstance = rainSound.CreateInstance();
            rainSoundInstance.IsLooped = true;
            rainSoundInstance.Volume = 0.5f;
        }
        public override void Start()
        {
            // Both balloons are hidden and their flags cleared, so a restarted scene never shows a
            // leftover balloon.
            base.Start();
            (Layers["BalloonText"].Actors["Text"] as TextActor).Visible = false;
            Layers["Balloon"].Visible = false;
            balloon = false;

            (Layers["MikeBalloonText"].Actors["Text"] as TextActor).Visible = false;
            Layers["MikeBalloon"].Visible = false;
            mikeballoon = false;

            thunderTimer.Stop();

            ResetLightningTimer();
        }

        public override void Stop()
        {
            base.Stop();
            rainSoundInstance.Stop();
        }
        public void ResetLightningTimer()
        {
            lightningTimer.Enabled = true;
            // Each lightning cycle gets a new random wait between 30000 and 80000 in the timer's
            // units, so flashes are not evenly spaced.
            lightningTimer.Interval = Kitae.Mathematics.Random.Next(30000, 80000);
            lightningTimer.Start();
        }
        /// <summary>
        /// sx and sy are the point the throat should touch. With text 100 wide and 20 high at sx
        /// 200, sy 300, sx becomes 150 and sy becomes 240. The text lands at (154, 244), the panel
        /// is 100 by 26, and the throat sits at (200, 267), back on the original sx.
        /// </summary>
        public void AddBalloon(string text, float sx, float sy)
        {
            char[] sep = { '\r', '\n' };

            // Splitting on CR and LF and dropping empty entries counts only non-empty lines, so
            // "a\r\nb" counts 2, not 3.
            var str = text.Split(sep, StringSplitOptions.RemoveEmptyEntries);

            int count = str.Length;

            TextActor txt = Layers["BalloonText"].Actors["Text"] as TextActor;
            txt.Text = text;

            // A fresh Camera is passed only to measure the text; only the rectangle's Width and
            // Height are used.
            Camera c = new Camera();

            var r = txt.ComputeRectangle(c);
            
            // (int)r.Width / 2 is integer division, so an odd width of 101 shifts the balloon left
            // by 50.
            sx = sx - (int)r.Width / 2;
            sy = sy - 35;

            sy -= r.Height + 5;

            txt.X = sx + 4;
            txt.Y = sy + 4;

            // The 4 and 2 add top and bottom padding around the text; the edge lines below use
            // panelheight - 4 to fit between the corners.
            int panelheight = 4 + (int)r.Height + 2;
            int panelwidth = (int)r.Width;

            Layers["Balloon"].Actors["Back"].Y = sy + 1;
            Layers["Balloon"].Actors["Back"].X = sx + 4;
            Layers["Balloon"].Actors["Back"].ScaleX = panelwidth;
            Layers["Balloon"].Actors["Back"].ScaleY = panelheight;

            Layers["Balloon"].Actors["LeftBottom"].Y = sy + panelheight - 2;
            Layers["Balloon"].Actors["LeftBottom"].X = sx;
            Layers["Balloon"].Actors["RightBottom"].Y = sy + panelheight - 2;
            Layers["Balloon"].Actors["RightBottom"].X = sx + panelwidth + 4;

            Layers["Balloon"].Actors["RightTop"].X = sx + panelwidth + 4;
            Layers["Balloon"].Actors["RightTop"].Y = sy;

            Layers["Balloon"].Actors["LeftTop"].X = sx;
            Layers["Balloon"].Actors["LeftTop"].Y = sy;

            Layers["Balloon"].Actors["Throat"].Y = sy + panelheight + 1;
            Layers["Balloon"].Actors["Throat"].X = sx + panelwidth / 2;

            
            Layers["Balloon"].Actors["LineLeft"].X = sx ;
            Layers["Balloon"].Actors["LineLeft"].Y = sy + 4;
            Layers["Balloon"].Actors["LineLeft"].ScaleY = panelheight-4;
            Layers["Balloon"].Actors["LineRight"].X = sx + panelwidth +4;
            Layers["Balloon"].Actors["LineRight"].Y = sy + 4;
            Layers["Balloon"].Actors["LineRight"].ScaleY = panelheight-4;

            Layers["Balloon"].Actors["LineTop"].X = sx + 4;
            Layers["Balloon"].Actors["LineTop"].Y = sy;
            Layers["Balloon"].Actors["LineTop"].ScaleX = panelwidth;
            Layers["Balloon"].Actors["LineBottom"].X = sx + 4;
            Layers["Balloon"].Actors["LineBottom"].Y = sy + panelheight + 1;
            // The bottom edge is split in two to leave a gap for the throat. With width 100,
            // LineBottom starts at sx + 4 with ScaleX 48, and LineBottom2 starts at sx + 56 with
            // ScaleX 48.
            Layers["Balloon"].Actors["LineBottom"].ScaleX = (panelwidth / 2 - 2);

            Layers["Balloon"].Actors["LineBottom2"].X = sx + panelwidth / 2 + 6;
            Layers["Balloon"].Actors["LineBottom2"].Y = sy + panelheight + 1;
            Layers["Balloon"].Actors["LineBottom2"].ScaleX = (panelwidth / 2 - 2);
            // Alpha is reset to 1 so a balloon reopened during a fade shows at full strength.
            Layers["Balloon"].Alpha = 1f;
            (Layers["BalloonText"]).Alpha = 1f;
            

            txt.Visible = true;
            Layers["Balloon"].Visible = true;

            balloon = true;

            // Stopping and resetting before the new interval restarts the countdown, so a new
            // balloon replaces the old one's timing. Two lines give 6000; empty text gives 0.
            balloonTimer.Stop();
            balloonTimer.Reset();
            balloonTimer.Interval = count * 3 * 1000;
            balloonTimer.Start();

        }
        /// <summary>
        /// When now is true the balloon hides at once. Otherwise each call lowers alpha by 0.05,
        /// and Update repeats the call on every update while the timer is reached. From 1 it takes
        /// about twenty calls before the last step hides it and stops the timer.
        /// </summary>
        public void CloseBalloon(bool now)
        {
            float alpha = Layers["Balloon"].Alpha;
            if (now)
            {
                alpha = 0f;
                var txt = Layers["BalloonText"].Actors["Text"] as TextActor;

                txt.Visible = false;
                Layers["Balloon"].Visible = false;
                balloon = false;
                balloonTimer.Stop();
            }
            else
            {

                if (alpha > 0.05f)
                {
                    alpha -= 0.05f;
                }
                else
                {
                    alpha = 0;
                    var txt = Layers["BalloonText"].Actors["Text"] as TextActor;

                    txt.Visible = false;
                    Layers["Balloon"].Visible = false;
                    balloon = false;
                    balloonTimer.Stop();
                }
            }
            // The frame and text layers always get the same alpha, so they fade together.
            Layers["Balloon"].Alpha = alpha;
            Layers["BalloonText"].Alpha =  alpha;

        }


        public void AddMikeBalloon(string text, float sx, float sy)
        {
            // A "|" in the text is turned into CR LF, so callers can mark line breaks with pipes;
            // this also affects the row count.
            text = text.Replace("|", "\r\n");
            char[] sep = { '\r', '\n' };

            var str = text.Split(sep, StringSplitOptions.RemoveEmptyEntries);

            mikerows = str.Length;

            TextActor txt = Layers["MikeBalloonText"].Actors["Text"] as TextActor;
            txt.Text = text;

            Camera c = new Camera();

            var r = txt.ComputeRectangle(c);

            sx = sx - (int)r.Width / 2;
            // The offset is 38 rather than the 35 used for the general balloon, so this balloon
            // sits 3 higher above the same point.
            sy = sy - 38;

            sy -= r.Height + 5;

            txt.X = sx + 4;
            txt.Y = sy + 4;
            
            int panelheight = 4 + (int)r.Height + 2;
            int panelwidth = (int)r.Width;

            Layers["MikeBalloon"].Actors["Back"].Y = sy + 1;
            Layers["MikeBalloon"].Actors["Back"].X = sx + 4;
            Layers["MikeBalloon"].Actors["Back"].ScaleX = panelwidth;
            Layers["MikeBalloon"].Actors["Back"].ScaleY = panelheight;

            Layers["MikeBalloon"].Actors["LeftBottom"].Y = sy + panelheight - 2;
            Layers["MikeBalloon"].Actors["LeftBottom"].X = sx;
            Layers["MikeBalloon"].Actors["RightBottom"].Y = sy + panelheight - 2;
            Layers["MikeBalloon"].Actors["RightBottom"].X = sx + panelwidth + 4;

            Layers["MikeBalloon"].Actors["RightTop"].X = sx + panelwidth + 4;
            Layers["MikeBalloon"].Actors["RightTop"].Y = sy;

            Layers["MikeBalloon"].Actors["LeftTop"].X = sx;
            Layers["MikeBalloon"].Actors["LeftTop"].Y = sy;

            Layers["MikeBalloon"].Actors["Throat"].Y = sy + panelheight + 1;
            Layers["MikeBalloon"].Actors["Throat"].X = sx + panelwidth / 2;


            Layers["MikeBalloon"].Actors["LineLeft"].X = sx;
            Layers["MikeBalloon"].Actors["LineLeft"].Y = sy + 4;
            Layers["MikeBalloon"].Actors["LineLeft"].ScaleY = panelheight - 4;
            Layers["MikeBalloon"].Actors["LineRight"].X = sx + panelwidth + 4;
            Layers["MikeBalloon"].Actors["LineRight"].Y = sy + 4;
            Layers["MikeBalloon"].Actors["LineRight"].ScaleY = panelheight - 4;

            Layers["MikeBalloon"].Actors["LineTop"].X = sx + 4;
            Layers["MikeBalloon"].Actors["LineTop"].Y = sy;
            Layers["MikeBalloon"].Actors["LineTop"].ScaleX = panelwidth;
            Layers["MikeBalloon"].Actors["LineBottom"].X = sx + 4;
            Layers["MikeBalloon"].Actors["LineBottom"].Y = sy + panelheight + 1;
            Layers["MikeBalloon"].Actors["LineBottom"].ScaleX = (panelwidth / 2 - 2);

            Layers["MikeBalloon"].Actors["LineBottom2"].X = sx + panelwidth / 2 +6;
            Layers["MikeBalloon"].Actors["LineBottom2"].Y = sy + panelheight + 1;
            Layers["MikeBalloon"].Actors["LineBottom2"].ScaleX = (panelwidth / 2 - 2);
            Layers["MikeBalloon"].Alpha = 1f;
            (Layers["MikeBalloonText"]).Alpha = 1f;
            

            txt.Visible = true;
            Layers["MikeBalloon"].Visible = true;

            mikeballoon = true;

            mikeBalloonTimer.Stop();
            mikeBalloonTimer.Reset();
            // One unit of 1000 per row plus a base of 4000: two rows give 6000, and text with no
            // non-empty rows still gets 4000.
            mikeBalloonTimer.Interval = mikerows*1000 + 4000;
            mikeBalloonTimer.Start();

        }
        /// <summary>
        /// Moves the MikeBalloon to a new anchor using the text already set. Scales, alpha,
        /// visibility and the timer are left as AddMikeBalloon set them, so it assumes
        /// AddMikeBalloon has already run with the same text.
        /// </summary>
        public void UpdateMikeBalloon(float sx, float sy)
        {



            TextActor txt = Layers["MikeBalloonText"].Actors["Text"] as TextActor;
            

            Camera c = new Camera();

            // The size is measured again from the current text, so the moved frame stays aligned
            // with the scales set earlier.
            var r = txt.ComputeRectangle(c);

            sx = sx - (int)r.Width / 2;
            sy = sy - 38;

            sy -= r.Height + 5;

            txt.X = sx + 4;
            txt.Y = sy + 4;

            

            

            int panelheight = 4 + (int)r.Height + 2;
            int panelwidth = (int)r.Width;
            
            Layers["MikeBalloon"].Actors["Back"].Y = sy + 1;
            Layers["MikeBalloon"].Actors["Back"].X = sx + 4;
            
            Layers["MikeBalloon"].Actors["LeftBottom"].Y = sy + panelheight - 2;
            Layers["MikeBalloon"].Actors["LeftBottom"].X = sx;
            Layers["MikeBalloon"].Actors["RightBottom"].Y = sy + panelheight - 2;
            Layers["MikeBalloon"].Actors["RightBottom"].X = sx + panelwidth + 4;

            Layers["MikeBalloon"].Actors["RightTop"].X = sx + panelwidth + 4;
            Layers["MikeBalloon"].Actors["RightTop"].Y = sy;

            Layers["MikeBalloon"].Actors["LeftTop"].X = sx;
            Layers["MikeBalloon"].Actors["LeftTop"].Y = sy;

            Layers["MikeBalloon"].Actors["Throat"].Y = sy + panelheight + 1;
            Layers["MikeBalloon"].Actors["Throat"].X = sx + panelwidth / 2;


            Layers["MikeBalloon"].Actors["LineLeft"].X = sx;
            Layers["MikeBalloon"].Actors["LineLeft"].Y = sy + 4;
            
            Layers["MikeBalloon"].Actors["LineRight"].X = sx + panelwidth + 4;
            Layers["MikeBalloon"].Actors["LineRight"].Y = sy + 4;
            

            Layers["MikeBalloon"].Actors["LineTop"].X = sx + 4;
            Layers["MikeBalloon"].Actors["LineTop"].Y = sy;
            Layers["MikeBalloon"].Actors["LineBottom"].X = sx + 4;
            Layers["MikeBalloon"].Actors["LineBottom"].Y = sy + panelheight + 1;

            Layers["MikeBalloon"].Actors["LineBottom2"].X = sx + panelwidth / 2 + 6;
            Layers["MikeBalloon"].Actors["LineBottom2"].Y = sy + panelheight + 1;
            

        }
        /// <summary>
        /// Mirrors CloseBalloon for the MikeBalloon, with the same 0.05 fade step and an immediate
        /// path when now is true.
        /// </summary>
        public void CloseMikeBalloon(bool now)
        {
            float alpha = Layers["MikeBalloon"].Alpha;
            if (now)
            {
                alpha = 0f;
                var txt = Layers["MikeBalloonText"].Actors["Text"] as TextActor;

                txt.Visible = false;
                Layers["MikeBalloon"].Visible = false;
                mikeballoon = false;
                mikeBalloonTimer.Stop();
            }
            else
            {

                if (alpha > 0.05f)
                {
                    alpha -= 0.05f;
                }
                else
                {
                    alpha = 0;
                    var txt = Layers["MikeBalloonText"].Actors["Text"] as TextActor;

                    txt.Visible = false;
                    Layers["MikeBalloon"].Visible = false;
                    mikeballoon = false;
                    mikeBalloonTimer.Stop();
                }
            }
            Layers["MikeBalloon"].Alpha = alpha;
            Layers["MikeBalloonText"].Alpha = alpha;

        }


        public override void Update(UpdateState state)
        {
            base.Update(state);
            // The visibility check stops the fade calls once CloseBalloon has hidden the layer.
            if (balloonTimer.Enabled && balloonTimer.IntervalReached && Layers["Balloon"].Visible)
            {
                CloseBalloon(false);
            }
            if (mikeBalloonTimer.Enabled && mikeBalloonTimer.IntervalReached && Layers["MikeBalloon"].Visible)
            {
                CloseMikeBalloon(false);
            }
            // Thunder follows a lightning and sets up the next one. It is checked before the
            // lightning, so a flash is shown for at least one frame.
            if (thunderTimer.Enabled && thunderTimer.IntervalReached)
            {
                thunderTimer.Stop();
                lightning.Visible = false;
                thunderSound.Play();
                // Rearming here, after the flash is hidden, means only one lightning and thunder
                // pair runs at a time.
                ResetLightningTimer();
            }
            // Lightning comes only while the rain is on.
            if (lightningTimer.Enabled && lightningTimer.IntervalReached && Layers["Rain"].Actors["Rain"].Enabled)
            {
                lightningTimer.Stop();
                lightning.Visible = true;
                // The flash stays visible until the thunder timer is reached in a later update.
                thunderTimer.Start();
            }
        }
        
    }
}
