using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Kitae;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Damage.Tests.MenuFixture;

namespace Damage.Tests
{
    /// <summary>
    /// Game over, the high-score table and its rules. The table file goes under the application
    /// data folder, which each test points at a temporary one (Mono follows XDG_CONFIG_HOME).
    /// </summary>
    [Collection("ApplicationData")]
    public class HighscoreTests : IDisposable
    {
        private readonly string appData = Path.Combine(Path.GetTempPath(), "HighscoreTests" + Guid.NewGuid().ToString("N"));
        private readonly string oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public HighscoreTests()
        {
            Directory.CreateDirectory(this.appData);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.appData);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.oldAppData);
            Directory.Delete(this.appData, true);
        }

        [Fact]
        public void GameOverLeadsToTheTableWhoseNamedScoreIsSavedEncryptedAndReadBackOnTop()
        {
            Game game = Start(new LauncherSettings { Nick = "ANN" }, core: true);
            HighscoreScene table = (HighscoreScene)Find(game, "DamageIntro", "Highscore");
            game.Counter.Kills = 41;
            Find(game, "DamageIntro", "GameOver").Activate();
            Ticks(game, 2);
            game.Pads[0].SetButtonDown(Buttons.A, true);
            Ticks(game, 3);
            Assert.True(table.IsActive);
            Assert.Equal(new[] { 42, 0 }, table.HighscoreList.Take(2).Select(h => h.Score));

            foreach (Keys key in new[] { Keys.Z, Keys.D7, Keys.Space, Keys.Back })
                Press(game, key);
            Assert.Equal("Z7", ((TextActor)table["Background"]["high"]).Text);
            Press(game, Keys.Delete);
            Assert.Equal("", table.HighscoreList[0].Name);
            Press(game, Keys.Enter);
            Assert.Equal("ANN", table.HighscoreList[0].Name);
            Assert.DoesNotContain("ANN", File.ReadAllText(Path.Combine(this.appData, @"DamageEpisode1\damage.dat")));
            Seconds(game, 2.8);
            Assert.False(game.likewindow);
            game.Run();
            Assert.True(game.likewindow);

            // The next run: no input, so the game over screen times out after 600 frames.
            Game next = Start(core: true);
            HighscoreScene again = (HighscoreScene)Find(next, "DamageIntro", "Highscore");
            Find(next, "DamageIntro", "GameOver").Activate();
            Seconds(next, 10.1);
            Ticks(next, 3);
            Assert.True(again.IsActive);
            Assert.Equal(new[] { "ANN42", "1" }, again.HighscoreList.Take(2).Select(h => h.Name + h.Score));

            // A later game over in the same game shows its screen again.
            Scene gameOver = Find(next, "DamageIntro", "GameOver");
            gameOver.Activate();
            Ticks(next, 2);
            Assert.True(gameOver.IsActive && gameOver["Background"].Visible);
        }

        [Fact]
        public void NewScoresGoBelowEqualOnesTheTableKeepsTwentyOneRowsAndNoNickLeavesTheNameEmpty()
        {
            // A first run: the folder the table goes in is not there yet.
            Directory.Delete(this.appData);
            Save(4, "A");
            Save(2, null);
            List<DMGHighscore> rows = Save(4, "C").HighscoreList;

            Assert.Equal(21, rows.Count);
            Assert.Equal(new[] { "A5", "C5", "3", "0" }, rows.Take(4).Select(h => h.Name + h.Score));
        }

        /// <summary>
        /// One round's table: kills + 1 inserted, saved by Enter with an empty name.
        /// </summary>
        private static HighscoreScene Save(int kills, string nick)
        {
            Game game = Start(nick == null ? new LauncherSettings() : new LauncherSettings { Nick = nick }, core: true);
            HighscoreScene table = (HighscoreScene)Find(game, "DamageIntro", "Highscore");
            game.Counter.Kills = kills;
            table.Activate();
            Ticks(game, 2);
            Press(game, Keys.Enter);
            return table;
        }
    }
}
