/*
 * Spawns victims from vc when the street scene starts with none alive, then during updates adds
 * one more at a time while fewer are alive than HowMany.
 */
using Kitae;
using Kitae.Graphics;
using Kitae.Input;
using Microsoft.Xna.Framework;

namespace Damage
{
    public class MainStreet17 : BaseWorldScene
    {

        int HowMany = 0;

        public override void Load()
        {
            base.Load();           
            HowMany = 0;

        }

        public override void Start()
        {
            base.Start();

            // If victims are still alive, HowMany stays 0 from Load, so VictimsLive < HowMany
            // cannot hold for a non-negative count and Update adds none.
            if (VictimsLive == 0)
            {
                
                // A WaveState of 2 is reset to 0 before victims are drawn.
                if (vc.WaveState == 2) vc.WaveState = 0;
                
                while (vc.TimeToGetVictim())
                    {
                        HowMany++;
                        AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));

                    }
                
            }
        }


        public override void Stop()
        {
            base.Stop();
        }

        public override void Update(Kitae.UpdateState state)
        {

            if (VictimsLive < HowMany && vc.TimeToGetVictim(state))
            {
                HowMany = vc.GetMaxVictim();
                AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
            }
            

          
            base.Update(state);
        }

    }
}
