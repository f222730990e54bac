/*
 * Checks rain, lightning, thunder, flickering lights and censored layers by building a world
 * fixture, ticking frames at sixty to the second and reading scene and sound state afterwards.
 * RainingStreet prepares a raining start scene before the world starts. Raining and
 * TickUntilLightning then read the street's rain scene.
 */
using System.Linq;
using Kitae;
using Xunit;

namespace Damage.Tests
{
    /// <summary>
    /// Weather and scene effects in the world as WorldFixture starts it, then
    /// the rules they rest on. The Lightning layer starts hidden, as in the content.
    /// </summary>
    public class WeatherTests
    {
        /// <summary>
        /// 80 s, the longest wait before a lightning, plus a second.
        /// </summary>
        private const int LongestLightningWait = 81 * 60;

        /// <summary>
        /// Settings and the IsRaining attribute are written before Start, because the world reads
        /// them as it starts. With Lightning hidden, the first frame on which it shows marks a
        /// lightning.
        /// </summary>
        private static WorldFixture RainingStreet(bool weatherEffects)
        {
            WorldFixture w = new WorldFixture();
            w.Game.Settings.WeatherEffects = weatherEffects;
            w.Street.Attributes["IsRaining"] = "true";
            w.Core.Scenes["Rain"].Layers["Lightning"].Visible = false;
            return w.Start();
        }

        /// <summary>
        /// The street counts as raining only when the Rain actor is enabled and the rain sound
        /// instance is also playing.
        /// </summary>
        private static bool Raining(WorldFixture w)
        {
            RainScene rain = w.Street.rain;
            return rain.Layers["Rain"].Actors["Rain"].Enabled && rain.rainSoundInstance.IsPlaying;
        }

        /// <summary>
        /// Ticks until the lightning shows, at most frames; false if it never does.
        /// </summary>
        private static bool TickUntilLightning(WorldFixture w, int frames)
        {
            // Stopping on the first visible frame lets the caller check that very frame before any
            // further tick.
            for (int i = 0; i < frames && !w.Street.rain.lightning.Visible; i++)
            {
                w.Game.Tick();
            }
            return w.Street.rain.lightning.Visible;
        }

        [Fact]
        public void RainingStreetStartsRainAndItsSoundOnlyWithWeatherEffectsOn()
        {
            Assert.True(Raining(RainingStreet(true)));
            Assert.False(Raining(RainingStreet(false)));
        }

        [Fact]
        public void LightningIsFollowedByThunderAndANewWait()
        {
            WorldFixture w = RainingStreet(true);
            RainScene rain = w.Street.rain;

            Assert.True(TickUntilLightning(w, LongestLightningWait));
            Assert.Equal(0, rain.thunderSound.PlayCount);
            // One more frame must hide the lightning, play thunder once and restart the timer
            // without its interval reached, so another wait begins.
            w.Tick(1);

            Assert.False(rain.lightning.Visible);
            Assert.Equal(1, rain.thunderSound.PlayCount);
            Assert.True(rain.lightningTimer.Enabled);
            Assert.False(rain.lightningTimer.IntervalReached);
        }

        [Fact]
        public void LightsFlickerAndPulseByTheirControllersScript()
        {
            // The Light layer is added before Start, which is when the test expects each actor's
            // Controllers attribute to yield its controller.
            WorldFixture w = new WorldFixture();
            SpriteActor neon = new SpriteActor { Name = "Neon" };
            neon.Attributes["Controllers"] = "eg:FlickeryLight,1";
            SpriteActor disco = new SpriteActor { Name = "Disco" };
            disco.Attributes["Controllers"] = "eg:BeatSyncLight,1";
            Layer light = new Layer("Light");
            light.Actors.Add(neon);
            light.Actors.Add(disco);
            w.Street.Layers.Add(light);
            w.Start();

            Assert.IsType<FlickeryLights>(neon.Controllers.Single());
            Assert.IsType<BeatSyncLights>(disco.Controllers.Single());
            int neonChanges = 0, discoShown = 0, discoChanges = 0;
            // 4.2 s: a flicker waits 2 s at most, and the beat is 330 ms.
            for (int i = 0; i < 250; i++)
            {
                bool neonWas = neon.Visible, discoWas = disco.Visible;
                w.Game.Tick();
                neonChanges += neon.Visible != neonWas ? 1 : 0;
                discoChanges += disco.Visible != discoWas ? 1 : 0;
                discoShown += disco.Visible ? 1 : 0;
            }
            Assert.InRange(neonChanges, 2, 42);
            Assert.InRange(discoChanges, 22, 26);
            Assert.InRange(discoShown, 22, 26);
        }

        [Fact]
        public void DanceFloorCensoredLayersStayVisibleUnregistered()
        {
            // Start runs first, so the Club module is loaded into a running game with default,
            // unregistered settings.
            WorldFixture w = new WorldFixture().Start();
            w.Core.Sounds.Add(new Sound("discoshit"));
            w.Core.Sounds.Add(new Sound("porno"));
            Module club = new Module("Club");
            // Each scene gets the Background and Censored layers that the check reads.
            foreach (BaseWorldScene scene in new BaseWorldScene[] { new Beat17DanceFloor2 { Name = "DanceFloor" }, new Beat17StripperClub { Name = "Stripper" } })
            {
                scene.Layers.Add(new Layer("Background"));
                scene.Layers.Add(new Layer("Censored"));
                club.Scenes.Add(scene);
            }
            w.Game.Modules.Add(club);
            w.Game.Modules.Load("Club");

            Assert.False(w.Game.validser);
            // While unregistered, the Censored layer must stay both visible and enabled in every
            // Club scene.
            Assert.All(club.Scenes, s => Assert.True(s.Layers["Censored"].Visible && s.Layers["Censored"].Enabled));
        }

        [Fact]
        public void LeavingTheRainingStreetForADrySceneStopsTheRain()
        {
            WorldFixture w = RainingStreet(true);

            // As Game.Scene_FadeComplete moves between scenes.
            w.Street.Deactivate();
            w.Store.Activate();

            // Both the actor and the sound must be off, and no lightning may show within the
            // longest wait.
            Assert.False(w.Street.rain.Layers["Rain"].Actors["Rain"].Enabled);
            Assert.False(w.Street.rain.rainSoundInstance.IsPlaying);
            Assert.False(TickUntilLightning(w, LongestLightningWait));
        }
    }
}
