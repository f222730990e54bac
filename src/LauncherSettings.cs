/*
 * Holds launcher options that are saved and loaded through SerializableObject. The defaults are
 * 1280 by 720 at 60, window mode on, weather effects on and internal resolution on. Serial is held
 * in memory multiplied by seven and divided back on read.
 */
using Microsoft.Xna.Framework;

namespace Damage
{
    public class LauncherSettings : SerializableObject
    {
        private string memberStartLocation;
        private string memberIdName;
        /// <summary>
        /// Nick starts empty, while IdName and StartLocation start null.
        /// </summary>
        private string memberNick = "";
        private int memberSerial;

        public int Width
        {
            get { return memberWidth; }
            set { this.memberWidth = value; }
        }
        public int Height
        {
            get { return memberHeight; }
            set { this.memberHeight = value; }
        }
        public int RefreshRate
        {
            get { return this.memberRefreshRate; }
            set { this.memberRefreshRate = value; }
        }
        public bool WindowMode
        {
            get { return this.memberWindowMode; }
            set { this.memberWindowMode = value; }
        }
        public string StartLocation
        {
            get { return this.memberStartLocation; }
            set { this.memberStartLocation = value; }
        }
        public bool WeatherEffects
        {
            get { return this.memberWeatherEffects; }
            set { this.memberWeatherEffects = value; }
        }
        public bool UseInternalResolution
        {
            get { return this.memberUseInternalResolution; }
            set { this.memberUseInternalResolution = value; }
        }
        public string IdName
        {
            get { return this.memberIdName; }
            set { this.memberIdName = value; }
        }
        public string Nick
        {
            get { return this.memberNick; }
            set { this.memberNick = value; }
        }
        public int Serial
        {
            // The scaling round-trips exactly: setting 1234567 stores 8641969, and reading returns
            // 1234567. Seven-digit serials up to 9999999 stay below 70000000, far from int
            // overflow, and an unset field reads as 0.
            get { return this.memberSerial / 7; }
            set { this.memberSerial = (value * 7); }
        }
        public bool IsStartingAtBeginning()
        {
            // Returns true whatever the settings hold.
            return true;
        }
        private int memberWidth = 1280;
        private int memberHeight = 720;
        private int memberRefreshRate = 60;
        private bool memberWindowMode = true;
        private bool memberWeatherEffects = true;
        private bool memberUseInternalResolution = true;
    }
}
