using System;
using Kitae;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Damage.Tests
{
    /// <summary>
    /// Tests that point the application data folder elsewhere never run at the same time as
    /// other tests.
    /// </summary>
    [CollectionDefinition("ApplicationData", DisableParallelization = true)]
    public class ApplicationDataCollection
    {
    }

    /// <summary>
    /// Starts a game as Program.Main does, on in-memory DamageMenu, DamageIntro and DamageCore
    /// modules that hold just the scenes, layers and actors the menu, intro, HUD counter, game
    /// over and high-score code look up.
    /// </summary>
    static class MenuFixture
    {
        /// <summary>
        /// Runs the first frame (LoadContent). Unless warning is set, the warning screen is then
        /// deactivated, so that it does not take the keys meant for other scenes; with core,
        /// DamageCore is loaded as SetupGameStart would.
        /// </summary>
        public static Game Start(LauncherSettings settings = null, bool warning = false, bool core = false)
        {
            Game game = new Game();
            game.Settings = settings ?? new LauncherSettings();
            game.Modules.Add(Menu());
            game.Modules.Add(Intro());
            game.Modules.Add(Core());
            game.Tick();
            if (!warning)
                Find(game, "DamageIntro", "WarningScreen").Deactivate();
            if (core)
                game.Modules.Load("DamageCore");
            return game;
        }

        public static Scene Find(Game game, string module, string name)
        {
            return game.Modules[module].Scenes[name];
        }

        public static void Ticks(Game game, int frames)
        {
            for (int i = 0; i < frames; i++)
                game.Tick();
        }

        /// <summary>
        /// Runs frames of game time at 60 frames a second.
        /// </summary>
        public static void Seconds(Game game, double seconds)
        {
            Ticks(game, (int)Math.Round(seconds * 60));
        }

        /// <summary>
        /// Presses and releases a key around one frame.
        /// </summary>
        public static void Press(Game game, Keys key)
        {
            game.Keyboard.SetKeyDown(key, true);
            game.Tick();
            game.Keyboard.SetKeyDown(key, false);
        }

        private static Module Menu()
        {
            Layer text = NewLayer("TextMain", "Eye1", "Eye2");
            string[] items = { "StartGame", "HighScores", "Credits", "Options", "Quit" };
            for (int i = 0; i < items.Length; i++)
                text.Actors.Add(new SpriteActor { Name = items[i], X = 100 + 200 * i });
            Module menu = NewModule("DamageMenu",
                NewScene(new MainMenuScene(), "MainMenu", NewLayer("CodingBy"), NewLayer("AnimAndDesignBy"),
                    NewLayer("GraphicsAndSoundBy"), NewLayer("GeneralBy"), text),
                NewScene(new StoryScene(), "Story"),
                NewScene(new EnlightenmentScene(), "Enlightenment"));
            menu.Sounds.Add(new Sound("TitleShoot"));
            return menu;
        }

        private static Module Intro()
        {
            Layer poster = NewLayer("Background", "controls");
            poster["controls"].Visible = false;
            Module intro = NewModule("DamageIntro",
                NewScene(new WarningScene(), "WarningScreen", NewLayer("Warning", "Spotlight1", "Spotlight2", "Spotlight3", "Spotlight4")),
                NewScene(new IntroScene(), "Intro", NewLayer("WhiteOut", "WhiteBit"), NewLayer("TextOverlay1"),
                    NewLayer("TextOverlay2"), NewLayer("Shotgun")),
                NewScene(new RenteDexScene(), "RenteDex"),
                NewScene(new PosterScene(), "Poster", poster),
                NewScene(new GameOverScene(), "GameOver", NewLayer("Bomb"), NewLayer("Background")),
                NewScene(new HighscoreScene(), "Highscore", NewLayer("Background", "cursor"), NewLayer("light")),
                NewScene(new Scene(), "Scanlines2"));
            intro.Sounds.Add(new Sound("sakkijarvi"));
            intro.Sounds.Add(new Sound("kotti"));
            intro.Actors.Add(new TextActor { Name = "HighscoreText" });
            return intro;
        }

        private static Module Core()
        {
            return NewModule("DamageCore",
                NewScene(new HudTickerScene(), "HudTicker", NewLayer("Health", "brain"),
                    NewLayer("Counter", "C1", "C2", "C3", "C4", "C5", "Pressure")),
                NewScene(new Scene(), "HudInv", NewLayer("HudInv")),
                NewScene(new HudCounterScene(), "HudCounter", NewLayer("Counter")));
        }

        private static Module NewModule(string name, params Scene[] scenes)
        {
            Module module = new Module(name);
            foreach (Scene scene in scenes)
                module.Scenes.Add(scene);
            return module;
        }

        private static Scene NewScene(Scene scene, string name, params Layer[] layers)
        {
            scene.Name = name;
            foreach (Layer layer in layers)
                scene.Layers.Add(layer);
            return scene;
        }

        private static Layer NewLayer(string name, params string[] sprites)
        {
            Layer layer = new Layer(name);
            foreach (string sprite in sprites)
                layer.Actors.Add(new SpriteActor { Name = sprite });
            return layer;
        }
    }
}
