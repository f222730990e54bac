/*
 * Holds one weapon or drug item's tuning values and decides, on each Activate call, whether it
 * fires, is cooling down, is empty, needs reloading or is jammed. Update must run every frame so
 * the shared cooldown timer advances, because every timed branch of Activate checks that timer and
 * resets it after a use. Firearm calls also read and clear flags on the owner, chiefly
 * fireReleased, which lets some actions happen only once per trigger press. A shot spends ammo,
 * plays sounds, spawns shell or smoke emitters, applies damage through the owner and sets
 * NeedsReloading at a clip boundary.
 */
using Microsoft.Xna.Framework.Input;
using Kitae;

namespace Damage
{
    public class Item
    {
        private string memberName;
        private int memberAmmo;
        /// <summary>
        /// Used as a divisor after each shot, so it must not be zero. With the default of 1, every
        /// shot ends the clip and forces a reload.
        /// </summary>
        private int memberAmmoPerClip = 1;
        /// <summary>
        /// Copied into the cooldown interval after each non-shotgun shot; the shotgun uses 700
        /// instead.
        /// </summary>
        private int memberWaitBetweenFire = 200;
        /// <summary>
        /// Starts true, so a new firearm answers NeedsReloading until Reload is called.
        /// </summary>
        private bool memberNeedsReloading = true;
        private int memberJamChance = 1000;
        /// <summary>
        /// Shared by the drug and firearm branches of Activate. Its interval is rewritten before
        /// each Reset, so the wait after a use depends on which item was used.
        /// </summary>
        private ElapsedTimer cooldownTimer = new ElapsedTimer(true, 0);
        private ClipType memberClipType;
        /// <summary>
        /// For drugs this works as a two-step toggle: the first timed activation sets it, and the
        /// next one clears it and spends the dose.
        /// </summary>
        private bool memberIsJammed;
        private string memberFireSound;
        private float memberFireSoundDeviation;
        private ItemType memberItemType;
        private Keys memberKeyboardKey;
        private int memberDamage;
        private int memberDamageDeviation;
        private string memberReloadSound;
        private int memberPenetration;
        private AmmoType memberAmmoType;
        private bool memberPump;
        private int memberAimYOffset;
        private bool memberIsItActive;

        public string Name
        {
            get { return this.memberName; }
            set { this.memberName = value; }
        }
        public int Ammo
        {
            get { return this.memberAmmo; }
            set { this.memberAmmo = value; }
        }
        public int AmmoPerClip
        {
            get { return this.memberAmmoPerClip; }
            set { this.memberAmmoPerClip = value; }
        }
        public ClipType ClipType
        {
            get { return this.memberClipType; }
            set { this.memberClipType = value; }
        }
        public bool IsJammed
        {
            get { return this.memberIsJammed; }
            set { this.memberIsJammed = value; }
        }
        public int WaitBetweenFire
        {
            get { return this.memberWaitBetweenFire; }
            set { this.memberWaitBetweenFire = value; }
        }
        public string FireSound
        {
            get { return this.memberFireSound; }
            set { this.memberFireSound = value; }
        }
        public float FireSoundDeviation
        {
            get { return this.memberFireSoundDeviation; }
            set { this.memberFireSoundDeviation = value; }
        }
        public ItemType ItemType
        {
            get { return this.memberItemType; }
            set { this.memberItemType = value; }
        }
        public bool NeedsReloading
        {
            get { return this.memberNeedsReloading; }
            set { this.memberNeedsReloading = value; }
        }
        public int JamChance
        {
            get { return this.memberJamChance; }
            set { this.memberJamChance = value; }
        }
        public bool IsHandHeld
        {
            // Only the axe, bat and chainsaw types count; every other item type returns false.
            get { return this.ItemType == ItemType.HandHeldAxe || this.ItemType == ItemType.HandHeldBat || this.ItemType == ItemType.HandHeldChainsaw; }
        }
        public Keys KeyboardKey
        {
            get { return this.memberKeyboardKey; }
            set { this.memberKeyboardKey = value; }
        }
        public int Damage
        {
            get { return this.memberDamage; }
            set { this.memberDamage = value; }
        }
        public int DamageDeviation
        {
            get { return this.memberDamageDeviation; }
            set { this.memberDamageDeviation = value; }
        }
        public string ReloadSound
        {
            get { return this.memberReloadSound; }
            set { this.memberReloadSound = value; }
        }
        public int Penetration
        {
            get { return this.memberPenetration; }
            set { this.memberPenetration = value; }
        }
        public AmmoType AmmoType
        {
            get { return this.memberAmmoType; }
            set { this.memberAmmoType = value; }
        }
        public bool Pump
        {
            get { return this.memberPump; }
            set { this.memberPump = value; }
        }
        public int AimYOffset
        {
            get { return this.memberAimYOffset; }
            set { this.memberAimYOffset = value; }
        }
        public bool IsItActive
        {
            get { return this.memberIsItActive; }
            set { this.memberIsItActive = value; }
        }
        public static Item FromAttributeString(string attributes)
        {
            Item item = Kitae.Utility.CreateFlatObject<Item>(attributes);
            return item;
        }

