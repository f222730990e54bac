/*
 * Fills the scene with victims from vc when it starts, then during updates adds more victims one
 * at a time while fewer are alive than the target in HowMany.
 */
using Kitae;
using Kitae.Graphics;
using Kitae.Input;
using Microsoft.Xna.Framework;

namespace Damage
{
    public class MadScientistSt17 : BaseWorldScene
    {
        MiniTimer iTimer = new MiniTimer(true);
        int HowMany = 0;

        public override void Load()
        {
            base.Load();           
            HowMany = 0;

        }

        public override void Start()
        {
            base.Start();
            // HowMany starts as the number drawn here.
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

            // This adds at most one victim per update, and the first time it runs it replaces the
            // start count in HowMany with vc.GetMaxVictim().
            if (VictimsLive < HowMany && vc.TimeToGetVictim(state))
            {
                HowMany = vc.GetMaxVictim();
                AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
            }
            

          
            base.Update(state);
        }

    }
}
