/*
 * Drives the in-game health HUD. It has a two-stage face/muscle health display worn down by Death,
 * a brain sprite whose colour and glow come from dose counts fed in by the four shot methods, and
 * a bomb countdown that begins once the brain is dead. Update rewrites the cash text, advances
 * every timer and runs the four drug-effect decays each frame. Once per tickTimer interval it
 * fades the hit flash and calls UpdateBrain. Shots raise effect strengths and queue doses through
 * Brain, and UpdateBrain copies, decays and turns those doses into colour until the brain dies,
 * then counts down and sets blow. Load resets this state and must run first.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Kitae;
using Color = Microsoft.Xna.Framework.Color;

namespace Damage
{
    public class HudTickerScene : Scene
    {
        /// <summary>
        /// Shown in the Desc layer's money text, which is rewritten from this value on every
        /// Update.
        /// </summary>
        public int Cash = 0;
        private Layer ticker;
        private Queue<string> text = new Queue<string>();
        private float tickerSpeed = -10.0f;
        private float padding = 4.0f;
        private bool isAnimating;
        /// <summary>
        /// Flips on every brain tick once bombtime is zero, choosing whether the finished countdown
        /// shows the number or the ';' text.
        /// </summary>
        private bool redalert = true;
        private int redalerttime = 2;
        /// <summary>
        /// Load sets this from the parent's TickerText actor, but the countdown code reassigns it
        /// to the Health layer's bombcount actor, so after brain death this public field points at
        /// the countdown text.
        /// </summary>
        public TextActor tickerText;

        /// <summary>
        /// Opacity of the current health stage, 1.0 when full; Death subtracts damage from it and
        /// copies it onto the face or muscle sprite.
        /// </summary>
        float facealpha;
        public bool blow = false;
        /// <summary>
        /// 0 while the face sprite takes damage, 1 once the face has worn out and the muscle sprite
        /// has taken over.
        /// </summary>
        int facecount = 0;
        /// <summary>
        /// brainstate is 1 while any dose snapshot is non-zero; braincolor ramps toward
        /// braincolormax and feeds the per-channel accumulators braincolorr, braincolorg and
        /// braincolorb, each clamped to 0..255.
        /// </summary>
        int brainstate, braincolor, braincolorr, braincolorb, braincolorg, braincolormax;
        public bool braindead = false;
        public bool kamikaze = false;
        /// <summary>
        /// UpdateDrunkEffect keeps this at or above 0.0001, letting it creep toward a
        /// drunk-dependent minimum while drunk and fall back afterwards.
        /// </summary>
        public float headshoteffect = 0.0001f;
        /// <summary>
        /// glow is the glow sprite's alpha on a 0..255 scale; glowstep is how far it moves per tick
        /// while pulsing.
        /// </summary>
        int glow, glowstep;
        /// <summary>
        /// drinkDoses..syringeDoses are the live dose counters written by Brain.
        /// drinkSnapshot..syringeSnapshot are copies that UpdateBrain refreshes, so the colour
        /// logic reads the snapshot rather than the live counters.
        /// </summary>
        int drinkSnapshot, pilsSnapshot, snowSnapshot, syringeSnapshot, drinkDoses, pilsDoses, snowDoses, syringeDoses, junkdelay;
        /// <summary>
        /// When true, a finished countdown shows a steady 0 instead of blinking.
        /// </summary>
        public bool alertstop = false;
        /// <summary>
        /// Counts down one step each time bombTimer fires, which is every 1200 ms. Starting
        /// from 10, it reaches zero after about 12 seconds.
        /// </summary>
        private int bombtime = 10;
        bool glowway = false;
        /// <summary>
        /// Opacity of the hit flash: Death sets it to 0.8 and each tick removes 0.1, so the flash
        /// lasts about eight ticks.
        /// </summary>
        float phit;

        // effects
        int envKT, envHS, envRH, envBT, envTB, envHT, envYK;
        int envKK, envHO, envOH, envHA, envAH, envBO;
        /// <summary>
        /// Effect strengths raised by the shot methods; each is worn down by its Update...Effect
        /// method once that effect's start delay has run out.
        /// </summary>
        public float drunk = 0;
        /// <summary>
        /// Frames to wait before decay begins: the shot methods set these to 50 and the effect
        /// methods subtract one per Update call.
        /// </summary>
        int drunkeffectstart = 0;
        public int noise = 0;
        int noiseeffectstart = 0;
        public float slowworld = 0;
        int slowworldeffectstart = 0;
        public float fastmike = 0;
        int fastmikeeffectstart = 0;

        //Image control variables
        ElapsedTimer headshotelapstime = new ElapsedTimer(true, 5);
        ElapsedTimer noiseelapstime = new ElapsedTimer(true, 100);
        ElapsedTimer slowworldelapstime = new ElapsedTimer(true, 5);
        ElapsedTimer fastmikeelapstime = new ElapsedTimer(true, 20);
        /// <summary>
        /// bombTimer is only consumed inside UpdateBrain while braindead; doseDecayTimer spaces the
        /// dose decrements; tickTimer paces the hit fade and UpdateBrain.
        /// </summary>
        ElapsedTimer bombTimer = new ElapsedTimer(true, 1200);
        ElapsedTimer doseDecayTimer = new ElapsedTimer(true, 20000);
        ElapsedTimer tickTimer = new ElapsedTimer(true, 100);

        /// <summary>
        /// Outputs of the effect methods, each with a floor (1 for noiseeffect, 0.0001 for the
        /// floats) that the decay code restores.
        /// </summary>
        public int noiseeffect = 1;
        public float slowworldeffect = 0.0001f;
        public float fastmikeeffect = 0.0001f;

        public override void Load()
        {
            // combat variables
            braindead = false;
            // All live counters and snapshots start at zero, so the brain shows its idle colour
            // from the first tick.
            drinkSnapshot = 0; pilsSnapshot = 0; snowSnapshot = 0; syringeSnapshot = 0; drinkDoses = 0; pilsDoses = 0; snowDoses = 0; syringeDoses = 0;
            kamikaze = false;
            // With junkdelay at 0, the first UpdateBrain only arms it and skips the snapshot copy.
            junkdelay = 0;
            // brain postpone

            glowstep = 8;

            brainstate = 0;
            // Glow starts fully bright and heading down; glowstep keeps its Load value of 8 until
            // the first turn of the pulse recomputes it.
            glowway = false; glow = 255;
            braincolorg = 128; braincolor = 0; braincolorr = 0; braincolorb = 255;

            facealpha = 1.0f; facecount = 0;

            // initial ticker draw //
            ticker = base.Parent.Scenes["HudInv"]["HudInv"];
            
            // Replaced by the bombcount actor once the countdown runs.
            tickerText = (TextActor)Parent.Actors["TickerText"];

            ((SpriteActor)(Layers["Health"].Actors["brain"])).Color = new Color(0, 128, 255);

            Clear();
        }

        public override void Update(UpdateState state)
        {
            base.Update(state);

            ((TextActor)Layers["Desc"].Actors["money"]).Text = Cash.ToString();

            // timer updates
            headshotelapstime.Update(state.GameTime);
            noiseelapstime.Update(state.GameTime);
            slowworldelapstime.Update(state.GameTime);
            fastmikeelapstime.Update(state.GameTime);

            bombTimer.Update(state.GameTime);
            doseDecayTimer.Update(state.GameTime);
            tickTimer.Update(state.GameTime);

            // The effect updates run every frame. Only the hit fade and the brain logic below are
            // throttled by tickTimer.
            UpdateDrunkEffect();
            UpdateSlowworldEffect();
            UpdateNoiseEffect();
            UpdateFastMikeEffect();

            // Runs at most once per tickTimer interval; Reset restarts the interval, so the 0.1
            // fade step and UpdateBrain happen per tick rather than per frame.
            if (tickTimer.Enabled && tickTimer.IntervalReached)
            {
                tickTimer.Reset();
                if (phit > 0.001f)
                {
                    phit -= 0.1f;
                }
                else
                {
                    // Below 0.001 phit is snapped to zero so the flash ends on an exact 0 and the
                    // sprite is hidden.
                    phit = 0.0f;
                }

                SpriteActor hit = (SpriteActor)(Layers["Health"].Actors["hit"]);
                hit.Alpha = phit;
                if (phit < 0.001f)
                {
                    hit.Visible = false;
                }
                // Called at tick rate, so braincolor ramps one step and the dose snapshots refresh
                // at most once per tick.
                UpdateBrain();
            }
        }

        /// <summary>
        /// Clear the ticker (of text)
        /// </summary>
        public void Clear()
        {
            isAnimating = false;
        }

        // public functions //
        // general death function, ties headshot related stuff to this
        public void Death(float power, float headshotpower, int headshotper)
        {
            float damage = power;
            // Random.Next(0,100) yields 0..99, so headshotper acts as a percentage: 0 never
            // headshots and 100 always does.
            if (Mathematics.Random.Next(0,100)<headshotper)
            {
                damage = headshotpower;
                Headshot(damage);
                
                // drunk reduces headshot power, maybe
                damage -= (drunk / 100.0f);

                // A headshot never does less than a normal hit. For example, headshotpower 0.5
                // with drunk 6.6 gives 0.5 - 0.066 = 0.434, which is kept against a power of 0.2
                // but raised back to 0.45 if power is 0.45.
                if (damage < power)
                {
                    damage = power;
                }
            }

            // While kamikaze is set the hit is ignored entirely: no health loss and no hit flash.
            if (kamikaze)
            {
                return;
            }

            // Health runs in two stages of opacity 1.0 each; while the current stage is above 0.01
            // it loses the damage, clamped at 0.
            if (facealpha > 0.01f)
            {
                facealpha -= damage;
                if (facealpha < 0.001f)
                {
                    facealpha = 0.0f;
                }
            }
            else
            {
                // A worn-out face switches to the muscle stage at full opacity, and that hit is
                // spent on the switch instead of reducing the new stage; once facecount is 1, a
                // worn-out stage is left as it is.
                if (facecount == 0)
                {
                    facecount = 1;
                    facealpha = 1.0f;
                }
            }

            SpriteActor face;
            if (facecount == 0)
            {
                face = (SpriteActor)(Layers["Health"].Actors["face"]);
            }
            else
            {
                face = (SpriteActor)(Layers["Health"].Actors["muscle"]);
                // Brain death follows once the muscle stage is below 0.02, so a value left between
                // 0.01 and 0.02 also counts.
                if (facealpha < 0.02f)
                {
                    braindead = true;
                }
                 
            }

            // Every hit that gets past the kamikaze check restarts the flash at 0.8, and Update
            // fades it.
            phit = 0.8f;
            SpriteActor hit = (SpriteActor)(Layers["Health"].Actors["hit"]);
            hit.Alpha = phit;
            hit.Visible = true;

            face.Alpha = facealpha;
        }
        
        // for post brain processing
        public void Brain(int take)
        {
            // Resetting junkdelay makes the next tick skip the snapshot copy, so new doses reach
            // the colour logic a tick later; several calls in one frame keep it at 0.
            junkdelay = 0; // postpone

            // take values 1..4 select drink, pils, snow and syringe; any other value only resets
            // junkdelay.
            if (take==1)
            {
                drinkDoses+=1;
            }

            if (take == 2)
            {
                pilsDoses += 1;
            }
            
            if (take == 3)
            {
                snowDoses += 1;
            }

            if (take == 4)
            {
                syringeDoses += 1;
            }

            
        }
        /// <summary>
        /// Runs once per tick: it refreshes the dose snapshots when allowed, then either recolours
        /// the brain from them or, once braindead, hides the health sprites and runs the bomb
        /// countdown.
        /// </summary>
        private void UpdateBrain()
        {
            // junkdelay 1 means no dose arrived since the last tick, so decay may run and the
            // snapshots are refreshed; otherwise this tick only sets junkdelay back to 1.
            if (junkdelay == 1)
            {
                // Each doseDecayTimer interval removes one dose of each kind, never going below
                // zero.
                if (doseDecayTimer.Enabled && doseDecayTimer.IntervalReached)
                {
                    doseDecayTimer.Reset();
                    if (drinkDoses > 0)
                    {
                        drinkDoses--;
                    }

                    if (pilsDoses > 0)
                    {
                        pilsDoses--;
                    }

                    if (snowDoses > 0)
                    {
                        snowDoses--;
                    }

                    if (syringeDoses > 0)
                    {
                        syringeDoses--;
                    }

                    // Kamikaze adds three syringe doses after the decrement, a net gain of two
                    // when syringe doses were already positive, so they keep climbing.
                    if (kamikaze)
                    {
                        syringeDoses+=3;
                    }
                }

                drinkSnapshot = drinkDoses;
                pilsSnapshot = pilsDoses;
                snowSnapshot = snowDoses;
                syringeSnapshot = syringeDoses;
            }
            else
            {
                junkdelay = 1;
            }

            // The recolour branch ends in return, so the bomb countdown below runs only while
            // braindead.
            if (braindead == false)
            {
                if (drinkSnapshot+pilsSnapshot+snowSnapshot+syringeSnapshot > 0)
                {
                    brainstate = 1;
                    // braincolormax is 128 plus 25 per dose, capped at 255: 2 doses give 178, and
                    // 6 or more give 255.
                    braincolormax = 128 + ((drinkSnapshot+pilsSnapshot+snowSnapshot+syringeSnapshot)*25);
                    if (braincolormax > 255)
                    {
                        braincolormax = 255;
                    }
                }
                else
                {
                    // With no doses the channels restart at 255 and braincolor at 0, and the
                    // channel steps below then give the idle colour (255, 200, 255), since only
                    // green moves (255 + 0 - 55); this also replaces the colour Load set, on the
                    // first tick.
                    braincolorr = 255;
                    braincolorg = 255;
                    braincolorb = 255;
                    braincolormax = 0;
                    braincolor = 0;
                    brainstate = 0;
                }

                // More than 25 doses in the snapshots kills the brain; the 26 syringe doses from
                // SyringeShot are exactly enough.
                if (drinkSnapshot + pilsSnapshot + snowSnapshot + syringeSnapshot - 5 > 20)
                {
                    braindead = true;
                }

                if (brainstate != 0)
                {
                    // braincolor rises by one per tick while it differs from braincolormax, and
                    // the glow pulses only once it holds at 255.
                    if (braincolor == braincolormax)
                    {
                        braincolor = braincolormax;
                        if (braincolormax == 255)
                        {
                            if (glowway == true)
                            {
                                // Glow climbs by glowstep until another step would pass 255, then
                                // falls until another step would reach 0; at each turn glowstep
                                // becomes twice the dose total, so 8 doses give steps of 16.
                                if (glow < (256 - glowstep))
                                {
                                    glow = glow + glowstep;
                                }
                                else
                                {
                                    glowstep = (drinkSnapshot + pilsSnapshot + snowSnapshot + syringeSnapshot)*2;
                                    glowway = false;
                                }
                            }
                            else
                            {
                                if (glow > glowstep)
                                {
                                    glow = glow - glowstep;
                                }
                                else
                                {
                                    glowstep = (drinkSnapshot + pilsSnapshot + snowSnapshot + syringeSnapshot)*2;
                                    glowway = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        braincolor = braincolor + 1;
                    }
                }
                // brain red state
                int redDivisor = (drinkSnapshot+syringeSnapshot)*16;
                // Channel values accumulate across ticks instead of being recomputed. Red gains
                // braincolor with no drink or syringe doses, gains braincolor/redDivisor by
                // integer division when pils at least match drink plus syringe (drink 2, pils 4,
                // braincolor 160: 160/32 = 5), and otherwise loses braincolor.
                if (redDivisor == 0)
                {
                    braincolorr = braincolorr + braincolor;
                }
                else
                {
                    if (pilsSnapshot >= (drinkSnapshot + syringeSnapshot))
                    {
                        braincolorr = braincolorr + (braincolor / redDivisor);
                    }
                    else
                    {
                        braincolorr = braincolorr - braincolor;
                    }
                }
                
                // brain green state
                if (pilsSnapshot < drinkSnapshot)
                {
                    braincolorg = braincolorg + braincolor;
                }
                else
                {
                    // When pils are not below drink, green gains braincolor - 55, and when snow
                    // also exceeds pils it first gains braincolor - 205 as well: braincolor 200
                    // then gives -5 + 145 = +140.
                    if (pilsSnapshot < snowSnapshot)
                    {
                        braincolorg = braincolorg + braincolor - 205;
                    }
                    braincolorg = braincolorg + braincolor - 55;
                }

                // brain blue state
                if ((drinkSnapshot + pilsSnapshot + snowSnapshot) < syringeSnapshot)
                {
                    // Blue gains braincolor only when syringe doses exceed the other three kinds
                    // combined, and otherwise loses it.
                    braincolorb = braincolorb + braincolor;
                }
                else
                {
                    braincolorb = braincolorb - braincolor;
                }

                // clamp
                if (braincolorr < 0)
                {
                    braincolorr = 0;
                }
                else if (braincolorr > 255)
                {
                    braincolorr = 255;
                }

                if (braincolorg < 0)
                {
                    braincolorg = 0;
                }
                else if (braincolorg > 255)
                {
                    braincolorg = 255;
                }

                if (braincolorb < 0)
                {
                    braincolorb = 0;
                }
                else if (braincolorb > 255)
                {
                    braincolorb = 255;
                }

                var brainactor = (SpriteActor)(Layers["Health"].Actors["brain"]);
                Color c = new Color(braincolorr, braincolorg, braincolorb);
                brainactor.Color = c;

                // Brain and glow share one colour, and glow's 0..255 value is mapped onto alpha
                // 0..1.
                var glowactor = (SpriteActor)(Layers["Health"].Actors["glow"]);
                glowactor.Color = c;
                glowactor.Alpha = glow / 255f;
                glowactor.Visible = true;
                return;
            }
            else
            {
                // UpdateBrain never clears braindead, so from brain death on all four health
                // sprites are hidden on every tick.
                SpriteActor sa = (SpriteActor)(Layers["Health"].Actors["brain"]);
                sa.Visible = false;
                sa = (SpriteActor)(Layers["Health"].Actors["face"]);
                sa.Visible = false;
                sa = (SpriteActor)(Layers["Health"].Actors["muscle"]);
                sa.Visible = false;
                sa = (SpriteActor)(Layers["Health"].Actors["glow"]);
                sa.Visible = false;
            }
            
            // bombTimer advances every frame in Update but is only checked here, once per
            // interval.
            if (bombTimer.Enabled && bombTimer.IntervalReached)
            {
                bombTimer.Reset();
                // bombtime counts down from 10 with Beep2 at each step and Beep plus Beep2 on
                // reaching 0; every interval after that sets blow.
                if (bombtime>0)
                {
                    bombtime--;
                    if (bombtime==0)
                    {
                        Parent.Game.Modules["DamageCore"].Sounds["Beep"].Play();
                        Parent.Game.Modules["DamageCore"].Sounds["Beep2"].Play();
                        // play alert sound now
                    }
                    else
                    {
                        Parent.Game.Modules["DamageCore"].Sounds["Beep2"].Play();
                    }
                }
                else
                {
                    blow = true;
                }

                // The count is written to the bombcount text after each interval.
                tickerText = (TextActor)(Layers["Health"].Actors["bombcount"]);
                tickerText.Text = bombtime.ToString();
            }

            // At zero, each tick alternates the display between the count and ';' because redalert
            // flips every tick; alertstop holds it on the count.
            if (bombtime == 0)
            {
                tickerText = (TextActor)(Layers["Health"].Actors["bombcount"]);
                if (alertstop == false)
                {
                    if (redalert == true)
                    {
                        tickerText.Text = bombtime.ToString();
                    }
                    else
                    {
                        tickerText.Text = ";";
                    }
                }
                else
                {
                    tickerText.Text = bombtime.ToString();
                }
                redalert = !redalert;
            }

            
        }

        // post headshot balancing functions //
        public void Headshot(float headshotpower)
        {
        }

        // post drugs balancing functions //
        private void UpdateDrunkEffect()
        {
            // Nothing decays until drunkeffectstart, counted down once per frame, reaches zero;
            // DrinkShot sets it to 50.
            if (drunkeffectstart == 0)
            {
                // min rises with drunk: drunk 6.6 gives 0.0001 + 6.6/50000 = 0.000232.
                float min = 0.0001f + (drunk / 50000.0f);
                if (headshoteffect > 0.0001f || drunk > 0.01f)
                {
                    if (headshotelapstime.IntervalReached)
                    {
                        headshotelapstime.Reset();
                        // Each firing subtracts 0.005; while drunk, that is undone, headshoteffect
                        // creeps up 0.00005 toward min (or drops back to min from above), and
                        // drunk falls 0.005, so 6.6 takes about 1318 firings to pass 0.01.
                        headshoteffect = headshoteffect - 0.005f;
                        if (drunk > 0.01f)
                        {
                            // Being drunk also lowers noiseeffect by one per firing; when it
                            // bottoms out at 1, noise is zeroed, which ends any syringe noise
                            // still pending.
                            noiseeffect = noiseeffect - 1;
                            if (noiseeffect < 1)
                            {
                                noiseeffect = 1;
                                noise = 0;
                            }
                            headshoteffect = headshoteffect + 0.005f;
                            drunk = drunk - 0.005f;
                            if (headshoteffect < min)
                            {
                                headshoteffect = headshoteffect + 0.00005f;
                            }
                            else
                            {
                                headshoteffect = headshoteffect - 0.005f;
                                if (headshoteffect < min)
                                {
                                    headshoteffect = min;
                                }
                            }
                        }

                        // Once sober, the plain 0.005 drop soon reaches this 0.0001 floor.
                        if (headshoteffect < 0.0001f)
                        {
                            headshoteffect = 0.0001f;
                        }
                    }
                }
            }
            else
            {
                drunkeffectstart = drunkeffectstart - 1;
            }
        }
        private void UpdateNoiseEffect()
        {
            // Same start-delay pattern, using noiseeffectstart, which SyringeShot sets to 50.
            if (noiseeffectstart == 0)
            {
                int min = 1 + noise;
                if (noiseeffect > 1 || noise > 10)
                {
                    if (noiseelapstime.IntervalReached)
                    {
                        noiseelapstime.Reset();
                        // While noise exceeds 10, each firing adds 3 to noiseeffect, plus 1 more
                        // while it is below 1 + noise as read on entry, and lowers noise by one;
                        // from noise 50 this runs 40 firings, the first taking noiseeffect from 1
                        // to 5. Only the drunk effect ever lowers noiseeffect.
                        if (noise > 10)
                        {
                            noiseeffect = noiseeffect + 3;
                            noise = noise - 1;
                            if (noiseeffect < min)
                            {
                                noiseeffect = noiseeffect + 1;
                            }
                            else
                            {
                                if (noiseeffect < min)
                                {
                                    noiseeffect = min;
                                }
                            }
                        }

                        // Keeps noiseeffect at its floor of 1.
                        if (noiseeffect < 1)
                        {
                            noiseeffect = 1;
                        }
                    }
                }
            }
            else
            {
                noiseeffectstart = noiseeffectstart - 1;
            }
        }
        private void UpdateSlowworldEffect()
        {
            if (slowworldeffectstart == 0)
            {
                // min tracks slowworld: after PilsShot's 0.4 it is 0.4001.
                float min = 0.0001f + slowworld;
                if (slowworldeffect > 0.0001f || slowworld > 0.01f)
                {
                    if (slowworldelapstime.IntervalReached)
                    {
                        slowworldelapstime.Reset();
                        // The 0.00001 drop is cancelled while slowworld exceeds 0.01; the effect
                        // then moves 0.001 per firing toward min, about 400 firings from the floor
                        // to 0.4001, while slowworld falls 0.00005 per firing, about 7800 firings
                        // from 0.4 to 0.01. Afterwards the effect sinks 0.00001 per firing to its
                        // 0.0001 floor.
                        slowworldeffect = slowworldeffect - 0.00001f;
                        if (slowworld > 0.01f)
                        {
                            slowworldeffect = slowworldeffect + 0.00001f;
                            slowworld = slowworld - 0.00005f;
                            if (slowworldeffect < min)
                            {
                                slowworldeffect = slowworldeffect + 0.001f;
                            }
                            else
                            {
                                slowworldeffect = slowworldeffect - 0.001f;
                                if (slowworldeffect < min)
                                {
                                    slowworldeffect = min;
                                }
                            }
                        }

                        if (slowworldeffect < 0.0001f)
                        {
                            slowworldeffect = 0.0001f;
                        }
                    }
                }
            }
            else
            {
                slowworldeffectstart = slowworldeffectstart - 1;
            }
        }
        private void UpdateFastMikeEffect()
        {
            if (fastmikeeffectstart == 0)
            {
                // Same arithmetic as UpdateSlowworldEffect with its own timer and start delay;
                // SnowShot's 0.4 gives a min of 0.4001.
                float min = 0.0001f + fastmike;
                if (fastmikeeffect > 0.0001f || fastmike > 0.01f)
                {
                    if (fastmikeelapstime.IntervalReached)
                    {
                        fastmikeelapstime.Reset();
                        fastmikeeffect = fastmikeeffect - 0.00001f;
                        if (fastmike > 0.01f)
                        {
                            fastmikeeffect = fastmikeeffect + 0.00001f;
                            fastmike = fastmike - 0.00005f;
                            if (fastmikeeffect < min)
                            {
                                fastmikeeffect = fastmikeeffect + 0.001f;
                            }
                            else
                            {
                                fastmikeeffect = fastmikeeffect - 0.001f;
                                if (fastmikeeffect < min)
                                {
                                    fastmikeeffect = min;
                                }
                            }
                        }

                        if (fastmikeeffect < 0.0001f)
                        {
                            fastmikeeffect = 0.0001f;
                        }
                    }
                }
            }
            else
            {
                fastmikeeffectstart = fastmikeeffectstart - 1;
            }
        }

        // utility variables, post balancing
        public void DrinkShot()
        {
            // Adds two drink doses along with the drunk strength; the decay waits 50 frames, and
            // resetting headshotelapstime restarts its interval.
            drunk = drunk + 6.6f;
            envHO += 10;
            drunkeffectstart = 50;
            Brain(1);
            Brain(1);
            headshotelapstime.Reset();
        }

        public void PilsShot()
        {
            // Adds four pils doses; the slowworld strength starts decaying after 50 frames.
            slowworld = slowworld + 0.4f;
            slowworldeffectstart = 50;
            Brain(2);
            Brain(2);
            Brain(2);
            Brain(2);
        }

        public void SnowShot()
        {
            // Adds six snow doses; the fastmike strength starts decaying after 50 frames.
            fastmike = fastmike + 0.4f;
            fastmikeeffectstart = 50;
            Brain(3);
            Brain(3);
            Brain(3);
            Brain(3);
            Brain(3);
            Brain(3);
        }

        public void SyringeShot()
        {
            // noise rises by 50, with 50 frames before its decay starts.
            noise = noise + 50;
            noiseeffectstart = 50;
            // The check reads the snapshots, so doses taken within the last tick or two are not
            // yet counted. With none, 26 syringe doses are queued, passing UpdateBrain's 25-dose
            // limit and killing the brain once the snapshot catches up.
            if (drinkSnapshot == 0 && pilsSnapshot == 0 && snowSnapshot == 0 && syringeSnapshot == 0)
            {
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
            }
            else
            {
                // Otherwise 10 doses are added and kamikaze is set, so Death stops doing damage
                // and each decay interval adds syringe doses.
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                Brain(4);
                kamikaze = true;
            }

        }
    }
}
