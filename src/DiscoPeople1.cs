/*
 * Defines a dancing victim whose idle pose and speech come from its wave speech setting. Setting 2
 * gives Idle2 and setting 3 gives Idle3. Setting 4 loads a one-page line, poses as Idle3 and then
 * behaves as setting 3. Setting 1 loads the six-page list and then becomes 0. Pages are shown one
 * per frame, only when Rain.balloon is false. Death plays a choke sound and closes any open
 * balloon.
 */
using System;
using System.Linq;
using Kitae;
using Microsoft.Xna.Framework.Input;

namespace Damage
{
	// Disco People 1 - normal man //

    public class DiscoPeople1 : VictimActor
    {
        private int stoptilex;
        private int speechType; // 1-4
        private string[] speech;
        private int speechCount;

        public DiscoPeople1(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, "@V_DiscoPeople1\\Victim")
        {
            this.stoptilex = Mathematics.Random.Next(stx1 * 4 + offsetrandom1, stx2 * 4 + offsetrandom2);
            this.ShotYOffsetHead = 20;
            this.ShotYOffsetBody = 18;
            this.speechType = sp.VictimSpeechEnabled;
            this.speechCount = 0;
        }

        public override void Update(UpdateState state)
        {
            if (!this.IsDead)
            {

                if (!Rain.balloon)
                    if (speech != null)
                        if (this.speech.Count() > this.speechCount)
                        {
                            Rain.AddBalloon(this.speech[this.speechCount], this.Sprite.X, this.Sprite.Y);
                            this.speechCount++;
                        }

                this.Command = ActorCommand.Idle1;
                if (this.speechType == 2)
                    this.Command = ActorCommand.Idle2;
                if (this.speechType == 3)
                    this.Command = ActorCommand.Idle3;
                if (this.speechType == 4)
                {
                    // Idle3 is set directly because the setting 3 check above ran before the value
                    // was changed. Later frames reach Idle3 through that check instead.
                    this.Command = ActorCommand.Idle3;
                    string[] manspeech2 = { "Lihapiirakka\nkahel nakil." };
                    this.speech = manspeech2;
                    // Changing the setting to 3 keeps the Idle3 pose on later frames. It also
                    // means this branch, and the reset of the speech list, happen only once.
                    this.speechType = 3;
                }
                // The setting 1 check comes after the setting 4 check. Because setting 4 becomes 3
                // and not 1, the two speech lists never both load for the same victim.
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
            // This victim uses the Choke_Male sound. Several of the other dancers pick a random
            // Scream sound instead.
            this.Sprite.Game.Modules["DamageCore"].Sounds["Choke_Male"].Play();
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
