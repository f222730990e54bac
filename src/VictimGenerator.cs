/*
 * Hands out victims wave by wave to a caller that polls TimeToGetVictim each update. When a poll
 * returns true, the caller builds the actor with GetVictim and places it with the GetVictimX, Y
 * and offset methods, which read the Victim and VictimTile that poll stored. Each of five waves
 * has a start phase, whose victims come out one per poll, and then a middle phase paced by a
 * random start delay, per-victim intervals and group pauses. When a middle wave runs out, WaveIn
 * advances and WaveState becomes 2, where polls return false until a caller changes WaveState.
 */
using Kitae;

namespace Damage
{
    public class VictimGenerator
    {
        private Game g;
        /// <summary>
        /// Zero-based index into the wave lists and the start delay arrays. It advances only when a
        /// middle wave is exhausted.
        /// </summary>
        private int WaveIn;
        /// <summary>
        /// Counts victims handed out since the last group pause. It is not reset between waves.
        /// </summary>
        private int group;
        private bool[] StartTriggers;
        /// <summary>
        /// Random bounds for the delay before each middle wave's first victim, indexed by WaveIn.
        /// </summary>
        private int[] StartDelaysMin;
        private int[] StartDelaysMax;
        /// <summary>
        /// Makes the middle-phase start delay be drawn once per wave rather than on every poll.
        /// </summary>
        private bool StartDelayTimerSet;
        /// <summary>
        /// 0 is the start phase, 1 the middle phase, and 2 is set after a middle wave ends.
        /// </summary>
        private int memberWaveState;
        private MiniTimer spawnTimer = new MiniTimer(false, 0);
        private MiniTimer groupTimer = new MiniTimer(true, 0);

        #region Properties
        public System.Collections.Generic.List<Wave> StartWaves = new System.Collections.Generic.List<Wave>();
        public System.Collections.Generic.List<Wave> MiddleWaves = new System.Collections.Generic.List<Wave>();
        public System.Collections.Generic.List<Wave> EndWaves = new System.Collections.Generic.List<Wave>();
        #endregion

        private WaveVictim Victim;
        private WaveVictimTile VictimTile;


        public VictimGenerator(Game game)
        {
            this.g = game;
            this.StartTriggers = new bool[5];
            this.StartDelaysMin = new int[5];
            this.StartDelaysMax = new int[5];

            // These assignments repeat the array defaults of false and 0.
            this.StartTriggers[0] = false;
            this.StartTriggers[1] = false;
            this.StartTriggers[2] = false;
            this.StartTriggers[3] = false;
            this.StartTriggers[4] = false;

            this.StartDelaysMin[0] = 0;
            this.StartDelaysMin[1] = 0;
            this.StartDelaysMin[2] = 0;
            this.StartDelaysMin[3] = 0;
            this.StartDelaysMin[4] = 0;

            this.StartDelaysMax[0] = 0;
            this.StartDelaysMax[1] = 0;
            this.StartDelaysMax[2] = 0;
            this.StartDelaysMax[3] = 0;
            this.StartDelaysMax[4] = 0;

            this.WaveState = 0;
            this.StartDelayTimerSet = false;

            //Lets make 5 Waves times 3 (Start, Middle and End) 
            this.StartWaves.Add(new Wave());
            this.StartWaves.Add(new Wave());
            this.StartWaves.Add(new Wave());
            this.StartWaves.Add(new Wave());
            this.StartWaves.Add(new Wave());

            this.MiddleWaves.Add(new Wave());
            this.MiddleWaves.Add(new Wave());
            this.MiddleWaves.Add(new Wave());
            this.MiddleWaves.Add(new Wave());
            this.MiddleWaves.Add(new Wave());

            this.EndWaves.Add(new Wave());
            this.EndWaves.Add(new Wave());
            this.EndWaves.Add(new Wave());
            this.EndWaves.Add(new Wave());
            this.EndWaves.Add(new Wave());

            this.WaveIn = 0;
            this.group = 0;
        }

