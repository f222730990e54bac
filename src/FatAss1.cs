/*
 * Defines a victim with two idle poses and the shared six-page speech. It also has an interaction
 * that gives Mike a one-line remark. The remark needs three things: Mike's stuff_pussyfuck flag
 * set, Mike facing in, and the rain scene's mikeballoon flag false. Update poses the victim as
 * Idle2 only for setting 2; any other setting, including 3, gives Idle1. Setting 1 loads the
 * speech list once, and pages show one per free frame. Death plays a female death sound and closes
 * any open balloon.
 */
using System;
using System.Linq;
using Kitae;
using Microsoft.Xna.Framework.Input;

namespace Damage
{
	// Fat Ass 1 //

    public class FatAss1 : VictimActor
    {
        private int stoptilex;
        private int speechType; // 1-2
        private string[] speech;
        private int speechCount;
        private Game g;

        public FatAss1(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, "@V_FatAss1\\Victim")
        {
            this.stoptilex = Mathematics.Random.Next(stx1 * 4 + offsetrandom1, stx2 * 4 + offsetrandom2);
            this.g = game;
			this.ShotYOffsetHead = 25;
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
                // Unlike the dancers, there is no Idle3 branch here. A setting of 3 leaves this
                // victim in Idle1.
                if (this.speechType == 2)
                    this.Command = ActorCommand.Idle2;
                if (this.speechType == 1)
                {
                    string[] manspeech = { "...BLA BLA...", "...COME ON...", "...BLA BLA...", "...DID YOU SAY HERPES...", "...BLA BLA...", "...COME ON..." };
                    this.speech = manspeech;
                    this.speechType = 0;
                }

            }
            base.Update(state);
        }
        public override void GetItems(Mike to)
        {
            // The rain scene is read through the static Scene.rain. Its mikeballoon flag must be
            // false, or the remark waits for a later call while Mike's flag stays set.
            RainScene rains = Scene.rain;
            if (to.stuff_pussyfuck == true && to.Facing == ActorFacing.In && rains.mikeballoon == false)
            {
                // Clearing Mike's flag first makes the remark fire once per time the flag is set.
                to.stuff_pussyfuck = false;
                // Speeching
                string speechin = "STILL WARM INSIDE!";
                // The text has no commas, so Mike gets a one-page speech starting at index 0.
                string[] pages = speechin.Split(',');

                to.speech = pages;
                to.speechCount = 0;

            }
                
            base.GetItems(to);
        }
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
