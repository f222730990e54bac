using System;
using System.Collections.Generic;
using Kitae;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Damage
{
    /// <summary>
    /// The player. He runs VictimActor's Command -&gt; State -&gt; animation machine for his own
    /// sprite, but his commands come from the keyboard and the active pad. He carries the held
    /// items, the speech pages shown in the rain scene's Mike balloon, and the one-shot say_* and
    /// stuff_* flags that the tile scripts and the victims' searches use up.
    /// </summary>
    public class Mike : VictimActor
    {
        /// <summary>
        /// Tile script events: Enter runs once when he steps onto a tile, Use when the player uses
        /// the tile he stands on.
        /// </summary>
        public const string EnterEvent = "Enter";
        public const string UseEvent = "Use";

        // Vending machine lines 1 to 5: the gun each ammo line fills, the rounds and the price.
        private static readonly string[] vendingGuns = { "Revolver", "Shotgun", "MachineGun", null, null };
        private static readonly int[] vendingRounds = { 24, 8, 200, 0, 0 };
        private static readonly int[] vendingPrices = { 54, 58, 498, 2, 5 };

        internal DirectionalTrack aimTool = new DirectionalTrack();
        internal List<Item> HeldItems = new List<Item>();
        internal string[] speech;
        internal int speechCount;
        internal int mike_guns = 1;
        internal bool monitor;
        internal int monitorch;
        internal int monitorstate;
        internal bool fireReleased = true;
        internal bool reloadmousewait;
        internal bool pump;
        internal bool say_stripper = true, say_leakbreak = true, say_speaker = true, say_tampon = true, say_mints = true;
        internal bool stuff_sexbarcash = true, stuff_grillcash = true, stuff_ticketcash = true, stuff_patcash = true, stuff_kascash = true, stuff_pocketcash = true, stuff_vasecash = true, stuff_trashmoney = true;
        internal bool stuff_baralcohol = true, stuff_alcoleftover = true, stuff_kavaleftover = true, stuff_amokleftover = true, stuff_amokleftover2 = true, stuff_kamileftover = true;
        internal bool stuff_m60a = true, stuff_m60b = true, stuff_shotguna = true;
        internal bool stuff_revolver = true, stuff_oldlady = true, stuff_assfuck = true, stuff_pussydrug = true, stuff_pussyfuck = true;
        internal int stuff_police_bullets = 5;

        /// <summary>
        /// The weapon in hand (the pipe at first) and the drug whose dose is being taken.
        /// </summary>
        internal Item current;
        internal Item dose;
        internal bool gameOver;

        private PlayerIndex pad;
        private Point lastTile;
        private ElapsedTimer pumpTimer = new ElapsedTimer(true, 500);
        private ElapsedTimer reloadTimer = new ElapsedTimer(true, 1000);

        public Mike(Game game, PlayerIndex pad) : base(game, "@MikeCore\\Mike")
        {
            this.pad = pad;
            // The pipe sits on F1. It needs no ammo, and Item.Activate deals it no damage, so the
            // swing is dealt by DamageClosestFiringLineVictims.
            Item pipe = new Item();
            pipe.Name = "Pipe";
            pipe.ItemType = ItemType.HandHeldBat;
            pipe.KeyboardKey = Keys.F1;
            pipe.Damage = 50;
            pipe.DamageDeviation = 10;
            pipe.Penetration = 1;
            pipe.AimYOffset = 16;
            this.HeldItems.Add(pipe);
            this.current = pipe;
        }

        /// <summary>
        /// True while the drawn gun is raised.
        /// </summary>
        public bool IsGunUp
        {
            get { return this.GunUp; }
        }

        /// <summary>
        /// True while a gun is in his hand. Police and snipers draw on seeing it.
        /// </summary>
        public bool IsUseGun
        {
            get { return this.current.ItemType == ItemType.Gun; }
        }

        private Pad Pad
        {
            get { return this.DamageGame.Pads[this.pad]; }
        }

        /// <summary>
        /// Moves the sprite into the scene's Actors layer at once, feet on the given tile, with
        /// the command as his next command. The tile he lands on does not run its Enter script.
        /// </summary>
        public void PlaceOnScene(BaseWorldScene scene, Point tile, ActorCommand command)
        {
            this.Sprite.RemoveImmediate();
            this.CurrentScene = scene;
            scene.Layers["Actors"].Actors.Add(this.Sprite);
            // The same spot as a victim placed on the tile with no offset.
            this.Sprite.Location = new Vector2(tile.X * 32 + 16, (tile.Y + 1) * 32 - 11);
            this.Command = command;
            TileMapActor map;
            this.AttributesAtActor(Point.Zero, out this.lastTile, out map);
        }

        /// <summary>
        /// Damages the living victims of his scene on the firing line, closest first and at most
        /// item.Penetration of them. The line starts item.AimYOffset above his feet and runs along
        /// aimTool. The pipe reaches only the closest victim within 40 pixels.
        /// </summary>
        public void DamageClosestFiringLineVictims(Item item)
        {
            double rad = this.aimTool.RotationDegrees * Math.PI / 180.0;
            float dirX = (float)Math.Cos(rad);
            float dirY = (float)Math.Sin(rad);
            List<VictimActor> hit = new List<VictimActor>();
            List<float> distances = new List<float>();
            foreach (VictimActor victim in this.Scene.Victims)
            {
                if (victim.IsDead)
                {
                    continue;
                }
                float x = victim.Sprite.X - this.Sprite.X;
                float y = (victim.Sprite.Y - victim.ShotYOffsetBody) - (this.Sprite.Y - item.AimYOffset);
                float along = x * dirX + y * dirY;
                float across = Math.Abs(x * dirY - y * dirX);
                // A victim is on the line when it is ahead and its body is within 24 pixels of it.
                if (along > 0 && across < 24 && (item.Name != "Pipe" || along < 40))
                {
                    int i = 0;
                    while (i < distances.Count && distances[i] <= along)
                    {
                        i++;
                    }
                    hit.Insert(i, victim);
                    distances.Insert(i, along);
                }
            }
            int count = (item.Name == "Pipe") ? 1 : item.Penetration;
            for (int i = 0; i < hit.Count && i < count; i++)
            {
                hit[i].Damage(item, this);
            }
        }

        public override void Update(UpdateState state)
        {
            // Update keeps being called after the run has ended, on the game-over and high-score
            // screens, so it does nothing once the game is over, nor while frozen or unplaced.
            if (this.Frozen || this.gameOver || this.Scene == null)
            {
                return;
            }

            HudTickerScene ticker = this.Ticker;
            if (ticker.blow)
            {
                this.Freeze();
                this.gameOver = true;
                this.Scene.Deactivate();
                this.DamageGame.Modules["DamageIntro"].Scenes["GameOver"].Activate();
                return;
            }

            // BaseWorldScene sets these while the effects run and never restores them.
            if (ticker.slowworldeffect <= 0.0001f)
            {
                this.DamageGame.Project.GameSpeed = 1.0f;
                if (ticker.fastmikeeffect <= 0.0001f)
                {
                    this.Sprite.Speed = 1.0f;
                }
            }

            // Nothing else advances the items' cooldowns. A shotgun shot raises Item.Pump while
            // Item reads his pump: he pumps for pumpTimer's interval, then clears both.
            this.pumpTimer.Update(state.GameTime);
            this.reloadTimer.Update(state.GameTime);
            foreach (Item item in this.HeldItems)
            {
                item.Update(state);
                if (item.Pump && !this.pump)
                {
                    this.pump = true;
                    item.PlayPumpSound(this.DamageGame);
                    this.pumpTimer.Reset();
                }
                else if (item.Pump && this.pumpTimer.IntervalReached)
                {
                    this.pump = false;
                    item.Pump = false;
                }
            }
            // Item never clears reloadmousewait for the shotgun, so its reload ends here.
            if (this.reloadmousewait && this.current.Name == "Shotgun" && this.reloadTimer.IntervalReached)
            {
                this.reloadmousewait = false;
            }

            // The speech pages show one at a time in the Mike balloon, which follows him.
            RainScene rain = this.Rain;
            if (!rain.mikeballoon && this.speech != null && this.speechCount < this.speech.Length)
            {
                rain.AddMikeBalloon(this.speech[this.speechCount], this.Sprite.X, this.Sprite.Y);
                this.speechCount++;
            }
            else if (rain.mikeballoon)
            {
                rain.UpdateMikeBalloon(this.Sprite.X, this.Sprite.Y);
            }

            // VictimActor has no LookOut: he just turns to face out.
            if (this.Command == ActorCommand.LookOut && !this.WaitingForAnimation)
            {
                this.Facing = ActorFacing.Out;
                this.Command = ActorCommand.Stop;
            }
            base.Update(state);
            if (this.Facing == ActorFacing.Left || this.Facing == ActorFacing.Right)
            {
                this.aimTool.RotationDegrees = (this.Facing == ActorFacing.Left) ? 180f : 0f;
            }

            Point tile;
            TileMapActor map;
            AttributeSet set = this.AttributesAtActor(Point.Zero, out tile, out map);
            if (tile != this.lastTile)
            {
                this.lastTile = tile;
                this.DamageGame.ParseAttributeScript(set, EnterEvent, map, tile, this);
            }

            // A goto script freezes him at once; he waits for the new scene.
            if (!this.Frozen)
            {
                if (this.monitor)
                {
                    this.UpdateMonitor();
                }
                else if (this.dose != null)
                {
                    this.UpdateDose(state);
                }
                else
                {
                    this.UpdateInput(state, set, map, tile);
                }
            }
        }

        /// <summary>
        /// Keyboard, mouse and pad: Left/Right (pad d-pad or left stick) run, Up/Down look in and
        /// out, Left Ctrl or the left mouse button (pad right trigger) fires, R (X) reloads, E (A)
        /// uses the tile, Q (B) searches the dead next to him, M (Back) toggles the map, F1-F4 pick
        /// a weapon and D1-D4 take a drug (pad shoulders step through the weapons).
        /// </summary>
        private void UpdateInput(UpdateState state, AttributeSet set, TileMapActor map, Point tile)
        {
            KeyboardManager keyboard = this.DamageGame.Keyboard;

            if (this.Pressed(Keys.E, Buttons.A))
            {
                this.DamageGame.ParseAttributeScript(set, UseEvent, map, tile, this);
                if (this.Frozen || this.monitor)
                {
                    this.Command = ActorCommand.Stop;
                    return;
                }
            }

            if (this.Pressed(Keys.Q, Buttons.B))
            {
                foreach (VictimActor victim in this.Scene.Victims)
                {
                    if (victim.IsDead && Math.Abs(victim.Sprite.X - this.Sprite.X) < 32 && Math.Abs(victim.Sprite.Y - this.Sprite.Y) < 32)
                    {
                        victim.GetItems(this);
                    }
                }
            }

            // ShowMap never sets showmap when it shows the map, so it is set here.
            if (this.Pressed(Keys.M, Buttons.Back))
            {
                bool show = !this.Scene.showmap;
                this.Scene.ShowMap();
                this.Scene.showmap = show;
            }

            if (this.Pressed(Keys.R, Buttons.X) && this.current.ItemType == ItemType.Gun && this.current.NeedsReloading)
            {
                this.current.Reload();
                this.current.PlayReloadSound(this.DamageGame);
                this.reloadmousewait = true;
                this.reloadTimer.Reset();
            }

            Item chosen = null;
            int step = this.Pad.IsButtonPressed(Buttons.RightShoulder) ? 1 : (this.Pad.IsButtonPressed(Buttons.LeftShoulder) ? -1 : 0);
            int index = this.HeldItems.IndexOf(this.current);
            for (int i = 1; step != 0 && i < this.HeldItems.Count && chosen == null; i++)
            {
                Item item = this.HeldItems[(index + i * step + this.HeldItems.Count) % this.HeldItems.Count];
                if (item.ItemType != ItemType.Drug)
                {
                    chosen = item;
                }
            }
            foreach (Item item in this.HeldItems)
            {
                if (keyboard.IsKeyPressed(item.KeyboardKey))
                {
                    chosen = item;
                }
            }
            bool draw = false;
            if (chosen != null && chosen.ItemType == ItemType.Drug)
            {
                // A dose is taken at once and holds him still until it takes effect.
                if (chosen.Ammo > 0)
                {
                    this.dose = chosen;
                    this.Command = ActorCommand.Stop;
                    return;
                }
            }
            else if (chosen != null && chosen != this.current)
            {
                this.current = chosen;
                draw = chosen.ItemType == ItemType.Gun;
                if (!draw)
                {
                    this.GunUp = false;
                }
            }

            // The activation result is mapped to his state by VictimActor's Attack branch.
            bool trigger = keyboard.IsKeyDown(Keys.LeftControl) || this.Pad.IsButtonDown(Buttons.RightTrigger) || this.DamageGame.Mouse.LeftButtonDown;
            bool attack = trigger && (this.Facing == ActorFacing.Left || this.Facing == ActorFacing.Right);
            if (!trigger)
            {
                this.fireReleased = true;
            }
            else if (attack && this.current.Name == "Pipe")
            {
                // The pipe swings once per trigger press.
                if (this.fireReleased)
                {
                    this.ActiveGun = this.current.Activate(state, this.DamageGame, this, this.Scene);
                    if (this.ActiveGun == ActivateResult.Fired)
                    {
                        this.fireReleased = false;
                        this.DamageClosestFiringLineVictims(this.current);
                    }
                }
            }
            else if (attack)
            {
                this.ActiveGun = this.current.Activate(state, this.DamageGame, this, this.Scene);
            }

            if (draw)
            {
                this.Command = ActorCommand.GunOn;
            }
            else if (attack)
            {
                this.Command = ActorCommand.Attack;
                this.Sprite.Velocity = Vector2.Zero;
            }
            else if (keyboard.IsKeyDown(Keys.Left) || this.Pad.IsButtonDown(Buttons.DPadLeft) || this.Pad.IsButtonDown(Buttons.LeftThumbstickLeft))
            {
                this.Command = ActorCommand.RunLeft;
            }
            else if (keyboard.IsKeyDown(Keys.Right) || this.Pad.IsButtonDown(Buttons.DPadRight) || this.Pad.IsButtonDown(Buttons.LeftThumbstickRight))
            {
                this.Command = ActorCommand.RunRight;
            }
            else if (this.Pressed(Keys.Up, Buttons.DPadUp))
            {
                this.Command = ActorCommand.LookIn;
            }
            else if (this.Pressed(Keys.Down, Buttons.DPadDown))
            {
                this.Command = ActorCommand.LookOut;
            }
            else
            {
                this.Command = ActorCommand.Stop;
            }
        }

        /// <summary>
        /// Item.Activate starts the dose, and reports IsJammed once its interval has passed; the
        /// dose then takes effect through the HUD.
        /// </summary>
        private void UpdateDose(UpdateState state)
        {
            ActivateResult result = this.dose.Activate(state, this.DamageGame, this, this.Scene);
            if (result == ActivateResult.IsJammed)
            {
                if (this.dose.Name == "Alcohol")
                {
                    this.Ticker.DrinkShot();
                }
                if (this.dose.Name == "Kava")
                {
                    this.Ticker.PilsShot();
                }
                if (this.dose.Name == "Amokdust")
                {
                    this.Ticker.SnowShot();
                }
                if (this.dose.Name == "Kamikaze")
                {
                    this.Ticker.SyringeShot();
                }
            }
            if (result == ActivateResult.IsJammed || result == ActivateResult.OutOfAmmo)
            {
                this.dose = null;
            }
        }

        /// <summary>
        /// The vending machine opened by the vmachine script: 1-5 (pad d-pad and A) buy a line,
        /// Escape or Backspace (pad B) leaves. monitorstate 8 is the drug machine, which is out of
        /// order; on the ammo machine it shows the result of the last purchase.
        /// </summary>
        private void UpdateMonitor()
        {
            KeyboardManager keyboard = this.DamageGame.Keyboard;
            Scene monitoring = this.DamageGame.Modules["DamageCore"].Scenes["Scanlines"];
            bool buy = this.Pad.APressed;
            for (int line = 1; line <= 5; line++)
            {
                if (keyboard.IsKeyPressed(Keys.D0 + line))
                {
                    this.monitorch = line;
                    buy = true;
                }
            }
            if (this.Pad.IsButtonPressed(Buttons.DPadUp) && this.monitorch > 1)
            {
                this.monitorch--;
            }
            if (this.Pad.IsButtonPressed(Buttons.DPadDown) && this.monitorch < 5)
            {
                this.monitorch++;
            }

            if (buy && this.monitorstate != 8)
            {
                Item gun = null;
                foreach (Item item in this.HeldItems)
                {
                    if (item.Name == vendingGuns[this.monitorch - 1])
                    {
                        gun = item;
                    }
                }
                string result = "THANK YOU!";
                this.monitorstate = 1;
                if (vendingGuns[this.monitorch - 1] != null && gun == null)
                {
                    result = "YOU HAVE NO GUN FOR IT!";
                    this.monitorstate = 2;
                }
                else if (this.Ticker.Cash < vendingPrices[this.monitorch - 1])
                {
                    result = "NOT ENOUGH CASH!";
                    this.monitorstate = 3;
                }
                else
                {
                    this.Ticker.Cash -= vendingPrices[this.monitorch - 1];
                    if (gun != null)
                    {
                        gun.GiveAmmo(vendingRounds[this.monitorch - 1]);
                    }
                    this.DamageGame.Modules["DamageCore"].Sounds["Pickup"].Play();
                }
                // The result replaces the menu's last line.
                TextActor text = monitoring.Layers["Screen"].Actors["screentext"] as TextActor;
                text.Text = text.Text.Substring(0, text.Text.LastIndexOf("\n\n")) + "\n\n   " + result + "\n";
            }

            if (keyboard.IsKeyPressed(Keys.Escape) || keyboard.IsKeyPressed(Keys.Back) || this.Pad.BPressed)
            {
                monitoring.Layers["Screen"].Visible = false;
                this.monitor = false;
            }
        }

        private bool Pressed(Keys key, Buttons button)
        {
            return this.DamageGame.Keyboard.IsKeyPressed(key) || this.Pad.IsButtonPressed(button);
        }
    }
}
