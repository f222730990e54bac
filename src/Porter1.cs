/*
 * Porter1 is a standing victim that never moves or fights. Each frame it sets an idle pose from
 * the wave's speech setting: 2 gives Idle2, 3 gives Idle3, anything else gives Idle1. Setting 1
 * also queues a six-line chatter once, and the lines appear one Rain balloon at a time. On death
 * it plays a left-facing death animation and a random scream, then closes any open balloon.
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
    public class Porter1 : VictimActor {
        int stoptilex;
        /// <summary>
        /// The wave's speech setting; it picks the idle pose and whether chatter is queued.
        /// </summary>
        int speechType;
        String[] speech;
        int speechCount;
        public Porter1(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, @"@V_Porter1\Victim") {
            stoptilex = Mathematics.Random.Next(stx1 * 4 + offsetrandom1, stx2 * 4 + offsetrandom2);
            ShotYOffsetHead = 25;
            ShotYOffsetBody = 18;
            speechType = sp.VictimSpeechEnabled;
            speechCount = 0;
        }
        public override void Update(UpdateState state) {
            if (!IsDead) {
                // Only one line is shown per free balloon, so the chatter advances as each balloon
                // closes.
                if (!Rain.balloon) {
                    if (speech != null) {
                        if (speech.Count() > speechCount) {
                            Rain.AddBalloon(speech[speechCount], Sprite.X, Sprite.Y);
                            speechCount++;
                        }
                    }
                }
                // Idle1 is set every frame, then replaced when speechType is 2 or 3.
                this.Command = ActorCommand.Idle1;
                if (speechType == 2) {
                    this.Command = ActorCommand.Idle2;
                }
                if (speechType == 3) {
                    this.Command = ActorCommand.Idle3;
                }
                // The comma split yields six lines. Setting speechType to 0 queues them only once,
                // and the pose falls back to Idle1 afterwards.
                if (speechType == 1) {
                    String chat = "...BLA BLA...,...COME ON...,...BLA BLA...";
                    chat += ",...DID YOU SAY HERPES...";
                    chat += ",...BLA BLA...,...COME ON...";
                    String[] chatParts = chat.Split(',');
                    speech = chatParts;
                    speechType = 0;
                }
            }
            base.Update(state);
        }
        /// <summary>
        /// Closing the balloon keeps chatter from staying on screen after death.
        /// </summary>
        internal override void OnKilled(Item killedWith, Mike by) {
            Sprite.Play("dies1_L");
            Sprite.Game.Modules["DamageCore"].Sounds["Scream" + Mathematics.Random.Next(1, 11)].Play();
            if (Rain.balloon)
                Rain.CloseBalloon(true);
            base.OnKilled(killedWith, by);
        }
        internal override void OnTookDamage(Item from, int damage) {
            base.OnTookDamage(from, damage);
        }
    }
}
