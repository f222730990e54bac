/*
 * Scene that plays a looping Thrash track from the DamageCore module while it is active, fading it
 * in when it starts and out when it stops.
 */
namespace Damage
{
	using Kitae;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using System;

	public class ScientistBasement : BaseWorldScene
	{
		public Sound thrash;
		public SoundInstance thrashInstance;

		public override void Load()
		{
			base.Load();

			this.thrash = this.game.Modules["DamageCore"].Sounds["Thrash"];
			// The sound instance is created only here, so Load must run before Start or Stop, or
			// the fade calls hit a null reference.
			thrashInstance = thrash.CreateInstance();
			thrashInstance.IsLooped = true;
		}

		public override void Start()
		{
			base.Start();
			// new TimeSpan(0, 0, 1) is one second, ramped linearly.
			thrashInstance.FadeInPlay(InterpolationMethod.Linear, new TimeSpan(0, 0, 1));
		}

		public override void Stop()
		{
			base.Stop();
			thrashInstance.FadeOutStop(InterpolationMethod.Linear, new TimeSpan(0, 0, 1));
		}

		public override void Update(UpdateState state)
		{
			base.Update(state);
		}
	}
}
