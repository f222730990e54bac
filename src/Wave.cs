/*
 * Wave hands out its WaveVictim entries in list order, one per draw. It moves to the next entry
 * once the current one has been drawn HowManyMax times, and returns null when the list is empty or
 * used up. WaveVictim is a holder of spawn settings whose VictimTile getter cycles round-robin
 * through the tiles added to it. WaveVictimTile stores start and stop tile coordinates, and
 * WaveVictimSpeech holds speech lines. Several getters change state: each read of VictimTile or
 * VictimStopTileX advances a position, so two reads in a row can differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kitae;

namespace Damage
{
    public class Wave
    {

        /// <summary>
        /// Index of the entry currently being drawn; the draw method keeps it at or below the last
        /// index.
        /// </summary>
        private int victimIndex;
     
        /// <summary>
        /// List order is draw order, and each draw raises HowMany on the stored entry itself, so
        /// draw counts live in the WaveVictim objects.
        /// </summary>
        public List<WaveVictim> WaveVictims = new List<WaveVictim>();
         private Kitae.ElapsedTimer iTimer = new ElapsedTimer(false);

        public Wave()
        {
            victimIndex = 0;
        }

        public void AddWaveVictimToWave(WaveVictim waveVictim)
        {
            WaveVictims.Add(waveVictim);
        }

        /// <summary>
        /// Example with entry A (HowManyMax 2) and entry B (HowManyMax 1): successive calls return
        /// A, A, B, then null. At that point B has HowMany 1, equal to its max. The index steps to
        /// 2, finds no entry there, and steps back. Every later call repeats that check and returns
        /// null.
        /// </summary>
        public WaveVictim GetWaveVictimFromWave()
        {
            if (WaveVictims.Count == 0)
                return null;
            // HowMany is compared with HowManyMax before it is raised, so an entry with HowManyMax
            // 3 is handed out 3 times. An entry with HowManyMax 0 still gets handed out once,
            // because it is only checked after its first draw, and then ends at once.
            if (WaveVictims[victimIndex].HowMany >= WaveVictims[victimIndex].HowManyMax)
            {
                victimIndex += 1;
                if (victimIndex < WaveVictims.Count)
                {
                    WaveVictims[victimIndex].HowMany += 1;

                    return WaveVictims[victimIndex];
                }
                else
                {
                    // Stepping back leaves victimIndex on the last entry, so later calls check
                    // that entry again rather than indexing past the end of the list.
                    victimIndex -= 1;
                    return null;
                }
            }
            else
            {
                WaveVictims[victimIndex].HowMany += 1;
                return WaveVictims[victimIndex];
            }
        }

    }

    /// <summary>
    /// Settings for one kind of victim within a wave. The HowMany counters drive Wave's draws; the
    /// interval and group values are only stored here.
    /// </summary>
    public class WaveVictim
    {
        private VictimType memberVictimType;
        private int memberTileIndex;
        private WaveVictimSpeech memberVictimSpeech;
        private int memberGroupN;
        private int memberGroup;
        private int memberGroupIntervalMin;
        private int memberGroupIntervalMax;
        private  List<WaveVictimTile> memberVictimTiles = new List<WaveVictimTile>(); 
        private int memberHowManyMax;
        private int memberHowMany;
        private int memberIntervalMin;
        private int memberIntervalMax;

        public VictimType VictimType
        {
            get
            {
                return memberVictimType;
            }
            set
            {
                memberVictimType = value;
            }
        }
        /// <summary>
        /// The getter returns the tile at the current position, then advances, wrapping to 0 after
        /// the last tile. With three tiles, reads give tiles 0, 1, 2, 0 and so on. At least one
        /// tile must have been added first, or the list index fails. The setter appends a tile
        /// rather than replacing one, and restarts the cycle at 0.
        /// </summary>
        public WaveVictimTile VictimTile
        {
            get
            {
                int index = memberTileIndex;
                // With a single tile this test is 0 < 0, so the position stays at 0.
                if (memberTileIndex < memberVictimTiles.Count - 1)
                    memberTileIndex += 1;
                else
                    memberTileIndex = 0;
                return memberVictimTiles[index];
            }
            set
            {
                memberVictimTiles.Add(value);
                memberTileIndex = 0;
            }
        }
        public WaveVictimSpeech VictimSpeech
        {
            get
            {
                return memberVictimSpeech;
            }
            set
            {
                memberVictimSpeech = value;
            }
        }
        public int GroupN
        {
            get
            {
                return memberGroupN;
            }
            set
            {
                memberGroupN = value;
            }
        }
        public int Group
        {
            get
            {
                return memberGroup;
            }
            set
            {
                memberGroup = value;
            }
        }      
        public int GroupIntervalMin
        {
            get
            {
                return memberGroupIntervalMin;
            }
            set
            {
                memberGroupIntervalMin = value;
            }
        }
        public int GroupIntervalMax
        {
            get
            {
                return memberGroupIntervalMax;
            }
            set
            {
                memberGroupIntervalMax = value;
            }
        }
        public int HowManyMax
        {
            get
            {
                return memberHowManyMax;
            }
            set
            {
                memberHowManyMax = value;
            }
        }
        public int HowMany
        {
            get
            {
                return memberHowMany;
            }
            set
            {
                memberHowMany = value;
            }
        }
        public int IntervalMin
        {
            get
            {
                return memberIntervalMin;
            }
            set
            {
                memberIntervalMin = value;
            }
        }
        public int IntervalMax
        {
            get
            {
                return memberIntervalMax;
            }
            set
            {
                memberIntervalMax = value;
            }
        }
    }

    /// <summary>
    /// Holder for speech lines. Count and VictimSpeechEnabled are plain stored integers, kept
    /// separately from the array's length.
    /// </summary>
    public class WaveVictimSpeech
    {
        private string[] memberVictimSpeech;
        private int memberVictimSpeechEnabled;
        private int memberCount;
        public string[] VictimSpeech
        {
            get
            {
                return memberVictimSpeech;
            }
            set
            {
                memberVictimSpeech = value;
            }
        }
        public int VictimSpeechEnabled
        {
            get
            {
                return memberVictimSpeechEnabled;
            }
            set
            {
                memberVictimSpeechEnabled = value;
            }
        }
        public int Count
        {
            get
            {
                return memberCount;
            }
            set
            {
                memberCount = value;
            }
        }
    }

    /// <summary>
    /// Start and stop tile coordinates for a victim. Setting VictimStopTileX1 or
    /// VictimStopTileX1Offset also seeds the cycling VictimStopTileX and VictimStopTileXOffset
    /// values. Those two are then stepped on each read of VictimStopTileX.
    /// </summary>
    public class WaveVictimTile
    {
        private int memberVictimStartTileX;
        private int memberVictimStartTileY;
        private int memberVictimStopTileX1;
        private int memberVictimStopTileX2;
        private int memberVictimStopTileX1Offset;
        private int memberVictimStopTileX2Offset;
        private int memberVictimStopTileY1Offset;
        private int memberVictimStopTileY2Offset; 
        private int memberVictimStopTileX;
        private int memberVictimStopTileXOffset;
        public int VictimStartTileX
        {
            get
            {
                return memberVictimStartTileX;
            }
            set
            {
                memberVictimStartTileX = value;
            }
        }
        public int VictimStartTileY
        {
            get
            {
                return memberVictimStartTileY;
            }
            set
            {
                memberVictimStartTileY = value;
            }
        }
        public int VictimStopTileX1
        {
            get
            {
                return memberVictimStopTileX1;
            }
            set
            {
                memberVictimStopTileX1 = value;
                // Setting X1 restarts the cycling stop position at X1.
                VictimStopTileX = value;
            }
        }
        public int VictimStopTileX2
        {
            get
            {
                return memberVictimStopTileX2;
            }
            set
            {
                memberVictimStopTileX2 = value;
            }
        }
        public int VictimStopTileX1Offset
        {
            get
            {
                return memberVictimStopTileX1Offset;
            }
            set
            {
                memberVictimStopTileX1Offset = value;
                VictimStopTileXOffset = value;
            }
        }
        public int VictimStopTileX2Offset
        {
            get
            {
                return memberVictimStopTileX2Offset;
            }
            set
            {
                memberVictimStopTileX2Offset = value;
            }
        }
        public int VictimStopTileY1Offset 
        {
            get
            {
                return memberVictimStopTileY1Offset;
            }
            set
            {
                memberVictimStopTileY1Offset = value;
            }
        } 
        public int VictimStopTileY2Offset
        {
            get
            {
                return memberVictimStopTileY2Offset;
            }
            set
            {
                memberVictimStopTileY2Offset = value;
            }
        }
        /// <summary>
        /// Each read moves the stop position between X1 and X2, changing tile about every second
        /// read, with VictimStopTileXOffset acting as a half-step counter.
        /// </summary>
        public int VictimStopTileX 
        {
            get
            {
                // Ascending case, with X1 5, X2 7 and offset 0: reads give 5 (offset 2), 5 (4), 6
                // (2), 6 (4), 7 (2), 7 (4), then 8 exceeds X2 so it wraps to 5 (2).
                if (VictimStopTileX1 < VictimStopTileX2)
                {
                    if (VictimStopTileXOffset > 3)
                    {
                        memberVictimStopTileX += 1;
                        if (memberVictimStopTileX > VictimStopTileX2)
                            memberVictimStopTileX = VictimStopTileX1;
                        VictimStopTileXOffset = 2;
                    }
                    else
                        VictimStopTileXOffset += 2;    
                     
                }
                else
                {
                    // Descending or equal case, with X1 7, X2 5 and offset 4: reads give 7 (offset
                    // 2), 6 (4), 6 (2), 5 (4), 5 (2), then 4 falls below X2 so it wraps to 7 (4).
                    // When X1 equals X2, the step always wraps back, so the value never changes.
                    if (VictimStopTileXOffset < 3)
                    {
                        memberVictimStopTileX -= 1;
                        if (memberVictimStopTileX < VictimStopTileX2)
                            memberVictimStopTileX = VictimStopTileX1;
                        VictimStopTileXOffset = 4;
                    }
                    else
                        VictimStopTileXOffset -= 2;

                }
                return memberVictimStopTileX;
            }
            set
            {
                memberVictimStopTileX = value;
            }
        }
        /// <summary>
        /// Also rewritten as a side effect of reading VictimStopTileX, where it alternates between
        /// 2 and 4 once cycling starts.
        /// </summary>
        public int VictimStopTileXOffset
        {
            get
            {
                return memberVictimStopTileXOffset;
            }
            set
            {
                memberVictimStopTileXOffset = value;
            }
        }
    }
}
