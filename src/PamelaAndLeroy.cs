/*
 * Defines a victim that poses as Idle1, Idle2 or Idle3 according to its wave speech setting, and
 * whose speech loops instead of ending. Setting 1 loads a nine-page list. When Mike comes within
 * 16 units for the first time, the list switches to a three-page complaint and the producer flag
 * is set. Once a list runs out, the next free frame restarts it from page 0. After the complaint,
 * the restart swaps in the nine-page list, which then cycles without end. Death also adds one to
 * the game's kill counter.
 */
using System;
using System.Linq;
using Kitae;
using Microsoft.Xna.Framework.Input;

namespace Damage
{
	// Music Producers //

    public class PamelaAndLeroy : VictimActor
    {
        private int stoptilex;
        private int speechType; // 1-3
        private string[] speech;
        private int speechCount;
        /// <summary>
        /// This starts false and is set only by the proximity check. It moves the balloon 60 units
        /// left and makes an exhausted list restart on the nine-page list.
        /// </summary>
        private bool producerspeak;
        private Game g;

        public PamelaAndLeroy(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, "@V_PamelaAndLeroy\\Victim")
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
                            // Pages within a list are offset by -60 once the producer flag is set.
                            // The restart branch below always draws at the sprite's own X.
                            if (this.producerspeak)
                            {
                                Rain.AddBalloon(this.speech[this.speechCount], this.Sprite.X - 60, this.Sprite.Y);
                            }
                            else
                            {
                                Rain.AddBalloon(this.speech[this.speechCount], this.Sprite.X, this.Sprite.Y);
                            }
                            this.speechCount++;
                        }
                        else
                        {
                            // For example, after the three complaint pages, this branch loads the
                            // nine pages and shows page 0 at once. Pages 1 to 8 then follow, and
                            // the loop repeats every nine pages.
                            if (this.producerspeak)
                            {
                                string[] producerspeechang = { "Damn, dat ass be right.", "Bitch, you know what I'm sayin'?", "Bitch im'a fukin' tap dat ass.", 
                                "You want a piece of Leroy, muddafukka,\nwant a piece, bitch?", "Dem white bitches want sum o' dis big blag dick!", 
                                "Fuck bitch, you know what I'm sayin'?", "Ho bitch, muhfugga cof muh dat dem wut plug wiw fugen!", 
                                "Uuf. Get down bitch, get down.", "UAAAARARRRRRRGRGH!" };
                                this.speech = producerspeechang;
                            }
                            // Without the producer flag, the current list simply restarts, so the
                            // setting 1 list also loops.
                            this.speechCount = 0;
                            Rain.AddBalloon(this.speech[this.speechCount], this.Sprite.X, this.Sprite.Y);
                            this.speechCount++;
                        }

                this.Command = ActorCommand.Idle1;
                if (this.speechType == 2)
                    this.Command = ActorCommand.Idle2;
                if (this.speechType == 3)
                    this.Command = ActorCommand.Idle3;

                float dist = Math.Abs(this.Sprite.X - this.g.mike.Sprite.X);
                // The check runs once, because the flag stays true after it. Resetting speechCount
                // makes the complaint start from its first page even in the middle of another
                // list.
                if (this.producerspeak == false && dist < 16) // producer
                {
                    string[] producerspeechan = { "Hey, what the fuck?", "You're ruining my master piece!", "Who the fuck you think you are?" };
                    this.speech = producerspeechan;
                    this.speechCount = 0;
                    this.producerspeak = true;
                }
                // This runs after the proximity check. If both fire on the same frame, the
                // nine-page list replaces the complaint while the producer flag stays set.
                if (this.speechType == 1)
                {
                    string[] producerspeechang = { "Damn, dat ass be right.", "Bitch, you know what I'm sayin'?", "Bitch im'a fukin' tap dat ass.", 
                                "You want a piece of Leroy, muddafukka,\nwant a piece, bitch?", "Dem white bitches want sum o' dis big blag dick!", 
                                "Fuck bitch, you know what I'm sayin'?", "Ho bitch, muhfugga cof muh dat dem wut plug wiw fugen!", 
                                "Uuf. Get down bitch, get down.", "UAAAARARRRRRRGRGH!" };
                    this.speech = producerspeechang;
                    this.speechType = 0;
                }

            }
            base.Update(state);
        }

        internal override void OnKilled(Item killedWith, Mike by)
        {
			this.Sprite.Play("dies1_L");
            this.Sprite.Game.Modules["DamageCore"].Sounds["Scream" + Mathematics.Random.Next(1, 11)].Play();
			if (Rain.balloon)
				Rain.CloseBalloon(true);
            // This adds a kill on the game's counter before the base handler runs. Other victims
            // in this set leave that to the base class.
            this.DamageGame.Counter.Kills++;
			base.OnKilled(killedWith, by);
        }
        internal override void OnTookDamage(Item from, int damage)
        {
			base.OnTookDamage(from, damage);
        }


    }
}
