/*
 * Drives whole games through MenuFixture's Start, Find, Press and Seconds helpers, one Tick per
 * frame at 60 frames a second. It then checks which scenes are active, what alpha, position and
 * frame values actors hold, and what the project's resolutions are. Each test builds fresh Game
 * objects, so nothing carries over from one test to the next. Every timing check rests on exact
 * frame counts: Seconds(game, 4.2), for example, runs 252 ticks.
 */
using System.IO;
using System.Linq;
using Kitae;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Damage.Tests.MenuFixture;

namespace Damage.Tests
{
    /// <summary>
    /// The game's start, intro and main menu, and the HUD's kill counter: the game started as
    /// Program.Main starts it, on in-memory modules, stepped frame by frame.
    /// </summary>
    public class GameFlowTests
    {
        [Fact]
        public void StartAppliesTheScreenChoiceStaysUnregisteredAndShowsTheWarning()
        {
            // A windowed request for 1920x1080 is expected to come out as 1280x720, while the
            // full-screen request keeps its size. The id name and serial given here are expected
            // not to register the game.
            Game windowed = Start(new LauncherSettings { Width = 1920, Height = 1080, IdName = "12345678", Serial = 1234567 }, true);
            Game full = Start(new LauncherSettings { Width = 1920, Height = 1080, WindowMode = false }, true);

            Assert.Equal(new object[] { 1280, 720, false, 1920, 1080, true }, new object[] {
                windowed.Project.ScreenResolution.Width, windowed.Project.ScreenResolution.Height, windowed.Project.FullScreen,
                full.Project.ScreenResolution.Width, full.Project.ScreenResolution.Height, full.Project.FullScreen });
            Assert.False(windowed.validser);
            Assert.NotNull(windowed.Modules["DamageMenu"]);
            Assert.True(Find(windowed, "DamageIntro", "WarningScreen").IsActive);
            Assert.False(Find(windowed, "DamageIntro", "Intro").IsActive);
        }

        [Fact]
        public void IntroRunsFromTheWarningThroughRenteDexToThePosterAndEnterOrEscapeLeaveIt()
        {
            Game game = Start(warning: true);
            Scene intro = Find(game, "DamageIntro", "Intro"), renteDex = Find(game, "DamageIntro", "RenteDex");

            // Enter on the warning screen moves to the intro. 252 more ticks then reach RenteDex,
            // and 324 after that reach the poster.
            Press(game, Keys.Enter);
            Assert.True(intro.IsActive);
            Assert.False(Find(game, "DamageIntro", "WarningScreen").IsActive);
            Seconds(game, 4.2);
            Assert.True(renteDex.IsActive);
            Assert.False(intro.IsActive);
            Seconds(game, 5.4);
            Assert.True(Find(game, "DamageIntro", "Poster").IsActive);
            Assert.False(renteDex.IsActive);
            Assert.Equal(1, game.Modules["DamageIntro"].Sounds["kotti"].PlayCount);

            // Enter on the intro starts the world, whose first module is not in memory.
            Game skip = Start(warning: true);
            // The first Enter leaves the warning screen. The second, on the intro, tries to load
            // the world's first module, which none of the fixture's modules provides, so the load
            // throws with that module's name.
            Press(skip, Keys.Enter);
            FileNotFoundException missing = Assert.Throws<FileNotFoundException>(() => Press(skip, Keys.Enter));
            Assert.Contains("00_Interior", missing.Message);
            // The render width has been set to 960 by the time the load throws.
            Assert.Equal(960, skip.Project.RenderResolution.Width);

            Game quit = Start(warning: true);
            // Escape is held before Run, so the test finishes only if Run returns.
            quit.Keyboard.SetKeyDown(Keys.Escape, true);
            quit.Run();
        }

        [Fact]
        public void MenuFadesItsCreditsInTurnThenMovesTheSelectionStartsTheStoryAndQuits()
        {
            Game game = Start();
            Scene menu = Find(game, "DamageMenu", "MainMenu"), story = Find(game, "DamageMenu", "Story");
            Layer[] credits = { menu["CodingBy"], menu["AnimAndDesignBy"], menu["GraphicsAndSoundBy"], menu["GeneralBy"] };
            menu.Activate();

            // 2 s wait, then each credit: 1 s fade in, 2.9 s shown, 1 s fade out.
            for (int i = 0; i < credits.Length; i++)
            {
                // Tracing the first credit: a 2 s wait plus a 1 s fade-in puts it at full alpha
                // from 3 s to 5.9 s, so sampling at 4.5 s catches it mid-show. Each later credit
                // starts 4.9 s after the one before, so stepping 4.9 s lands on the same point of
                // its show.
                Seconds(game, i == 0 ? 4.5 : 4.9);
                for (int j = 0; j < credits.Length; j++)
                    Assert.Equal(i == j ? 1f : 0f, credits[j].Alpha);
            }
            // By 22.7 s the last credit has finished fading out (at 21.6 s) and the main text
            // shows at full alpha.
            Seconds(game, 3.5);
            Assert.Equal(1f, menu["TextMain"].Alpha);

            Press(game, Keys.Right);
            Press(game, Keys.Right);
            Press(game, Keys.Left);
            // Right, Right, Left leaves the selection on the second item, which the fixture places
            // at X 300. Eye1 sits 37 px to the left of it.
            Assert.Equal(300f - 37, menu["TextMain"]["Eye1"].X);
            Press(game, Keys.Left);
            // Left returns the selection to StartGame, and Enter leaves the menu for the story
            // within 2.1 s.
            Press(game, Keys.Enter);
            Seconds(game, 2.1);
            Assert.True(story.IsActive);
            Assert.False(menu.IsActive);
            Press(game, Keys.Enter);
            Seconds(game, 1.6);
            Assert.True(Find(game, "DamageMenu", "Enlightenment").IsActive);
            Assert.False(story.IsActive);

            Game quit = Start();
            Find(quit, "DamageMenu", "MainMenu").Activate();
            // 23 s takes the menu past its credits, as the 22.7 s above did. Four Rights then move
            // from StartGame to Quit, the fifth item.
            Seconds(quit, 23);
            for (int i = 0; i < 4; i++)
                Press(quit, Keys.Right);
            // Enter is held through Run, and Run must return for the test to end.
            quit.Keyboard.SetKeyDown(Keys.Enter, true);
            quit.Run();
        }

        [Fact]
        public void RaisedKillsRollTheCounterDigitsUntilTheyShowTheKills()
        {
            Game game = Start(core: true);
            Layer digits = Find(game, "DamageCore", "HudTicker")["Counter"];
            game.Counter.Activate();

            game.Counter.Kills = 12;
            // With 4 or more kills to show, the units roll one frame per update.
            Seconds(game, 1);
            // After 60 updates C5 is on frame 60, which is one frame per update.
            Assert.Equal(60, ((SpriteActor)digits["C5"]).FrameIndex);
            Seconds(game, 6);

            // 17 frames per digit: 12 shows 1 on C4 and 2 on C5.
            Assert.Equal(new[] { 0, 0, 0, 17, 2 * 17 }, new[] { "C1", "C2", "C3", "C4", "C5" }
                .Select(c => ((SpriteActor)digits[c]).FrameIndex));

            // Stopping on a multiple of ten, the tens digit gets its whole carry.
            game.Counter.Kills = 20;
            // Another 6 s lets the counter roll on from 12 to 20.
            Seconds(game, 6);
            Assert.Equal(new[] { 2 * 17, 0 }, new[] { "C4", "C5" }.Select(c => ((SpriteActor)digits[c]).FrameIndex));
        }
    }
}
