/*
 * Defines a dancing victim that poses as Idle1, Idle2 or Idle3 according to its wave speech
 * setting. With setting 1, it loads six speech pages and clears the setting so the list loads
 * once. Each later frame shows the next page when Rain.balloon is false, until the list runs out.
 * On death it plays its death animation and a random scream, and closes any open balloon before
 * the base class takes over.
 */
using System;
using System.Linq;
using Kitae;
using Microsoft.Xna.Framework.Input;

namespace Damage
{
	// Disco People 6 //

    public class DiscoPeople6 : VictimActor
    {
        private int stoptilex;
        private int speechType; // 1-3
        private string[] speech;
        private int speechCount;

        public DiscoPeople6(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, "@V_DiscoPeople6\\Victim")
        {
            this.stoptilex = Mathematics.Random.Next(stx1 * 4 + offsetrandom1, stx2 * 4 + offsetrandom2);
            this.ShotYOffsetHead = 25;
            this.ShotYOffsetBody = 18;
            this.speechType = sp.VictimSpeechEnabled;
            this.speechCount = 0;
        }

        public override void Update(UpdateState state)
        {
            if (!this.IsDead)
            {

                // The page shown here was loaded on an earlier frame, so the list only starts to
                // play on the frame after setting 1 loads it.
                if (!Rain.balloon)
                    if (speech != null)
                        if (this.speech.Count() > this.speechCount)
                        {
                            Rain.AddBalloon(this.speech[this.speechCount], this.Sprite.X, this.Sprite.Y);
                            this.speechCount++;
                        }

                // Idle1 is the default pose, and the checks below override it. Setting 1 keeps
                // Idle1 after it has been cleared to 0.
                this.Command = ActorCommand.Idle1;
                if (this.speechType == 2)
                    this.Command = ActorCommand.Idle2;
                if (this.speechType == 3)
                    this.Command = ActorCommand.Idle3;
                if (this.speechType == 1)
                {
                    string[] manspeech = { "...BLA BLA...", "...COME ON...", "...BLA BLA...", "...DID YOU SAY HERPES...", "...BLA BLA...", "...COME ON..." };
                    this.speech = manspeech;
                    this.speechType = 0;
                }

            }
            base.Update(state);
        }

        internal override void OnKilled(Item killedWith, Mike by)
        {
            this.Sprite.Play("dies1_L");
            // Random.Next(1, 11) picks the number appended to the "Scream" sound name. All ten of
            // those names must exist in the DamageCore sounds, or the lookup fails.
            this.Sprite.Game.Modules["DamageCore"].Sounds["Scream" + Mathematics.Random.Next(1, 11)].Play();
            if (Rain.balloon)
                Rain.CloseBalloon(true);
            base.OnKilled(killedWith, by);
        }
        internal override void OnTookDamage(Item from, int damage)
        {
            base.OnTookDamage(from, damage);
        }

    }
}
