/*
 * Scene with no sound or effects that spawns victims through vc on every Start, without checking
 * VictimsLive or WaveState, and then tops them up one per frame in Update.
 */
using Kitae.Collections;
using Kitae;

namespace Damage
{
    public class ConvenienceStore : BaseWorldScene
    {
        private MiniTimer iTimer = new MiniTimer(true);
        private int HowMany;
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
                AddVictim(vc.GetVictim(), new Microsoft.Xna.Framework.Point(vc.GetVictimX(), vc.GetVictimY()), new Microsoft.Xna.Framework.Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
            }
        }
        public override void Stop()
        {
            base.Stop();
        }
        public override void Update(UpdateState state)
        {
            // vc.TimeToGetVictim(state) runs only while VictimsLive is below HowMany, and
            // AddVictim is not guarded against a 0 result.
            if (VictimsLive < HowMany && vc.TimeToGetVictim(state))
            {
                HowMany = vc.GetMaxVictim();
                AddVictim(vc.GetVictim(), new Microsoft.Xna.Framework.Point(vc.GetVictimX(), vc.GetVictimY()), new Microsoft.Xna.Framework.Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
            }
            base.Update(state);
        }
    }
}
