/*
 * Runs a level scene of the game. On Load it builds victim waves from attribute scripts; on Start
 * it sets up rain and a one-time Initialize script; each Update it steps victims and applies the
 * blur, noise and speed effects read from Mike's ticker. The scene's own wave scripts are parsed
 * first into a VictimGenerator. Scripts on tile-map cells and Wave1-layer sprites then attach
 * spawn positions to the victims those scripts created, matched by group number. The zoom methods
 * share zoomCurrent, two interpolation ranges and the zoomingIn/zoomingOut flags with Start. Start
 * relies on the game, scanlines and default camera location that Load stores.
 */
using System;
using System.Collections.Generic;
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
    /// <summary>
    /// Derived scenes override Load, Start, Stop and Update and call the base versions first, as
    /// Church1 does, so the fields set here are ready before their own code runs.
    /// </summary>
    public class BaseWorldScene : global::Kitae.Scene
    {
#region Properties

        /// <summary>
        /// Taken from the parent's HudTicker scene in Load; null if that scene is not a
        /// HudTickerScene, since it is read with an as cast.
        /// </summary>
        public HudTickerScene Ticker { get; private set; }

        /// <summary>
        /// Count of victims placed through AddVictim; Load sets it to 0 and only AddVictim raises
        /// it in this class.
        /// </summary>
        internal int VictimsLive;

        /// <summary>
        /// True until the first Stop; Start and Church1.Start use it so their first-start work runs
        /// only once.
        /// </summary>
        protected bool isFirstStart = true;

        /// <summary>
        /// Holds the start, middle and end waves that wave lines fill and spawn lines annotate;
        /// Load creates it before any script is parsed, since ParseCommands reads it.
        /// </summary>
        protected VictimGenerator vc;

        /// <summary>
        /// Every victim placed by AddVictim; Update steps each one every frame before the scene
        /// itself updates.
        /// </summary>
        internal List<VictimActor> Victims = new List<VictimActor>();

        internal bool showmap;

        /// <summary>
        /// Blur applied while Mike's ticker reports a headshot effect; Load inserts it at the front
        /// of the scene's effect list.
        /// </summary>
        private DirectionalBlurLayerEffect headshoteff = new DirectionalBlurLayerEffect();

        /// <summary>
        /// Direction of the headblur swing in Update: true makes it grow, false makes it shrink.
        /// </summary>
        private bool headblurdir = true;



        // zoom

        private Kitae.Vector2Range zoomRange = new Kitae.Vector2Range(Vector2.Zero, Vector2.Zero, Kitae.InterpolationMethod.Smooth);
        /// <summary>
        /// Together with zoomRange above, this is interpolated at zoomCurrent to give the camera
        /// location and scale; ZoomToMike, ZoomOutMike and Start set the ends of both ranges.
        /// </summary>
        private Kitae.Vector2Range zoomLocationRange = new Kitae.Vector2Range(Vector2.Zero, Vector2.Zero, Kitae.InterpolationMethod.Smooth);

        private Vector2 headOffset = new Vector2(0, 95);
        /// <summary>
        /// Camera target used by ZoomToMike, recomputed on each call from Mike's vertical position.
        /// </summary>
        private Vector2 roomOffset = new Vector2(0, 0);
        /// <summary>
        /// Camera scale at full zoom on Mike, twice the normal size.
        /// </summary>
        private Vector2 totalZoom = new Vector2(2f, 2f);

        private float zoomSpeed = 0.02f;

        public bool isZooming;

        /// <summary>
        /// Reports zoomedOnMike, the flag ZoomToMike checks to choose between zooming in and
        /// zooming out.
        /// </summary>
        public bool IsZoomed
        {
            get { return zoomedOnMike; }
        }

        /// <summary>
        /// Copied from the IsRaining attribute on the first Start.
        /// </summary>
        public bool zoomStreet;
        private bool zoomedOnMike = false;

        /// <summary>
        /// Extra blur added to the ticker's headshot value; Update swings it between about 0.00001
        /// and 0.001.
        /// </summary>
        private float headblur;

        private int timing;

        /// <summary>
        /// Position along both zoom ranges: 0 is their start and 1 is their end.
        /// </summary>
        private float zoomCurrent = 0.0f;
        /// <summary>
        /// While either this flag or zoomingOut is true, ZoomToMike and ZoomOutMike do nothing.
        /// </summary>
        private bool zoomingIn = false;
        private bool zoomingOut = false;

        /// <summary>
        /// Main camera location captured in Load; every zoom-out range starts and ends at this
        /// point.
        /// </summary>
        private Vector2 defaultCameraLocation;

        /// <summary>
        /// Assigned only on the first Start, and only when weather effects are on in the settings;
        /// every Start then turns the rain actor and rain sound on or off from it.
        /// </summary>
        public bool isRaining = false;

        /// <summary>
        /// The base Game cast to this project's Game type in Load; it is null if the cast fails.
        /// </summary>
        protected Game game;

        private EmitterActor rainEmitter;

        /// <summary>
        /// Rain overlay scene, fetched again on each Start; its camera follows the zoom, and Stop
        /// clears its balloons.
        /// </summary>
        public RainScene rain;

        /// <summary>
        /// Overlay scene from the DamageCore module; ShowMap, the zoom methods and Update toggle
        /// its Scanlines and Noise layers.
        /// </summary>
        public Kitae.Scene scanlines;

        private int scanlinesalpha;


        /// <summary>
        /// Returns the Description attribute. It falls back to a placeholder text when there are no
        /// attributes or the value is null or empty.
        /// </summary>
        public string DamageDescription
        {
            get
            {
                if (Attributes != null)
                {
                    string result = Attributes.Get<string>("Description", null);

                    if (!string.IsNullOrEmpty(result))
                    {
                        return result;
                    }
                }

                return "[Description Not Set]";
            }
        }
#endregion


#region Protected Methods




        /// <summary>
        /// Parses the scene's own Wave1s, Wave1, Wave2s and Wave2 scripts, in that order, with no
        /// sprite and position 0,0. Load calls it before reading tile and sprite scripts, so the
        /// waves exist when later spawn lines look victims up by group. Missing or empty scripts
        /// are skipped, and Wave1e and Wave2e are not read here.
        /// </summary>
        public void DamageInitialize()
        {
               if (Attributes != null)
                {
                    string script = Attributes.Get<string>("Wave1s", null);

                    if (!string.IsNullOrEmpty(script))
                    {
                        ParseCommands(null, null, "Wave1s", script, 0, 0);
                    }

                    script = Attributes.Get<string>("Wave1", null);

                    if (!string.IsNullOrEmpty(script))
                    {
                        ParseCommands(null, null, "Wave1", script, 0, 0);
                    }


                    script = Attributes.Get<string>("Wave2s", null);

                    if (!string.IsNullOrEmpty(script))
                    {
                        ParseCommands(null, null, "Wave2s", script, 0, 0);
                    }

                    script = Attributes.Get<string>("Wave2", null);

                    if (!string.IsNullOrEmpty(script))
                    {
                        ParseCommands(null, null, "Wave2", script, 0, 0);
                    }
                }

        }


        /// <summary>
        /// Runs the script stored under eventName in set, matching the key exactly; a null or empty
        /// set does nothing. x and y become the spawn start used by spawn and spawnl lines, and sa
        /// is the actor that eg lines add controllers to.
        /// </summary>
        public void ParseAttributeScript(SpriteActor sa, AttributeSet set, string eventName, int x, int y)
        {
            if (set != null && set.Count > 0)
            {
                foreach (KeyValuePair<string, string> item in set)
                {
                    if (item.Key == eventName)
                    {
                        ParseCommands(sa, set, item.Key, item.Value, x, y);
                    }
                }
            }
        }

        /// <summary>
        /// Interprets a script one line at a time, each line as command:value with the value split
        /// on commas. wave lines add a new victim to the wave named by eventName. spawn and spawnl
        /// lines give a start tile and stop range to victims already in that wave whose GroupN
        /// matches, so they must come after the wave lines that create those victims. eg lines add
        /// light controllers to sa. Unknown commands and lines with the wrong field count are
        /// skipped; a field that is not an integer makes int.Parse throw, which ends the whole
        /// parse.
        /// </summary>
        private void ParseCommands(SpriteActor sa, AttributeSet set, string eventName, string text, int x, int y)
        {
            System.IO.StringReader reader = new System.IO.StringReader(text);

            while (reader.Peek() > -1)
            {
                string line = reader.ReadLine();

                string command = null;
                string value = null;

                // Splits at the first colon only, so the value may itself contain colons; without
                // a colon the whole line is the command and value stays null.
                int index = line.IndexOf(':');

                if (index > -1)
                {
                    command = line.Substring(0, index);
                    value = line.Substring(index + 1);
                }
                else
                {
                    command = line;
                }

                if (command != null)
                {
                    

                    // Commands match in any letter case, but values and event names must match
                    // exactly.
                    switch (command.ToLower())
                    {
                        case "spawn":

                                // Format is spawn:group,stopX1,stopX2,offset1,offset2. For
                                // example, spawn:3,10,14,0,8 gives every group-3 victim in the
                                // wave a tile starting at x,y, with stop tiles 10 and 14 and X
                                // offsets 0 and 8.
                                string[] values = value.Split(',');

                                if (values.Length != 5)
                                {
                                    break;
                                }

                                WaveVictimTile victimTile = new WaveVictimTile();

                                // The start is the position the script was read at: a cell index
                                // for tile-map scripts, pixel coordinates for Wave1-layer sprites,
                                // and 0,0 for scene scripts.
                                victimTile.VictimStartTileX = x;
                                victimTile.VictimStartTileY = y;

                                victimTile.VictimStopTileX1 = int.Parse(values[1]);
                                victimTile.VictimStopTileX2 = int.Parse(values[2]);

                                victimTile.VictimStopTileX1Offset = int.Parse(values[3]);
                                victimTile.VictimStopTileX2Offset = int.Parse(values[4]);

                                // Plain spawn sets no vertical offsets; spawnl is the form that
                                // sets them.
                                victimTile.VictimStopTileY1Offset = 0;
                                victimTile.VictimStopTileY2Offset = 0;

                                // Group number a victim must have to receive this tile.
                                int vg = int.Parse(values[0]);

                                // One WaveVictimTile object is shared by every matching victim,
                                // and a later spawn line for the same group in the same wave
                                // replaces it. Event names other than the six listed change
                                // nothing.
                                switch (eventName)
                                {
                                    case "Wave1s":
                                        // Wave1 names index 0 and Wave2 names index 1 of the
                                        // start, middle and end wave lists.
                                        for (int i = 0; i < vc.StartWaves[0].WaveVictims.Count; i++)
                                        {
                                            if (vc.StartWaves[0].WaveVictims[i].GroupN == vg)
                                            {
                                                vc.StartWaves[0].WaveVictims[i].VictimTile = victimTile;
                                            }
                                        }
                                        break;
                                    case "Wave1":
                                        for (int i = 0; i < vc.MiddleWaves[0].WaveVictims.Count; i++)
                                        {
                                            if (vc.MiddleWaves[0].WaveVictims[i].GroupN == vg)
                                            {
                                                vc.MiddleWaves[0].WaveVictims[i].VictimTile = victimTile;
                                            }
                                        }
                                        break;
                                    case "Wave1e":
                                        for (int i = 0; i < vc.EndWaves[0].WaveVictims.Count; i++)
                                        {
                                            if (vc.EndWaves[0].WaveVictims[i].GroupN == vg)
                                            {
                                                vc.EndWaves[0].WaveVictims[i].VictimTile = victimTile;
                                            }
                                        }
                                        break;
                                    case "Wave2s":
                                        for (int i = 0; i < vc.StartWaves[1].WaveVictims.Count; i++)
                                        {
                                            if (vc.StartWaves[1].WaveVictims[i].GroupN == vg)
                                            {
                                                vc.StartWaves[1].WaveVictims[i].VictimTile = victimTile;
                                            }
                                        }
                                        break;
                                    case "Wave2":
                                        for (int i = 0; i < vc.MiddleWaves[1].WaveVictims.Count; i++)
                                        {
                                            if (vc.MiddleWaves[1].WaveVictims[i].GroupN == vg)
                                            {
                                                vc.MiddleWaves[1].WaveVictims[i].VictimTile = victimTile;
                                            }
                                        }
                                        break;
                                    case "Wave2e":
                                        for (int i = 0; i < vc.EndWaves[1].WaveVictims.Count; i++)
                                        {
                                            if (vc.EndWaves[1].WaveVictims[i].GroupN == vg)
                                            {
                                                vc.EndWaves[1].WaveVictims[i].VictimTile = victimTile;
                                            }
                                        }
                                        break;
                                }
                                break;


                        case "spawnl":


                            // Format is spawnl:group,stopX1,stopX2,startX,endX,startY,endY. Both X
                            // offsets come before the Y offsets in the field order.
                            string[] valuesl = value.Split(',');

                            if (valuesl.Length != 7)
                            {
                                break;
                            }
                                WaveVictimTile victimTilel = new WaveVictimTile();



                                int o_sx = int.Parse(valuesl[3]);
                                int o_sy = int.Parse(valuesl[5]);
                                int o_ex = int.Parse(valuesl[4]);
                                int o_ey = int.Parse(valuesl[6]);

                                int og_x = x;
                                int og_y = y;
                                int tile_x = x;
                                int tile_y = y;

                                // A start X offset of 100 or more switches to offsets taken from
                                // the pixel position. x and y are split into a 32-pixel tile and
                                // the pixel inside it, and all four offsets become that in-tile
                                // pixel plus 100, or plus 200 when the start X offset is 200 or
                                // more. The other given offsets are then ignored. For x=70, y=45
                                // and startX 150, the tile is 2,1 and the offsets are X 106 and Y
                                // 113; with startX 250 they are 206 and 213.
                                if (o_sx > 99)
                                {
                                    
                                    // The tile goes to tile_x and tile_y, so x and y keep the pixels
                                    // for any later line of the same script.
                                    tile_x = x / 32;
                                    tile_y = y / 32;

                                    // Integer division truncates toward zero, so a negative
                                    // coordinate can give a negative in-tile pixel.
                                    og_x = og_x - (tile_x * 32);
                                    og_y = og_y - (tile_y * 32);

                                    if (o_sx > 199)
                                    {

                                        o_sx = og_x + 200;
                                        o_sy = og_y + 200;

                                        o_ex = og_x + 200;
                                        o_ey = og_y + 200;

                                    }
                                    else
                                    {

                                        o_sx = og_x + 100;
                                        o_sy = og_y + 100;

                                        o_ex = og_x + 100;
                                        o_ey = og_y + 100;


                                    }
                                }
                                

                                

                                // When the start X offset is 99 or less, the start stays at x,y
                                // unchanged and all four offsets are used as given.
                                victimTilel.VictimStartTileX = tile_x;
                                victimTilel.VictimStartTileY = tile_y;

                                victimTilel.VictimStopTileX1 = int.Parse(valuesl[1]);
                                victimTilel.VictimStopTileX2 = int.Parse(valuesl[2]);

                                victimTilel.VictimStopTileX1Offset = o_sx;
                                victimTilel.VictimStopTileX2Offset = o_ex;
                                victimTilel.VictimStopTileY1Offset = o_sy;
                                victimTilel.VictimStopTileY2Offset = o_ey;

                                // Matching and sharing work as for spawn, but with this tile.
                                int vg_l = int.Parse(valuesl[0]);

                                switch (eventName)
                                {
                                    case "Wave1s":
                                        for (int i = 0; i < vc.StartWaves[0].WaveVictims.Count; i++)
                                        {
                                            if (vc.StartWaves[0].WaveVictims[i].GroupN == vg_l)
                                            {
                                                vc.StartWaves[0].WaveVictims[i].VictimTile = victimTilel;
                                            }
                                        }
                                        break;
                                    case "Wave1":
                                        for (int i = 0; i < vc.MiddleWaves[0].WaveVictims.Count; i++)
                                        {
                                            if (vc.MiddleWaves[0].WaveVictims[i].GroupN == vg_l)
                                            {
                                                vc.MiddleWaves[0].WaveVictims[i].VictimTile = victimTilel;
                                            }
                                        }
                                        break;
                                    case "Wave1e":
                                        for (int i = 0; i < vc.EndWaves[0].WaveVictims.Count; i++)
                                        {
                                            if (vc.EndWaves[0].WaveVictims[i].GroupN == vg_l)
                                            {
                                                vc.EndWaves[0].WaveVictims[i].VictimTile = victimTilel;
                                            }
                                        }
                                        break;
                                    case "Wave2s":
                                        for (int i = 0; i < vc.StartWaves[1].WaveVictims.Count; i++)
                                        {
                                            if (vc.StartWaves[1].WaveVictims[i].GroupN == vg_l)
                                            {
                                                vc.StartWaves[1].WaveVictims[i].VictimTile = victimTilel;
                                            }
                                        }
                                        break;
                                    case "Wave2":
                                        for (int i = 0; i < vc.MiddleWaves[1].WaveVictims.Count; i++)
                                        {
                                            if (vc.MiddleWaves[1].WaveVictims[i].GroupN == vg_l)
                                            {
                                                vc.MiddleWaves[1].WaveVictims[i].VictimTile = victimTilel;
                                            }
                                        }
                                        break;
                                    case "Wave2e":
                                        for (int i = 0; i < vc.EndWaves[1].WaveVictims.Count; i++)
                                        {
                                            if (vc.EndWaves[1].WaveVictims[i].GroupN == vg_l)
                                            {
                                                vc.EndWaves[1].WaveVictims[i].VictimTile = victimTilel;
                                            }
                                        }
                                        break;
                                }
                                break;

                        case "wave":

                            // Format is
                            // wave:type,groupN,countMin,countMax,group,intervalMin,intervalMax,groupIntervalMin,groupIntervalMax,speech;
                            // each line creates a new WaveVictim.
                            string[] values_wave = value.Split(',');

                            if (values_wave.Length != 10)
                            {
                                break;
                            }

                            WaveVictim vic_wave = new WaveVictim();

                            // Type names are compared exactly, in lower case; a name not listed
                            // leaves VictimType at its default value.
                            if (values_wave[0] == "police")
                            {
                                vic_wave.VictimType = VictimType.Police;
                            }

                            if (values_wave[0] == "sniper")
                            {
                                vic_wave.VictimType = VictimType.Sniper;
                            }

                            if (values_wave[0] == "oldlady")
                            {
                                vic_wave.VictimType = VictimType.OldLady;
                            }

                            if (values_wave[0] == "businessman")
                            {
                                vic_wave.VictimType = VictimType.BusinessMan;
                            }

                            if (values_wave[0] == "infodeskman")
                            {
                                vic_wave.VictimType = VictimType.InfodeskMan;
                            }

                            if (values_wave[0] == "discopeople1")
                            {
                                vic_wave.VictimType = VictimType.DiscoPeople1;
                            }

                            if (values_wave[0] == "discopeople2")
                            {
                                vic_wave.VictimType = VictimType.DiscoPeople2;
                            }

                            if (values_wave[0] == "discopeople3")
                            {
                                vic_wave.VictimType = VictimType.DiscoPeople3;
                            }

                            if (values_wave[0] == "discopeople4")
                            {
                                vic_wave.VictimType = VictimType.DiscoPeople4;
                            }

                            if (values_wave[0] == "discopeople5")
                            {
                                vic_wave.VictimType = VictimType.DiscoPeople5;
                            }

                            if (values_wave[0] == "discopeople6")
                            {
                                vic_wave.VictimType = VictimType.DiscoPeople6;
                            }

                            if (values_wave[0] == "barcustomer1")
                            {
                                vic_wave.VictimType = VictimType.BarCustomer1;
                            }

                            if (values_wave[0] == "barcustomer2")
                            {
                                vic_wave.VictimType = VictimType.BarCustomer2;
                            }

                            if (values_wave[0] == "barcustomer3")
                            {
                                vic_wave.VictimType = VictimType.BarCustomer3;
                            }

                            if (values_wave[0] == "barcustomer4")
                            {
                                vic_wave.VictimType = VictimType.BarCustomer4;
                            }

                            if (values_wave[0] == "fatass1")
                            {
                                vic_wave.VictimType = VictimType.FatAss1;
                            }

                            if (values_wave[0] == "wanker1")
                            {
                                vic_wave.VictimType = VictimType.Wanker1;
                            }

                            if (values_wave[0] == "porter1")
                            {
                                vic_wave.VictimType = VictimType.Porter1;
                            }

                            if (values_wave[0] == "teaser1")
                            {
                                vic_wave.VictimType = VictimType.Teaser1;
                            }

                            if (values_wave[0] == "producer")
                            {
                                vic_wave.VictimType = VictimType.Producer;
                            }

                            if (values_wave[0] == "pamelaandleroy")
                            {
                                vic_wave.VictimType = VictimType.PamelaAndLeroy;
                            }

                            if (values_wave[0] == "cameraman")
                            {
                                vic_wave.VictimType = VictimType.CameraMan;
                            }

                            // GroupN is the number that spawn and spawnl lines match on.
                            vic_wave.GroupN = int.Parse(values_wave[1]);

                            // The victim count is drawn at random once, when the script is parsed,
                            // from the third and fourth fields.
                            vic_wave.HowManyMax = Kitae.Mathematics.Random.Next(int.Parse(values_wave[2]), int.Parse(values_wave[3]));

                            vic_wave.Group = int.Parse(values_wave[4]);
                            vic_wave.IntervalMin = int.Parse(values_wave[5]);
                            vic_wave.IntervalMax = int.Parse(values_wave[6]);
                            vic_wave.GroupIntervalMin = int.Parse(values_wave[7]);
                            vic_wave.GroupIntervalMax = int.Parse(values_wave[8]);

                            WaveVictimSpeech speech = new WaveVictimSpeech();
                            // The speech setting is an integer flag taken from the tenth field.
                            speech.VictimSpeechEnabled = int.Parse(values_wave[9]);

                            vic_wave.VictimSpeech = speech;

                            // Wave numbers here are 1 and 2; an event name not listed drops the
                            // victim.
                            switch (eventName)
                            {
                                case "Wave1s":
                                    vc.AddVictimToStartWave(1, vic_wave);
                                    break;
                                case "Wave1":
                                    vc.AddVictimToMiddleWave(1, vic_wave);
                                    break;
                                case "Wave1e":
                                    vc.AddVictimToEndWave(1, vic_wave);
                                    break;
                                case "Wave2s":
                                    vc.AddVictimToStartWave(2, vic_wave);
                                    break;
                                case "Wave2":
                                    vc.AddVictimToMiddleWave(2, vic_wave);
                                    break;
                                case "Wave2e":
                                    vc.AddVictimToEndWave(2, vic_wave);
                                    break;
                            }
                            break;

                        case "eg":
                            // Format is eg:name,arg. Exactly two fields are required, though the
                            // second is not read; the controller is added to sa, the light sprite
                            // that Load passes.
                            string[] values_controller = value.Split(',');
                            

                            if (values_controller.Length == 2)
                            {
                                if (values_controller[0] == "FlickeryLight")
                                {
                                    sa.Controllers.Add(new FlickeryLights());
                                }

                                if (values_controller[0] == "BeatSyncLight")
                                {
                                    sa.Controllers.Add(new BeatSyncLights());
                                }
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Order matters here. vc must exist before any script is parsed, the scene's wave scripts
        /// must run before the per-cell and per-sprite spawn scripts, and the camera location must
        /// be stored before any zoom.
        /// </summary>
        public override void Load()
        {
            base.Load();

            // The blur starts off; Update turns it on while the headshot effect is active.
            headshoteff.Amount = 0.001f;
            headshoteff.Enabled = false;
            Effects.Insert(0, headshoteff);

            showmap = false;

            VictimsLive = 0;

            // Captured before any zoom changes the camera, so zoom-outs can return here.
            defaultCameraLocation = Cameras[0].Location;

            game = Game as Game;


            // Ticker comes from a sibling scene under the parent, not from this scene.
            Ticker = Parent.Scenes["HudTicker"] as HudTickerScene;

            scanlines = game.Modules["DamageCore"].Scenes["Scanlines"];


            var noiseActor = scanlines.Layers["Noise"].Actors["noise"];

            // The noise stays hidden until Update sees a noise effect above 1.
            noiseActor.Visible = false;

            vc = new VictimGenerator(game);

            DamageInitialize();

            var lightLayer = this["Light"];
            var backgroundLayer = this["Background"];

            // Every cell of every tile map in Background may hold wave scripts; the x and y passed
            // on are cell indices, not pixels.
            foreach (Actor a in backgroundLayer.Actors)
            {
                if (a is TileMapActor)
                {
                    TileMapActor ta = a as TileMapActor;
                    for (int y = 0; y < ta.MapSize.Height; y++)
                    {
                        for (int x = 0; x < ta.MapSize.Width; x++)
                        {
                            AttributeSet set = ta.Map[x, y].Attributes;

                            ParseAttributeScript(null, set, "Wave1s", x, y);
                            ParseAttributeScript(null, set, "Wave1", x, y);
                            ParseAttributeScript(null, set, "Wave2s", x, y);
                            ParseAttributeScript(null, set, "Wave2", x, y);
                            
                        }
                    }
                }
            }

            // Sprites on a Wave1 layer pass their pixel position, truncated to int, as the spawn
            // start; spawnl can split that into a tile and an in-tile offset.
            var wave1Layer = this["Wave1"];

            if (wave1Layer != null)
            {
                foreach (Actor a in wave1Layer.Actors)
                {
                    if (a is SpriteActor)
                    {
                        SpriteActor sa = a as SpriteActor;

                        AttributeSet set = sa.Attributes;

                        int x = (int)sa.X;
                        int y = (int)sa.Y;

                        ParseAttributeScript(null, set, "Wave1s", x, y);
                        ParseAttributeScript(null, set, "Wave1", x, y);
                        ParseAttributeScript(null, set, "Wave2s", x, y);
                        ParseAttributeScript(null, set, "Wave2", x, y);
                    }
                }
            }

            // Light sprites pass themselves, so eg lines in their Controllers script can attach
            // controllers to them.
            if (lightLayer != null)
            {
                foreach (Actor a in lightLayer.Actors)
                {
                    if (a is SpriteActor)
                    {
                        SpriteActor sa = a as SpriteActor;
                        AttributeSet set = sa.Attributes;
                        ParseAttributeScript(sa, set, "Controllers", 0, 0);
                    }
                }
            }
        }

        #endregion

#region Public Methods

        /// <summary>
        /// When showmap is set, this clears it, puts the scanlines sprite back to frame 0 and hides
        /// the overlay. Otherwise it shows the overlay with frame 1 and leaves showmap as it is.
        /// </summary>
        public void ShowMap()
        {
            if (showmap)
            {
                showmap = false;

                (scanlines.Layers["Scanlines"].Actors["Scanlines"] as SpriteActor).FrameIndex = 0;

                scanlines.Visible = false;
            }
            else
            {
                (scanlines.Layers["Scanlines"].Actors["Scanlines"] as SpriteActor).FrameIndex = 1;

                scanlines.Visible = true;
            }
        }

        /// <summary>
        /// Does nothing while a zoom is in progress. The target Y moves up by 4 for each 32-pixel
        /// row Mike is down: at Mike Y 320 it is 384 - 40 + 16 = 360, with X fixed at 608.
        /// </summary>
        public void ZoomToMike()
        {
            if (!zoomingIn && !zoomingOut)
            {
                roomOffset.X = 608f;
                roomOffset.Y = 384f - ((game.mike.Sprite.Location.Y / 32f) * 4f) + 16f;

                // When not zoomed on Mike, both cameras are set at zoomCurrent 1, the end of each
                // range. They therefore jump to roomOffset at totalZoom at once, and the scanlines
                // are shown fully opaque.
                if (!zoomedOnMike)
                {
                    zoomCurrent = 1.0f;
                    zoomingIn = false;

                    scanlines.Color = new Color(255, 255, 255, 255);
                    scanlines.Visible = true;

                    scanlines.Layers["Scanlines"].Visible = true;

                    zoomRange.Start = Vector2.One;
                    zoomRange.End = totalZoom;

                    zoomLocationRange.Start = defaultCameraLocation;
                    zoomLocationRange.End = roomOffset;

                    // camera
                    Cameras[0].Location = zoomLocationRange.Interpolate(zoomCurrent);
                    Cameras[0].Scale = zoomRange.Interpolate(zoomCurrent);

                    // rain
                    rain.Cameras[0].Location = zoomLocationRange.Interpolate(zoomCurrent);
                    rain.Cameras[0].Scale = zoomRange.Interpolate(zoomCurrent);
                }
                else
                {
                    // Otherwise this starts a zoom-out, with scale running from totalZoom back to
                    // 1 at the default location. Only the rain camera is set here, at the start of
                    // that range.
                    scanlines.Layers["Scanlines"].Visible = false;

                    zoomCurrent = 0.0f;
                    zoomingOut = true;

                    zoomRange.Start = totalZoom;
                    zoomRange.End = Vector2.One;

                    zoomLocationRange.Start = defaultCameraLocation;
                    zoomLocationRange.End = defaultCameraLocation;

                    // rain
                    rain.Cameras[0].Location = zoomLocationRange.Interpolate(zoomCurrent);
                    rain.Cameras[0].Scale = zoomRange.Interpolate(zoomCurrent);
                }
            }
        }

        /// <summary>
        /// Starts a zoom-out that keeps scale at 1 and the location at defaultCameraLocation,
        /// snapping the rain camera there. The zoomingOut flag it sets blocks both zoom methods
        /// while it is true.
        /// </summary>
        public void ZoomOutMike()
        {
            if (!zoomingIn && !zoomingOut)
            {
                scanlines.Layers["Scanlines"].Visible = false;

                zoomCurrent = 0.0f;
                zoomingOut = true;

                zoomRange.Start = Vector2.One;
                zoomRange.End = Vector2.One;

                zoomLocationRange.Start = defaultCameraLocation;
                zoomLocationRange.End = defaultCameraLocation;

                // rain
                rain.Cameras[0].Location = zoomLocationRange.Interpolate(zoomCurrent);
                rain.Cameras[0].Scale = zoomRange.Interpolate(zoomCurrent);

                
            }

            // Runs even when a zoom is in progress, so the scanlines layer is hidden whenever this
            // returns.
            scanlines.Layers["Scanlines"].Visible = false;
        }

        /// <summary>
        /// Fetches the rain scene before anything uses it; Stop and the zoom methods rely on rain
        /// having been set here.
        /// </summary>
        public override void Start()
        {
            base.Start();

            rain = game.Modules["DamageCore"].Scenes["Rain"] as RainScene;

            EnsureAttributes();

            // A raining scene resets the rain camera to the default location and scale 1, as
            // ZoomOutMike does, but without its in-progress check.
            if (Attributes.Get<bool>("IsRaining", false))
            {
                scanlines.Layers["Scanlines"].Visible = false;

                zoomCurrent = 0.0f;
                zoomingOut = true;

                zoomRange.Start = Vector2.One;
                zoomRange.End = Vector2.One;

                zoomLocationRange.Start = defaultCameraLocation;
                zoomLocationRange.End = defaultCameraLocation;

                // rain
                rain.Cameras[0].Location = zoomLocationRange.Interpolate(zoomCurrent);
                rain.Cameras[0].Scale = zoomRange.Interpolate(zoomCurrent);
            }

            // First-start block: activates the rain scene with its actor off, reads the street and
            // rain flags, and runs the game's Initialize script from this scene's attributes.
            if (isFirstStart)
            {
                rain.Activate();
                var rainActor = rain.Layers["Rain"].Actors["Rain"];
                // The rain actor starts off and is switched on below only when isRaining is true.
                rainActor.Enabled = false;

                EnsureAttributes();

                zoomStreet = Attributes.Get<bool>("IsRaining", false);

                if (game.Settings.WeatherEffects)
                {
                    //Only activate rain if its enabled.
                    isRaining = Attributes.Get<bool>("IsRaining", false);
                }

                game.ParseAttributeScript(this.Attributes, "Initialize", null, Point.Zero, null);
            }

            // A raining scene turns the rain and its sound on; any other scene turns them off.
            rain.Layers["Rain"].Actors["Rain"].Enabled = isRaining;
            if (isRaining)
            {
                rain.rainSoundInstance.Play();
            }
            else
            {
                rain.rainSoundInstance.Stop();
            }
        }

        /// <summary>
        /// Hides the rain scene's two speech balloons and stops their timers. It then clears
        /// isFirstStart, so later Start calls skip the first-start work.
        /// </summary>
        public override void Stop()
        {
            base.Stop();

            var textBalloon = rain.Layers["BalloonText"].Actors["Text"] as TextActor;
            textBalloon.Visible = false;


            rain.Layers["Balloon"].Visible = false;

            rain.balloon = false;

            // stop any timers
            rain.balloonTimer.Stop();


            
           var textBalloonMike = rain.Layers["MikeBalloonText"].Actors["Text"] as TextActor;
            textBalloonMike.Visible = false;


            rain.Layers["MikeBalloon"].Visible = false;

            rain.mikeballoon = false;

            // stop any timers
            rain.mikeBalloonTimer.Stop();

            isFirstStart = false;
        }

        /// <summary>
        /// Counts the victim, keeps it for per-frame updates, and places it on this scene with the
        /// given location and offset; returns the same victim it was given.
        /// </summary>
        public VictimActor AddVictim(VictimActor victim, Point location, Point offset)
        {
            VictimsLive++;

            Victims.Add(victim);

            victim.PlaceOnScene(this, location, offset);

            return victim;
        }

        /// <summary>
        /// Steps victims and the ticker-driven effects before base.Update, so the scene update sees
        /// this frame's effect settings.
        /// </summary>
        public override void Update(UpdateState state)
        {
            // Count is read again on each pass, so victims added during a victim's update are also
            // updated this frame.
            for (int i = 0; i < Victims.Count; i++)
            {
                Victims[i].Update(state);
            }

            // While a headshot is active, the blur is the ticker value plus headblur. headblur
            // moves 0.00001 per frame: up until it passes 0.001, about 100 frames, then down until
            // it is below 0.00001.
            if (game.mike.Ticker.headshoteffect > 0.0001f)
            {
                headshoteff.Amount = game.mike.Ticker.headshoteffect + headblur;
                headshoteff.Enabled = true;

                if (headblurdir)
                {
                    headblur += 0.000010f;

                    if (headblur > 0.001f)
                    {
                        headblurdir = false;
                    }
                }
                else
                {
                    headblur -= 0.000010f;

                    if (headblur < 0.000010f)
                    {
                        headblurdir = true;
                    }
                }




            }
            else
            {
                // Resets the swing so the next headshot starts from zero extra blur, rising.
                headshoteff.Enabled = false;
                headblur = 0.0f;
                timing = 0;
                headblurdir = true;
            }

            // Noise shows only above 1, with the noise layer's alpha taken from the ticker value.
            if (game.mike.Ticker.noiseeffect > 1)
            {
                var noiseColor = new Color(255, 255, 255, game.mike.Ticker.noiseeffect);

                var noiseLayer = scanlines.Layers["Noise"];
                noiseLayer.Color = noiseColor;

                var noiseActor = noiseLayer.Actors["noise"];

                noiseActor.Visible = true;
            }
            else
            {
                var noiseLayer = scanlines.Layers["Noise"];
                var noiseActor = noiseLayer.Actors["noise"];

                noiseActor.Visible = false;
            }

            // Slows the world and speeds Mike to match: at 0.5 the game runs at 0.5 and Mike at
            // 2.5. Neither this branch nor the next writes the speeds back when the effects drop
            // to the threshold, so the last values written stay in place.
            if (game.mike.Ticker.slowworldeffect > 0.0001f)
            {
                Game.Project.GameSpeed = 1.0f - game.mike.Ticker.slowworldeffect;
                game.mike.Sprite.Speed = 1.0f + (game.mike.Ticker.slowworldeffect * 3.0f);
            }

            // With both effects active, Mike's speed multiplies the slow effect by 4 and adds the
            // fast effect: slow 0.5 and fast 0.3 give 1 + 2 + 0.3 = 3.3, overwriting the value set
            // above.
            if (game.mike.Ticker.fastmikeeffect > 0.0001f)
            {
                if (game.mike.Ticker.slowworldeffect > 0.0001f)
                {
                    game.mike.Sprite.Speed = 1.0f + (game.mike.Ticker.slowworldeffect * 4.0f) + (game.mike.Ticker.fastmikeeffect);
                }
                else
                {
                    game.mike.Sprite.Speed = 1.0f + (game.mike.Ticker.fastmikeeffect);
                }
            }

            base.Update(state);
        }

#endregion
    }
}
