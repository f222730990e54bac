/*
 * Defines a victim that walks slowly left until it passes its random stop position, then stands
 * still. With setting 1, it loads a one-page line once Mike is within 80 units, and marks itself
 * as having spoken after that page appears. Having spoken unlocks two things. One is a pickup:
 * when Mike's stuff_oldlady flag is set, Mike gets three rounds of the Amokdust drug, 667 cash,
 * the drug icon and a remark. The other is a remark from the killer when this victim dies.
 */
using System;
using System.Linq;
using Kitae;
using Microsoft.Xna.Framework.Input;

namespace Damage
{
	// Old lady //

    public class OldLady : VictimActor
    {
        private int stoptilex;
        private int speechType;
        private string[] speech;
        private int speechCount;
        /// <summary>
        /// This becomes true only when a page has actually been passed to Rain.AddBalloon. Both
        /// GetItems and OnKilled depend on it.
        /// </summary>
        private bool speeched;
        private Game g;
        /// <summary>
        /// This keeps the Amokdust item found on, or added to, Mike during the last pickup.
        /// </summary>
        private Item drugItem;

        public OldLady(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, "@V_OldLady\\Victim")
        {
            this.stoptilex = Mathematics.Random.Next(stx1 * 4 + offsetrandom1, stx2 * 4 + offsetrandom2);
            this.speechType = sp.VictimSpeechEnabled;
            this.g = game;
            this.speeched = false;
			this.ShotYOffsetHead = 20;
			this.ShotYOffsetBody = 18;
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
                            // This is set on the same frame the line is shown. With a one-page
                            // list, it turns true on the frame after Mike first comes within 80
                            // units, if no other balloon is open.
                            this.speeched = true;
                        }

                float dist = Math.Abs(this.Sprite.X - this.g.mike.Sprite.X);
                // Clearing the setting means the line is loaded once. speechCount is not reset, so
                // the page is shown only once.
                if (this.speechType == 1 && dist < 80) // lady
                {
                    string[] ladyang = { "Hello handsome!\nDo ya want some\nexperienced mature ass?" };
                    this.speech = ladyang;
                    this.speechType = 0;
                }
                // The stop line is 8 times the stop tile. For example, a stop tile of 45 stops her
                // once Sprite.X drops below 360. Until then she faces left and keeps walking.
                if (this.Sprite.X < 8 * this.stoptilex)
                {
                    this.Command = ActorCommand.Stop;
                    // Clearing WaitingForAnimation lets the Stop command take effect at once,
                    // without waiting for the walk animation.
                    this.WaitingForAnimation = false;
                }
                else
                {
                    this.Facing = ActorFacing.Left;
                    this.Command = ActorCommand.SlowWalkLeft;
                }
            }
            base.Update(state);
        }
        public override void GetItems(Mike to)
        {
            if (this.speeched && to.stuff_oldlady)
            {
                bool has = false;
                // The item is matched by Name. The first held Amokdust item gets the rounds;
                // otherwise a new one is built with the same stats as the item the disco dancer
                // gives.
                foreach (Item i in to.HeldItems)
                {
                    if (i.Name == "Amokdust")
                    {
                        has = true;
                        this.drugItem = i;
                        break;
                    }
                }
                if (!has)
                {
                    this.drugItem = new Item();
                    this.drugItem.Name = "Amokdust";
                    this.drugItem.Ammo = 0;
                    this.drugItem.AmmoPerClip = 0;
                    this.drugItem.ClipType = ClipType.None;
                    this.drugItem.WaitBetweenFire = 600;
                    this.drugItem.FireSound = "@DamageCore\\Revolver";
                    this.drugItem.ItemType = ItemType.Drug;
                    this.drugItem.JamChance = 300;
                    this.drugItem.KeyboardKey = Keys.D3;
                    this.drugItem.Damage = 120;
                    this.drugItem.DamageDeviation = 5;
                    this.drugItem.ReloadSound = "@DamageCore\\RevolverLoad";
                    this.drugItem.Penetration = 1; 
                    to.HeldItems.Add(this.drugItem);
                }
                // Three rounds here, compared with one from the disco dancer's pickup. The cash is
                // added on the Ticker directly.
                this.drugItem.GiveAmmo(3);
                this.Ticker.Cash += 667;

                to.DamageGame.Modules["DamageCore"].Sounds["wetblood"].Play();
                // Clearing Mike's flag makes the reward happen once per time the flag is set, even
                // though this victim stays marked as having spoken.
                to.stuff_oldlady = false;
                string speechin = "Found some drugs and money.";
                string[] pages = speechin.Split(',');

                    to.speech = pages;
                    to.speechCount = 0;
                    (this.Ticker.Layers["DIcons"].Actors["3"] as SpriteActor).Visible = true;
            }

            base.GetItems(to);
        }

        internal override void OnKilled(Item killedWith, Mike by)
        {
            // The killer gets a one-page remark only if this victim spoke first. Otherwise only
            // the animation and sound play. No balloon is closed here.
            if (this.speeched)
            {
                string speechin = "TAKE THIS INTO YOUR ASS\nYOU OLD FUCK!";
                string[] pages = speechin.Split(',');

                by.speech = pages;
                by.speechCount = 0;
            }
			this.Sprite.Play("dies1_L");
            this.Sprite.Game.Modules["DamageCore"].Sounds["FemaleDeath"].Play();
			base.OnKilled(killedWith, by);
        }
        internal override void OnTookDamage(Item from, int damage)
        {
			base.OnTookDamage(from, damage);
        }


    }
}
