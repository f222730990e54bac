/*
 * A bar-customer victim using its own sprite template and otherwise sharing the other customers'
 * logic. Speech lines loaded in mode 1 are shown one per closed balloon through the RainScene. The
 * idle command is reissued each frame so the base state machine keeps replaying the idle
 * animation. Death adds an animation, a scream and balloon cleanup ahead of VictimActor.OnKilled.
 */
using System;
using System.Linq;

using Kitae;


namespace Damage
{
    public class BarCustomer4 : VictimActor
    {
        private int stoptilex;


        int speechType;
        string[] speech;
        int speechCount;


        public BarCustomer4(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, "@V_BarCustomer4\\Victim")
        {
            // Random value bounded by stx1*4+offsetrandom1 and stx2*4+offsetrandom2.
            this.stoptilex = Kitae.Mathematics.Random.Next((stx1 * 4) + offsetrandom1, (stx2 * 4) + offsetrandom2);
            ShotYOffsetHead = 25;
            ShotYOffsetBody = 18;
            // Speech mode from the wave; see Update for what each value selects.
            this.speechType = sp.VictimSpeechEnabled;
            this.speechCount = 0;

        }

        public override void Update(UpdateState state)
        {
            if (!IsDead)
            {
                // Shows the next queued line only when no balloon is open and lines remain, then
                // advances the index.
                if (!Rain.balloon && speech != null && speech.Count() > speechCount)
                {
                    Rain.AddBalloon(speech[speechCount], Sprite.X, Sprite.Y);
                    speechCount++;
                }

                // Reset to Idle1 each frame, then replaced by Idle2 or Idle3 for modes 2 and 3.
                Command = ActorCommand.Idle1;
                if (speechType == 2)
                    Command = ActorCommand.Idle2;
                if (speechType == 3)
                    Command = ActorCommand.Idle3;

                if (speechType == 1)
                {
                    string[] strings1 = { "...BLA BLA...", "...COME ON...", "...BLA BLA...", "...DID YOU SAY HERPES...", "...BLA BLA...", "...COME ON..." };
                    this.speech = strings1;
                    // Cleared after loading, so the same lines are not assigned again on later
                    // frames.
                    speechType = 0;
                }


            }
            base.Update(state);
        }


        internal override void OnKilled(Item killedWith, Mike by)
        {
            this.Sprite.Play("dies1_L");
            // The scream name is "Scream" followed by a random number drawn between 1 and 11.
            this.Sprite.Game.Modules["DamageCore"].Sounds["Scream" + Kitae.Mathematics.Random.Next(1, 11)].Play();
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
