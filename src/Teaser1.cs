/*
 * Teaser1 is a standing victim that never moves or attacks. Each frame it draws one of three idle
 * poses at random. A wave speech setting of 2 pins the pose to Idle1, and a setting of 1 queues
 * six chatter lines once, shown one Rain balloon at a time. On death it plays a left-facing
 * animation and the female death sound, and closes any open balloon.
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
    public class Teaser1 : VictimActor {
        ElapsedTimer iTimer = new ElapsedTimer(true);
        int stoptilex;
        int speechType;
        String[] speech;
        int speechCount;
        public Teaser1(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, @"@V_Teaser1\Victim") {
            stoptilex = Mathematics.Random.Next(stx1 * 4 + offsetrandom1, stx2 * 4 + offsetrandom2);
            ShotYOffsetHead = 25;
            ShotYOffsetBody = 18;
            // The wave's speech setting: 1 queues chatter once, and 2 pins the pose to Idle1.
            speechType = sp.VictimSpeechEnabled;
            speechCount = 0;
        }
        public override void Update(UpdateState state) {
            if (!IsDead) {
                // One line is shown per free balloon, in order, until speechCount passes the last
                // index.
                if (!Rain.balloon) {
                    if (speech != null) {
                        if (speech.Count() > speechCount) {
                            Rain.AddBalloon(speech[speechCount], Sprite.X, Sprite.Y);
                            speechCount++;
                        }
                    }
                }
                // Random.Next(3) picks one of the three idle poses; since this runs every frame,
                // the pose can change each frame.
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
                // This runs after the random pick, so setting 2 always overrides it with Idle1.
                if (speechType == 2) {
                    this.Command = ActorCommand.Idle1;
                }
                // The comma split produces six lines, and speechType goes to 0 so they are queued
                // only once. The random pose picking continues afterwards.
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
        /// The open balloon is closed so chatter does not linger after death; this victim uses
        /// FemaleDeath rather than a random scream.
        /// </summary>
        internal override void OnKilled(Item killedWith, Mike by) {
            Sprite.Play("dies1_L");
            Sprite.Game.Modules["DamageCore"].Sounds["FemaleDeath"].Play();
            if (Rain.balloon)
                Rain.CloseBalloon(true);
            base.OnKilled(killedWith, by);
        }
        internal override void OnTookDamage(Item from, int damage) {
            base.OnTookDamage(from, damage);
        }
    }
}