        public int WaveState
        {
            get { return this.memberWaveState; }
            set { this.memberWaveState = value; }
        }
        public void SetStartTimeToMiddleWave(int wave, int starttimemin, int starttimemax)
        {
            // Wave numbers are 1-based. Values outside 1 to 5 fall back to wave 1 instead of
            // failing, so a wave 0 or 6 lands in wave 1, and the same rule holds in the Add
            // methods below.
            if (wave > 5 || wave < 1)
                wave = 1;
            this.StartDelaysMin[wave - 1] = starttimemin;
            this.StartDelaysMax[wave - 1] = starttimemax;
        }
        public void SetStartTriggerToMiddleWave(int wave, bool starttrigger)
        {
            if (wave > 5 || wave < 1)
                wave = 1;
            this.StartTriggers[wave - 1] = starttrigger;
        }
        public void AddVictimToMiddleWave(int wave, WaveVictim waveVictim)
        {
            if (wave > 5 || wave < 1)
                wave = 1;
            this.MiddleWaves[wave - 1].AddWaveVictimToWave(waveVictim);
        }
        public void AddVictimToStartWave(int wave, WaveVictim waveVictim)
        {
            if (wave > 5 || wave < 1)
                wave = 1;
            this.StartWaves[wave - 1].AddWaveVictimToWave(waveVictim);
        }
        public void AddVictimToEndWave(int wave, WaveVictim waveVictim)
        {
            if (wave > 5 || wave < 1)
                wave = 1;
            this.EndWaves[wave - 1].AddWaveVictimToWave(waveVictim);
        }

