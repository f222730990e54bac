/*
 * A bar-customer victim that idles, can speak a fixed series of balloon lines, and screams and
 * plays its death animation when killed. Each frame its Update picks an idle command from the
 * wave's speech mode before the base state machine runs. Unlike the first customer it also
 * supports a third idle animation.
 */
using System;
using System.Linq;
using Kitae;

namespace Damage
{
    public class BarCustomer2 : VictimActor
    {
        
        /// <summary>
        /// Random value bounded by stx1*4+offsetrandom1 and stx2*4+offsetrandom2, with both tile
        /// values scaled by 4.
        /// </summary>
        private int stoptilex;





        /// <summary>
        /// Mode 1 loads speech once and then becomes 0; modes 2 and 3 choose Idle2 and Idle3; any
        /// other value leaves Idle1.
        /// </summary>
        int speechType;
        string[] speech;
        int speechCount;


        public BarCustomer2(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, "@V_BarCustomer2\\Victim")
        {
            this.stoptilex = Kitae.Mathematics.Random.Next((stx1 * 4) + offsetrandom1, (stx2 * 4) + offsetrandom2);
            ShotYOffsetHead = 25;
            ShotYOffsetBody = 18;
            this.speechType = sp.VictimSpeechEnabled;
            this.speechCount = 0;
        }


        public override void Update(UpdateState state)
        {
            if (!IsDead)
            {
                // Waits until the current balloon closes before showing the next line, so
                // speechCount advances one line per closed balloon.
                if (!Rain.balloon && speech != null && speech.Count() > speechCount)
                {
                    Rain.AddBalloon(speech[speechCount], Sprite.X, Sprite.Y);
                    speechCount++;
                }

                // Set every frame so that, once the base returns to Stop after an idle animation
                // ends, the changed command replays the idle.
                Command = ActorCommand.Idle1;
                if (speechType == 2)
                    Command = ActorCommand.Idle2;
                if (speechType == 3)
                    Command = ActorCommand.Idle3;

                if (speechType == 1)
                {
                    string[] strings1 = { "...BLA BLA...", "...COME ON...", "...BLA BLA...", "...DID YOU SAY HERPES...", "...BLA BLA...", "...COME ON..." };
                    this.speech = strings1;
                    speechType = 0;
                }
            }
            base.Update(state);
        }


        internal override void OnKilled(Item killedWith, Mike by)
        {
            this.Sprite.Play("dies1_L");
            this.Sprite.Game.Modules["DamageCore"].Sounds["Scream" + Kitae.Mathematics.Random.Next(1, 11)].Play();
            // Any open balloon is closed before the base updates the kill counters.
            if (Rain.balloon)
            {
                Rain.CloseBalloon(true);
            }
            base.OnKilled(killedWith, by);
            
        }

        internal override void OnTookDamage(Item from, int damage)
        {
            base.OnTookDamage(from, damage);
        }

    }
}
