using System;
using System.Windows.Forms;

namespace Damage
{
    /// <summary>
    /// The launcher's settings dialog. It edits only what the game reads: window mode, the
    /// fullscreen resolution, weather effects, the nick and the registration key.
    /// </summary>
    public partial class Settings : Form
    {
        private LauncherSettings memberLSettings;
        public Settings()
        {
            this.InitializeComponent();
        }

        public LauncherSettings LSettings
        {
            get { return this.memberLSettings; }
            set { this.memberLSettings = value; }
        }

        /// <summary>
        /// The launcher passes null after a cancelled dialog. The settings are then loaded again
        /// from the launcher's file, so the stored serial is kept.
        /// </summary>
        private void Settings_Load(object sender, EventArgs e)
        {
            if (this.LSettings == null)
            {
                this.LSettings = SerializableObject.TryLoad<LauncherSettings>(((Launcher)this.Owner).SettingsPath);
            }
            this.windowMode.Checked = this.LSettings.WindowMode;
            // A resolution that is not in the list is added, so the stored one stays selected.
            string size = this.LSettings.Width + "x" + this.LSettings.Height;
            int index = this.resolution.FindStringExact(size);
            if (index < 0)
            {
                index = this.resolution.Items.Add(size);
            }
            this.resolution.SelectedIndex = index;
            this.weatherEffects.Checked = this.LSettings.WeatherEffects;
            this.nick.Text = this.LSettings.Nick;
            this.idName.Text = this.LSettings.IdName;
            this.serial.Text = this.LSettings.Serial.ToString();
        }

        /// <summary>
        /// The key is stored as typed; the game checks it when it starts. The text boxes never
        /// give null, so Nick is always a string.
        /// </summary>
        private void ok_Click(object sender, EventArgs e)
        {
            this.LSettings.WindowMode = this.windowMode.Checked;
            string[] size = this.resolution.Text.Split('x');
            this.LSettings.Width = int.Parse(size[0]);
            this.LSettings.Height = int.Parse(size[1]);
            this.LSettings.WeatherEffects = this.weatherEffects.Checked;
            this.LSettings.Nick = this.nick.Text;
            this.LSettings.IdName = this.idName.Text;
            // The launcher does not save after the dialog, so the dialog writes the file it was
            // loaded from.
            this.LSettings.Save(this.LSettings.Filename);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
