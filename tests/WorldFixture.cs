/*
 * Assembles every module the game loads as in-memory objects and gives tests ready handles to the
 * game, the start scene, the store and the start scene's tile map. The constructor only builds
 * content. Start must be called before tests read scene or player state, and the helpers then
 * drive the game frame by frame. Street and Tiles are the same objects placed into 00_Interior, so
 * writes through them, such as Script or IsRaining, reach the running world.
 */
using System;
using Kitae;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Damage.Tests
{
    /// <summary>
    /// A game whose content is assembled in memory: the menu and intro modules LoadContent loads,
    /// DamageCore's HUD, rain and scanlines scenes, the player's and the police officer's
    /// templates, and two world scenes in 00_Interior, the start scene BorderRoad03 and Store.
    /// Start runs the program's way into the world, as the poster screen does.
    /// </summary>
    internal class WorldFixture
    {
        /// <summary>
        /// Both balloon layers of the rain scene take these names. Sprites makes new actors on each
        /// call, so the two layers share names but no actors.
        /// </summary>
        private static readonly string[] balloonParts = { "Back", "LeftBottom", "RightBottom", "RightTop", "LeftTop", "Throat", "LineLeft", "LineRight", "LineTop", "LineBottom", "LineBottom2" };
        /// <summary>
        /// These are the core module's named sounds; the numbered Scream and laukaus sounds are
        /// added further down.
        /// </summary>
        private static readonly string[] coreSounds = { "Boxing", "Hand", "Pickup", "TextScroll", "Beep", "Beep2", "Rain", "Thunder", "FemaleDeath", "MaleDie", "Guts", "wetblood", "discoshitbass", "DryFire", "ShotgunPump", "ShotgunFire", "ShotgunReload", "MachineGunFire", "Reload", "Revolver", "RevolverLoad", "baseballbat" };

        public readonly Game Game = new Game();
        public readonly Module Core = new Module("DamageCore");
        public readonly Module Intro = new Module("DamageIntro");
        public readonly BorderRoad03 Street = new BorderRoad03 { Name = "BorderRoad03" };
        public readonly ConvenienceStore Store = new ConvenienceStore { Name = "Store" };
        /// <summary>
        /// A 40 by 20 map for the start scene. Script writes into row 13, the row AddPolice uses,
        /// and the Store gets a map of its own.
        /// </summary>
        public readonly TileMapActor Tiles = new TileMapActor(40, 20) { Name = "BackMap" };

        public WorldFixture()
        {
            // These are default settings, under which the tests expect validser to stay false.
            this.Game.Settings = new LauncherSettings();
            // The Store, as a scene may come from content, has no attribute set.
            this.Street.EnsureAttributes();
            this.Game.Modules.Add(new Module("DamageMenu"));

            this.Intro.Scenes.Add(new Scene { Name = "WarningScreen" });
            this.Intro.Scenes.Add(new Scene { Name = "Scanlines2" });
            GameOverScene gameOver = new GameOverScene { Name = "GameOver" };
            gameOver.Layers.Add(new Layer("Bomb"));
            gameOver.Layers.Add(new Layer("Background"));
            this.Intro.Scenes.Add(gameOver);
            this.Game.Modules.Add(this.Intro);

            // Each HUD scene gets named layers holding named actors; NewLayer and Sprites keep the
            // order the names are given in.
            HudTickerScene ticker = new HudTickerScene { Name = "HudTicker" };
            ticker.Layers.Add(NewLayer("Health", Sprites("brain", "face", "muscle", "glow", "hit")));
            ticker.Layers["Health"].Actors.Add(new TextActor { Name = "bombcount" });
            ticker.Layers.Add(NewLayer("Desc", new TextActor { Name = "money" }));
            ticker.Layers.Add(NewLayer("WIcons", Sprites("icon2", "icon3", "icon4", "F2", "F3", "F4")));
            ticker.Layers.Add(NewLayer("DIcons", Sprites("1", "2", "3", "4")));
            ticker.Layers.Add(NewLayer("Counter", Sprites("C1", "C2", "C3", "C4", "C5", "Pressure")));
            this.Core.Scenes.Add(ticker);
            HudCounterScene counter = new HudCounterScene { Name = "HudCounter" };
            counter.Layers.Add(NewLayer("Counter", new TextActor { Name = "Counter" }));
            this.Core.Scenes.Add(counter);
            Scene inventory = new Scene { Name = "HudInv" };
            inventory.Layers.Add(new Layer("HudInv"));
            this.Core.Scenes.Add(inventory);
            Scene scanlines = new Scene { Name = "Scanlines" };
            scanlines.Layers.Add(NewLayer("Scanlines", Sprites("Scanlines")));
            scanlines.Layers.Add(NewLayer("Noise", Sprites("noise")));
            scanlines.Layers.Add(NewLayer("Screen", new TextActor { Name = "screentext" }, new SpriteActor { Name = "screenback" }));
            this.Core.Scenes.Add(scanlines);
            // The Lightning layer is added empty; tests that need it hidden set that themselves,
            // as RainingStreet does.
            RainScene rain = new RainScene { Name = "Rain" };
            rain.Layers.Add(NewLayer("Rain", Sprites("Rain")));
            rain.Layers.Add(new Layer("Lightning"));
            rain.Layers.Add(NewLayer("Balloon", Sprites(balloonParts)));
            rain.Layers.Add(NewLayer("BalloonText", new TextActor { Name = "Text" }));
            rain.Layers.Add(NewLayer("MikeBalloon", Sprites(balloonParts)));
            rain.Layers.Add(NewLayer("MikeBalloonText", new TextActor { Name = "Text" }));
            this.Core.Scenes.Add(rain);
            this.Core.Actors.Add(new TextActor { Name = "TickerText" });
            foreach (string emitter in new[] { "BloodDrop", "Brain", "Smoke", "Shell" })
            {
                this.Core.Actors.Add(new EmitterActor { Name = emitter });
            }
            foreach (string sound in coreSounds)
            {
                this.Core.Sounds.Add(new Sound(sound));
            }
            // The inclusive bounds give Scream1 to Scream10 and laukaus1 to laukaus10, twenty
            // sounds in all.
            for (int i = 1; i <= 10; i++)
            {
                this.Core.Sounds.Add(new Sound("Scream" + i));
                this.Core.Sounds.Add(new Sound("laukaus" + i));
            }
            this.Game.Modules.Add(this.Core);

            // These modules hold the player's and the officer's templates, the Mike and Victim
            // actors, along with the eating sounds.
            Module mikeCore = new Module("MikeCore");
            mikeCore.Actors.Add(new AnimatedSpriteActor { Name = "Mike" });
            mikeCore.Sounds.Add(new Sound("eat"));
            mikeCore.Sounds.Add(new Sound("eat2"));
            this.Game.Modules.Add(mikeCore);
            Module police = new Module("V_Police");
            police.Actors.Add(new AnimatedSpriteActor { Name = "Victim" });
            this.Game.Modules.Add(police);

            // Every name in Game.ModulesToLoad gets a module, so each load finds one. Only
            // 00_Interior receives scenes: the street first, then the store, both built through
            // WorldScene.
            foreach (string name in Game.ModulesToLoad)
            {
                Module world = new Module(name);
                if (name == "00_Interior")
                {
                    world.Scenes.Add(WorldScene(this.Street, this.Tiles));
                    world.Scenes.Add(WorldScene(this.Store, new TileMapActor(40, 20) { Name = "BackMap" }));
                }
                this.Game.Modules.Add(world);
            }
        }

        /// <summary>
        /// This is read on each access, so it returns whatever player the game holds at that
        /// moment.
        /// </summary>
        public Mike Mike
        {
            get { return this.Game.mike; }
        }

        /// <summary>
        /// The first frame runs LoadContent (warning screen up); then the world starts as the
        /// poster screen starts it.
        /// </summary>
        public WorldFixture Start()
        {
            // The first frame must come before SetupGameStart, since LoadContent runs on it and
            // loads the modules built above.
            this.Game.Tick();
            // The warning screen raised by LoadContent is closed before SetupGameStart, in the
            // same order the poster screen uses.
            this.Intro.Scenes["WarningScreen"].Deactivate();
            this.Game.SetupGameStart();
            // A second frame lets the started world run once before Start returns.
            this.Game.Tick();
            return this;
        }

        /// <summary>
        /// A count of zero or less ticks nothing.
        /// </summary>
        public void Tick(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                this.Game.Tick();
            }
        }

        /// <summary>
        /// The key goes down for one frame and up for the next.
        /// </summary>
        public void Press(Keys key)
        {
            // This takes two frames in all, so the game sees the key go down and come back up.
            // Hold instead leaves the key up without ticking a frame after the release.
            this.Game.Keyboard.SetKeyDown(key, true);
            this.Game.Tick();
            this.Game.Keyboard.SetKeyDown(key, false);
            this.Game.Tick();
        }

        public void Hold(Keys key, int frames)
        {
            this.Game.Keyboard.SetKeyDown(key, true);
            this.Tick(frames);
            this.Game.Keyboard.SetKeyDown(key, false);
        }

        /// <summary>
        /// A standing police officer added to the start scene on tile (x, 13), raised offsetY
        /// quarter-steps as wave offsets are.
        /// </summary>
        public Police AddPolice(int x, int offsetY)
        {
            Police police = new Police(this.Game, ActorCommand.Idle1, 0, 0, 0, 0, new WaveVictimSpeech());
            // The officer goes on row 13 of the start scene, the same row Script writes to;
            // offsetY becomes the Y of the offset point.
            this.Street.AddVictim(police, new Point(x, 13), new Point(0, offsetY));
            return police;
        }

        /// <summary>
        /// The revolver as the program gives it: from a dead officer searched on the player's tile.
        /// </summary>
        public Item GiveRevolver()
        {
            // The officer stands on tile 18, raised two steps, and is killed with the player's
            // first held item. Pressing Q then searches the body, and the revolver is looked up by
            // name among the held items.
            this.AddPolice(18, 2).Kill(this.Mike.HeldItems[0], this.Mike);
            this.Press(Keys.Q);
            return this.Mike.HeldItems.Find(i => i.Name == "Revolver");
        }

        public void Script(string eventName, int x, string script)
        {
            // The script is stored as an attribute of the tile at column x, row 13 of the start
            // scene's map, keyed by the event name.
            this.Tiles.Map[x, 13].Attributes[eventName] = script;
        }

        private static BaseWorldScene WorldScene(BaseWorldScene scene, TileMapActor tiles)
        {
            // Each world scene gets three layers in this order: the tile map in Background, then
            // empty BackActors and Actors layers.
            scene.Layers.Add(NewLayer("Background", tiles));
            scene.Layers.Add(new Layer("BackActors"));
            scene.Layers.Add(new Layer("Actors"));
            return scene;
        }

        private static Layer NewLayer(string name, params Actor[] actors)
        {
            Layer layer = new Layer(name);
            foreach (Actor actor in actors)
            {
                layer.Actors.Add(actor);
            }
            return layer;
        }

        private static Actor[] Sprites(params string[] names)
        {
            // The cast lets ConvertAll return an Actor array that fits NewLayer's params argument,
            // with a new sprite for each name.
            return Array.ConvertAll(names, name => (Actor)new SpriteActor { Name = name });
        }
    }
}
