/*
 * Defines a victim that is held in the Stop command for as long as it is alive. It ignores the
 * wave speech setting and never shows balloons. On death it plays its death animation and a male
 * death sound, then passes the kill to the base class without closing any balloon.
 */
using System;
using System.Linq;
using Kitae;
using Microsoft.Xna.Framework.Input;

namespace Damage
{
	// Infodesk Man //

    public class InfodeskMan : VictimActor
    {
        private int stoptilex;
        public InfodeskMan(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp)
            : base(game, "@V_InfodeskMan\\Victim")
        {
            // The stop tile is still computed with the same random range as the other victims:
            // stx1*4+offsetrandom1 up to stx2*4+offsetrandom2.
            this.stoptilex = Mathematics.Random.Next(stx1 * 4 + offsetrandom1, stx2 * 4 + offsetrandom2);
			this.ShotYOffsetHead = 20;
			this.ShotYOffsetBody = 18;
        }

        public override void Update(UpdateState state)
        {
            if (!this.IsDead)
            {
                // Stop is reapplied on every live frame, so any command set elsewhere is replaced
                // before the base update runs.
                this.Command = ActorCommand.Stop;
            }
            base.Update(state);
        }
        internal override void OnKilled(Item killedWith, Mike by)
        {
			this.Sprite.Play("dies1_L");
			this.Sprite.Game.Modules["DamageCore"].Sounds["MaleDie"].Play();
			base.OnKilled(killedWith, by);
        }
        internal override void OnTookDamage(Item from, int damage)
        {
			base.OnTookDamage(from, damage);
        }


    }
}