        /// <summary>Use this to determine if we can spawn a new victim yet. Returns true if it's time</summary>
        public bool TimeToGetVictim(Kitae.UpdateState state = null)
        {
            // Once WaveIn is past the fifth wave, no victim is handed out at all.
            if (this.WaveIn == 5)
                return false;

            // Start phase: each poll takes the next victim with no timer, so its pace is the
            // caller's polling rate. The poll that finds the wave empty switches to the middle
            // phase and returns false.
            if (this.WaveState == 0)
            {
                this.Victim = this.StartWaves[this.WaveIn].GetWaveVictimFromWave();
                if (this.Victim == null)
                {
                    this.WaveState = 1;
                    return false;
                }
                else
                {
                    // We need a clear stop tile 
                    this.VictimTile = this.Victim.VictimTile;
                    return true;
                }
            }
            // Middle wave also needs a delay
            else if (this.WaveState == 1)
            {
                // The flag is cleared when a middle wave ends, so each middle wave draws its own
                // start delay.
                if (this.StartDelayTimerSet == false)
                {
                    // We set the random start delay in the middle wave
                    this.spawnTimer.Interval = Kitae.Mathematics.Random.Next(this.StartDelaysMin[this.WaveIn], this.StartDelaysMax[this.WaveIn]);
                    // Started only once per middle wave; each victim handed out later restarts it
                    // with that victim's own interval.
                    this.spawnTimer.Start();
                    this.StartDelayTimerSet = true;
                }

                // spawnTimer spaces single victims and groupTimer adds the pause between groups.
                // Both must have elapsed.
                if (this.spawnTimer.IntervalReached && this.groupTimer.IntervalReached)
                {
                    // This uses the same WaveIn as the start phase, so a wave's start victims all
                    // come before its middle victims.
                    this.Victim = this.MiddleWaves[this.WaveIn].GetWaveVictimFromWave();
                    if (this.Victim == null)
                    {
                        // The next wave's start phase does not begin here, because WaveState
                        // becomes 2 rather than 0.
                        this.WaveIn++;
                        this.WaveState = 2;
                        this.StartDelayTimerSet = false;
                        return false;
                    }
                    else
                    {
                        this.VictimTile = this.Victim.VictimTile;
                        // The spacing before the next victim comes from the current victim's
                        // IntervalMin and IntervalMax.
                        this.spawnTimer.Interval = Kitae.Mathematics.Random.Next(this.Victim.IntervalMin, this.Victim.IntervalMax);
                        this.spawnTimer.Start();
                        // Victim.Group victims spawn before each group pause. Example: with Group
                        // 3 the counter goes 0 to 1, then 1 to 2, then at 2 starts groupTimer and
                        // resets, giving three victims per group. A Group of 1 or less pauses
                        // after every victim.
                        if (this.group >= this.Victim.Group - 1)
                        {
                            // The pause length comes from the victim that closes the group.
                            // Because group is compared with each victim's own Group, a count left
                            // partway through carries into the next victim and the next wave.
                            this.groupTimer.Interval = Kitae.Mathematics.Random.Next(this.Victim.GroupIntervalMin, this.Victim.GroupIntervalMax);
                            this.groupTimer.Start();
                            this.group = 0;
                        }
                        else this.group++;
                        return true;
                    }
                }
            }
            // Reached in state 2, and in the middle phase while either timer is still running.
            return false;
        }
        /// <summary>Get victim object to add to scene </summary>
        public VictimActor GetVictim()
        {
            // Builds an actor from the Victim and VictimTile set by the last TimeToGetVictim call
            // that returned true. Direction follows the stop tile relative to the start tile, and
            // equal columns keep RunRight.
            ActorCommand direction = ActorCommand.RunRight;
            // The poll that finds a wave empty sets Victim to null, so calling this afterwards
            // gives null.
            if (this.Victim == null)
                return null;
            int stopTileX = this.VictimTile.VictimStopTileX;
            if (this.VictimTile.VictimStopTileX > this.VictimTile.VictimStartTileX)
                direction = ActorCommand.RunRight;
            if (this.VictimTile.VictimStopTileX < this.VictimTile.VictimStartTileX)
                direction = ActorCommand.RunLeft;
            if (this.Victim.VictimType == VictimType.Police)
                return new Police(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.Sniper)
                return new Sniper(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.OldLady)
                return new OldLady(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.BusinessMan)
                return new BusinessMan(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.DiscoPeople1)
                return new DiscoPeople1(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.DiscoPeople2)
                return new DiscoPeople2(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.DiscoPeople3)
                return new DiscoPeople3(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.DiscoPeople4)
                return new DiscoPeople4(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.DiscoPeople5)
                return new DiscoPeople5(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.DiscoPeople6)
                return new DiscoPeople6(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.BarCustomer1)
                return new BarCustomer1(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.BarCustomer2)
                return new BarCustomer2(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.BarCustomer3)
                return new BarCustomer3(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.BarCustomer4)
                return new BarCustomer4(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.FatAss1)
                return new FatAss1(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.Wanker1)
                return new Wanker1(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.Porter1)
                return new Porter1(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.Teaser1)
                return new Teaser1(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.Producer)
                return new Producer(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.PamelaAndLeroy)
                return new PamelaAndLeroy(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.CameraMan)
                return new CameraMan(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            if (this.Victim.VictimType == VictimType.InfodeskMan)
                return new InfodeskMan(this.g, direction, stopTileX, stopTileX, 0, this.VictimTile.VictimStopTileXOffset, this.Victim.VictimSpeech);
            // A VictimType not listed above also yields null.
            return null;
        }
        /// <summary>Get victim x tile location</summary>
        public int GetVictimX()
        {
            // Returns the start tile, not the stop tile. VictimTile is null until TimeToGetVictim
            // has first returned true.
            return this.VictimTile.VictimStartTileX;
        }
        /// <summary>Get victim Y tile location</summary>
        public int GetVictimY()
        {
            return this.VictimTile.VictimStartTileY;
        }
        public int GetVictimXOffset()
        {
            // Reads the X1 offset, which is a different field from the VictimStopTileXOffset that
            // GetVictim passes to the actor.
            return this.VictimTile.VictimStopTileX1Offset;
        }
        public int GetVictimYOffset()
        {
            // Equal offsets skip the draw. Example: Y1 -3 and Y2 4 draw from Next(-1, 6), and
            // subtracting 2 cancels that shift.
            if (this.VictimTile.VictimStopTileY1Offset != this.VictimTile.VictimStopTileY2Offset)
                return Kitae.Mathematics.Random.Next(this.VictimTile.VictimStopTileY1Offset + 2, this.VictimTile.VictimStopTileY2Offset + 2) - 2;
            else
                return this.VictimTile.VictimStopTileY1Offset;
        }
        public int GetMaxVictim()
        {
            // Needs a non-null Victim. After a poll finds a wave empty, reading Group through the
            // null field throws.
            return this.Victim.Group;
        }
    }
}
