/*
 * Sets up the preview scene's victims: at start it adds and counts victims while
 * vc.TimeToGetVictim() returns true, then updates top them up one at a time while fewer than
 * HowMany are alive.
 */
using Kitae;
using Kitae.Graphics;
using Kitae.Input;
using Microsoft.Xna.Framework;

namespace Damage
{
    public class Preview : BaseWorldScene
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

            if (VictimsLive < HowMany && vc.TimeToGetVictim(state))
            {
                // HowMany is overwritten with vc.GetMaxVictim() before adding, so after the first
                // top-up the target is that maximum rather than the start count.
                HowMany = vc.GetMaxVictim();
                AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
            }
            

          
            base.Update(state);
        }
       
    }
}
