/*
 * Plays a credits sequence and then runs a one-row menu. Start arms musicTimer for 2000, and its
 * first firing starts the title music and fades in the first of four credit layers. Each fade-in
 * completion starts introTimer, whose firing fades that layer out, and each fade-out completion
 * advances currentLayer to the next. After the last layer, hasFullyLoaded is set and TextMain
 * fades in. From then on, while no transition runs, the selected item blinks and left and right
 * move the selection. Confirming item 0 starts a transition to Story, and confirming item 4 exits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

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
    public class MainMenuScene : Scene
    {
        // main music //
        MiniTimer musicTimer = new MiniTimer(true);
        bool musicPlayed = false;

        // fadein/out logic //
        int fadeInOutTime = 1000;
        /// <summary>
        /// Starts disabled; layer_FadeInComplete starts it and Update stops it, so each credit
        /// layer stays fully shown for 2900 before fading out.
        /// </summary>
        MiniTimer introTimer = new MiniTimer(false, 2900);
        List<Layer> fadeLayers = new List<Layer>();
        /// <summary>
        /// Index into fadeLayers; the fade handlers subscribe to and unsubscribe from the layer at
        /// this index.
        /// </summary>
        int currentLayer = 0;
        bool hasFullyLoaded = false;

        // menu //
        private List<SpriteActor> menuItems = new List<SpriteActor>();

        // ref. to main game //
        Game game;

        // menu items //
        int activeMenuItem = 0;

        public override void Load()
        {
            // add in the fade layers //
            fadeLayers.Add(base["CodingBy"]);
            fadeLayers.Add(base["AnimAndDesignBy"]);
            fadeLayers.Add(base["GraphicsAndSoundBy"]);
            fadeLayers.Add(base["GeneralBy"]);
            menuItems.Add(((SpriteActor)base["TextMain"]["StartGame"]));
            menuItems.Add(((SpriteActor)base["TextMain"]["HighScores"]));
            menuItems.Add(((SpriteActor)base["TextMain"]["Credits"]));
            menuItems.Add(((SpriteActor)base["TextMain"]["Options"]));
            menuItems.Add(((SpriteActor)base["TextMain"]["Quit"]));
            // The menu stays invisible until the last credit layer has faded out.
            base["TextMain"].Alpha = 0.0f;
            // ref. //
            game = Game as Game;

            foreach (SpriteActor item in menuItems)
            {
                // Every item takes the first item's Y, putting the menu on one row, which is why
                // navigation uses left and right.
                item.Y = menuItems[0].Y;
            }

            foreach (Layer layer in fadeLayers)
            {
                layer.Alpha = 0.0f;
            }

            // Places the eyes beside StartGame before the menu becomes visible.
            ActivateMenuItem(0);
        }

        public override void Update(UpdateState state)
        {
            base.Update(state);

            // logic //
            if (musicPlayed == false && musicTimer.IntervalReached == true)
            {
                // musicPlayed lets this branch run once, so only the first firing of musicTimer
                // starts the credits sequence.
                SoundManager.PlayMusic("Title1", false);
                musicPlayed = true;
                fadeLayers[currentLayer].FadeIn(InterpolationMethod.EaseIn, new TimeSpan(0, 0, 0, 0, fadeInOutTime));
                fadeLayers[currentLayer].FadeComplete += new EventHandler(layer_FadeInComplete);
            }

            if (introTimer.Enabled == true && introTimer.IntervalReached == true)
            {
                introTimer.Stop();
                fadeLayers[currentLayer].FadeOut(InterpolationMethod.EaseIn, new TimeSpan(0, 0, 0, 0, fadeInOutTime));
                fadeLayers[currentLayer].FadeComplete += new EventHandler(layer_FadeOutComplete);
            }

            // Menu input waits for the credits to finish and for any transition to end.
            if (hasFullyLoaded == true && game.IsTransitionActive == false)
            {
                var selector = menuItems[activeMenuItem];
                // The selected item toggles between 1.0 and 0.2 every frame; the exact float
                // comparisons hold because only these two literals are assigned to item alphas
                // here.
                if (selector.Alpha == 1.0f)
                    selector.Alpha = 0.2f;
                else if (selector.Alpha == 0.2f)
                    selector.Alpha = 1.0f;

                // get input //
                if (game.MainPad.LeftThumbStickRightPressed == true || game.MainPad.DPadRightPressed == true || Keyboard.IsKeyPressed(Keys.Right))
                {
                    // Selection stops at both ends instead of wrapping.
                    if (activeMenuItem < menuItems.Count - 1)
                        ActivateMenuItem(activeMenuItem + 1);
                }
                else if (game.MainPad.LeftThumbStickLeftPressed == true || game.MainPad.DPadLeftPressed == true || Keyboard.IsKeyPressed(Keys.Left))
                {
                    if (activeMenuItem > 0)
                        ActivateMenuItem(activeMenuItem - 1);
                }

                if (game.IsTransitionActive == false)
                {
                    if (game.MainPad.APressed == true || Keyboard.IsKeyPressed(Keys.A) || Keyboard.IsKeyPressed(Keys.Enter))
                    {
                        //flush input and go to result if start is pressed //
                        game.FlushInput();
                        if (activeMenuItem == 0)
                        {
                            // Start Game stops the music and hands over to the Story scene through
                            // the radial blur transition over 2000 ms.
                            game.SoundManager.StopMusic();
                            game.StartTransition(this, Parent.Scenes["Story"], new TimeSpan(0, 0, 0, 0, 2000),
                                InterpolationMethod.EaseOut, game.radialBlurTransition, game.transitionBuffer);
                        }
                        else if (activeMenuItem == 1)
                        {
                        }
                        else if (activeMenuItem == 2)
                        {

                        }
                        else if (activeMenuItem == 3)
                        {

                        }
                        else if (activeMenuItem == 4)
                        {
                            game.Exit();
                        }
                    }
                }
            }
        }

        private void layer_FadeOutComplete(object sender, EventArgs e)
        {
            // The handler is removed from the layer that just faded before currentLayer advances;
            // done afterwards, it would target the next layer.
            fadeLayers[currentLayer].FadeComplete -= new EventHandler(layer_FadeOutComplete);
            currentLayer++;

            if (currentLayer < fadeLayers.Count)
            {
                // do the next fade //
                fadeLayers[currentLayer].FadeIn(InterpolationMethod.EaseIn, new TimeSpan(0, 0, 0, 0, fadeInOutTime));
                fadeLayers[currentLayer].FadeComplete += new EventHandler(layer_FadeInComplete);
            }
            else
            {
                // now fade in the main menu //
                hasFullyLoaded = true;
                // After the fourth credit layer, menu input is enabled and TextMain fades in over
                // 200 ms.
                base["TextMain"].FadeIn(InterpolationMethod.Linear, new TimeSpan(0, 0, 0, 0, 200));
            }
        }

        private void layer_FadeInComplete(object sender, EventArgs e)
        {
            fadeLayers[currentLayer].FadeComplete -= new EventHandler(layer_FadeInComplete);

            introTimer.Start();
        }

        public override void Start()
        {
            musicTimer.Interval = 2000;
            musicTimer.Reset();
        }

        public override void Stop()
        {
        }

        public void ActivateMenuItem(int index)
        {
            var selector = menuItems[index];
            // Eyes sit 37 px left of the item's rectangle and 8 px past its right edge, both 10 px
            // below its top.
            base["TextMain"]["Eye1"].Location = new Vector2(selector.IdentityRectangle.X - 37, selector.IdentityRectangle.Y + 10);
            base["TextMain"]["Eye2"].Location = new Vector2(selector.IdentityRectangle.Right + 8, selector.IdentityRectangle.Y + 10);

            foreach (SpriteActor item in menuItems)
            {
                // All items return to full alpha, so the one losing the selection is not left
                // dimmed by the blink.
                item.Alpha = 1.0f;
            }

            activeMenuItem = index;
        }
    }
}
