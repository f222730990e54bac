/*
 * Defines a standing victim that can say a fixed list of speech pages, one balloon at a time.
 * Update reads the speech setting once. If the setting is 1, it loads six pages on that frame. On
 * later frames it shows the next page whenever Rain.balloon is false, until speechCount reaches
 * the list length. Death plays an animation and a sound, and closes any open balloon before the
 * base class handles the kill.
 */
using System;
using System.Linq;
using Kitae;
using Microsoft.Xna.Framework.Input;

namespace Damage
{
	// Business Man //

    public class BusinessMan : VictimActor
    {
        private int stoptilex;
        private int speechType;
        private string[] speech;
        private int speechCount;

        public BusinessMan(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, "@V_BusinessMan\\Victim")
        {
            // The stop tile is a random value drawn from the range stx1*4+offsetrandom1 to
            // stx2*4+offsetrandom2. For example, stx1=10, stx2=12 and zero offsets give a range
            // from 40 to 48.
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

                // This runs before the speech list is assigned further down. So the first page
                // appears on the frame after the list is loaded, not on the same frame.
                if (!Rain.balloon)
                    if (speech != null)
                        if (this.speech.Count() > this.speechCount)
                        {
                            Rain.AddBalloon(this.speech[this.speechCount], this.Sprite.X, this.Sprite.Y);
                            this.speechCount++;
                        }

                this.Command = ActorCommand.Idle1;
                if (this.speechType == 1)
                {
                    string[] manspeech = { "...BLA BLA...", "...COME ON...", "...BLA BLA...", "...DID YOU SAY HERPES...", "...BLA BLA...", "...COME ON..." };
                    this.speech = manspeech;
                    // Resetting the setting to 0 means the page list is loaded only once. This
                    // stops speechCount from being reset to the start.
                    this.speechType = 0;
                }

            }
            base.Update(state);
        }
        public override void GetItems(Mike to)
        {
            base.GetItems(to);
        }

        internal override void OnKilled(Item killedWith, Mike by)
        {
            this.Sprite.Play("dies1_L");
            this.Sprite.Game.Modules["DamageCore"].Sounds["MaleDie"].Play();
            // Closes a balloon that is still showing when this victim dies, so the victim's page
            // does not stay on screen after death.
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
