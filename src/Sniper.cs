/*
 * Sniper is a victim that never walks and never speaks. Each frame it is forced back to Stop and
 * turned toward Mike. The first frame Mike uses a gun arms gTimer for 1–2 s. When that elapses
 * while Command is Stop, the sniper raises its gun and starts fTimer. From then on each fTimer
 * interval fires one shot: the Attack command, a numbered shot sound and a call to g.Ticker.Death,
 * with 1–2 s between shots. On death it picks one of two animations and a random scream.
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
    public class Sniper : VictimActor {
        ElapsedTimer iTimer = new ElapsedTimer(true);
        ElapsedTimer gTimer = new ElapsedTimer(false);
        ElapsedTimer fTimer = new ElapsedTimer(false); 
        ActorCommand scommand;
        String[] speech;
        int speechCount;
        int stoptilex;
        bool isGunUp;
        bool isGunUse;
        Game g;
        public Sniper(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp) : base(game, @"@V_Sniper\Victim") {
            g = game;
            // Smaller shot offsets than the other victims, so hits are aimed lower on this sprite.
            ShotYOffsetHead = 13;
            ShotYOffsetBody = 11;
            isGunUp = false;
            isGunUse = false;
            ActiveGun = ActivateResult.CoolingDown;
            speechCount = 0;
            // The start command is ignored; the sniper always starts idle, stopped and facing
            // right.
            scommand = ActorCommand.Idle1;
            this.Facing = ActorFacing.Right;
            this.Command = ActorCommand.Stop;
        }
        public override void Update(UpdateState state) {
            if (!IsDead) {
                // Facing and Command are reset every frame. Stop is restored before the checks, so
                // the raise-gun test below sees Stop unless this frame fires. Facing is then
                // recomputed from Mike's position.
                this.Facing = ActorFacing.Right;
                this.Command = ActorCommand.Stop;
                iTimer.Update(state.GameTime);
                gTimer.Update(state.GameTime);
                fTimer.Update(state.GameTime);
                if (g.mike.Sprite.X < this.Sprite.X)
                    this.Facing = ActorFacing.Left;
                else
                    this.Facing = ActorFacing.Right;
                // Fired from the previous frame's shot turns back into Stop and CoolingDown, so
                // the attack pose lasts one frame.
                if (ActiveGun == ActivateResult.Fired) {
                    this.Command = ActorCommand.Stop;
                    ActiveGun = ActivateResult.CoolingDown;
                }
                // Fires only once the gun is out. Each shot re-arms the timer with a fresh 1–2 s
                // interval.
                if (fTimer.IntervalReached) {
                    if (isGunUse) {
                        fTimer.Interval = Mathematics.Random.Next(1000, 2000);
                        fTimer.Enabled = true;
                        fTimer.Reset();
                        this.Command = ActorCommand.Attack;
                        this.ActiveGun = ActivateResult.Fired;
                        Sound playsound = null;
                        // FindSound may return null, so the randomly numbered shot sound is played
                        // only when it is found.
                        playsound = g.FindSound(@"@DamageCore\laukaus" + Mathematics.Random.Next(1, 8));
                        if (playsound != null)
                            playsound.Play();
                        g.Ticker.Death(0.005f, 0.02f, 50);
                    }
                }
                // isGunUp keeps gTimer from being re-armed on later frames; those frames fall into
                // the else branch and wait for the delay.
                if (g.mike.IsUseGun && !isGunUp) {
                    gTimer.Interval = Mathematics.Random.Next(1000, 2000);
                    gTimer.Enabled = true;
                    gTimer.Reset();
                    isGunUp = true;
                } else {
                    if (gTimer.IntervalReached) {
                        // The gun is raised only once, because isGunUse stays true afterwards. The
                        // first shot follows 1–2 s later.
                        if (isGunUp && !isGunUse && Command == ActorCommand.Stop) {
                            this.Command = ActorCommand.GunOn;
                            isGunUse = true;
                            fTimer.Interval = Mathematics.Random.Next(1000, 2000);
                            fTimer.Enabled = true;
                            fTimer.Reset();
                        }
                    }
                }
            }
            base.Update(state);
        }
        /// <summary>
        /// A coin flip chooses Dies1 or Dies2, whatever the facing. The sniper has no speech, so no
        /// balloon is closed here.
        /// </summary>
        internal override void OnKilled(Item killedWith, Mike by) {
            int which = Mathematics.Random.Next(2);
            if (which == 0) {
                Sprite.Play(this.Facing == ActorFacing.Right ? "Dies1" : "Dies1");
            } else {
                Sprite.Play(this.Facing == ActorFacing.Right ? "Dies2" : "Dies2");
            }
            Sprite.Game.Modules["DamageCore"].Sounds["Scream" + Mathematics.Random.Next(1, 11)].Play();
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
