/*
 * Runs the game's startup, frame loop and tile scripts. LoadContent checks the launcher's IdName
 * and Serial to set validser, then sets the resolution and window mode and creates the
 * transitions. It then loads the menu module and either the intro warning screen or the world
 * through SetupGameStart, and finally starts every animated sprite. Each frame Mike is updated
 * before the engine, and Draw may add an enlarged crop of the final frame. ParseAttributeScript
 * runs per-tile text commands that change Mike's speech, cash, items, HUD icons, door tiles or
 * scene. The goto command stores its target in fields that Scene_FadeComplete reads once the old
 * scene has faded out.
 */
using Kitae;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Kitae.Collisions;
using Kitae.Animations;
using System.Management;
using Kitae.Transitions;
using System.IO;
using System.Drawing.Imaging;
using Microsoft.Xna.Framework.Graphics;

namespace Damage
{
    /// <summary>
    /// Holds game-wide state: the player, the HUD lookups, the transition objects and the overlay
    /// offsets that Draw reads on every frame.
    /// </summary>
    public class Game : KitaeGame
    {
        /// <summary>
        /// Set in LoadContent and left false when IdName is null or not exactly 8 characters long.
        /// It becomes true only when the digit cross-check passes and the checksum digit matches.
        /// </summary>
        public bool validser;

        public bool likewindow;

        private bool straightToGame;

        /// <summary>
        /// The world modules that SetupGameStart loads in this order, before DamageCore and
        /// MikeCore. The list is static, so every Game instance shares it, and a change only takes
        /// effect if made before SetupGameStart runs.
        /// </summary>
        public static List<string> ModulesToLoad = new List<string>() { "00_Interior", "01_Area", "02_SlumAndWarehouse", "03_PurchaseRegion", "04_ShoppingCentreAndBridge", "05_ManufacturingArea", "06_ParkAndPort", "07_Interior2", "08_Sewage" };

        /// <summary>
        /// Holds the held drug item found or created by the most recent drug command. Each pickup
        /// in that command adds its ammo to this item.
        /// </summary>
        private Item drugItem;

        /// <summary>
        /// The player character. It stays null until SetupGameStart builds it, and UpdateCharacters
        /// skips updating while it is null. The script handlers read this field, not their own mike
        /// argument.
        /// </summary>
        public Mike mike;

        /// <summary>
        /// When true, Draw copies a small part of the finished frame onto the screen at three times
        /// its size.
        /// </summary>
        public bool tvmonitoron;

        /// <summary>
        /// Added to the X of the source rectangle that Draw crops from the final frame, which moves
        /// the overlay's view sideways.
        /// </summary>
        public int cameraxoffset;

        /// <summary>
        /// Added to the Y of that same source rectangle.
        /// </summary>
        public int camerayoffset;

        /// <summary>
        /// Subtracted from the overlay's screen X. LoadContent sets it to 320 in windowed mode and
        /// in fullscreen at width 1280; other fullscreen widths keep 0.
        /// </summary>
        public int monx = 0;

        /// <summary>
        /// Subtracted from the overlay's screen Y: 220 when windowed, 80 in fullscreen at width
        /// 1280, otherwise 0. Windowed, the overlay is drawn at (896-320, 646-220) = (576, 426).
        /// </summary>
        public int mony = 0;

        /// <summary>
        /// A 960 by 544 render target created near the end of LoadContent, after the project
        /// resolution has been applied.
        /// </summary>
        public RenderTargetActor deadBodiesActor;

        public SpriteActor deadbody;

        /// <summary>
        /// This and the three transitions below are built in LoadContent after ApplyChanges, so
        /// each one is created at the screen settings already in force.
        /// </summary>
        public Kitae.Transitions.TransitionBuffer transitionBuffer;

        public Kitae.Transitions.RadialBlurTransition radialBlurTransition;

        public Kitae.Transitions.SaturateTransition saturateTransition;

        public Kitae.Transitions.BloodTransition bloodTransition;

        /// <summary>
        /// Picks the pad that MainPad returns and the pad that the Mike in SetupGameStart is
        /// created with.
        /// </summary>
        public PlayerIndex activePad;

        /// <summary>
        /// Backing store for Settings. It must be assigned before LoadContent runs, because
        /// LoadContent reads it without a null check.
        /// </summary>
        private LauncherSettings memberSettings;

        /// <summary>
        /// Written by the goto command and read by Scene_FadeComplete to pick where Mike enters and
        /// which command he starts with.
        /// </summary>
        private ExitMotion locateMotion;

        /// <summary>
        /// Tile position given by goto. Scene_FadeComplete may shift it one tile left or right
        /// before placing Mike.
        /// </summary>
        private Microsoft.Xna.Framework.Point locatePlace;

        private string locateFacing;

        /// <summary>
        /// Target scene of a pending goto, found by name. It is null if no BaseWorldScene has that
        /// name.
        /// </summary>
        private BaseWorldScene movingToScene;

        /// <summary>
        /// Fade length used for goto transitions and for the start scene. The HUD fades in
        /// SetupGameStart use their own literal 500.
        /// </summary>
        public int sceneFadeMilliseconds = 500;

        public int TopPadding = 30;

        /// <summary>
        /// Builds a check digit for a digit string and returns the string with that digit appended.
        /// It walks from the last character to the first, multiplying the digit values by the
        /// weights 7, 3, 1 in turn and keeping the running total modulo 10. For "1234567", the
        /// total after each step runs 9, 7, 2, 0, 9, 1, 8, so the digit is 10-8=2 and the result is
        /// "12345672".
        /// </summary>
        private string calculate_chksum(string s)
        {
            int num = s.Length;
            int weight = 7;
            int total = 0;
            while (num > 0)
            {
                // Reads from the right end, so the last character always gets weight 7 whatever
                // the string's length.
                char ch = s[num - 1];
                // Each character is treated as a digit by subtracting '0'. A '5' adds 5 times the
                // current weight.
                total += weight * (ch - '0');
                // Cycles the weight through 7, 3, 1 and back to 7 on every character.
                switch (weight)
                {
                    case 7:
                        weight = 3;
                        break;

                    case 3:
                        weight = 1;
                        break;

                    case 1:
                        weight = 7;
                        break;
                }
                // Reducing after each step keeps the total to one digit between steps.
                total %= 10;
                num--;
            }
            // Turns the remainder into the amount needed to reach the next multiple of 10. A
            // remainder of 0 gives 10, which the branch below writes as "0", so the result always
            // gains exactly one character.
            total = 10 - total;
            if (total != 10)
            {
                return (s + total.ToString());
            }
            return (s + "0");
        }

        /// <summary>
        /// Only sets the content root. Settings is not set here, so whoever creates the game must
        /// assign it before the engine calls LoadContent.
        /// </summary>
        public Game()
        {
            base.Content.RootDirectory = "Content";
        }

        public LauncherSettings Settings
        {
            get
            {
                return this.memberSettings;
            }
            set
            {
                this.memberSettings = value;
            }
        }

