/*
 * Scene that loops the ThrashLow track from the DamageCore module, fading it in over one second on
 * Start and out over one second on Stop.
 */
namespace Damage
{
	using Kitae;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using System;

	public class ScientistHouseMain : BaseWorldScene
	{
		public Sound thrash;
		public SoundInstance thrashInstance;

		public override void Load()
		{
			base.Load();

			this.thrash = this.game.Modules["DamageCore"].Sounds["ThrashLow"];
			// Load creates the only instance, so it must run before Start or Stop; Update adds
			// nothing beyond the base scene.
			thrashInstance = thrash.CreateInstance();
			thrashInstance.IsLooped = true;
		}

		public override void Start()
		{
			base.Start();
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
