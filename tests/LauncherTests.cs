/*
 * Runs the launcher's forms inside the test process. Start shows a Launcher and pumps the message
 * queue so its Load handler runs, and Click presses a named button and pumps again.
 * WithSettingsDialog reaches the modal Settings dialog from a timer tick, because the click that
 * opens the dialog does not return until it closes. The tests read LauncherSettings.xml back with
 * SerializableObject.TryLoad, so they check what reached disk as well as what the launcher holds
 * in memory. The last test starts the ending window through Program.ThreadProc, found by
 * reflection, on a thread of its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Damage.Tests
{
    /// <summary>
    /// Tests that open forms share one collection, so they never run at the same time.
    /// </summary>
    [CollectionDefinition("Forms", DisableParallelization = true)]
    public class FormsCollection
    {
    }

    /// <summary>
    /// The launcher, its Settings dialog and the ending window. Each test points the application
    /// data folder at a temporary one (Mono follows XDG_CONFIG_HOME), so the user's own settings
    /// are not touched.
    /// </summary>
    [Collection("Forms")]
    public class LauncherTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder.
        /// </summary>
        private readonly string appData = Path.Combine(Path.GetTempPath(), "LauncherTests" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so that Dispose can put the variable back. It is null when the variable was not
        /// set.
        /// </summary>
        private readonly string oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public LauncherTests()
        {
            Directory.CreateDirectory(this.appData);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.appData);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.oldAppData);
            // Deleting recursively also removes the DamageEpisode1 folder and the settings file
            // the launcher wrote there.
            Directory.Delete(this.appData, true);
        }

        /// <summary>
        /// Shows a launcher as Program.Main does and lets its Load handler run.
        /// </summary>
        private static Launcher Start()
        {
            Launcher launcher = new Launcher();
            launcher.Show();
            // DoEvents handles the pending messages, including the one that runs Load, before the
            // launcher is handed back.
            Application.DoEvents();
            return launcher;
        }

        private static void Click(Form form, string button)
        {
            ((Button)form.Controls[button]).PerformClick();
            // Pumping again lets whatever the click started finish before the caller checks the
            // result.
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks the launcher's Settings button; a timer runs act on the modal dialog once it is
        /// shown. act must close the dialog and must not throw.
        /// </summary>
        private static void WithSettingsDialog(Launcher launcher, Action<Settings> act)
        {
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                // A WinForms timer ticks on the UI thread. The modal dialog's own message loop
                // keeps the ticks coming while Click below is blocked.
                timer.Interval = 50;
                timer.Tick += (sender, e) =>
                {
                    // Only a visible Settings form counts, so a dialog closed earlier is not
                    // picked up.
                    Settings dialog = Application.OpenForms.OfType<Settings>().FirstOrDefault(f => f.Visible);
                    if (dialog != null)
                    {
                        // Stopping the timer before act keeps a tick that arrives during act from
                        // running it a second time.
                        timer.Stop();
                        act(dialog);
                    }
                };
                timer.Start();
                // This call returns only once act has closed the dialog.
                Click(launcher, "settings");
            }
        }

        [Fact]
        public void FirstStartMakesASerialAndSavesItAndLaterStartsKeepIt()
        {
            Launcher first = Start();
            int serial = first.Settings.Serial;
            first.Close();

            // A seven-digit serial within this range is expected on a first start.
            Assert.InRange(serial, 1000000, 9999998);
            string file = Path.Combine(this.appData, "DamageEpisode1", "LauncherSettings.xml");
            Assert.Equal(serial, SerializableObject.TryLoad<LauncherSettings>(file).Serial);

            // The second launcher loads the file the first one saved, so the serial does not
            // change.
            Launcher second = Start();
            Assert.Equal(serial, second.Settings.Serial);
            second.Close();
        }

        [Fact]
        public void SettingsShowsTheValuesAndOkSavesEditsWhileCancelSavesNothing()
        {
            Launcher launcher = Start();
            int serial = launcher.Settings.Serial;
            string shownSerial = null;
            string shownResolution = null;
            bool shownWindowMode = false;
            WithSettingsDialog(launcher, dialog =>
            {
                shownSerial = dialog.Controls["serial"].Text;
                shownResolution = dialog.Controls["resolution"].Text;
                shownWindowMode = ((CheckBox)dialog.Controls["windowMode"]).Checked;
                ((CheckBox)dialog.Controls["windowMode"]).Checked = false;
                ((ComboBox)dialog.Controls["resolution"]).SelectedItem = "1920x1080";
                ((CheckBox)dialog.Controls["weatherEffects"]).Checked = false;
                dialog.Controls["nick"].Text = "Tester";
                dialog.Controls["idName"].Text = "abc123";
                Click(dialog, "ok");
            });

            // The dialog showed the stored serial, the 1280x720 default and window mode on. OK
            // then updated both the launcher's Settings and the file.
            Assert.Equal(serial.ToString(), shownSerial);
            Assert.Equal("1280x720", shownResolution);
            Assert.True(shownWindowMode);
            Assert.Equal("Tester", launcher.Settings.Nick);
            LauncherSettings saved = SerializableObject.TryLoad<LauncherSettings>(launcher.SettingsPath);
            Assert.False(saved.WindowMode);
            Assert.Equal(1920, saved.Width);
            Assert.Equal(1080, saved.Height);
            Assert.False(saved.WeatherEffects);
            Assert.Equal("Tester", saved.Nick);
            Assert.Equal("abc123", saved.IdName);
            Assert.Equal(serial, saved.Serial);

            WithSettingsDialog(launcher, dialog =>
            {
                dialog.Controls["nick"].Text = "Other";
                Click(dialog, "cancel");
            });
            LauncherSettings afterCancel = launcher.Settings;
            launcher.Close();

            // After Cancel the launcher's Settings is null, while the file still holds the nick
            // that OK saved.
            Assert.Null(afterCancel);
            Assert.Equal("Tester", SerializableObject.TryLoad<LauncherSettings>(launcher.SettingsPath).Nick);
        }

        [Fact]
        public void CancelOrClosingTheLauncherLeavesNoSettingsButOkKeepsThem()
        {
            Launcher cancelled = Start();
            // Cancel, closing the form and OK are the three ways out of the launcher, and each
            // gets its own instance.
            Click(cancelled, "cancel");
            Launcher closed = Start();
            closed.Close();
            Launcher accepted = Start();
            Click(accepted, "ok");

            // Program starts the game only when the launcher's Settings are not null.
            Assert.Null(cancelled.Settings);
            Assert.Null(closed.Settings);
            Assert.NotNull(accepted.Settings);
        }

        [Fact]
        public void SettingsOpenedAgainAfterACancelReloadsTheFileAndKeepsTheSerial()
        {
            Launcher launcher = Start();
            int serial = launcher.Settings.Serial;
            // Opening the dialog again after a Cancel must still show the serial read from the
            // file.
            WithSettingsDialog(launcher, dialog => Click(dialog, "cancel"));
            string shownSerial = null;
            WithSettingsDialog(launcher, dialog =>
            {
                shownSerial = dialog.Controls["serial"].Text;
                Click(dialog, "ok");
            });
            launcher.Close();

            Assert.Equal(serial.ToString(), shownSerial);
            Assert.Equal(serial, SerializableObject.TryLoad<LauncherSettings>(launcher.SettingsPath).Serial);
        }

        [Fact]
        public void TheEndingWindowOpensOnItsOwnThreadAndItsButtonClosesIt()
        {
            // Program.ThreadProc runs the window on a new thread that is not STA.
            MethodInfo threadProc = typeof(Launcher).Assembly.GetType("Damage.Program").GetMethod("ThreadProc");
            // The thread is a background thread, so a window that never closes cannot keep the
            // test process alive.
            Thread thread = new Thread(() => threadProc.Invoke(null, null));
            thread.IsBackground = true;
            thread.Start();
            Ending ending = null;
            // Polls every 100 ms, for up to about 10 s, until the window is visible.
            for (int i = 0; i < 100 && ending == null; i++)
            {
                Thread.Sleep(100);
                ending = Application.OpenForms.OfType<Ending>().FirstOrDefault(f => f.Visible);
            }

            Assert.NotNull(ending);
            // Invoke runs the click on the window's own thread, the one that created its controls.
            ending.Invoke(new Action(() => ((Button)ending.Controls["close"]).PerformClick()));
            // ThreadProc must return within 10 s once its window is closed.
            Assert.True(thread.Join(10000));
        }
    }
}
