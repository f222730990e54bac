/*
 * Three game objects. Wanker1 is a victim that, while alive, shows its speech lines one at a time
 * and picks an idle animation from its speech type. WindowShooter1 is a victim held facing right
 * and stopped. FloorBouncingItemController halts an actor once it passes a floor height.
 */
using System;
using System.Linq;
using Kitae;
using Kitae.Animations;
using Kitae.Controllers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Kitae.Entities.Components.Physics;
using Kitae.Entities.Components;
using Kitae.Controllers.Physics;
using Kitae.Controllers.Physics.TileLayer;
using Random = Kitae.Mathematics.Random;
using Kitae.Controllers.Player;
using Kitae.Entities.Components.Player;

namespace Damage
{
	public class Wanker1 : VictimActor
	{
		public Wanker1(Game game, ActorCommand startcommand, int stx1, int stx2, int offsetrandom1, int offsetrandom2, WaveVictimSpeech sp) : base(game, "@V_Wanker1\\Victim")
		{
			// The bounds are scaled by 4 and then offset. For example, stx1 = 2, stx2 = 5 and
			// offsets 0 and 3 give Random.Next(8, 23).
			stoptilex = Kitae.Mathematics.Random.Next(stx1 * 4 + offsetrandom1, stx2 * 4 + offsetrandom2);
			ShotYOffsetHead = 25;
			ShotYOffsetBody = 18;
			speechType = sp.VictimSpeechEnabled;
			speechCount = 0;
		}

		public override void Update(Kitae.UpdateState state)
		{
			if (!this.IsDead)
			{
				// A new line is only added while Rain.balloon is false, so each line waits until
				// the previous balloon is gone. speechCount moves past each line that is shown.
				if (!Rain.balloon && speech != null && speech.Count() > speechCount)
				{
					Rain.AddBalloon(speech[speechCount], this.Sprite.X, this.Sprite.Y);
					speechCount++;
				}
				// Idle1 is the default and covers speech types 0 and 1. Types 2 and 3 override it.
				Command = ActorCommand.Idle1;
				if (speechType == 2)
				{
					Command = ActorCommand.Idle2;
				}
				if (speechType == 3)
				{
					Command = ActorCommand.Idle3;
				}
				if (speechType == 1)
				{
					string[] spx = { "...BLA BLA...", "...COME ON...", "...BLA BLA...", "...DID YOU SAY HERPES...", "...BLA BLA...", "...COME ON..." };
					// Setting speechType to 0 makes this load happen once. The first balloon can
					// only appear on a later update, because the speech check above ran before
					// speech was set.
					speech = spx; speechType = 0;
				}
			}			
			base.Update(state);
		}

		internal override void OnKilled(Item killedWith, Mike by)
		{
			this.Sprite.Play("dies1_L");
			// A Scream sound is picked by number from Random.Next(1, 11) and played.
			this.Sprite.Game.Modules["DamageCore"].Sounds["Scream" + Random.Next(1, 11)].Play();
			// An open balloon is closed on death, so a speech line is not left showing after the
			// victim dies.
			if (Rain.balloon == true)
				Rain.CloseBalloon(true);
			base.OnKilled(killedWith, by);
			
		}

		internal override void OnTookDamage(Item from, int damage)
		{
			base.OnTookDamage(from, damage);
		}

		int speechType;
		string[] speech;
		int speechCount;
		private int stoptilex;
	}

	public class WindowShooter1 : VictimActor
	{
		public WindowShooter1(Game game) : base(game, "@DamageCore\\WindowShooter1")
		{
		}

		public override void Update(Kitae.UpdateState state)
		{
			if (!this.IsDead)
			{
				// Facing and command are reapplied on every update before the base update, while
				// the victim is alive.
				Facing = ActorFacing.Right;
				Command = ActorCommand.Stop;
			}
			
			base.Update(state);
		}

		internal override void OnKilled(Item killedWith, Mike by)
		{
			this.Sprite.Play("Death");
			this.Sprite.Game.Modules["DamageCore"].Sounds["Scream1"].Play();
			base.OnKilled(killedWith, by);
		}

		internal override void OnTookDamage(Item from, int damage)
		{
			this.Sprite.Game.Modules["DamageCore"].Sounds["Scream3"].Play();
			base.OnTookDamage(from, damage);
		}
	}

	/// <summary>
	/// Halts an actor once its Y is past 435. It returns false on every path, and an actor that was
	/// already removed is left untouched.
	/// </summary>
	public class FloorBouncingItemController : Controller
	{
		// Methods
		public override bool Update(UpdateState state, Kitae.Layer layer, Kitae.Actor actor, Vector2 originalLocation, bool removedPreviously)
		{
			if (removedPreviously)
			{
				return false;
			}
			if (actor.Y > 435f)
			{
				actor.Halt();
			}
			return false;
		}
	}
}
