/*
 * Police is a victim that walks to a random stopping column or up to Mike, then stands and cycles
 * idle poses. It turns to face Mike every frame. Once Mike uses a gun it waits briefly, raises its
 * own and keeps firing on a timer. Each shot plays a numbered shot sound and calls g.Ticker.Death.
 * Three timers split the work: iTimer paces idle poses, gTimer delays raising the gun, and fTimer
 * spaces the shots. Queued speech lines appear one Rain balloon at a time. When looted, the body
 * first gives Mike a revolver loaded with its 60 rounds, and can later give loose bullets.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Kitae;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace Damage {
    public class Police : VictimActor {
        /// <summary>
        /// Paces the random idle-pose changes. It is built with true, while gTimer and fTimer are
        /// built with false and are only enabled in Update right before they are first needed.
        /// </summary>
        ElapsedTimer iTimer = new ElapsedTimer(true);
        ElapsedTimer gTimer = new ElapsedTimer(false);
        ElapsedTimer fTimer = new ElapsedTimer(false);
        /// <summary>
        /// Movement state: RunLeft or RunRight while walking, switched to Idle1 once the stop point
        /// or Mike is reached. Only Idle1 lets the idle timer pick random poses.
        /// </summary>
        ActorCommand scommand;
        /// <summary>
        /// Copied from the wave. The value 1 makes the warning lines get queued the first time the
        /// gun is raised; it is then set to 0 so the warning happens only once.
        /// </summary>
        int speechType;
        /// <summary>
        /// Lines waiting to be shown as balloons; speechCount is the index of the next line to
        /// show.
        /// </summary>
        String[] speech;
        int speechCount;
        /// <summary>
        /// A column number; Update multiplies it by 8 to get the X position where walking stops.
        /// </summary>
        int stoptilex;
        /// <summary>
        /// isGunUp records that Mike's gun was seen and the raise delay is armed. isGunUse records
        /// that the gun is actually out, which is what lets fTimer fire shots.
        /// </summary>
        bool isGunUp;
        bool isGunUse;
        /// <summary>
        /// Rounds handed to Mike on looting; set to zero once they are handed over, so a body pays
        /// out only once.
        /// </summary>
        int bullets;
        Game g;
        public Police(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp) : base(game, @"@V_Police\Victim") {
            speechType = sp.VictimSpeechEnabled;
            g = game;
            ShotYOffsetHead = 25;
            ShotYOffsetBody = 18;
            bullets = 60;
            speechCount = 0;
            scommand = startcommand;
            isGunUp = false;
            isGunUse = false;
            ActiveGun = ActivateResult.CoolingDown;
            // Only stx2 and offsetrandom2 shape the range. For example, stx2 = 10 and
            // offsetrandom2 = 3 give Next(36, 43); a result of 40 makes Update stop the walk at X
            // 320.
            stoptilex = Mathematics.Random.Next(((stx2 - 1) * 4), (stx2 * 4 + offsetrandom2));
            // The start command sets the first facing, the command and the first idle interval.
            // Runners get 1–2 s; Idle1 starts stopped with 4–10 s. Any other start command keeps
            // whatever the base class set.
            if (scommand == ActorCommand.RunLeft) {
                this.Facing = ActorFacing.Left;
                this.Command = ActorCommand.RunLeft;
                this.iTimer.Interval = Mathematics.Random.Next(1000, 2000);
            }
            if (scommand == ActorCommand.RunRight) {
                this.Facing = ActorFacing.Right;
                this.Command = ActorCommand.RunRight;
                this.iTimer.Interval = Mathematics.Random.Next(1000, 2000);
            }
            if (scommand == ActorCommand.Idle1) {
                this.Facing = ActorFacing.Right;
                this.Command = ActorCommand.Stop;
                this.iTimer.Interval = Mathematics.Random.Next(4000, 10000);
            }
        }

        /// <summary>
        /// All behaviour runs only while alive; base.Update runs every frame, dead or alive.
        /// </summary>
        public override void Update(UpdateState state) {
            if (!IsDead) {
                // A line is shown only while no balloon is open, so a queued speech plays one
                // balloon at a time, in order, until speechCount reaches the array length.
                if (!Rain.balloon) {
                    if (speech != null) {
                        if (speech.Count() > speechCount) {
                            Rain.AddBalloon(speech[speechCount], Sprite.X, Sprite.Y);
                            speechCount++;
                        }
                    }
                }
                // Facing follows Mike's X every frame, whatever command is active.
                if (g.mike.Sprite.X < this.Sprite.X)
                    this.Facing = ActorFacing.Left;
                else
                    this.Facing = ActorFacing.Right;
                // All three timers advance before any of them is tested this frame.
                iTimer.Update(state.GameTime);
                gTimer.Update(state.GameTime);
                fTimer.Update(state.GameTime);

                if (iTimer.IntervalReached) {
                    // Random.Next(3) picks one of the three idle poses.
                    if (scommand == ActorCommand.Idle1 && !this.GunUp && !isGunUse) {
                        int a = Mathematics.Random.Next(3);
                        switch (a) {
                            case 0:
                                Command = ActorCommand.Idle1;
                                break;
                            case 1:
                                Command = ActorCommand.Idle2;
                                break;
                            case 2:
                                Command = ActorCommand.Idle3;
                                break;
                        }
                        this.iTimer.Interval = Mathematics.Random.Next(4000, 10000);
                        this.iTimer.Reset();
                    }
                }

                // A shot sets Fired together with Attack. On the next Update both go back to Stop
                // and CoolingDown, so the attack pose lasts one frame and the Stop check below can
                // pass again.
                if (ActiveGun == ActivateResult.Fired) {
                    this.Command = ActorCommand.Stop;
                    ActiveGun = ActivateResult.CoolingDown;
                }
                // Shots happen only after the gun is out. Each shot re-arms the timer for 800–1000
                // ms.
                if (fTimer.IntervalReached) {
                    if (isGunUse) {
                        fTimer.Interval = Mathematics.Random.Next(800, 1000);
                        fTimer.Enabled = true;
                        fTimer.Reset();
                        this.Command = ActorCommand.Attack;
                        this.ActiveGun = ActivateResult.Fired;
                        Sound playsound = null;
                        // A numbered shot sound is picked at random. FindSound may return null, so
                        // the sound is played only when one is found.
                        playsound = g.FindSound(@"@DamageCore\laukaus" + Mathematics.Random.Next(1, 8));
                        if (playsound != null)
                            playsound.Play();
                        g.Ticker.Death(0.005f, 0.02f, 50);
                    }
                }

                // The first frame Mike uses a gun arms gTimer for 100–500 ms. isGunUp then stops
                // it from being re-armed on later frames, so later frames fall through to the
                // timer check.
                if (g.mike.IsUseGun && !isGunUp) {
                    gTimer.Interval = Mathematics.Random.Next(100, 500);
                    gTimer.Enabled = true;
                    gTimer.Reset();
                    isGunUp = true;
                } else {
                    if (gTimer.IntervalReached) {
                        // The gun is raised only while Command is Stop, so a runner keeps walking
                        // until it halts. Raising it happens once, because isGunUse stays true
                        // afterwards.
                        if (isGunUp && !isGunUse && Command == ActorCommand.Stop) {
                            this.Command = ActorCommand.GunOn;
                            isGunUse = true;
                            // With speechType 1, the warning splits on the comma into two balloon
                            // lines and the first shot waits 6–7 s. Otherwise the first shot comes
                            // after 100–500 ms.
                            if (speechType == 1) {
                                String chat = "HEY BALD HEAD!\nDROP YOUR WEAPON!,NOW!";
                                String[] chatParts = chat.Split(',');
                                speech = chatParts;
                                speechType = 0;
                                fTimer.Interval = Mathematics.Random.Next(6000, 7000);
                            } else
                                fTimer.Interval = Mathematics.Random.Next(100, 500);
                            fTimer.Enabled = true;
                            fTimer.Reset();
                        }
                    }
                }
                // Walking right stops once X passes 8 × stoptilex or Mike is closer than 64 px.
                // For example, stoptilex 40 stops the walk past X 320. The state then becomes
                // Idle1 with a fresh 4–10 s idle interval.
                if (scommand == ActorCommand.RunRight) {
                    float dist = Math.Abs((this.Sprite.X - g.mike.Sprite.X));
                    if (this.Sprite.X > 8 * stoptilex || dist < 64) {
                        Command = ActorCommand.Stop;
                        scommand = ActorCommand.Idle1;
                        iTimer.Interval = Mathematics.Random.Next(4000, 10000);
                        iTimer.Reset();
                    } else
                        Command = ActorCommand.RunRight;
                }
                // The same rule mirrored for walking left: it stops once X drops below 8 ×
                // stoptilex or Mike is within 64 px.
                if (scommand == ActorCommand.RunLeft) {
                    float dist = Math.Abs((this.Sprite.X - g.mike.Sprite.X));
                    if (this.Sprite.X < 8 * stoptilex || dist < 64) {
                        Command = ActorCommand.Stop;
                        scommand = ActorCommand.Idle1;
                        iTimer.Interval = Mathematics.Random.Next(4000, 10000);
                        iTimer.Reset();
                    } else
                        Command = ActorCommand.RunLeft;
                }
            }
            base.Update(state);
        }
        /// <summary>
        /// Looting works in two ways. While Mike's stuff_revolver flag is set, he gets a new
        /// revolver and the flag is cleared. Otherwise he may get this body's remaining bullets.
        /// </summary>
        public override void GetItems(Mike to)
        {
            if (to.stuff_revolver == true) {
                to.DamageGame.Modules["DamageCore"].Sounds["Pickup"].Play();
                to.stuff_revolver = false;
                Item i = new Item();
                i.Name = "Revolver";
                i.Ammo = 0;
                i.AmmoPerClip = 6;
                i.ClipType = ClipType.Clip;
                i.WaitBetweenFire = 60;
                i.FireSound = @"@DamageCore\Revolver";
                i.ItemType = ItemType.Gun;
                i.JamChance = 300;
                // The hotkey follows how many guns Mike holds: 1 gives F2, 2 gives F3 and 3 gives
                // F4. Any other count leaves the item's default key.
                if (to.mike_guns == 1)
                    i.KeyboardKey = Keys.F2;
                if (to.mike_guns == 2)
                    i.KeyboardKey = Keys.F3;
                if (to.mike_guns == 3)
                    i.KeyboardKey = Keys.F4;
                i.Damage = 120;
                i.DamageDeviation = 5;
                i.ReloadSound = @"@DamageCore\RevolverLoad";
                i.Penetration = 1;
                // The 60 carried rounds are given first, so Reload can fill the six-round clip
                // from them.
                i.GiveAmmo(bullets);
                i.Reload();
                i.AimYOffset = 25;
                to.HeldItems.Add(i);
                // The HUD slot defaults to icon2/F2 and is moved to icon3/F3 or icon4/F4 by the
                // same gun count used for the hotkey. Counts other than 2 or 3 keep the default
                // slot.
                HudTickerScene ticker = DamageGame.Ticker;
                SpriteActor icon = ticker.Layers["WIcons"].Actors["icon2"] as SpriteActor;
                SpriteActor numbers = ticker.Layers["WIcons"].Actors["F2"] as SpriteActor;
                if (to.mike_guns == 2) {
                    icon = ticker.Layers["WIcons"].Actors["icon3"] as SpriteActor;
                    numbers = ticker.Layers["WIcons"].Actors["F3"] as SpriteActor;
                }
                if (to.mike_guns == 3) {
                    icon = ticker.Layers["WIcons"].Actors["icon4"] as SpriteActor;
                    numbers = ticker.Layers["WIcons"].Actors["F4"] as SpriteActor;
                }
                icon.GraphicName = @"@Mike_Revolver\Icon";
                icon.Visible = true;
                numbers.Visible = true;
                // The count goes up so the next gun takes the next slot and key.
                to.mike_guns++;
                // This leaves zero, so the bullet branch below never pays out from this body
                // again.
                bullets -= bullets;
                String chat = "REVOLVER!\nI KNOW WHAT TO DO WITH\nTHIS PIECE.";
                String[] chatParts = chat.Split(',');
                to.speech = chatParts;
                to.speechCount = 0;
            } else {
                // Needs rounds left on this body and a positive stuff_police_bullets counter on
                // Mike. Every held item named Revolver receives the rounds, then the counter drops
                // by one.
                if (bullets != 0 && to.stuff_police_bullets > 0) {
                    foreach (Item i in to.HeldItems) {
                        if (i.Name == "Revolver") {
                            i.GiveAmmo(bullets);
                        }
                    }
                    bullets -= bullets;
                    to.stuff_police_bullets--;
                    String chat = "Found some Bullets.";
                    {
                        String[] chatParts = chat.Split(',');
                        to.speech = chatParts;
                        to.speechCount = 0;
                    }
                }
            }
            base.GetItems(to);
        }
        /// <summary>
        /// A coin flip picks one of two death animations, each in the left or right variant
        /// matching the facing. A random scream is played, and any open balloon is closed so speech
        /// does not outlive the actor.
        /// </summary>
        internal override void OnKilled(Item killedWith, Mike by) {
            int which = Mathematics.Random.Next(2);
            if (which == 0) {
                Sprite.Play(this.Facing == ActorFacing.Right ? "dies2_R" : "dies2_L");
            } else {
                Sprite.Play(this.Facing == ActorFacing.Right ? "dies1_R" : "dies1_L");
            }
            Sprite.Game.Modules["DamageCore"].Sounds["Scream" + Mathematics.Random.Next(1, 11)].Play();
            if (Rain.balloon)
                Rain.CloseBalloon(true);
            base.OnKilled(killedWith, by);
        }
        /// <summary>
        /// Each hit plays the same scream before the base class applies the damage.
        /// </summary>
        internal override void OnTookDamage(Item from, int damage) {
            Sprite.Game.Modules["DamageCore"].Sounds["Scream3"].Play();
            base.OnTookDamage(from, damage);
        }
    }
}
