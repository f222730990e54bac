/*
 * Church level scene that adds a one-shot church bell to the base world scene: Load creates the
 * sound instance, Start plays it on the first start only, and Stop halts it.
 */
using Kitae;
using Kitae.Graphics;
using Kitae.Graphics.Tiles;
using Kitae.Content;
using Kitae.Data;
using Kitae.Input;
using Kitae.Effects;
using Kitae.Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Kitae.Controllers;

namespace Damage
{
    public class Church1 : BaseWorldScene
    {
#region Fields
        public int bellPlays = 1;
        public Sound churchBell;
        public SoundInstance churchBellInstance;
#endregion


        public override void Load()
        {
            base.Load();

            churchBell = game.Modules["DamageCore"].Sounds["ChurchBell"];
            churchBellInstance = churchBell.CreateInstance();
            churchBellInstance.IsLooped = false;

        }

        public override void Start()
        {
            base.Start();

            // isFirstStart is still true here on the first Start, because only Stop clears it, so
            // the bell does not ring on later Starts.
            if (isFirstStart)
            {
                churchBellInstance.Play();
            }
        }

        public override void Stop()
        {
            base.Stop();

            churchBellInstance.Stop();
        }

        public override void Update(UpdateState state)
        {
            base.Update(state);
        }
    }
}
