/*
 * A bar-customer victim that loops an idle animation and can show a fixed series of speech
 * balloons through the scene's RainScene. It also gives the player a speech line when he faces in
 * while carrying a flag, and it screams when killed. Update sets Command and then lets
 * VictimActor.Update turn it into animation. OnKilled adds the sound and closes any balloon before
 * the base kill bookkeeping.
 */
using System;
using System.Linq;

using Kitae;

namespace Damage
{
    public class BarCustomer1 : VictimActor
    {
        
        /// <summary>
        /// Random value bounded by stx1*4+offsetrandom1 and stx2*4+offsetrandom2; e.g. stx1 2, stx2
        /// 5 and zero offsets give a draw starting at 8 and bounded by 20.
        /// </summary>
        private int stoptilex = 0;

        /// <summary>
        /// Mode taken from the wave: 1 loads the speech lines once and then drops to 0, 2 selects
        /// the Idle2 animation, and any other value keeps Idle1.
        /// </summary>
        int speechType;
        string[] speech;
        int speechCount;

        public BarCustomer1(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, "@V_BarCustomer1\\Victim")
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
                // At most one line per frame, and only while no balloon is open, so the lines
                // appear one after another as each balloon closes.
                if (!Rain.balloon && speech != null && speech.Count() > speechCount)
                {
                    Rain.AddBalloon(speech[speechCount], Sprite.X, Sprite.Y);
                    speechCount++;
                }

                // Reissued every frame because the base acts only on a changed command and resets
                // Command to Stop when an idle animation ends, so this restarts the idle loop.
                Command = ActorCommand.Idle1;
                if (speechType == 2)
                    Command = ActorCommand.Idle2;

                if (speechType == 1)
                {
                    string[] strings1 = { "...BLA BLA...", "...COME ON...", "...BLA BLA...", "...DID YOU SAY HERPES...", "...BLA BLA...", "...COME ON..." };
                    this.speech = strings1;
                    speechType = 0;
                }


            }
            
            base.Update(state);
        }


        public override void GetItems(Mike to)
        {
            RainScene rain = this.Scene.rain;
            if (to.stuff_assfuck && to.Facing == ActorFacing.In && !rain.mikeballoon)
            {
                to.stuff_assfuck = false;
                // Splitting on a comma the text lacks yields a one-element array; resetting
                // speechCount makes Mike start at that line, and clearing the flag means it is
                // given only once.
                string speechline = "Good old ass fuck!";
                string[] speechstring = speechline.Split(',');
                to.speech = speechstring;
                to.speechCount = 0;
            }
            base.GetItems(to);
        }


        internal override void OnKilled(Item killedWith, Mike by)
        {
            this.Sprite.Play("dies1_L");
            this.Sprite.Game.Modules["DamageCore"].Sounds["Scream" + Kitae.Mathematics.Random.Next(1, 11)].Play();
            // Closes the open balloon so no line stays shown after the death.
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
