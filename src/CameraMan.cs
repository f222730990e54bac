/*
 * Defines a victim whose animation frames drive the game's camera offset. Its idle pose depends on
 * the speech setting: 2 gives Idle2, 3 gives Idle3, and anything else gives Idle1. With setting 1,
 * it loads a single shouted page once Mike comes within 10 units. Update shows pending pages
 * without checking Rain.balloon. Each frame, even after death, it copies the current frame's
 * camerax and cameray attributes into the shared Game object.
 */
using System;
using System.Linq;
using Kitae;
using Microsoft.Xna.Framework.Input;

namespace Damage
{
	// Camera Man //

    public class CameraMan : VictimActor
    {
        private int stoptilex;
        private int speechType; // 1-3
        private string[] speech;
        private int speechCount;
        private Game g;

        public CameraMan(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, "@V_CameraMan\\Victim")
        {
            this.stoptilex = Mathematics.Random.Next(stx1 * 4 + offsetrandom1, stx2 * 4 + offsetrandom2);
           
			// The Game reference is kept because Update reads Mike's position and writes the
			// camera offsets through it on every frame.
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

                // There is no Rain.balloon check here, unlike the other victims. Any pending page
                // is sent on the next frame regardless of what is already showing. The balloon is
                // drawn 12 units right and 2 units down from the sprite.
                if (speech != null)
                    if (this.speech.Count() > this.speechCount)
                    {
                        Rain.AddBalloon(this.speech[this.speechCount], this.Sprite.X+12, this.Sprite.Y+2);
                        this.speechCount++;
                    }

                this.Command = ActorCommand.Idle1;
                if (this.speechType == 2)
                    this.Command = ActorCommand.Idle2;
                if (this.speechType == 3)
                    this.Command = ActorCommand.Idle3;


                // This is the horizontal distance only. Vertical separation does not affect the
                // trigger.
                float dist = Math.Abs(this.Sprite.X - this.g.mike.Sprite.X);
                // Setting the speech value to 0 makes this fire only once. Until Mike comes within
                // 10 units, the setting stays at 1 and the idle pose stays Idle1.
                if (this.speechType == 1 && dist < 10) // Camera man
                {
                    string[] camerang = { "Get the fuck\nout of there!" };
                    this.speech = camerang;
                    this.speechType = 0;
                }


            }

			// This sits outside the IsDead check, so the death animation frames also steer the
			// camera. A frame without the attributes resets both offsets to 0.
			if (this.Sprite.CurrentFrame != null)
			{
				this.g.cameraxoffset = this.Sprite.CurrentFrame.Attributes.Get<int>("camerax", 0);
				this.g.camerayoffset = this.Sprite.CurrentFrame.Attributes.Get<int>("cameray", 0);
			}

            base.Update(state);
        }

        internal override void OnKilled(Item killedWith, Mike by)
        {
			this.Sprite.Play("dies1_L");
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