        public void Reload()
        {
            // Clears the flag only. Ammo is untouched, so the next clip is whatever ammo remains.
            this.NeedsReloading = false;
        }

        public void Update(UpdateState state)
        {
            // This is the only place in the shown code that advances the timer whose
            // IntervalReached Activate reads.
            this.cooldownTimer.Update(state.GameTime);
        }

        public void GiveAmmo(int amount)
        {
            // No upper limit is applied. Adding ammo also moves where the next clip boundary
            // falls, because the boundary test uses total Ammo.
            this.Ammo += amount;
        }

        public ActivateResult Activate(UpdateState state, Game game, Mike owner, BaseWorldScene activeScene)
        {
            // Pipe ignores ammo and cooldown and fires whenever the owner is StandingStill.
            if (this.Name == "Pipe")
            {
                if (owner.State == ActorState.StandingStill)
                    return ActivateResult.Fired;
                return ActivateResult.CoolingDown;
            }

            // Trace for a drug named Alcohol with Ammo 1: the first timed call sets IsJammed, sets
            // a 2000 interval and returns Fired. Once that interval passes, the next call spends
            // the dose, sets NeedsReloading and returns IsJammed. A further call returns
            // OutOfAmmo.
            if (this.ItemType == ItemType.Drug)
            {
                if (this.Ammo == 0)
                    return ActivateResult.OutOfAmmo;
                if (this.cooldownTimer.IntervalReached)
                {
                    if (this.IsJammed)
                    {
                        this.NeedsReloading = true;
                        this.IsJammed = false;
                        this.Ammo -= 1;
                        return ActivateResult.IsJammed;
                    }
                    this.IsJammed = true;
                    // Drug names other than these four keep whatever interval the timer already
                    // has.
                    if (this.Name == "Alcohol")
                        this.cooldownTimer.Interval = 2000;
                    if (this.Name == "Kava")
                        this.cooldownTimer.Interval = 1000;
                    if (this.Name == "Amokdust")
                        this.cooldownTimer.Interval = 600;
                    if (this.Name == "Kamikaze")
                        this.cooldownTimer.Interval = 2000;
                    this.cooldownTimer.Reset();
                    return ActivateResult.Fired;
                }
                return ActivateResult.CoolingDown;
            }

            Sound sound = null;
            if (this.Ammo == 0)
            {
                // fireReleased makes the dry-fire click play once per trigger press instead of on
                // every frame the trigger is held.
                if (owner.fireReleased)
                {
                    sound = game.FindSound("@DamageCore\\DryFire");
                    if (sound != null)
                        sound.Play();
                    owner.fireReleased = false;
                }
                return ActivateResult.OutOfAmmo;
            }

            // While this owner flag is set, a held trigger waits. Once the trigger is released,
            // the shotgun keeps reporting NeedsReloading, and other weapons clear the flag and
            // carry on.
            if (owner.reloadmousewait)
            {
                if (!owner.fireReleased)
                    return ActivateResult.CoolingDown;
                if (this.Name == "Shotgun")
                    return ActivateResult.NeedsReloading;
                owner.reloadmousewait = false;
            }

            // The shotgun blocks on the owner's pump flag, which is a separate field from this
            // item's Pump property set below.
            if (this.Name == "Shotgun" && owner.pump)
                return ActivateResult.CoolingDown;

            // A held trigger reports NeedsReloading silently. Only a fresh press clears
            // fireReleased and clicks, so the click does not repeat every frame.
            if (this.NeedsReloading)
            {
                if (!owner.fireReleased)
                    return ActivateResult.NeedsReloading;
                owner.fireReleased = false;
                sound = game.FindSound("@DamageCore\\DryFire");
                if (sound != null)
                    sound.Play();
                return ActivateResult.NeedsReloading;
            }

            if (this.cooldownTimer.IntervalReached)
            {
                // The revolver fires only on a fresh press, so holding the trigger gives one shot.
                // Other firearms fire again each time the cooldown elapses.
                if (this.Name == "Revolver" && !owner.fireReleased)
                    return ActivateResult.CoolingDown;

                if (this.Name == "Shotgun")
                {
                    this.Pump = true;
                    this.cooldownTimer.Interval = 700;
                }
                else
                {
                    this.cooldownTimer.Interval = this.WaitBetweenFire;
                }
                // Clearing fireReleased here is what the revolver and dry-fire checks rely on in
                // later calls.
                owner.fireReleased = false;
                this.Ammo -= 1;
                this.cooldownTimer.Reset();

                sound = game.FindSound(this.FireSound);
                if (sound != null)
                    sound.Play();

                // Both emitters are copied from module templates on every shot, but each is added
                // to the scene only for some weapons below.
                EmitterActor smoke = game.Modules["DamageCore"].Actors["Smoke"].ShallowCopy() as EmitterActor;
                smoke.Activate();
                EmitterActor shell = game.Modules["DamageCore"].Actors["Shell"].ShallowCopy() as EmitterActor;
                shell.Activate();
                // The shell starts 18 above the sprite and 5 toward the facing side. Its rotation
                // is 156 when facing right and 22 when facing left.
                shell.Y = owner.Sprite.Y - 18f;
                if (owner.Facing == ActorFacing.Right)
                {
                    shell.X = owner.Sprite.X + 5f;
                    shell.RotationDegrees = 156f;
                }
                else
                {
                    shell.X = owner.Sprite.X - 5f;
                    shell.RotationDegrees = 22f;
                }

                smoke.RotationDegrees = owner.aimTool.RotationDegrees;
                DirectionalTrack track = new DirectionalTrack();
                track.RotationDegrees = owner.aimTool.RotationDegrees;
                // After moving 20 along the aim rotation, the track's location is added to the
                // sprite position as the smoke's offset, and the smoke is then raised by 16.
                track.Move(20f);
                smoke.X = owner.Sprite.X + (int)track.Location.X;
                smoke.Y = owner.Sprite.Y + (int)track.Location.Y - 16f;

                if (this.Name != "Revolver" && this.Name != "Shotgun")
                {
                    owner.Scene.Layers["Actors"].Actors.Add(shell);
                    shell.Start();
                }
                if (this.Name == "Shotgun")
                {
                    owner.Scene.Layers["Actors"].Actors.Add(smoke);
                    smoke.Start();
                }

                owner.DamageClosestFiringLineVictims(this);
                // The boundary is measured on total Ammo, not on shots since the last reload.
                // Example: with AmmoPerClip 6 and Ammo 12, the reload comes after the shot that
                // leaves 6. If GiveAmmo(4) first turns 12 into 16, the reload comes after four
                // shots, at 12.
                if (this.Ammo % this.AmmoPerClip == 0)
                    this.NeedsReloading = true;
                return ActivateResult.Fired;
            }
            return ActivateResult.CoolingDown;
        }

        public void PlayReloadSound(Game game)
        {
            // Playback is skipped when no sound with that name is found.
            Sound sound = game.FindSound(this.ReloadSound);
            if (sound != null)
                sound.Play();
        }

        public void PlayPumpSound(Game game)
        {
            // Unlike the reload sound, this sound name is the same for every item.
            Sound sound = game.FindSound("@DamageCore\\ShotgunPump");
            if (sound != null)
                sound.Play();
        }

        public void Display(Game game, bool selected)
        {
        }
    }
}
