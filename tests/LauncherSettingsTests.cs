/*
 * Round-trips LauncherSettings through Save and SerializableObject.TryLoad, and checks that a
 * missing or cut-off file loads as the defaults instead of failing.
 */
using System.IO;
using Xunit;

namespace Damage.Tests
{
    public class LauncherSettingsTests
    {
        [Fact]
        public void SavedSettingsLoadBackWithTheSameValues()
        {
            // The random folder does not exist yet, so Save is expected to create it.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "LauncherSettings.xml");
            LauncherSettings saved = new LauncherSettings { Width = 1920, Height = 1080, WindowMode = false, WeatherEffects = false, Nick = "Ann", IdName = "12345678", Serial = 1234567 };
            Assert.True(saved.Save(path));
            // A bare file name has no folder part, so it is written to the working directory and
            // deleted afterwards.
            string bare = Path.GetRandomFileName();
            Assert.True(saved.Save(bare));
            File.Delete(bare);

            LauncherSettings loaded = SerializableObject.TryLoad<LauncherSettings>(path);

            Assert.Equal(1234567, loaded.Serial);
            // Filename on the loaded object is the path it was read from.
            Assert.Equal(new object[] { 1920, 1080, false, false, "Ann", "12345678", path },
                new object[] { loaded.Width, loaded.Height, loaded.WindowMode, loaded.WeatherEffects, loaded.Nick, loaded.IdName, loaded.Filename });
        }

        [Fact]
        public void MissingOrMalformedFileGivesTheDefaults()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string malformed = Path.Combine(dir, "bad.xml");
            // The XML stops mid-element, so it cannot be parsed.
            File.WriteAllText(malformed, "<LauncherSettings><Width>12");

            foreach (string path in new[] { Path.Combine(dir, "none.xml"), malformed })
            {
                LauncherSettings loaded = SerializableObject.TryLoad<LauncherSettings>(path);
                // The defaults are 1280x720, windowed, weather effects on, serial 0 and no id
                // name.
                Assert.Equal(new object[] { 1280, 720, true, true, 0, null },
                    new object[] { loaded.Width, loaded.Height, loaded.WindowMode, loaded.WeatherEffects, loaded.Serial, loaded.IdName });
            }
        }
    }
}