        /// <summary>
        /// Returns the pad chosen by activePad from the engine's pad collection, so changing
        /// activePad changes which pad this returns.
        /// </summary>
        public Kitae.Pad MainPad
        {
            get
            {
                return base.Pads[this.activePad];
            }
        }

        /// <summary>
        /// Looks up the HUD ticker scene in the DamageCore module on every access. DamageCore is
        /// loaded in SetupGameStart, so this lookup is meant for use after that. The as cast gives
        /// null if the scene is not a HudTickerScene.
        /// </summary>
        public HudTickerScene Ticker
        {
            get
            {
                return base.Modules["DamageCore"].Scenes["HudTicker"] as HudTickerScene;
            }
        }

        /// <summary>
        /// Same lookup as Ticker but for the HudCounter scene. It has the same dependency on
        /// DamageCore having been loaded.
        /// </summary>
        public HudCounterScene Counter
        {
            get
            {
                return base.Modules["DamageCore"].Scenes["HudCounter"] as HudCounterScene;
            }
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Sets up the display, licence flag, transitions and first scene in a fixed order. The
        /// resolution is applied before the transitions are built, modules are loaded before actors
        /// are started, and the world path replaces the render resolution that was set here.
        /// </summary>
        protected override void LoadContent()
        {
            base.LoadContent();
            // Menu and intro render at 1280x720. SetupGameStart later switches the render size to
            // 960x540 when the world loads.
            base.Project.RenderResolution = new Kitae.Size(1280, 720);

            // The licence check runs only for an 8-character IdName. Any other length, or null,
            // leaves validser false.
            if (Settings.IdName != null && Settings.IdName.Length == 8)
            {
                int cc = 0;
                // Takes the single characters at index 3 and 6 of IdName. TryParse leaves the
                // value 0 when the character is not a digit.
                int.TryParse(Settings.IdName.Substring(3, 1), out cc);
                int ee = 0;
                int.TryParse(Settings.IdName.Substring(6, 1), out ee);

                int gg = Settings.Serial;
                int nn = 0;
                // Takes the digits at index 1 and 6 of the serial's decimal text. A serial with
                // fewer than 7 characters makes Substring throw ArgumentOutOfRangeException.
                int.TryParse(gg.ToString().Substring(1, 1), out nn);

                int oo = 0;
                int.TryParse(Settings.Serial.ToString().Substring(6, 1), out oo);

                // Lowers each IdName digit by one, wrapping 0 round to 9 in the lines below. An
                // IdName digit '0' therefore has to be matched by a serial digit 9.
                cc--;
                ee--;

                if (cc == -1) cc = 9;
                if (ee == -1) ee = 9;

                // Cross-matches the two numbers: IdName[3] minus one must equal serial digit 6,
                // and IdName[6] minus one must equal serial digit 1. IdName "12345672" with Serial
                // 1600003 gives cc=3 and oo=3, ee=6 and nn=6, so the check passes.
                if (cc == oo && ee == nn)
                {
                    validser = true;
                }

                // Recomputes the check digit from IdName's first seven characters. For "12345672"
                // that gives "12345672", whose last digit matches, so validser stays true.
                string chk = calculate_chksum(Settings.IdName.Substring(0, 7));

                // A wrong eighth character clears validser even when the cross-match passed. The
                // checksum can only lower the result, never raise it.
                if (chk.Substring(7, 1) != Settings.IdName.Substring(7, 1))
                {
                    validser = false;
                }
            }

            // Windowed mode shows the 1280x720 render at the same size, so the overlay offsets
            // suit a window of that size.
            if (Settings.WindowMode == true)
            {
                base.Project.ScreenResolution = base.Project.RenderResolution;
                this.monx = 320;
                this.mony = 220;
                base.Project.FullScreen = false;
            }
            else
            {
                // Fullscreen uses the launcher's width and height. Only a width of exactly 1280
                // moves the overlay; other widths leave monx and mony at 0.
                if (Settings.Width == 1280)
                {
                    this.monx = 320;
                    this.mony = 80;
                }
                base.Project.ScreenResolution = new Kitae.Size(Settings.Width, Settings.Height);
                base.Project.FullScreen = true;
            }
            // Commits the resolution and fullscreen choice before anything that depends on the
            // screen, such as the transitions below, is created.
            base.Project.ApplyChanges();

            this.transitionBuffer = new Kitae.Transitions.TransitionBuffer(this);
            this.radialBlurTransition = new Kitae.Transitions.RadialBlurTransition(this);
            this.saturateTransition = new Kitae.Transitions.SaturateTransition(this);
            this.bloodTransition = new Kitae.Transitions.BloodTransition(this);

            // The menu module is loaded on both start paths.
            base.Modules.Load("DamageMenu");

            // A start from the beginning shows the intro's warning screen first. Any other start
            // goes straight into the world through SetupGameStart, with its HUD and Mike.
            if (Settings.IsStartingAtBeginning() == true)
            {
                base.Modules.Load("DamageIntro").Scenes["WarningScreen"].Activate();
            }
            else
            {
                SetupGameStart();
            }

            // Created after the start path has run, so it exists whichever path was taken.
            this.deadBodiesActor = RenderTargetActor.Create(this, 960, 544);

            // Gives all four pads the same thumbstick tolerance of 0.4 on each axis.
            base.Pads[0].ThumbStickTolerance = base.Pads[1].ThumbStickTolerance =
                base.Pads[2].ThumbStickTolerance = base.Pads[3].ThumbStickTolerance =
                new Microsoft.Xna.Framework.Vector2(0.4f, 0.4f);

            // Runs last so that animated sprites in every module loaded above, whether intro or
            // world, start playing.
            StartAllActors(this);
        }

        /// <summary>
        /// Walks every module, scene, layer and actor and calls Play on each AnimatedSpriteActor.
        /// Other actor types are left alone, and modules loaded after this call are not touched.
        /// </summary>
        static void StartAllActors(KitaeGame game)
        {
            foreach (Module m in game.Modules)
            {
                foreach (Scene scene in m.Scenes)
                {
                    foreach (Layer layer in scene.Layers)
                    {
                        foreach (Actor actor in layer.Actors)
                        {
                            if (actor is AnimatedSpriteActor)
                            {
                                (actor as AnimatedSpriteActor).Play();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mike is updated before the engine updates its modules and scenes, so the scenes see
        /// Mike's state for this frame during the same update.
        /// </summary>
        protected override void Update(UpdateState state)
        {
            UpdateCharacters(state);
            base.Update(state);
        }

        /// <summary>
        /// Draws the normal frame first, then optionally the monitor overlay on top, so the overlay
        /// copies what has just been rendered.
        /// </summary>
        protected override void Draw(UpdateState state)
        {
            base.Draw(state);

            if (this.tvmonitoron)
            {
                // Takes the final swap-chain texture of the frame just drawn as the source of the
                // overlay.
                Texture2D tex = base.Renderer.SwapChain.Final.GetTexture();
                base.Renderer.Sprites.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                // Crops a 22 by 17 region starting at (528+cameraxoffset, 338+camerayoffset),
                // scales it by 3 to 66 by 51, and draws it at (896-monx, 646-mony).
                base.Renderer.Sprites.Draw(tex,
                    new Vector2(896 - this.monx, 646 - this.mony),
                    new Rectangle(528 + this.cameraxoffset, 338 + this.camerayoffset, 22, 17),
                    Color.White, 0, Vector2.Zero, new Vector2(3, 3),
                    SpriteEffects.None, 0f);
                base.Renderer.Sprites.End();
            }
        }

        /// <summary>
        /// Runs the script stored under eventName in a tile's attribute set. Each entry whose key
        /// equals eventName exactly is handed to ParseCommands. A null or empty set does nothing.
        /// </summary>
        public void ParseAttributeScript(AttributeSet set, string eventName,
            TileMapActor tiles, Microsoft.Xna.Framework.Point tilePoint, Mike mike)
        {
            if (set != null && set.Count > 0)
            {
                foreach (KeyValuePair<string, string> pair in set)
                {
                    if (pair.Key == eventName)
                    {
                        ParseCommands(pair.Key, pair.Value, tiles, tilePoint, mike);
                    }
                }
            }
        }

        /// <summary>
        /// Runs a multi-line script one line at a time. Each line is a command, optionally followed
        /// by a colon and comma-separated data, and the first data field usually picks the case.
        /// Command names are matched case-insensitively, data fields case-sensitively, and unknown
        /// commands or fields are ignored. Every recognised command reads data, so it needs its
        /// colon.
        /// </summary>
        private void ParseCommands(string eventName, string text, TileMapActor tiles,
            Microsoft.Xna.Framework.Point tilePoint, Mike mike)
        {
            StringReader sr = new StringReader(text);
            // Keeps reading until Peek reports the end of the text. A trailing newline does not
            // add an empty command.
            while (sr.Peek() > -1)
            {
                string cmdLine = sr.ReadLine();
                string command = null;
                string data = null;
                // Splits at the first colon only, so any later colons stay in the data.
                int indexOfDelimiter = cmdLine.IndexOf(':');

                if (indexOfDelimiter > -1)
                {
                    command = cmdLine.Substring(0, indexOfDelimiter);
                    data = cmdLine.Substring(indexOfDelimiter + 1);
                }
                else
                {
                    // A line without a colon becomes a bare command, and data stays null.
                    command = cmdLine;
                }

                if (command != null)
                {
                    switch (command.ToLower())
                    {
                        // Sets Mike's speech from fixed text. The split turns the text into pages,
                        // and speechCount 0 starts from the first. "Next bus is coming in...!3.5
                        // hours." split on '!' gives two pages. Text with no separator character
                        // stays one page.
                        case "write":

                            switch (data.Split(',')[0])
                            {
                                case "stripper":
                                    // A say_ flag makes this line play once; it is cleared before
                                    // the speech is set, so later visits say nothing.
                                    if (this.mike.say_stripper == true)
                                    {
                                        this.mike.say_stripper = false;
                                        this.mike.speech = "DO YA WANT SOME BIG\nDICK YOU LITTLE WHORE?".Split(',');
                                        this.mike.speechCount = 0;
                                    }
                                    break;
                                case "grillmenu":
                                    this.mike.speech = "Finnish Grill Food\n\nLIHAPIIRAKKA\t\t\t\t\t  2 MK\nMAKKARAPERUNAT\t\t5 MK\nKUUSAAN ERIKOIN\t\t9 MK\nKINKUNKAA\t\t\t\t\t\t 10 MK\nMAITO\t\t\t\t\t\t\t\t      1 MK".Split(',');
                                    this.mike.speechCount = 0;
                                    break;
                                case "pamela":
                                    this.mike.speech = "Pussy Pamela 1\nWet vaginas,\nPussy Pamela 2\nVaginas are back,\nPussy Pamela 3\nRevenge of the vaginas".Split('!');
                                    this.mike.speechCount = 0;
                                    break;
                                case "leakbreak":
                                    if (this.mike.say_leakbreak == true)
                                    {
                                        this.mike.say_leakbreak = false;
                                        this.mike.speech = "I gotta take a leak.\nNo wait a minute...!why should I care anymore.\nI'll piss in my pants.\nMakes the world feel warmer this way.".Split('!');
                                        this.mike.speechCount = 0;
                                    }
                                    break;
                                case "ticketnote":
                                    this.mike.speech = "There's a note: No on-site ticket sale.\nOrder tickets 3 months in advance via\nass-shaking-world mobile app,\nonly 870+delivery(+other fees)".Split('!');
                                    this.mike.speechCount = 0;
                                    break;
                                case "speaker":
                                    if (this.mike.say_speaker == true)
                                    {
                                        this.mike.say_speaker = false;
                                        this.mike.speech = "I've heard this chart crap\nmillion times before.".Split('!');
                                        this.mike.speechCount = 0;
                                    }
                                    break;
                                case "lvase":
                                    this.mike.speech = "Nothing useful here.".Split('!');
                                    this.mike.speechCount = 0;
                                    break;
                                case "rvase":
                                    this.mike.speech = "Cheap plastic vase.".Split('!');
                                    this.mike.speechCount = 0;
                                    break;
                                case "backdoor":
                                    this.mike.speech = "No drinks allowed outdoor.".Split('!');
                                    this.mike.speechCount = 0;
                                    break;
                                case "ladywc":
                                    this.mike.speech = "Eau de toilette:\nrose and piss and shit.".Split('!');
                                    this.mike.speechCount = 0;
                                    break;
                                case "ladywc1":
                                    this.mike.speech = "Nothing useful here.".Split('!');
                                    this.mike.speechCount = 0;
                                    break;
                                case "ladywc2":
                                    if (this.mike.say_tampon == true)
                                    {
                                        this.mike.say_tampon = false;
                                        // This one-time line also plays the eat sound from
                                        // MikeCore.
                                        this.mike.DamageGame.Modules["MikeCore"].Sounds["eat"].Play();
                                        this.mike.speech = "There's a bloody tampon,\nbut it doesn't taste like drugs.".Split('!');
                                        this.mike.speechCount = 0;
                                    }
                                    break;
                                case "ladywc3":
                                    this.mike.speech = "Just some vomit of another\nanorectic princess here.".Split('!');
                                    this.mike.speechCount = 0;
                                    break;
                                case "menwcmint":
                                    if (this.mike.say_mints == true)
                                    {
                                        this.mike.say_mints = false;
                                        // Plays a different eat sound from the tampon line and is
                                        // also guarded by its own one-time flag.
                                        this.mike.DamageGame.Modules["MikeCore"].Sounds["eat2"].Play();

                                        this.mike.speech = "Fresh mints! ".Split(',');
                                        this.mike.speechCount = 0;
                                    }
                                    break;
                                case "woodendoor":
                                    this.mike.speech = "Wooden door.".Split('!');
                                    this.mike.speechCount = 0;
                                    break;
                                case "bus":
                                    this.mike.speech = "Next bus is coming in...!3.5 hours.".Split('!');
                                    this.mike.speechCount = 0;
                                    break;
                                case "ddoor":
                                    this.mike.speech = "Beat 17, the hottest place in town.\n90s Disco & Rave Halls.\nErotic bar Pink Canoe.".Split('!');
                                    this.mike.speechCount = 0;
                                    break;
                            }

                            break;

                        // Cash pickups. Each is guarded by its own stuff_ flag, which is cleared
                        // on first use, so a spot pays only once. Each plays the Boxing sound and
                        // adds a random amount from Kitae's Random.Next to the ticker's Cash.
                        case "cash":

                            switch (data.Split(',')[0])
                            {
                                case "sexbar":
                                    if (this.mike.stuff_sexbarcash == true)
                                    {
                                        this.mike.DamageGame.Modules["DamageCore"].Sounds["Boxing"].Play();
                                        this.mike.stuff_sexbarcash = false;
                                        // The amount comes from Kitae.Mathematics.Random.Next(22,
                                        // 37), and the other pickups use their own ranges.
                                        this.Ticker.Cash += Kitae.Mathematics.Random.Next(22, 37);

                                        this.mike.speech = "I FOUND A WALLET.\nTHERE'S UGLY PHOTOS OF\nSMILING BRATS AND SOME CASH INSIDE.".Split('!');
                                        this.mike.speechCount = 0;
                                    }

                                    break;
                                case "grill":
                                    if (this.mike.stuff_grillcash == true)
                                    {
                                        this.mike.DamageGame.Modules["DamageCore"].Sounds["Boxing"].Play();
                                        this.mike.stuff_grillcash = false;
                                        this.Ticker.Cash += Kitae.Mathematics.Random.Next(57, 69);

                                        this.mike.speech = "There's some filthy cash\nbut no one in.".Split(',');
                                        this.mike.speechCount = 0;
                                    }

                                    break;
                                case "ticket":
                                    if (this.mike.stuff_ticketcash == true)
                                    {
                                        this.mike.DamageGame.Modules["DamageCore"].Sounds["Boxing"].Play();
                                        this.mike.stuff_ticketcash = false;
                                        this.Ticker.Cash += Kitae.Mathematics.Random.Next(50, 80);

                                        this.mike.speech = "There's some filthy cash\nbut no one in.".Split(',');
                                        this.mike.speechCount = 0;
                                    }

                                    break;
                                case "pat":
                                    if (this.mike.stuff_patcash == true)
                                    {
                                        this.mike.DamageGame.Modules["DamageCore"].Sounds["Boxing"].Play();
                                        this.mike.stuff_patcash = false;
                                        this.Ticker.Cash += Kitae.Mathematics.Random.Next(2, 5);

                                        this.mike.speech = "There's some exchange money.".Split(',');
                                        this.mike.speechCount = 0;
                                    }

                                    break;
                                // Clears its flag and shows speech, but plays no sound and adds no
                                // cash.
                                case "kas":
                                    if (this.mike.stuff_kascash == true)
                                    {
                                        this.mike.stuff_kascash = false;

                                        this.mike.speech = "The safe unlocks with code 0000.\nThere's only blackmail photos\nof local politicians inside.".Split(',');
                                        this.mike.speechCount = 0;
                                    }

                                    break;
                                case "pocket":
                                    if (this.mike.stuff_pocketcash == true)
                                    {
                                        this.mike.DamageGame.Modules["DamageCore"].Sounds["Boxing"].Play();
                                        this.mike.stuff_pocketcash = false;
                                        this.Ticker.Cash += Kitae.Mathematics.Random.Next(200, 250);

                                        this.mike.speech = "There's used condom\nand pimp's money.".Split(',');
                                        this.mike.speechCount = 0;
                                    }

                                    break;
                                case "vase":
                                    if (this.mike.stuff_vasecash == true)
                                    {
                                        this.mike.DamageGame.Modules["DamageCore"].Sounds["Boxing"].Play();
                                        this.mike.stuff_vasecash = false;
                                        // A fixed amount of 1 instead of a random one.
                                        this.Ticker.Cash += 1;

                                        this.mike.speech = "There's 1 coin in the vase.".Split(',');
                                        this.mike.speechCount = 0;
                                    }

                                    break;
                                case "trashmoney":
                                    if (this.mike.stuff_trashmoney == true)
                                    {
                                        this.mike.DamageGame.Modules["DamageCore"].Sounds["Boxing"].Play();
                                        this.mike.stuff_trashmoney = false;
                                        this.Ticker.Cash += Kitae.Mathematics.Random.Next(10, 20);

                                        this.mike.speech = "There's some money.".Split(',');
                                        this.mike.speechCount = 0;
                                    }

                                    break;
                            }

                            break;

                        // The four drug commands share one pattern. First they find the held item
                        // by name, creating it with 0 ammo if missing. The number keys D1 to D4
                        // match the DIcons actors "1" to "4". drugItem stays pointed at that item
                        // so the pickup below can add ammo to it.
                        case "alcohol":

                            // The item lookup and creation below run before any flag is checked.
                            // So the first touch adds a 0-ammo Alcohol item to HeldItems even when
                            // the pickup here is already spent.
                            string[] alcoholParts = data.Split(',');

                            bool hasalcohol = false;

                            foreach (Item item in this.mike.HeldItems)
                            {
                                if (item.Name == "Alcohol")
                                {
                                    hasalcohol = true;
                                    this.drugItem = item;
                                    break;
                                }
                            }

                            if (hasalcohol == false)
                            {
                                this.drugItem = new Item();
                                this.drugItem.Name = "Alcohol";
                                this.drugItem.Ammo = 0;
                                this.drugItem.AmmoPerClip = 0;
                                this.drugItem.ClipType = ClipType.None;
                                this.drugItem.WaitBetweenFire = 600;
                                this.drugItem.FireSound = "@DamageCore\\Revolver";
                                this.drugItem.ItemType = ItemType.Drug;
                                this.drugItem.JamChance = 300;
                                this.drugItem.KeyboardKey = Microsoft.Xna.Framework.Input.Keys.D1;
                                this.drugItem.Damage = 120;
                                this.drugItem.DamageDeviation = 5;
                                this.drugItem.ReloadSound = "@DamageCore\\RevolverLoad";
                                this.drugItem.Penetration = 1;

                                this.mike.HeldItems.Add(this.drugItem);
                            }

                            switch (alcoholParts[0])
                            {
                                case "sexbar":
                                    // stuff_baralcohol is also checked by the kava and kamikaze
                                    // sexbar cases. Whichever of the three runs first clears it
                                    // and gets the ammo.
                                    if (this.mike.stuff_baralcohol == true)
                                    {
                                        this.mike.stuff_baralcohol = false;
                                        this.mike.DamageGame.Modules["DamageCore"].Sounds["Hand"].Play();
                                        // Adds 5 ammo to the held Alcohol item and shows its HUD
                                        // icon slot "1".
                                        this.drugItem.GiveAmmo(5);
                                        this.mike.speech = "MOST DRINKS ARE FOR PUSSIES,\nBUT 5 BOTTLES ARE SUITABLE\nFOR BOOZE 'n' BRAWL.".Split('!');
                                        this.mike.speechCount = 0;

                                        (this.Ticker.Layers["DIcons"].Actors["1"] as SpriteActor).Visible = true;
                                    }

                                    break;
                                case "leftover":
                                    if (this.mike.stuff_alcoleftover == true)
                                    {
                                        this.mike.stuff_alcoleftover = false;
                                        this.mike.DamageGame.Modules["DamageCore"].Sounds["Hand"].Play();
                                        // The leftover pickup gives 1 ammo and has its own flag,
                                        // separate from the bar.
                                        this.drugItem.GiveAmmo(1);
                                        this.mike.speech = "FREE SPIRIT FOR A FREE SPIRIT!\nBETTER MIX MY OWN COCTAILS\nWITH THIS BOOZE.".Split(',');
                                        this.mike.speechCount = 0;

                                        (this.Ticker.Layers["DIcons"].Actors["1"] as SpriteActor).Visible = true;
                                    }

                                    break;
                            }

                            break;

                        case "kava":

                            string[] kavaParts = data.Split(',');

                            bool haskava = false;

                            foreach (Item item in this.mike.HeldItems)
                            {
                                if (item.Name == "Kava")
                                {
                                    haskava = true;
                                    this.drugItem = item;
                                    break;
                                }
                            }

                            if (haskava == false)
                            {
                                this.drugItem = new Item();
                                this.drugItem.Name = "Kava";
                                this.drugItem.Ammo = 0;
                                this.drugItem.AmmoPerClip = 0;
                                this.drugItem.ClipType = ClipType.None;
                                this.drugItem.WaitBetweenFire = 600;
                                this.drugItem.FireSound = "@DamageCore\\Revolver";
                                this.drugItem.ItemType = ItemType.Drug;
                                this.drugItem.JamChance = 300;
                                this.drugItem.KeyboardKey = Microsoft.Xna.Framework.Input.Keys.D2;
                                this.drugItem.Damage = 120;
                                this.drugItem.DamageDeviation = 5;
                                this.drugItem.ReloadSound = "@DamageCore\\RevolverLoad";
                                this.drugItem.Penetration = 1;

                                this.mike.HeldItems.Add(this.drugItem);
                            }

                            switch (kavaParts[0])
                            {
                                case "sexbar":
                                    // Uses the same stuff_baralcohol flag as the alcohol bar
                                    // pickup, so after either has run this gives nothing, and no
                                    // sound plays here.
                                    if (this.mike.stuff_baralcohol == true)
                                    {
                                        this.mike.stuff_baralcohol = false;
                                        this.drugItem.GiveAmmo(5);
                                        this.mike.speech = "most drinks are crap\nfive bottles of booze brawl".Split(',');
                                        this.mike.speechCount = 0;

                                        (this.Ticker.Layers["DIcons"].Actors["2"] as SpriteActor).Visible = true;
                                    }

                                    break;
                                case "leftover":
                                    if (this.mike.stuff_kavaleftover == true)
                                    {
                                        this.mike.stuff_kavaleftover = false;
                                        this.mike.DamageGame.Modules["DamageCore"].Sounds["Hand"].Play();
                                        // The kava leftover gives 2 ammo and lights HUD slot "2".
                                        this.drugItem.GiveAmmo(2);
                                        this.mike.speech = "SOME DESPERATE CUNT\nHAS LEFT HER TRANQUILIZERS HERE.\nI HAVE SOME USE FOR THEM.".Split(',');
                                        this.mike.speechCount = 0;

                                        (this.Ticker.Layers["DIcons"].Actors["2"] as SpriteActor).Visible = true;

                                    }

                                    break;
                            }

                            break;

                        case "amokdust":

                            string[] amokParts = data.Split(',');

                            bool hasamok = false;

                            foreach (Item item in this.mike.HeldItems)
                            {
                                if (item.Name == "Amokdust")
                                {
                                    hasamok = true;
                                    this.drugItem = item;
                                    break;
                                }
                            }

                            if (hasamok == false)
                            {
                                this.drugItem = new Item();
                                this.drugItem.Name = "Amokdust";
                                this.drugItem.Ammo = 0;
                                this.drugItem.AmmoPerClip = 0;
                                this.drugItem.ClipType = ClipType.None;
                                this.drugItem.WaitBetweenFire = 600;
                                this.drugItem.FireSound = "@DamageCore\\Revolver";
                                this.drugItem.ItemType = ItemType.Drug;
                                this.drugItem.JamChance = 300;
                                this.drugItem.KeyboardKey = Microsoft.Xna.Framework.Input.Keys.D3;
                                this.drugItem.Damage = 120;
                                this.drugItem.DamageDeviation = 5;
                                this.drugItem.ReloadSound = "@DamageCore\\RevolverLoad";
                                this.drugItem.Penetration = 1;

                                this.mike.HeldItems.Add(this.drugItem);
                            }

                            switch (amokParts[0])
                            {
                                // Two separate amok dust spots, each with its own flag, each
                                // giving 1 ammo and lighting slot "3".
                                case "leftover2":
                                    if (this.mike.stuff_amokleftover2 == true)
                                    {
                                        this.mike.stuff_amokleftover2 = false;
                                        this.drugItem.GiveAmmo(1);
                                        this.mike.DamageGame.Modules["DamageCore"].Sounds["Hand"].Play();
                                        this.mike.speech = "THERE IS REMNANTS OF\nAMOK DUST".Split(',');
                                        this.mike.speechCount = 0;

                                        (this.Ticker.Layers["DIcons"].Actors["3"] as SpriteActor).Visible = true;
                                    }

                                    break;
                                case "leftover":
                                    if (this.mike.stuff_amokleftover == true)
                                    {
                                        this.mike.stuff_amokleftover = false;
                                        this.mike.DamageGame.Modules["DamageCore"].Sounds["Hand"].Play();
                                        this.drugItem.GiveAmmo(1);
                                        this.mike.speech = "THERE IS REMNANTS OF\nAMOK DUST IN PUKE.\nBETTER TO COLLECT IT FOR BETTER USE.".Split(',');
                                        this.mike.speechCount = 0;

                                        (this.Ticker.Layers["DIcons"].Actors["3"] as SpriteActor).Visible = true;

                                    }

                                    break;
                            }

                            break;

                        case "kamikaze":

                            string[] kamikazeParts = data.Split(',');

                            bool haskamikaze = false;

                            foreach (Item item in this.mike.HeldItems)
                            {
                                if (item.Name == "Kamikaze")
                                {
                                    haskamikaze = true;
                                    this.drugItem = item;
                                    break;
                                }
                            }

                            if (haskamikaze == false)
                            {
                                this.drugItem = new Item();
                                this.drugItem.Name = "Kamikaze";
                                this.drugItem.Ammo = 0;
                                this.drugItem.AmmoPerClip = 0;
                                this.drugItem.ClipType = ClipType.None;
                                this.drugItem.WaitBetweenFire = 600;
                                this.drugItem.FireSound = "@DamageCore\\Revolver";
                                this.drugItem.ItemType = ItemType.Drug;
                                this.drugItem.JamChance = 300;
                                this.drugItem.KeyboardKey = Microsoft.Xna.Framework.Input.Keys.D4;
                                this.drugItem.Damage = 120;
                                this.drugItem.DamageDeviation = 5;
                                this.drugItem.ReloadSound = "@DamageCore\\RevolverLoad";
                                this.drugItem.Penetration = 1;

                                this.mike.HeldItems.Add(this.drugItem);
                            }

                            switch (kamikazeParts[0])
                            {
                                case "sexbar":
                                    // Also guarded by the shared stuff_baralcohol flag. It gives 5
                                    // ammo with no sound.
                                    if (this.mike.stuff_baralcohol == true)
                                    {
                                        this.mike.stuff_baralcohol = false;
                                        this.drugItem.GiveAmmo(5);
                                        this.mike.speech = "most drinks are crap\nfive bottles of booze brawl".Split(',');
                                        this.mike.speechCount = 0;

                                        (this.Ticker.Layers["DIcons"].Actors["4"] as SpriteActor).Visible = true;
                                    }

                                    break;
                                case "leftover":
                                    if (this.mike.stuff_kamileftover == true)
                                    {
                                        this.mike.stuff_kamileftover = false;
                                        // Gives 3 ammo and lights slot "4"; the kamikaze leftover
                                        // spot is one-time through its own flag.
                                        this.drugItem.GiveAmmo(3);
                                        this.mike.DamageGame.Modules["DamageCore"].Sounds["Hand"].Play();
                                        this.mike.speech = "I CAN SMELL REMNANTS OF\nKAMIKAZE DRUG IN HIS BLOOD.\nI TAKE THE RARE SHIT TO MY SYRINGE.".Split(',');
                                        this.mike.speechCount = 0;

                                        (this.Ticker.Layers["DIcons"].Actors["4"] as SpriteActor).Visible = true;
                                    }

                                    break;
                            }

                            break;

                        // Opens a vending menu on the Scanlines scene's Screen layer. It sets the
                        // text, places the background, puts the text 2 pixels inside it, makes the
                        // layer visible and sets Mike's monitor fields. This happens on every
                        // touch, with no one-time flag.
                        case "vmachine":

                            switch (data.Split(',')[0])
                            {
                                case "ammo":

                                    this.mike.DamageGame.Modules["DamageCore"].Sounds["TextScroll"].Play();

                                    string ammoMenuText = "\n*  VENDING MACHINE!  *\n\n   Item name      cost\n   ---------      ----\n1) .357 Mag x 24    54\n2) 12-Gauge x 8     58\n3) 7.62mm x 200    498\n4) Skidmark panties  2\n5) Rusty dildo       5\n\n   Choose your item\n";

                                    Scene monitoring = base.Modules["DamageCore"].Scenes["Scanlines"];
                                    TextActor textmonitor = monitoring.Layers["Screen"].Actors["screentext"] as TextActor;
                                    SpriteActor backmonitor = monitoring.Layers["Screen"].Actors["screenback"] as SpriteActor;

                                    textmonitor.Text = ammoMenuText;
                                    // The ammo menu's background goes at (240, 180), so its text
                                    // lands at (242, 182).
                                    backmonitor.X = 240;
                                    backmonitor.Y = 180;

                                    textmonitor.X = backmonitor.X + 2f;
                                    textmonitor.Y = backmonitor.Y + 2f;
                                    this.mike.monitor = true;
                                    this.mike.monitorch = 1;
                                    monitoring.Layers["Screen"].Visible = true;
                                    // monitorstate starts at 0 for the ammo menu, while the drug
                                    // menu below uses 8.
                                    this.mike.monitorstate = 0;

                                    break;
                                case "drug":

                                    this.mike.DamageGame.Modules["DamageCore"].Sounds["TextScroll"].Play();

                                    string drugMenuText = "\n*  VENDING MACHINE!  *\n\n   Item name      cost\n   ---------      ----\n1) Colorize         10\n2) Think            58\n3) Happy face       98\n4) Randomize       120\n5) Kamikaze        459\n\n    OUT OF ORDER!\n";

                                    Scene monitoring1 = base.Modules["DamageCore"].Scenes["Scanlines"];
                                    TextActor textmonitor1 = monitoring1.Layers["Screen"].Actors["screentext"] as TextActor;
                                    SpriteActor backmonitor1 = monitoring1.Layers["Screen"].Actors["screenback"] as SpriteActor;

                                    textmonitor1.Text = drugMenuText;
                                    // The drug menu sits 30 pixels further right than the ammo
                                    // menu, with its text at (272, 182).
                                    backmonitor1.X = 270;
                                    backmonitor1.Y = 180;

                                    textmonitor1.X = backmonitor1.X + 2f;
                                    textmonitor1.Y = backmonitor1.Y + 2f;
                                    this.mike.monitor = true;
                                    this.mike.monitorch = 1;
                                    monitoring1.Layers["Screen"].Visible = true;
                                    this.mike.monitorstate = 8;

                                    break;
                            }

                            break;

                        // Gun pickups. Each builds a new gun item, binds it to F2, F3 or F4 by
                        // mike_guns, shows the matching HUD icon and key, then counts the gun.
                        // With mike_guns 1 the gun gets F2 and icon2, and mike_guns becomes 2. For
                        // any value outside 1 to 3 the key is left at its default, and the icon
                        // falls back to icon2 and F2.
                        case "gun":

                            switch (data.Split(',')[0])
                            {
                                case "m60toilet":
                                    // Only stuff_m60b is checked, but both m60 flags are cleared,
                                    // so this pickup happens at most once.
                                    if (this.mike.stuff_m60b == true)
                                        {
                                            this.mike.DamageGame.Modules["DamageCore"].Sounds["Pickup"].Play();
                                            this.mike.stuff_m60a = false;
                                            this.mike.stuff_m60b = false;

                                            Item extraitem = new Item();
                                            extraitem.Name = "MachineGun";
                                            extraitem.Ammo = 0;
                                            extraitem.AmmoPerClip = 200;
                                            extraitem.ClipType = ClipType.Clip;
                                            extraitem.WaitBetweenFire = 120;
                                            extraitem.FireSound = "@DamageCore\\MachineGunFire";
                                            extraitem.ItemType = ItemType.Gun;
                                            extraitem.JamChance = 300;

                                            if (this.mike.mike_guns == 1) { extraitem.KeyboardKey = Microsoft.Xna.Framework.Input.Keys.F2; }
                                            if (this.mike.mike_guns == 2) { extraitem.KeyboardKey = Microsoft.Xna.Framework.Input.Keys.F3; }
                                            if (this.mike.mike_guns == 3) { extraitem.KeyboardKey = Microsoft.Xna.Framework.Input.Keys.F4; }
                                             
                                            extraitem.Damage = 120;
                                            extraitem.DamageDeviation = 5;
                                            extraitem.ReloadSound = "@DamageCore\\Reload";
                                            extraitem.Penetration = 1;
                                            // Gives 500 ammo against a clip size of 200, then
                                            // calls Reload on the new item.
                                            extraitem.GiveAmmo(500);
                                            extraitem.Reload();
                                            extraitem.AimYOffset = 16;

                                            this.mike.HeldItems.Add(extraitem);

                                            var ticker = this.Ticker;
                                            var gunIcon = ticker.Layers["WIcons"].Actors["icon2"] as SpriteActor;
                                            var keyIcon = ticker.Layers["WIcons"].Actors["F2"] as SpriteActor;
                                            if (this.mike.mike_guns == 2) { gunIcon = ticker.Layers["WIcons"].Actors["icon3"] as SpriteActor; keyIcon = ticker.Layers["WIcons"].Actors["F3"] as SpriteActor; }
                                            if (this.mike.mike_guns == 3) { gunIcon = ticker.Layers["WIcons"].Actors["icon4"] as SpriteActor; keyIcon = ticker.Layers["WIcons"].Actors["F4"] as SpriteActor; }
                                            // The chosen icon slot is switched to the machine-gun
                                            // graphic, so a slot shows whichever gun filled it.
                                            gunIcon.GraphicName = "@Mike_Machinegun\\Icon";
                                            gunIcon.Visible = true;
                                            keyIcon.Visible = true;
                                            this.mike.mike_guns++;

                                            this.mike.speech = "THERE IS A MACHINE GUN\nIN THE GUITAR CASE.\nMUST BE MY LUCKY DAY!".Split(',');
                                            this.mike.speechCount = 0;
                                        }

                                    break;
                                case "trashshotgun":
                                        // A one-time shotgun pickup with an 8-round cartridge
                                        // clip, 100 ammo and penetration 5. Keys and icons are
                                        // assigned the same way as the machine gun's.
                                        if (this.mike.stuff_shotguna == true)
                                        {
                                            this.mike.stuff_shotguna = false;
                                            this.mike.DamageGame.Modules["DamageCore"].Sounds["Pickup"].Play();

                                            Item extraitem = new Item();
                                            extraitem.Name = "Shotgun";
                                            extraitem.Ammo = 0;
                                            extraitem.AmmoPerClip = 8;
                                            extraitem.ClipType = ClipType.Cartridge;
                                            extraitem.WaitBetweenFire = 60;
                                            extraitem.FireSound = "@DamageCore\\ShotgunFire";
                                            extraitem.ItemType = ItemType.Gun;
                                            extraitem.JamChance = 300;

                                            if (this.mike.mike_guns == 1) { extraitem.KeyboardKey = Microsoft.Xna.Framework.Input.Keys.F2; }
                                            if (this.mike.mike_guns == 2) { extraitem.KeyboardKey = Microsoft.Xna.Framework.Input.Keys.F3; }
                                            if (this.mike.mike_guns == 3) { extraitem.KeyboardKey = Microsoft.Xna.Framework.Input.Keys.F4; }

                                            extraitem.Damage = 120;
                                            extraitem.DamageDeviation = 10;
                                            extraitem.ReloadSound = "@DamageCore\\ShotgunReload";
                                            extraitem.Penetration = 5;
                                            extraitem.GiveAmmo(100);
                                            extraitem.Reload();
                                            extraitem.AimYOffset = 16;

                                            this.mike.HeldItems.Add(extraitem);

                                            var ticker = this.Ticker;
                                            var gunIcon = ticker.Layers["WIcons"].Actors["icon2"] as SpriteActor;
                                            var keyIcon = ticker.Layers["WIcons"].Actors["F2"] as SpriteActor;
                                            if (this.mike.mike_guns == 2) { gunIcon = ticker.Layers["WIcons"].Actors["icon3"] as SpriteActor; keyIcon = ticker.Layers["WIcons"].Actors["F3"] as SpriteActor; }
                                            if (this.mike.mike_guns == 3) { gunIcon = ticker.Layers["WIcons"].Actors["icon4"] as SpriteActor; keyIcon = ticker.Layers["WIcons"].Actors["F4"] as SpriteActor; }
                                            gunIcon.GraphicName = "@Mike_Shotgun\\Icon";
                                            gunIcon.Visible = true;
                                            keyIcon.Visible = true;
                                            this.mike.mike_guns++;

                                            this.mike.speech = "There is a rusty PUMP SHOTGUN\nin the thrash bin.\nMmm, I love the smell of\nrotten sauerkraut.".Split('!');
                                            this.mike.speechCount = 0;
                                        }

                                    break;
                                case "m60street":
                                        foreach (Item item in this.mike.HeldItems)
                                        {
                                            if (item.Name == "MachineGun")
                                            {
                                                break;
                                            }
                                        }
                                    break;
                            }

                            break;

                        // Sets two door tiles from data "top,bottom", given as 1-based frame
                        // numbers. "5,6" puts frame 4 in the tile above tilePoint and frame 5 in
                        // the tile at tilePoint. short.Parse throws FormatException on
                        // non-numbers, and tilePoint.Y must be at least 1 for the tile above to
                        // exist.
                        case "door":

                            string[] doorparts = data.Split(',');
                            short topFrame = short.Parse(doorparts[0]);
                            short bottomFrame = short.Parse(doorparts[1]);
                            topFrame--;
                            bottomFrame--;

                            tiles.Map[tilePoint.X, tilePoint.Y - 1].FrameIndex = topFrame;
                            tiles.Map[tilePoint.X, tilePoint.Y].FrameIndex = bottomFrame;
                            break;

                        case "goto":
                                // Mike is frozen before the data is checked. With anything other
                                // than four parts he stays frozen, because only Scene_FadeComplete
                                // unfreezes him.
                                this.mike.Freeze();

                                string[] gotoparts = data.Split(',');
                                // Expects "Scene,x,y,Motion". The motion must be an ExitMotion
                                // name in matching case, or Enum.Parse throws ArgumentException.
                                if (gotoparts.Length == 4)
                                {
                                    movingToScene = LocateSceneByName(gotoparts[0]);
                                    locatePlace = new Microsoft.Xna.Framework.Point(int.Parse(gotoparts[1]),
                                        int.Parse(gotoparts[2]));
                                    locateMotion = (ExitMotion)Enum.Parse(typeof(ExitMotion), gotoparts[3]);
                                    // Fades out Mike's current scene first. The switch itself
                                    // happens in Scene_FadeComplete, which reads the fields just
                                    // set.
                                    this.mike.Scene.FadeOut(InterpolationMethod.Linear,
                                        new TimeSpan(0, 0, 0, 0, sceneFadeMilliseconds));
                                    // The handler is attached to the scene being left and removes
                                    // itself when it runs, so each goto gets one switch.
                                    this.mike.Scene.FadeComplete += new EventHandler(Scene_FadeComplete);
                                }

                                break;
                    }
                    }
                }
        }

        /// <summary>
        /// Finishes a goto once the old scene has faded. It detaches itself, swaps the active
        /// scenes, fades the new one in, and picks Mike's entry tile and starting command from
        /// locateMotion. For a goto of "X,5,13,FromLeft", Mike is placed at (6,13) and runs right.
        /// A motion with no branch below leaves him at locatePlace with Stop.
        /// </summary>
        private void Scene_FadeComplete(object sender, EventArgs e)
        {
            // sender must be the scene that faded out. A sender that is not a BaseWorldScene
            // becomes null here and makes the next line throw.
            BaseWorldScene scene = sender as BaseWorldScene;
            // A new delegate for the same method on this instance compares equal to the one added,
            // so this removes the handler attached by goto.
            scene.FadeComplete -= new EventHandler(Scene_FadeComplete);
            scene.Deactivate();
            movingToScene.Activate();
            movingToScene.FadeIn(InterpolationMethod.Linear, new TimeSpan(0, 0, 0, 0, sceneFadeMilliseconds));

            Microsoft.Xna.Framework.Point pt = locatePlace;
            ActorCommand cmd = ActorCommand.Stop;

            // Entering from the left moves Mike one tile right of the given point and starts him
            // running right. FromRight mirrors this.
            if (locateMotion == ExitMotion.FromLeft)
            {
                pt.X++;
                cmd = ActorCommand.RunRight;
            }

            if (locateMotion == ExitMotion.FromRight)
            {
                pt.X--;
                cmd = ActorCommand.RunLeft;
            }

            // For the back and fore entries, with the gun raised Mike runs: right for FromBackL,
            // FromBack and FromFore, left for FromBackR. With the gun lowered he looks out, or in
            // for FromFore. His position is not shifted.
            if (locateMotion == ExitMotion.FromBackL)
            {
                if (mike.IsGunUp == true)
                {
                    cmd = ActorCommand.RunRight;
                }
                else
                {
                    cmd = ActorCommand.LookOut;
                }
            }

            if (locateMotion == ExitMotion.FromBackR)
            {
                if (mike.IsGunUp == true)
                {
                    cmd = ActorCommand.RunLeft;
                }
                else
                {
                    cmd = ActorCommand.LookOut;
                }
            }

            if (locateMotion == ExitMotion.FromBack)
            {
                if (mike.IsGunUp == true)
                {
                    cmd = ActorCommand.RunRight;
                }
                else
                {
                    cmd = ActorCommand.LookOut;
                }
            }

            if (locateMotion == ExitMotion.FromFore)
            {
                if (mike.IsGunUp == true)
                {
                    cmd = ActorCommand.RunRight;
                }
                else
                {
                    cmd = ActorCommand.LookIn;
                }
            }

            if (locateMotion == ExitMotion.ClimbUp)
            {
                cmd = ActorCommand.ClimbUp;
            }

            // Mike is unfrozen before placement, undoing the Freeze from the goto command.
            mike.Unfreeze();
            mike.PlaceOnScene(movingToScene, pt, cmd);
            // Scenes flagged zoomStreet zoom out around Mike, and all others zoom in to him. Both
            // act on Mike's scene after placement.
            if (movingToScene.zoomStreet == false)
            {
                mike.Scene.ZoomToMike();
            }
            else
            {
                mike.Scene.ZoomOutMike();
            }
        }

        /// <summary>
        /// Called first in Update. It does nothing until SetupGameStart has created Mike.
        /// </summary>
        public void UpdateCharacters(UpdateState state)
        {
            if (this.mike != null)
            {
                this.mike.Update(state);
            }
        }
        
        /// <summary>
        /// Loads the world and starts play. It loads the world modules, then DamageCore and
        /// MikeCore, calls ReferenceAll, activates and fades in the start scene and both HUD
        /// scenes, then builds Mike and places him. LoadContent calls this only when
        /// IsStartingAtBeginning is false, so the true branches here serve other callers of this
        /// public method.
        /// </summary>
        public void SetupGameStart()
        {
            // The world renders at 960x540, replacing the 1280x720 set in LoadContent.
            base.Project.RenderResolution = new Kitae.Size(960, 540);
            foreach (string moduleToLoad in ModulesToLoad)
            {
                base.Modules.Load(moduleToLoad, false, false, false, true);
            }

            // The core HUD module is loaded after the world modules and kept in coreMod so its HUD
            // scenes can be activated below.
            Kitae.Module coreMod = base.Modules.Load("DamageCore", false, false, false, true);
            base.Modules.Load("MikeCore", false, false, false, true);
            // Called after every module is loaded, so ReferenceAll runs with all of them present.
            base.Modules.ReferenceAll(true);

            BaseWorldScene startScene;

            // A start from the beginning always uses BorderRoad03. Otherwise the launcher's
            // StartLocation is looked up by name, and an unknown name gives null and makes
            // Activate throw.
            if (Settings.IsStartingAtBeginning() == true)
            {
                startScene = LocateSceneByName("BorderRoad03");
            }
            else
            {
                startScene = LocateSceneByName(Settings.StartLocation);
            }

            startScene.Activate();
            // Resets XNA's elapsed-time tracking, so the time spent loading modules is not counted
            // in the first frame's elapsed time.
            base.ResetElapsedTime();
            startScene.FadeIn(InterpolationMethod.Linear, new TimeSpan(0, 0, 0, 0, sceneFadeMilliseconds));

            coreMod.Scenes["HudTicker"].Activate();
            coreMod.Scenes["HudCounter"].Activate();
            coreMod.Scenes["HudTicker"].FadeIn(InterpolationMethod.Linear, new TimeSpan(0, 0, 0, 0, 500));
            coreMod.Scenes["HudCounter"].FadeIn(InterpolationMethod.Linear, new TimeSpan(0, 0, 0, 0, 500));

            // Mike is created only after his module and the scenes are loaded, and he uses the pad
            // chosen by activePad.
            this.mike = new Mike(this, this.activePad);

            if (Settings.IsStartingAtBeginning() == true)
            {
                // A start from the beginning places Mike at tile (18,13) looking out. The Preview
                // location uses (24,13) with Stop and no zoom. Any other location uses (10,13)
                // looking out and zooms in to Mike.
                this.mike.PlaceOnScene(startScene, new Microsoft.Xna.Framework.Point(18, 13), ActorCommand.LookOut);
            }
            else
            {
                if (Settings.StartLocation == "Preview")
                {
                    this.mike.PlaceOnScene(startScene, new Microsoft.Xna.Framework.Point(24, 13), ActorCommand.Stop);
                }
                else
                {
                    this.mike.PlaceOnScene(startScene, new Microsoft.Xna.Framework.Point(10, 13), ActorCommand.LookOut);
                    this.mike.Scene.ZoomToMike();
                }
            }
        }

        /// <summary>
        /// Searches all loaded modules for a scene with this name. It returns null when the scene
        /// found is not a BaseWorldScene.
        /// </summary>
        public BaseWorldScene LocateSceneByName(string name)
        {
            return base.Modules.FindScene(name) as BaseWorldScene;
        }
    }
}
