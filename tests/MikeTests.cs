/*
 * Starts a world through WorldFixture and uses Script to hook lines such as goto:, write:, cash:,
 * gun:, vmachine:, kava: and kamikaze: to Mike's enter and use events. It drives Mike with key
 * presses, held keys and ticks, then checks Mike, his Ticker HUD, the victims, the active scenes
 * and the project's game speed. Positions are checked as a tile index times 32 plus an offset. The
 * last tests call VictimGenerator, Wave and AddVictim directly, asking TimeToGetVictim once per
 * call, with ticks in between to let game time run.
 */
using System.Linq;
using Kitae;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Damage.Tests
{
    /// <summary>
    /// The world's jobs that run through the player, each from its start through Mike
    /// and the game's own classes, then the rules they rest on. Mike starts on tile (18, 13) of
    /// BorderRoad03, facing out.
    /// </summary>
    public class MikeTests
    {
        [Fact]
        public void WorldStartPlacesMikeAndSpawnsTheFirstWave()
        {
            WorldFixture w = new WorldFixture();
            // Two officers of group 1, starting from tile (30, 13) toward column 25.
            w.Street.Attributes["Wave1s"] = "wave:police,1,2,3,1,0,0,0,0,0";
            w.Tiles.Map[30, 13].Attributes["Wave1s"] = "spawn:1,25,25,0,0";
            w.Start();

            Assert.Same(w.Street, w.Mike.Scene);
            // The spawn point is the centre of column 18 across (592) and 11 px above the bottom
            // of row 13 (437).
            Assert.Equal(new Vector2(18 * 32 + 16, 14 * 32 - 11), w.Mike.Sprite.Location);
            Assert.Equal(ActorFacing.Out, w.Mike.Facing);
            // Both officers of the wave are placed at the start, and VictimsLive counts them.
            Assert.Equal(2, w.Street.Victims.Count(v => v is Police));
            Assert.Equal(2, w.Street.VictimsLive);
        }

        [Fact]
        public void GotoTileFadesToTheOtherSceneAndPlacesMikePerItsExitMotion()
        {
            WorldFixture w = new WorldFixture().Start();
            // The goto line names the target scene, a tile in it and the exit motion to use there.
            w.Script(Mike.EnterEvent, 19, "goto:Store,5,13,FromLeft");

            w.Hold(Keys.Right, 15);
            // Mike is frozen while the fade runs, and 40 more frames finish it.
            Assert.True(w.Mike.Frozen);
            w.Tick(40);

            Assert.False(w.Street.IsActive);
            Assert.True(w.Store.IsActive);
            Assert.Same(w.Store, w.Mike.Scene);
            Assert.Equal(ActorFacing.Right, w.Mike.Facing);
            // FromLeft leaves Mike facing right near the centre of the tile to the right of column
            // 5, between 208 and 212 px.
            Assert.InRange(w.Mike.Sprite.X, 6 * 32 + 16, 6 * 32 + 20);
        }

        [Fact]
        public void WriteTileShowsItsPagesInMikesBalloonOneAtATime()
        {
            WorldFixture w = new WorldFixture().Start();
            w.Script(Mike.UseEvent, 18, "write:bus");
            TextActor text = w.Core.Scenes["Rain"].Layers["MikeBalloonText"].Actors["Text"] as TextActor;

            w.Press(Keys.E);
            Assert.Equal("Next bus is coming in...", text.Text);
            // 400 frames, about 6.7 s, move the balloon on to the next page.
            w.Tick(400);
            Assert.Equal("3.5 hours.", text.Text);
            Assert.True(w.Street.rain.mikeballoon);
        }

        [Fact]
        public void CashTilePaysOnce()
        {
            WorldFixture w = new WorldFixture().Start();
            w.Script(Mike.UseEvent, 18, "cash:vase");

            w.Press(Keys.E);
            // The second E on the same tile pays nothing, so cash and the Boxing sound each count
            // one.
            w.Press(Keys.E);

            Assert.Equal(1, w.Mike.Ticker.Cash);
            Assert.Equal(1, w.Core.Sounds["Boxing"].PlayCount);
        }

        [Fact]
        public void ShotgunPickupLandsOnTheNextFKey()
        {
            WorldFixture w = new WorldFixture().Start();
            w.Script(Mike.UseEvent, 18, "gun:m60toilet\ngun:trashshotgun");

            w.Press(Keys.E);
            // After both pickups, F3 draws the shotgun as Mike's third gun, and its icon shows in
            // slot icon3.
            w.Press(Keys.F3);

            Assert.Equal("Shotgun", w.Mike.current.Name);
            Assert.True(w.Mike.IsUseGun);
            Assert.True(w.Mike.IsGunUp);
            Assert.Equal(3, w.Mike.mike_guns);
            Assert.Equal("@Mike_Shotgun\\Icon", ((SpriteActor)w.Mike.Ticker.Layers["WIcons"].Actors["icon3"]).GraphicName);
        }

        [Fact]
        public void VendingMachineSellsAmmoForAHeldGunOnly()
        {
            WorldFixture w = new WorldFixture().Start();
            Item revolver = w.GiveRevolver();
            w.Script(Mike.UseEvent, 18, "vmachine:ammo");
            w.Mike.Ticker.Cash = 100;

            w.Press(Keys.E);
            w.Press(Keys.D1);
            w.Press(Keys.D3);
            w.Press(Keys.Escape);

            // Starting from the 60 rounds GiveRevolver leaves, the two choices buy 24 rounds for
            // 54 of the 100 cash. Escape then closes the monitor and hides the Scanlines screen.
            Assert.Equal(46, w.Mike.Ticker.Cash);
            Assert.Equal(84, revolver.Ammo);
            Assert.False(w.Mike.monitor);
            Assert.False(w.Core.Scenes["Scanlines"].Layers["Screen"].Visible);
        }

        [Fact]
        public void RevolverSpendsAmmoReloadsAfterSixAndKillsTheClosestVictim()
        {
            WorldFixture w = new WorldFixture().Start();
            Item revolver = w.GiveRevolver();
            Police near = w.AddPolice(22, 2);
            // The officers on columns 22 and 25 both lie to Mike's right. F2 draws the revolver
            // and Right turns Mike to face them.
            Police far = w.AddPolice(25, 2);
            int kills = w.Game.Counter.Kills;
            w.Press(Keys.F2);
            w.Press(Keys.Right);

            w.Press(Keys.LeftControl);
            // Only the closer officer dies, and the kill reaches the game's counter.
            Assert.True(near.IsDead);
            Assert.False(far.IsDead);
            Assert.Equal(kills + 1, w.Game.Counter.Kills);
            for (int shot = 2; shot <= 7; shot++)
            {
                w.Tick(5);
                w.Press(Keys.LeftControl);
            }
            // Seven presses spend six rounds, from 60 down to 54, and leave the revolver needing a
            // reload. R reloads it, and the next shot takes it to 53.
            Assert.Equal(54, revolver.Ammo);
            Assert.True(revolver.NeedsReloading);

            w.Press(Keys.R);
            w.Press(Keys.LeftControl);
            Assert.Equal(53, revolver.Ammo);
        }

        [Fact]
        public void PoliceDrawAndShootOnceMikeHoldsAGun()
        {
            WorldFixture w = new WorldFixture().Start();
            w.Script(Mike.UseEvent, 18, "gun:m60toilet");
            w.AddPolice(24, 2);
            SpriteActor face = (SpriteActor)w.Mike.Ticker.Layers["Health"].Actors["face"];

            w.Press(Keys.E);
            w.Tick(60);
            // While Mike holds the gun without drawing it, 60 frames pass without him being shot.
            // Once F2 draws it, the face alpha drops within 90 frames.
            Assert.Equal(1f, face.Alpha);

            w.Press(Keys.F2);
            w.Tick(90);
            Assert.True(face.Alpha < 1f);
        }

        [Fact]
        public void SearchingADeadOfficerGivesTheRevolverOnce()
        {
            WorldFixture w = new WorldFixture().Start();

            Item revolver = w.GiveRevolver();
            w.Press(Keys.Q);

            // A Q press after GiveRevolver leaves one revolver with 60 rounds on F2, and Mike with
            // two guns.
            Assert.Equal(60, revolver.Ammo);
            Assert.Equal(Keys.F2, revolver.KeyboardKey);
            Assert.Single(w.Mike.HeldItems, i => i.Name == "Revolver");
            Assert.Equal(2, w.Mike.mike_guns);
        }

        [Fact]
        public void KavaDoseReachesTheHudAndSlowsTheWorld()
        {
            WorldFixture w = new WorldFixture().Start();
            w.Script(Mike.UseEvent, 18, "kava:leftover");

            w.Press(Keys.E);
            w.Press(Keys.D2);
            // D2 takes a dose and leaves one. After 130 frames the slowdown shows in the Ticker,
            // in the game speed and in the glow, whose alpha stays between 0 and 1.
            w.Tick(130);

            Assert.Equal(1, w.Mike.HeldItems.Single(i => i.Name == "Kava").Ammo);
            Assert.True(w.Mike.Ticker.slowworld > 0);
            Assert.True(w.Game.Project.GameSpeed < 1f);
            Assert.InRange(((SpriteActor)w.Mike.Ticker["Health"]["glow"]).Alpha, 0f, 1f);
        }

        [Fact]
        public void BlowingBombLeadsToTheGameOverScene()
        {
            WorldFixture w = new WorldFixture().Start();
            w.Script(Mike.UseEvent, 18, "kamikaze:leftover");
            Scene gameOver = w.Intro.Scenes["GameOver"];

            // A syringe on a clean brain kills it, and the bomb counts down from there.
            w.Press(Keys.E);
            w.Press(Keys.D4);
            // Waits up to 1200 frames, which is 20 s, for the game over scene.
            for (int i = 0; i < 1200 && !gameOver.IsActive; i++)
            {
                w.Game.Tick();
            }

            Assert.True(w.Mike.Ticker.braindead);
            Assert.True(gameOver.IsActive);
            Assert.False(w.Street.IsActive);
            // Once the game is over, holding Right no longer moves Mike.
            float x = w.Mike.Sprite.X;
            w.Hold(Keys.Right, 10);
            Assert.Equal(x, w.Mike.Sprite.X);
        }

        [Fact]
        public void ShotgunPumpsBetweenShotsWhileTheTriggerIsHeld()
        {
            // Item raises Pump after a shotgun shot and holds the next shot while Mike's pump is
            // set; Mike pumps and clears both, so a held trigger fires every 700 ms.
            WorldFixture w = new WorldFixture().Start();
            w.Script(Mike.UseEvent, 18, "gun:trashshotgun");
            w.Press(Keys.E);
            w.Press(Keys.F2);
            w.Press(Keys.Right);

            // With 700 ms between shots, a one-second hold fires twice, so 98 rounds are left and
            // the pump sound has played twice.
            w.Hold(Keys.LeftControl, 60);

            Assert.Equal(98, w.Mike.current.Ammo);
            Assert.Equal(2, w.Core.Sounds["ShotgunPump"].PlayCount);
        }

        [Fact]
        public void PipeSwingsOncePerPressAtTheClosestVictimInReach()
        {
            WorldFixture w = new WorldFixture().Start();
            // After Right, the officer on column 17 is behind Mike and the one on column 19 is in
            // reach.
            Police behind = w.AddPolice(17, 2);
            Police inReach = w.AddPolice(19, 2);
            w.Press(Keys.Right);

            // Holding the trigger for 20 frames swings only once. The officer in reach drops to
            // between 40 and 60 health, and the one behind keeps 100.
            w.Hold(Keys.LeftControl, 20);

            Assert.InRange(inReach.Health, 40, 60);
            Assert.Equal(100, behind.Health);
        }

        [Fact]
        public void EffectsAtRestGiveBackNormalSpeed()
        {
            WorldFixture w = new WorldFixture().Start();

            w.Mike.Ticker.slowworldeffect = 0.25f;
            w.Tick(1);
            // A slowdown of 0.25 gives a game speed of 0.75 and a sprite speed of 1.75 for Mike.
            Assert.Equal(0.75f, w.Game.Project.GameSpeed);
            Assert.Equal(1.75f, w.Mike.Sprite.Speed);

            w.Mike.Ticker.slowworldeffect = 0.0001f;
            w.Tick(1);
            // An effect as small as 0.0001 counts as at rest, and both speeds return to exactly 1.
            Assert.Equal(1f, w.Game.Project.GameSpeed);
            Assert.Equal(1f, w.Mike.Sprite.Speed);
        }

        [Fact]
        public void MiddleWaveSpacesVictimsByTheirInterval()
        {
            WorldFixture w = new WorldFixture().Start();
            VictimGenerator generator = new VictimGenerator(w.Game);
            // Sets an interval of 1000 to 1001 ms between the three victims of group 3 in middle
            // wave 1.
            WaveVictim victim = new WaveVictim { HowManyMax = 3, Group = 3, IntervalMin = 1000, IntervalMax = 1001 };
            generator.AddVictimToMiddleWave(1, victim);
            victim.VictimTile = new WaveVictimTile();

            // The first call gives no victim and the second gives one. The third finds that the
            // interval has not yet run.
            Assert.False(generator.TimeToGetVictim());
            Assert.True(generator.TimeToGetVictim());
            Assert.False(generator.TimeToGetVictim());
            // 58 frames is about 967 ms, short of 1000. Three more frames make about 1017 ms, past
            // 1001, so the next victim is due.
            w.Tick(58);
            Assert.False(generator.TimeToGetVictim());
            w.Tick(3);
            Assert.True(generator.TimeToGetVictim());
        }

        [Fact]
        public void LaterWavesSpawnAfterTheirOwnStartDelayAndAnEntryOfNoneIsDrawnOnce()
        {
            WorldFixture w = new WorldFixture().Start();
            VictimGenerator generator = new VictimGenerator(w.Game);
            WaveVictim victim = new WaveVictim { HowManyMax = 1 };
            victim.VictimTile = new WaveVictimTile();
            generator.AddVictimToMiddleWave(3, victim);
            // Middle wave 3 waits 1000 to 1001 ms from its start.
            generator.SetStartTimeToMiddleWave(3, 1000, 1001);

            // Waves 1 and 2 are empty; state 2 is put back to 0 as the world scenes do.
            for (int wave = 1; wave <= 2; wave++)
            {
                Assert.False(generator.TimeToGetVictim());
                Assert.False(generator.TimeToGetVictim());
                generator.WaveState = 0;
            }
            Assert.False(generator.TimeToGetVictim());
            Assert.False(generator.TimeToGetVictim());
            // 61 frames, about 1017 ms, pass wave 3's start delay.
            w.Tick(61);
            Assert.True(generator.TimeToGetVictim());

            Wave mixed = new Wave();
            WaveVictim[] entries = { new WaveVictim { HowManyMax = 1 }, new WaveVictim(), new WaveVictim { HowManyMax = 1 } };
            foreach (WaveVictim entry in entries)
                mixed.AddWaveVictimToWave(entry);
            // Each entry with a count is drawn once, and so is the middle entry with none. A
            // fourth draw finds the wave spent and gives null.
            Assert.Equal(new[] { entries[0], entries[1], entries[2], null }, Enumerable.Range(0, 4).Select(i => mixed.GetWaveVictimFromWave()).ToArray());
        }

        [Fact]
        public void PixelSpawnLinesOfOneSpriteAllStartFromItsPixel()
        {
            WorldFixture w = new WorldFixture();
            w.Street.Attributes["Wave1s"] = "wave:police,1,1,2,1,0,0,0,0,0\nwave:police,2,1,2,1,0,0,0,0,0";
            // The spawner sprite sits at pixel (971, 421), inside tile (30, 13).
            SpriteActor spawner = new SpriteActor { Name = "Spawner", X = 30 * 32 + 11, Y = 13 * 32 + 5 };
            // The two spawnl lines, one for each group, are expected to give two victims.
            spawner.Attributes["Wave1s"] = "spawnl:1,25,25,100,0,0,0\nspawnl:2,25,25,100,0,0,0";
            Layer wave1 = new Layer("Wave1");
            wave1.Actors.Add(spawner);
            w.Street.Layers.Add(wave1);
            w.Start();

            Assert.Equal(2, w.Street.Victims.Count);
            // Both victims start from the same point.
            Assert.Equal(w.Street.Victims[0].Sprite.Location, w.Street.Victims[1].Sprite.Location);
        }

        [Fact]
        public void VictimOffsetsPlaceInQuarterStepsOrRawPixels()
        {
            WorldFixture w = new WorldFixture().Start();
            WaveVictimSpeech speech = new WaveVictimSpeech();

            // Each victim goes on tile (2, 3), each with a different offset.
            VictimActor steps = w.Street.AddVictim(new Police(w.Game, ActorCommand.Idle1, 0, 0, 0, 0, speech), new Point(2, 3), new Point(1, 2));
            VictimActor pixels = w.Street.AddVictim(new Police(w.Game, ActorCommand.Idle1, 0, 0, 0, 0, speech), new Point(2, 3), new Point(105, 110));
            VictimActor back = w.Street.AddVictim(new Police(w.Game, ActorCommand.Idle1, 0, 0, 0, 0, speech), new Point(2, 3), new Point(0, 0));

            // Offset (1, 2) is read as quarter steps and lands at (88, 125). Offset (105, 110) is
            // read as pixels and lands at (85, 138).
            Assert.Equal(new Vector2(88, 125), steps.Sprite.Location);
            Assert.Equal(new Vector2(85, 138), pixels.Sprite.Location);
            // The pixel offset puts the sprite on the Actors layer, while a zero offset puts it on
            // BackActors.
            Assert.Same(w.Street.Layers["Actors"], pixels.Sprite.Parent);
            Assert.Same(w.Street.Layers["BackActors"], back.Sprite.Parent);
        }
    }
}
