/*
 * Scene classes for several game locations, all derived from BaseWorldScene and sharing one life
 * cycle. Load fetches a sound from the "DamageCore" module and makes a looped instance of it.
 * Start fades that loop in over 250 ms and may spawn an opening batch of victims through vc.
 * Update bends the loop's pitch by game.mike.Ticker.slowworldeffect, tops victims up while fewer
 * are live than HowMany, then calls base.Update. Stop fades the loop out. Some scenes add a
 * timer-driven strobe, hide a "Censored" layer when game.validser is set, toggle the shared
 * game.tvmonitoron flag, or pulse an acid overlay's alpha.
 */
using System; 
using Kitae;
using Kitae.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Damage
{
    /// <summary>
    /// Half-volume "discoshitbass" scene with no extra effects; its Start and Update spawning is
    /// the same pattern most of the scenes below repeat.
    /// </summary>
    public class BorderRoad03 : BaseWorldScene
    {
        private MiniTimer iTimer = new MiniTimer(true);
        /// <summary>
        /// Target victim count. Start adds one for each victim it spawns, and Update replaces it
        /// with vc.GetMaxVictim(). Only Load sets it back to 0, so a later Start counts on from the
        /// value last left here.
        /// </summary>
        private int HowMany;
        public Sound beatSound;
        /// <summary>
        /// Looped instance created in Load and used by Start, Stop and Update, so Load has to run
        /// before any of them.
        /// </summary>
        public SoundInstance beatSoundInstance;
        public override void Load()
        {
            base.Load();
            beatSound = game.Modules["DamageCore"].Sounds["discoshitbass"];
            beatSoundInstance = beatSound.CreateInstance();
            beatSoundInstance.IsLooped = true;
            beatSoundInstance.Volume = 0.5f;
            HowMany = 0;
        }
        public override void Start()
        {
            base.Start();
            // The fade-in runs before the spawn check, so the music starts even when no new
            // victims are added.
            beatSoundInstance.FadeInPlay(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
            // Spawns only into an empty scene. If victims from an earlier Start are still live,
            // the batch is skipped and HowMany keeps its old value.
            if (VictimsLive == 0)
            {
                // A WaveState of 2 is put back to 0 before the loop, so the vc.TimeToGetVictim()
                // checks below begin from state 0.
                if (vc.WaveState == 2)
                {
                    vc.WaveState = 0;
                }
                // One victim is added per pass for as long as vc.TimeToGetVictim() returns true.
                // Three passes after a fresh Load leave HowMany at 3.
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
            // Uses the same 250 ms linear fade as the Start fade-in.
            beatSoundInstance.FadeOutStop(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
        }
        public override void Update(UpdateState state)
        {
            // The pitch follows the slow-world effect only above 0.0001. An effect of 0.25 sets
            // the pitch to -0.25; at or below the threshold, the pitch keeps whatever was last
            // written.
            if (game.mike.Ticker.slowworldeffect > 0.0001f)
            {
                beatSoundInstance.Pitch = -game.mike.Ticker.slowworldeffect;
            }
            // Because && short-circuits, vc.TimeToGetVictim(state) is called only on frames where
            // VictimsLive is below HowMany, and at most one victim is added per frame.
            if (VictimsLive < HowMany && vc.TimeToGetVictim(state))
            {
                // HowMany is refreshed before spawning. A result of 0 lowers the target and skips
                // the AddVictim call in this scene.
                HowMany = vc.GetMaxVictim();
                if (HowMany != 0)
                {
                    AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
                }
            }
            base.Update(state);
        }
    }

    /// <summary>
    /// Full-volume dance floor with a strobe flag. Unlike the other Beat17 scenes, its Start checks
    /// neither VictimsLive nor WaveState before spawning.
    /// </summary>
    public class ABeat17DanceFloor1 : BaseWorldScene
    {
        private MiniTimer iTimer = new MiniTimer(true);
        private int HowMany;
        public Sound beatSound;
        public SoundInstance beatSoundInstance;
        /// <summary>
        /// stroboTimer times the spell with strobo false (interval 300), and stroboOffTimer times
        /// the spell with strobo true (interval 30).
        /// </summary>
        private ElapsedTimer stroboTimer = new ElapsedTimer(true, 0);
        private ElapsedTimer stroboOffTimer = new ElapsedTimer(true, 0);
        private bool strobo;
        public override void Load()
        {
            base.Load();
            beatSound = game.Modules["DamageCore"].Sounds["discoshitbass"];
            beatSoundInstance = beatSound.CreateInstance();
            beatSoundInstance.IsLooped = true;
            beatSoundInstance.Volume = 1.0f;
            HowMany = 0;
        }
        public override void Start()
        {
            base.Start();
            beatSoundInstance.FadeInPlay(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
            // The strobe starts in the false state, so the first switch to true comes one 300
            // interval after Start.
            stroboTimer.Interval = 300;
            stroboTimer.Reset();
            strobo = false;
            // With no VictimsLive check, every Start runs this loop, and HowMany grows by each
            // victim added on top of its previous value.
            while (vc.TimeToGetVictim())
            {
                HowMany++;
                AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
            }
        }
        public override void Stop()
        {
            base.Stop();
            beatSoundInstance.FadeOutStop(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
        }
        public override void Update(UpdateState state)
        {
            if (game.mike.Ticker.slowworldeffect > 0.0001f)
            {
                beatSoundInstance.Pitch = -game.mike.Ticker.slowworldeffect;
            }
            // Both timers advance every frame before either state check reads IntervalReached.
            stroboTimer.Update(state.GameTime);
            stroboOffTimer.Update(state.GameTime);
            // The switch back to false is checked first. Once the 30 spell is over, strobo clears
            // and the 300 interval restarts, giving a repeating cycle of 300 false, then 30 true.
            if (stroboOffTimer.IntervalReached && strobo)
            {
                strobo = false;
                stroboTimer.Interval = 300;
                stroboTimer.Reset();
            }
            // Once the 300 interval has passed with strobo false, strobo is set and the 30
            // interval starts.
            if (stroboTimer.IntervalReached && !strobo)
            {
                strobo = true;
                stroboOffTimer.Interval = 30;
                stroboOffTimer.Reset();
            }
            if (VictimsLive < HowMany && vc.TimeToGetVictim(state))
            {
                // There is no zero check here, so AddVictim still runs when vc.GetMaxVictim()
                // returns 0.
                HowMany = vc.GetMaxVictim();
                AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
            }
            base.Update(state);
        }
    }

    /// <summary>
    /// Same strobe cycle and volume as ABeat17DanceFloor1. Its Start, however, spawns only into an
    /// empty scene and resets a WaveState of 2, as BorderRoad03 does.
    /// </summary>
    public class Beat17DanceFloor1 : BaseWorldScene
    {
        private MiniTimer iTimer = new MiniTimer(true);
        private int HowMany;
        public Sound beatSound;
        public SoundInstance beatSoundInstance;
        private ElapsedTimer stroboTimer = new ElapsedTimer(true, 0);
        private ElapsedTimer stroboOffTimer = new ElapsedTimer(true, 0);
        private bool strobo;
        public override void Load()
        {
            base.Load();
            beatSound = game.Modules["DamageCore"].Sounds["discoshitbass"];
            beatSoundInstance = beatSound.CreateInstance();
            beatSoundInstance.IsLooped = true;
            beatSoundInstance.Volume = 1.0f;
            HowMany = 0;
        }
        public override void Start()
        {
            base.Start();
            beatSoundInstance.FadeInPlay(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
            stroboTimer.Interval = 300;
            stroboTimer.Reset();
            strobo = false;
            // Strobe timers are reset before this check, so the strobe restarts on each Start
            // whether or not victims are spawned.
            if (VictimsLive == 0)
            {
                if(vc.WaveState == 2)
                {
                    vc.WaveState = 0;
                }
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
            beatSoundInstance.FadeOutStop(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
        }
        public override void Update(UpdateState state)
        {
            if (game.mike.Ticker.slowworldeffect > 0.0001f)
            {
                beatSoundInstance.Pitch = -game.mike.Ticker.slowworldeffect;
            }
            stroboTimer.Update(state.GameTime);
            stroboOffTimer.Update(state.GameTime);
            // Same two-phase cycle as ABeat17DanceFloor1: 300 with strobo false, then 30 with it
            // true.
            if (stroboOffTimer.IntervalReached && strobo)
            {
                strobo = false;
                stroboTimer.Interval = 300;
                stroboTimer.Reset();
            }
            if (stroboTimer.IntervalReached && !strobo)
            {
                strobo = true;
                stroboOffTimer.Interval = 30;
                stroboOffTimer.Reset();
            }
            if (VictimsLive < HowMany && vc.TimeToGetVictim(state))
            {
                // As in ABeat17DanceFloor1, AddVictim is not guarded against a 0 result.
                HowMany = vc.GetMaxVictim();
                AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
            }
            base.Update(state);
        }
    }

    /// <summary>
    /// Dance floor using the "discoshit" loop at full volume, with no strobe.
    /// </summary>
    public class Beat17DanceFloor2 : BaseWorldScene
    {
        private MiniTimer iTimer = new MiniTimer(true);
        private int HowMany;
        public Sound beatSound;
        public SoundInstance beatSoundInstance;
        private float speed = 0.06f;
        public float test = -1;

        public override void Load()
        {
            base.Load();
            beatSound = game.Modules["DamageCore"].Sounds["discoshit"];
            beatSoundInstance = beatSound.CreateInstance();
            beatSoundInstance.IsLooped = true;
            beatSoundInstance.Volume = 1.0f;
            HowMany = 0;
            // When game.validser is true, the "Censored" layer is both hidden and disabled. Unlike
            // in Beat17WC, the layer is indexed here without a null check.
            if (game.validser)
            {
                Layers["Censored"].Visible = false;
                Layers["Censored"].Enabled = false;
            }
        }
        public override void Start()
        {
            base.Start();
            beatSoundInstance.FadeInPlay(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
            if (VictimsLive == 0)
            {
                if (vc.WaveState == 2)
                {
                    vc.WaveState = 0;
                }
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
            beatSoundInstance.FadeOutStop(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
        }
        public override void Update(UpdateState state)
        {
            if (game.mike.Ticker.slowworldeffect > 0.0001f)
            {
                beatSoundInstance.Pitch = -game.mike.Ticker.slowworldeffect;
            }
            // test is overwritten every frame with a random value between 0 and 0.5.
            test = Mathematics.RandomFloat(0, 0.5f);
            if (VictimsLive < HowMany && vc.TimeToGetVictim(state))
            {
                HowMany = vc.GetMaxVictim();
                // A 0 from vc.GetMaxVictim() skips the spawn for this frame.
                if(HowMany != 0)
                {
                AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
                }
            }
            base.Update(state);
        }
    }

    /// <summary>
    /// Stripper club scene with the "porno" loop. Volume is never set, so the instance keeps
    /// whatever level CreateInstance gives it.
    /// </summary>
    public class Beat17StripperClub : BaseWorldScene
    {
        private int HowMany;
        public Sound beatSound;
        public SoundInstance beatSoundInstance;
        public override void Load()
        {
            base.Load();
            beatSound = game.Modules["DamageCore"].Sounds["porno"];
            beatSoundInstance = beatSound.CreateInstance();
            beatSoundInstance.IsLooped = true;
            HowMany = 0;
            // Hides and disables the "Censored" layer when game.validser is set, as
            // Beat17DanceFloor2 does.
            if (game.validser)
            {
                Layers["Censored"].Visible = false;
                Layers["Censored"].Enabled = false;
            }
        }
        public override void Start()
        {
            base.Start();
            beatSoundInstance.FadeInPlay(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
            if (VictimsLive == 0)
            {
                if (vc.WaveState == 2)
                {
                    vc.WaveState = 0;
                }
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
            beatSoundInstance.FadeOutStop(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
        }
        public override void Update(UpdateState state)
        {
            if (game.mike.Ticker.slowworldeffect > 0.0001f)
            {
                beatSoundInstance.Pitch = -game.mike.Ticker.slowworldeffect;
            }
            if (VictimsLive < HowMany && vc.TimeToGetVictim(state))
            {
                HowMany = vc.GetMaxVictim();
                // No zero check before AddVictim.
                AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
            }
            base.Update(state);
        }
    }

    /// <summary>
    /// Stripper club variant with the "discoshitbass" loop and default volume. It also raises
    /// game.tvmonitoron while it runs.
    /// </summary>
    public class Beat17StripperClubBS : BaseWorldScene
    {
        private int HowMany;
        public Sound beatSound;
        public SoundInstance beatSoundInstance;

        public override void Load()
        {
            base.Load();
            beatSound = game.Modules["DamageCore"].Sounds["discoshitbass"];
            beatSoundInstance = beatSound.CreateInstance();
            beatSoundInstance.IsLooped = true;
            HowMany = 0;
            if (game.validser)
            {
                Layers["Censored"].Visible = false;
                Layers["Censored"].Enabled = false;
            }
        }

        public override void Start()
        {
            base.Start();
            beatSoundInstance.FadeInPlay(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
            if (VictimsLive == 0)
            {
                if (vc.WaveState == 2)
                {
                    vc.WaveState = 0;
                }
                while (vc.TimeToGetVictim())
                {
                    HowMany++;
                    AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
                }
            }

            // Set after spawning and cleared in Stop, so within this file game.tvmonitoron is true
            // only between this scene's Start and Stop.
            game.tvmonitoron = true;
        }

        public override void Stop()
        {
            base.Stop();
            beatSoundInstance.FadeOutStop(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
            // Cleared after the fade-out is started, pairing with the set in Start.
            game.tvmonitoron = false;
        }
        public override void Update(UpdateState state)
        {
            if (game.mike.Ticker.slowworldeffect > 0.0001f)
            {
                beatSoundInstance.Pitch = -game.mike.Ticker.slowworldeffect;
            }
            if (VictimsLive < HowMany && vc.TimeToGetVictim(state))
            {
                    HowMany = vc.GetMaxVictim();
                    AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
                }
            
            base.Update(state);
        }
    }

    /// <summary>
    /// Full-volume "discoshitbass" scene whose censoring step tolerates a missing layer.
    /// </summary>
    public class Beat17WC : BaseWorldScene
    {
        private MiniTimer iTimer = new MiniTimer(true);
        private int HowMany;
        public Sound beatSound;
        public SoundInstance beatSoundInstance;
        public override void Load()
        {
            base.Load();
            beatSound = game.Modules["DamageCore"].Sounds["discoshitbass"];
            beatSoundInstance = beatSound.CreateInstance();
            beatSoundInstance.IsLooped = true;
            beatSoundInstance.Volume = 1.0f;
            HowMany = 0;
            // game.validser is tested first, and the null check means a scene without a "Censored"
            // layer skips the hide step.
            if (game.validser && Layers["Censored"] != null)
            {
                Layers["Censored"].Visible = false;
                Layers["Censored"].Enabled = false;
            }
        }
        public override void Start()
        {
            base.Start();
            beatSoundInstance.FadeInPlay(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
            if (VictimsLive == 0)
            {
                if (vc.WaveState == 2)
                {
                    vc.WaveState = 0;
                }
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
            beatSoundInstance.FadeOutStop(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
        }
        public override void Update(UpdateState state)
        {
            if (game.mike.Ticker.slowworldeffect > 0.0001f)
            {
                beatSoundInstance.Pitch = -game.mike.Ticker.slowworldeffect;
            }
            if (VictimsLive < HowMany && vc.TimeToGetVictim(state))
            {
                    HowMany = vc.GetMaxVictim();
                    AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
                }

            base.Update(state);
        }
    }

    /// <summary>
    /// Half-volume scene with the "hissimusa" loop and the same spawning as BorderRoad03, minus the
    /// zero check in Update.
    /// </summary>
    public class Beat17Tickets : BaseWorldScene
    {
        private MiniTimer iTimer = new MiniTimer(true);
        private int HowMany;
        public Sound beatSound;
        public SoundInstance beatSoundInstance;
        public override void Load()
        {
            base.Load();
            beatSound = game.Modules["DamageCore"].Sounds["hissimusa"];
            beatSoundInstance = beatSound.CreateInstance();
            beatSoundInstance.IsLooped = true;
            beatSoundInstance.Volume = 0.5f;
            HowMany = 0;
        }
        public override void Start()
        {
            base.Start();
            beatSoundInstance.FadeInPlay(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
            if (VictimsLive == 0)
            {
                if (vc.WaveState == 2)
                {
                    vc.WaveState = 0;
                }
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
            beatSoundInstance.FadeOutStop(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
        }
        public override void Update(UpdateState state)
        {
            if (game.mike.Ticker.slowworldeffect > 0.0001f)
            {
                beatSoundInstance.Pitch = -game.mike.Ticker.slowworldeffect;
            }
            if (VictimsLive < HowMany && vc.TimeToGetVictim(state))
            {
                HowMany = vc.GetMaxVictim();
                AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
            }

            base.Update(state);
        }
    }

    /// <summary>
    /// Full-volume "mahaloop" scene with a fast colour strobe on the Actors and BackActors layers
    /// and an acid overlay whose alpha pulses every frame.
    /// </summary>
    public class Beat17ACID : BaseWorldScene
    {
        private MiniTimer iTimer = new MiniTimer(true);
        private int HowMany;
        public Sound beatSound;
        public SoundInstance beatSoundInstance;
        private ElapsedTimer stroboTimer = new ElapsedTimer(true, 0);
        private ElapsedTimer stroboOffTimer = new ElapsedTimer(true, 0);
        private bool strobo;
        /// <summary>
        /// Alpha byte for the "acid" actor. It starts at 20, climbs one step per frame to 100, then
        /// swings between 80 and 100.
        /// </summary>
        private int acidAlpha = 20;
        /// <summary>
        /// true while acidAlpha is rising.
        /// </summary>
        private bool aciddir = true;//false = down

        public override void Load()
        {
            base.Load();
            beatSound = game.Modules["DamageCore"].Sounds["mahaloop"];
            beatSoundInstance = beatSound.CreateInstance();
            beatSoundInstance.IsLooped = true;
            beatSoundInstance.Volume = 1.0f;
            HowMany = 0;
        }
        public override void Start()
        {
            base.Start();
            beatSoundInstance.FadeInPlay(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
            // Both strobe phases use interval 20, far shorter than the 300/30 cycle on the dance
            // floors.
            stroboTimer.Interval = 20;
            stroboTimer.Reset();
            strobo = false;
            if (VictimsLive == 0)
            {
                if (vc.WaveState == 2)
                {
                    vc.WaveState = 0;
                }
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

            beatSoundInstance.FadeOutStop(InterpolationMethod.Linear, TimeSpan.FromMilliseconds(250));
        }
        public override void Update(UpdateState state)
        {
            if (game.mike.Ticker.slowworldeffect > 0.0001f)
            {
                beatSoundInstance.Pitch = -game.mike.Ticker.slowworldeffect;
            }
            stroboTimer.Update(state.GameTime);
            stroboOffTimer.Update(state.GameTime);
            Color col;
            // Returns from the green phase. Actors and BackActors go back to opaque white,
            // BackMap2 is hidden, and forei ends visible because the later assignment wins.
            if (stroboOffTimer.IntervalReached && strobo)
            {
                col = new Color(255, 255, 255, 255);
                Layers["Background"].Actors["BackMap2"].Visible = false;
                Layers["Foreground"].Actors["forei"].Visible = false;
                Layers["Foreground"].Actors["forei"].Visible = true;
                Layers["Actors"].Color = col;
                Layers["BackActors"].Color = col;
                strobo = false;
                stroboTimer.Interval = 20;
                stroboTimer.Reset();
            }
            // Enters the green phase. Both actor layers are tinted (0,255,0), BackMap2 is shown,
            // and forei ends hidden.
            if (stroboTimer.IntervalReached && !strobo)
            {
                col = new Color(0, 255, 0, 255);
                Layers["Background"].Actors["BackMap2"].Visible = true;
                Layers["Foreground"].Actors["forei"].Visible = true;
                Layers["Foreground"].Actors["forei"].Visible = false;
                Layers["Actors"].Color = col;
                Layers["BackActors"].Color = col;
                strobo = true;
                stroboOffTimer.Interval = 20;
                stroboOffTimer.Reset();
            }
            // Color is a value type, so the alpha is changed on a copy and written back; editing
            // acid.Color in place would not change the actor.
            SpriteActor acid = Layers["eff"].Actors["acid"] as SpriteActor;
            Color temp = acid.Color;
            // The alpha is written before it is stepped. Frame 1 shows 20, and frame 80 steps it
            // to 100 and turns it down. From then on it moves 20 frames down to 80 and 20 frames
            // back up to 100.
            temp.A = (byte)acidAlpha;
            acid.Color=temp;
            if (!aciddir)
            {
                acidAlpha--;
                // The == tests work because the value moves one step at a time. The first climb
                // from 20 never passes 80 while falling, so it runs all the way to 100.
                if (acidAlpha == 80)
                {
                    aciddir = true;
                }
            }
            else
            {
                acidAlpha++;
                if (acidAlpha == 100)
                {
                    aciddir = false;
                }
                
            }
            

            if (VictimsLive < HowMany && vc.TimeToGetVictim(state))
            {
                HowMany = vc.GetMaxVictim();
                // A 0 from vc.GetMaxVictim() skips this frame's spawn.
                if (HowMany != 0)
                {
                    AddVictim(vc.GetVictim(), new Point(vc.GetVictimX(), vc.GetVictimY()), new Point(vc.GetVictimXOffset(), vc.GetVictimYOffset()));
                }
            }
            base.Update(state);
        }
    }
}
