/*
 * Drives a game from the menu fixture through registration, the intro and the story screen. Each
 * rule is checked by frames, seconds and key presses rather than by inner calls. Each test starts
 * its own game, so no state passes between tests.
 */
using Kitae;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Damage.Tests.MenuFixture;

namespace Damage.Tests
{
    /// <summary>
    /// The rules the start, intro and menu rest on: the registration key check, the intro's
    /// timer and fade, and the story's transition.
    /// </summary>
    public class RulesTests
    {
        [Theory]
        [InlineData("12385635")] // pairs with the serial, wrong check digit
        [InlineData("12345672")] // right check digit, does not pair with the serial
        [InlineData("1238563")] // seven characters are not checked
        public void KeysFailingTheCheckLeaveTheGameUnregistered(string key)
        {
            // Each key is given as IdName next to serial 1234567, and each fails the check in a
            // different way.
            Game game = Start(new LauncherSettings { IdName = key, Serial = 1234567 });

            Assert.False(game.validser);
        }

        [Fact]
        public void IntroTimerCountsItsFourSecondsFromTheIntroStart()
        {
            Game game = Start(warning: true);
            Scene intro = Find(game, "DamageIntro", "Intro");
            // The six seconds on the warning screen before Enter must not count toward the intro's
            // four seconds.
            Seconds(game, 6);
            Press(game, Keys.Enter);

            // The switch to RenteDex must fall between 3.5 and 4.1 seconds after the press.
            Seconds(game, 3.5);
            Assert.True(intro.IsActive);
            Seconds(game, 0.6);
            Assert.False(intro.IsActive);
            Assert.True(Find(game, "DamageIntro", "RenteDex").IsActive);
        }

        [Fact]
        public void IntroFadesInOverOneSecondOfGameTimeAndCompletesOnce()
        {
            Game game = Start(warning: true);
            Scene intro = Find(game, "DamageIntro", "Intro");
            Press(game, Keys.Enter);
            int completed = 0;
            intro.FadeComplete += (sender, e) => completed++;

            Seconds(game, 0.5);
            Assert.InRange(intro.Alpha, 0.01f, 0.99f);
            Assert.Equal(0, completed);
            // Running half a second past the end of the fade checks that FadeComplete is not
            // raised a second time.
            Seconds(game, 1);
            // Comparing both values as one array reports alpha and the count together when either
            // is off.
            Assert.Equal(new object[] { 1f, 1 }, new object[] { intro.Alpha, completed });
        }

        [Fact]
        public void StoryIgnoresEnterWhileItsTransitionRuns()
        {
            Game game = Start();
            Scene story = Find(game, "DamageMenu", "Story");
            story.Activate();

            Press(game, Keys.Enter);
            Seconds(game, 0.5);
            Assert.True(game.IsTransitionActive);
            // Half a second in, this second Enter must neither restart the transition nor play
            // TitleShoot again.
            Press(game, Keys.Enter);
            Seconds(game, 1.1);
            Assert.False(game.IsTransitionActive);
            Assert.True(Find(game, "DamageMenu", "Enlightenment").IsActive);
            Assert.False(story.IsActive);
            // One play means that only the first Enter counted.
            Assert.Equal(1, game.Modules["DamageMenu"].Sounds["TitleShoot"].PlayCount);
        }
    }
}
