/*
 * Defines a dancing victim with the same pose and speech handling as the other dancers. It adds a
 * pickup that Mike can take while facing in. This needs Mike's stuff_pussydrug flag set and this
 * victim's setting at 3. The pickup finds Mike's held Amokdust item, or builds it if he has none.
 * It then adds one round, shows the drug icon, clears the flag so it happens once, and gives Mike
 * a one-page speech.
 */
using System;
using System.Linq;
using Kitae;
using Microsoft.Xna.Framework.Input;

namespace Damage
{
	// Disco People 4 - woman //

    public class DiscoPeople4 : VictimActor
    {
        private int stoptilex;
        private int speechType; // 1-3
        private string[] speech;
        private int speechCount;

        public DiscoPeople4(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, "@V_DiscoPeople4\\Victim")
        {
            this.stoptilex = Mathematics.Random.Next(stx1 * 4 + offsetrandom1, stx2 * 4 + offsetrandom2);
            // The head offset is 25 here, compared with 20 for most of the male victims.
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
        /// <summary>
        /// Mike's flag is cleared inside this branch, so the item and the speech are given at most
        /// once per time the flag is set.
        /// </summary>
        public override void GetItems(Mike to)
        {
            if (to.stuff_pussydrug == true && to.Facing == ActorFacing.In && this.speechType == 3)
            {
                bool has = false;
                // This starting value is always replaced below: either by the held item named
                // Amokdust, or by a new item.
                Item thedrug = to.HeldItems[0];
                to.DamageGame.Modules["DamageCore"].Sounds["Guts"].Play();
                // The item is matched by Name alone. The first held item called Amokdust receives
                // the ammo, so duplicates are never created by this method.
                foreach (Item i in to.HeldItems)
                {
                    if (i.Name == "Amokdust")
                    {
                        has = true;
                        thedrug = i;
                        break;
                    }
                }
                if (!has)
                {
                    // A new drug item starts with 0 ammo and uses key D3. GiveAmmo below then
                    // gives it its first round.
                    thedrug = new Item();
                    thedrug.Name = "Amokdust";
                    thedrug.Ammo = 0;
                    thedrug.AmmoPerClip = 0;
                    thedrug.ClipType = ClipType.None;
                    thedrug.WaitBetweenFire = 600;
                    thedrug.FireSound = "@DamageCore\\Revolver";
                    thedrug.ItemType = ItemType.Drug;
                    thedrug.JamChance = 300;
                    thedrug.KeyboardKey = Keys.D3;
                    thedrug.Damage = 120;
                    thedrug.DamageDeviation = 5;
                    thedrug.ReloadSound = "@DamageCore\\RevolverLoad";
                    thedrug.Penetration = 1;
                    to.HeldItems.Add(thedrug);
                }
                thedrug.GiveAmmo(1);
                (this.Ticker.Layers["DIcons"].Actors["3"] as SpriteActor).Visible = true;
                to.stuff_pussydrug = false;
                // Speeching
                string speechin = "THERE IS HIDDEN AMOK DUST PELLETS\nIN HER PUSSY!";
                // The text has no commas, so Split gives a one-element array: Mike shows a single
                // page.
                string[] pages = speechin.Split(',');
                // This repeats the outer speechType == 3 check, so it is always true at this
                // point.
                if (speechType == 3)
                {
                    to.speech = pages;
                    // Resetting speechCount makes Mike start from the first page of the new
                    // speech.
                    to.speechCount = 0;
                }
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
