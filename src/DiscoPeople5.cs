/*
 * Defines a standing victim that always poses as Idle1. When its wave speech setting is 1, it
 * loads six speech pages once. It then shows them one per frame whenever Rain.balloon is false,
 * until the list is used up. On death it plays its death animation and a female death sound, and
 * closes any open balloon before handing the kill to the base class.
 */
using System;
using System.Linq;
using Kitae;
using Microsoft.Xna.Framework.Input;

namespace Damage
{
	// Disco People 5 - woman //

    public class DiscoPeople5 : VictimActor
    {
        private int stoptilex;
        private int speechType;
        private string[] speech;
        private int speechCount;

        public DiscoPeople5(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, "@V_DiscoPeople5\\Victim")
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

                // Pages show only when Rain.balloon is false. Each page shown moves speechCount on
                // by one, and once it reaches the list length of six, nothing more is added.
                if (!Rain.balloon)
                    if (speech != null)
                        if (this.speech.Count() > this.speechCount)
                        {
                            Rain.AddBalloon(this.speech[this.speechCount], this.Sprite.X, this.Sprite.Y);
                            this.speechCount++;
                        }

                // Idle1 is set on every live frame whatever the setting. Only the speech, not the
                // pose, depends on the setting here.
                this.Command = ActorCommand.Idle1;
                if (this.speechType == 1)
                {
                    string[] manspeech = { "...BLA BLA...", "...COME ON...", "...BLA BLA...", "...DID YOU SAY HERPES...", "...BLA BLA...", "...COME ON..." };
                    this.speech = manspeech;
                    this.speechType = 0;
                }

            }
            base.Update(state);
        }

        /// <summary>
        /// The balloon is closed after the sound starts and before the base handler. This stops a
        /// page from lingering once the victim is dead.
        /// </summary>
        internal override void OnKilled(Item killedWith, Mike by)
        {
            this.Sprite.Play("dies1_L");
            this.Sprite.Game.Modules["DamageCore"].Sounds["FemaleDeath2"].Play();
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
