/*
 * Runs a startup form that loads launcher settings, gives a first run a seven-digit Serial, and
 * shows a web page addressed with that serial and IdName. The serial is derived from disk drive
 * serial numbers read through WMI, with a random value as fallback. It is saved at once so later
 * launches reuse it. The caller reads Settings after the form closes, and any close other than OK
 * leaves it null.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Management;

namespace Damage
{
    public partial class Launcher : Form
    {
        private LauncherSettings memberSettings;
        public Launcher()
        {
            this.InitializeComponent();
        }

        public LauncherSettings Settings
        {
            get { return this.memberSettings; }
            set { this.memberSettings = value; }
        }

        public string SettingsPath
        {
            // Resolves to LauncherSettings.xml in a DamageEpisode1 folder under the user's roaming
            // application data.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DamageEpisode1", "LauncherSettings.xml"); }
        }

        private void Launcher_Load(object sender, EventArgs e)
        {
            // Per TryLoad, a failed load yields a fresh instance, so Settings is not null here and
            // Serial starts at 0.
            this.Settings = SerializableObject.TryLoad<LauncherSettings>(this.SettingsPath);
            // A Serial of 0 means none has been assigned yet. If no drive is enumerated, nothing
            // sets it, 0 is saved, and the next launch tries again.
            if (this.Settings.Serial == 0)
            {
                try
                {
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_DiskDrive");
                    // Each drive overwrites Serial, so the last drive enumerated decides the
                    // value.
                    foreach (ManagementObject wmi_HD in searcher.Get())
                    {
                        // A missing SerialNumber makes ToString throw, which sends control to the
                        // catch and a random serial.
                        string serialNumber = wmi_HD["SerialNumber"].ToString();
                        if (serialNumber.Length > 7)
                        {
                            int hlp = 0;
                            string tmp = "";
                            // Digits are kept, spaces are dropped, and any other character becomes
                            // the last digit of its character code. Example: in "WD1234567", W
                            // (87) becomes 7 and D (68) becomes 8, so tmp is "781234567" and its
                            // first seven digits give 7812345.
                            char[] charArray = serialNumber.ToUpper().ToCharArray();
                            foreach (char c in charArray)
                            {
                                if (c >= '0' && c <= '9')
                                {
                                    tmp = tmp + Convert.ToString(c);
                                }
                                else if (c != ' ')
                                {
                                    hlp = (int)c;
                                    tmp = tmp + hlp.ToString().Substring(hlp.ToString().Length - 1, 1);
                                }
                            }
                            if (tmp.Length > 7)
                            {
                                int num = 0;
                                int.TryParse(tmp.Substring(0, 7), out num);
                                // Leading zeros shrink the number below seven digits, for example
                                // "0012345" parses to 12345, so a random serial is used instead.
                                if (num > 999999)
                                {
                                    this.Settings.Serial = num;
                                }
                                else
                                {
                                    Random random = new Random();
                                    // These bounds keep the random serial at seven digits.
                                    this.Settings.Serial = random.Next(1000000, 9999999);
                                }
                            }
                            else
                            {
                                Random random2 = new Random();
                                this.Settings.Serial = random2.Next(1000000, 9999999);
                            }
                        }
                        else
                        {
                            Random random3 = new Random();
                            this.Settings.Serial = random3.Next(1000000, 9999999);
                        }
                    }
                }
                catch (Exception)
                {
                    Random random4 = new Random();
                    this.Settings.Serial = random4.Next(1000000, 9999999);
                }
                this.Settings.Save(this.SettingsPath);
            }

            {
                // Both values are prefixed with "A"; a null IdName adds nothing after its prefix.
                string url = "http://registered-gamers.example/registeredgamers/index.php?sid=A" + this.Settings.Serial + "&id=A" + this.Settings.IdName;
                this.webBrowser1.Url = new Uri(url);
                this.webBrowser1.Refresh();
            }
        }

        private void cancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            // Cleared so the caller can tell a cancelled launch from a confirmed one.
            this.Settings = null;
            Close();
        }

        private void ok_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void settings_Click(object sender, System.EventArgs e)
        {
            Settings form = new Settings();
            form.LSettings = this.Settings;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                this.Settings = form.LSettings;
            }
            else
            {
                this.Settings = null;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            form.Dispose();
        }

        private void Launcher_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Covers closes that bypass the buttons, such as the title bar close box, which leave
            // DialogResult other than OK.
            if (this.DialogResult != DialogResult.OK)
            {
                this.Settings = null;
            }
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }
    }
}
