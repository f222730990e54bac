/*
 * Runs a victim scene under a directional blur: the effect is added once at load, victims come
 * from vc at start, and one more is added per update while fewer than HowMany are alive.
 */
using Kitae;
using Kitae.Effects;
using Kitae.Graphics;
using Kitae.Input;
using Microsoft.Xna.Framework;

namespace Damage
{
    public class MadScientistSt19 : BaseWorldScene
    {
        MiniTimer iTimer = new MiniTimer(true);
        DirectionalBlurLayerEffect eff = new DirectionalBlurLayerEffect();
        


        int HowMany = 0;

        public override void Load()
        {
            base.Load();
            eff.Amount = 0.001f;
            eff.Enabled = true;
            Effects.Add(eff);
        

            HowMany = 0;

        }

        public override void Start()
        {
            base.Start();
            while (vc.TimeToGetVictim())
            {
                HowMany++;
                AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));

            }
        }


        public override void Stop()
        {
            base.Stop();
        }

        public override void Update(Kitae.UpdateState state)
        {
            // Rewriting Amount on every update keeps the blur at 0.001 even if it is changed
            // elsewhere between frames.
            eff.Amount = 0.001f;

            if (VictimsLive < HowMany && vc.TimeToGetVictim(state))
            {
                // The target switches from the count drawn at start to vc.GetMaxVictim() once the
                // first replacement is added.
                HowMany = vc.GetMaxVictim();
                AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
            }
            

          
            base.Update(state);
        }

    }
}
