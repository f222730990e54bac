/*
 * Base for non-player actors: it clones a sprite template, reads tuning attributes, places the
 * sprite on a scene grid, and runs a command-to-state-to-animation machine every frame. Subclasses
 * set Command in their own Update and then call this Update. It translates a changed Command into
 * State and starts an animation only when State or Facing changes. While WaitingForAnimation is
 * set, it only waits for the sprite to complete and then falls back to StandingStill. LastCommand,
 * LastState and LastFacing hold the previous frame's values for that change detection. Damage
 * leads to Kill and then to the virtual OnKilled chain.
 */
using System;
using System.Linq;
using Kitae;
using Kitae.IO;
using Kitae.IO.Streams;
using Kitae.Serialization;
using Microsoft.Xna.Framework;


namespace Damage
{
    public abstract class VictimActor
    {
        // Attributes

        #region Members        

        internal bool Frozen = false;
        /// <summary>
        /// Set only by Kill; it blocks repeat kills and makes Update return early.
        /// </summary>
        internal bool IsDead = false;
        /// <summary>
        /// Set when the GunUp state's animation starts; afterwards, standing or firing shows aim
        /// animations instead of StandStill.
        /// </summary>
        internal bool GunUp = false;
        /// <summary>
        /// A value of 1 puts the sprite on the BackActors layer in PlaceOnScene.
        /// </summary>
        internal int BackLayer;
        internal bool IsClimbing;
        
		
		internal ActorState State;
        internal ActorState LastState;
        internal ActorFacing Facing;
        internal ActorFacing LastFacing;  
        
		/// <summary>
		/// Read only while Command is Attack, to choose the firing, standing or reloading state.
		/// </summary>
		internal ActivateResult ActiveGun; 
		
        internal ActorCommand Command;
        /// <summary>
        /// Starts as Stop while the constructor sets Command to None, so the first Update already
        /// sees a changed command.
        /// </summary>
        internal ActorCommand LastCommand = ActorCommand.Stop;
        internal Game DamageGame;
        internal AnimatedSpriteActor Sprite;
        internal Scene CurrentScene;
        /// <summary>
        /// Subtracted from Sprite.Y to place blood at the head for a Revolver and at the body for
        /// any other weapon.
        /// </summary>
        internal int ShotYOffsetHead = 25;
        internal int ShotYOffsetBody = 18;
        internal bool IsNPC = true;

        /// <summary>
        /// When true, Update skips command handling and only watches Sprite.IsCompleted.
        /// </summary>
        internal bool WaitingForAnimation = false;

        private float memberAimDegrees = 0f;

        #endregion
        
        // Properties
       
        internal int Health = 100;
        /// <summary>
        /// Clamped to 0..180 on set; e.g. -10 stores 0 and 200 stores 180.
        /// </summary>
        public float AimDegrees
        {
            get
            {
                return memberAimDegrees;
            }
            set
            {
                memberAimDegrees = value;
                if (memberAimDegrees < 0)
                {
                    memberAimDegrees = 0;
                }
                if (memberAimDegrees > 180)
                {
                    memberAimDegrees = 180;
                }
            }
        }

        /// <summary>
        /// Defaults only; the constructor replaces them with template attributes.
        /// </summary>
        internal float RunSpeed = 0.1f;
        internal float WalkSpeed = 0.1f;
        internal float ClimbSpeed = 0.1f;

        

        
        // Constructors
        public VictimActor(Game game, string actorQualifiedName)
        {
            this.DamageGame = game;
            this.Command = ActorCommand.None;
            AnimatedSpriteActor template = game.FindActor(actorQualifiedName) as AnimatedSpriteActor;
            // The template is copied so each victim moves and animates its own sprite.
            this.Sprite = template.ShallowCopy(true) as AnimatedSpriteActor;
            // Each attribute falls back to the given default when the template lacks it.
            this.BackLayer = template.Attributes.Get<int>("BackLayer", 0);
            this.WalkSpeed = template.Attributes.Get<float>("WalkSpeed", 0.1f);
            this.RunSpeed = template.Attributes.Get<float>("RunSpeed", 0.1f);
            this.ClimbSpeed = template.Attributes.Get<float>("ClimbSpeed", 0.1f);
            this.Health = template.Attributes.Get<int>("Health", 100);
            GunUp = false;
        }

        // Properties


        public BaseWorldScene Scene
        {
            get
            {
                // The sprite's parent is a layer and that layer's parent is the scene; this is
                // null until the actor is placed. Ticker, Counter and Rain dereference it, so they
                // need a placed actor.
                if (this.Sprite.Parent != null && this.Sprite.Parent.Parent != null)
                {
                    return (this.Sprite.Parent.Parent as BaseWorldScene);
                }
                return null;
            }
        }


        public HudTickerScene Ticker
        {
            get
            {
                return (this.Scene.Game.Modules["DamageCore"].Scenes["HudTicker"] as HudTickerScene);
            }
        }

        public HudCounterScene Counter
        {
            get
            {
                return (this.Scene.Game.Modules["DamageCore"].Scenes["HudCounter"] as HudCounterScene);
            }
        }

        public RainScene Rain
        {
            get
            {
                return Scene.rain;
            }
        }




        // Methods
        public void PlaceOnScene(Scene scene, Microsoft.Xna.Framework.Point gridSquare, Microsoft.Xna.Framework.Point offset)
        {
            // Removes the sprite from any current layer first, so it never sits in two layers.
            this.Sprite.RemoveImmediate();
            this.CurrentScene = scene;
            // Y offsets below 2 or above 199 also go to the back layer, which covers pixel-mode
            // offsets that encode 200 and up.
            if (this.BackLayer == 1 || offset.Y < 2 || offset.Y > 199)
            {

                scene.Layers["BackActors"].Actors.Add(this.Sprite);
            }
            else
            {
                scene.Layers["Actors"].Actors.Add(this.Sprite);
            }

            // Shifts the Y coordinate in the grid-step branches below.
            int yOffset = -11;

            int realX;
            int realY;


            // Compared case-insensitively with "true"; at a window the step mode drops the -11
            // shift.
            if (this.Sprite.Attributes.ContainsKey("IsAtWindow") && this.Sprite.Attributes["IsAtWindow"].ToLower() == "true")
            {
                yOffset = 0;
                realX = offset.X;
                realY = offset.Y;
                // Offsets of 100 and up are raw pixels: 100 is taken off X and Y (twice from 200);
                // e.g. (105,110) becomes (5,10), giving X 96+16+5=117 and Y 192+10=202 for grid
                // (3,5).
                if (realX > 99)
                {
                    realX -= 100;
                    realY -= 100;
                    if (realX > 99)
                    {
                        realX -= 100;
                       realY -= 100;
                    }


                    // At a window, pixel mode shifts one pixel less right and 15 pixels up
                    // compared with the ordinary case.
                    this.Sprite.Location = new Vector2(gridSquare.X * 32 + 15 + realX, (gridSquare.Y + 1) * 32 + realY - 15);
                }
                else
                {
                    this.Sprite.Location = new Vector2(gridSquare.X * 32 + 16 + offset.X * 8, (gridSquare.Y + 1) * 32 + yOffset + offset.Y * 4);
                }
            }
            else
            {
                realX = offset.X;
                realY = offset.Y;
                if (realX > 99)
                {
                    realX -= 100;
                    realY -= 100;
                    if (realX > 99)
                    {
                        realX -= 100;
                        realY -= 100;
                    }


                    this.Sprite.Location = new Vector2(gridSquare.X * 32 + 16 + realX, (gridSquare.Y + 1) * 32 + realY);
                }
                else
                {
                    this.Sprite.Location = new Vector2(gridSquare.X * 32 + 16 + offset.X * 8, (gridSquare.Y + 1) * 32 + yOffset + offset.Y * 4);
                }
            }

            // Hook for subclasses, called after the layer and location are set.
            PlacedOnNewScene(scene);


        }



        public virtual void PlacedOnNewScene(Scene scene)
        {

        }


        public void Kill(Item killedWith, Mike by)
        {
            // Only the first call has effect, so kill counters are not changed twice.
            if (!this.IsDead)
            {
                this.IsDead = true;
                this.Sprite.Velocity = Vector2.Zero;
                // Turns the victim to face the attacker; an attacker facing In or Out leaves the
                // facing unchanged.
                if (by.Facing == ActorFacing.Left)
                {
                    this.Facing = ActorFacing.Right;
                }
                else if (by.Facing == ActorFacing.Right)
                {
                    this.Facing = ActorFacing.Left;
                }
                this.OnKilled(killedWith, by);
            }
        }



        /// <summary>
        /// Subclasses call this last, after their own death effects; it updates the kill counter
        /// and the scene's live count once per death.
        /// </summary>
        internal virtual void OnKilled(Item killedWith, Mike by)
        {
            this.DamageGame.Counter.Kills += 1;
            this.Scene.VictimsLive--;
            // The bat sound plays only for the item named "Pipe" and only if the sound is found.
            if (killedWith.Name == "Pipe")
            {
                Kitae.Sound batSound = this.DamageGame.FindSound("@DamageCore\\baseballbat");
                if (batSound != null)
                {
                    batSound.Play();
                }
            }
        }

        public virtual void GetItems(Mike to)
        {

        }


        public bool Damage(Item with, Mike from)
        {
            // Fresh copies of the emitter templates are made on each hit, so effects from several
            // hits can run together.
            EmitterActor bloodEmitter = this.Scene.Game.Modules["DamageCore"].Actors["BloodDrop"].ShallowCopy() as EmitterActor;
            EmitterActor brainEmitter = this.Scene.Game.Modules["DamageCore"].Actors["Brain"].ShallowCopy() as EmitterActor;
            bloodEmitter.Activate();
            brainEmitter.Activate();
            // Emitters sit at or just right of the sprite when the attacker faces right, otherwise
            // 4 and 6 pixels left; both use the aim tool's rotation.
            if (from.Facing == ActorFacing.Right)
            {
                bloodEmitter.X = this.Sprite.X + 0;
                brainEmitter.X = this.Sprite.X + 2;
            }
            else
            {
                bloodEmitter.X = this.Sprite.X - 4;
                brainEmitter.X = this.Sprite.X - 6;
            }
            bloodEmitter.RotationDegrees = from.aimTool.RotationDegrees;
            brainEmitter.RotationDegrees = from.aimTool.RotationDegrees;
            // Only a Revolver hit adds the brain emitter, which also moves the blood up to the
            // head offset.
            if (with.Name == "Revolver")
                {
                    bloodEmitter.Y = this.Sprite.Y - this.ShotYOffsetHead;
                    brainEmitter.Y = this.Sprite.Y - this.ShotYOffsetHead;
                    this.Scene.Layers["Actors"].Actors.Add(brainEmitter);
                    brainEmitter.Start();
                }
                else
                {
                    bloodEmitter.Y = this.Sprite.Y - this.ShotYOffsetBody;
                }
                this.Scene.Layers["Actors"].Actors.Add(bloodEmitter);
                bloodEmitter.Start();
            



            // Random spread around the weapon's base damage; e.g. Damage 60 and deviation 10 give
            // roughly 50 to 70.
            int realDamage = with.Damage + Kitae.Mathematics.Random.Next(-with.DamageDeviation, with.DamageDeviation);
            this.Health -= realDamage;
            // Strictly below 0: a victim left at exactly 0 survives, e.g. 100 health after two
            // 50-point hits. A killing hit returns before OnTookDamage, so only surviving hits
            // reach that hook.
            if (this.Health < 0)
            {
                this.Health = 0;
                this.Kill(with, from);
                return true;
            }
            this.OnTookDamage(with, realDamage);
            return false;
        }


        internal virtual void OnTookDamage(Item from, int damage)
        {

        }


        public virtual void Update(UpdateState state)
        {



            // Runs before the dead check, so even dead victims are drawn on top of their layer
            // each frame.
            this.Sprite.Parent.Actors.BringToFront(this.Sprite);

            if (this.IsDead)
            {
                return;
            }

            if (!Frozen)
            {



                if (!this.IsDead)
                {
                    if (!this.WaitingForAnimation)
                    {
                        // Commands are translated only when they change. A move against the
                        // current facing becomes Turning first; when the turn completes, Command
                        // is set to Stop, so the caller must issue the move again.
                        if (this.LastCommand != this.Command)
                        {
                            // While climbing, move and idle commands are ignored, but LookIn below
                            // is still checked.
                            if (!this.IsClimbing)
                            {
                                if (this.Command == ActorCommand.RunLeft)
                                {
                                    if (this.Facing == ActorFacing.Right)
                                    {
                                        this.State = ActorState.Turning;
                                    }
                                    else
                                    {
                                        this.State = ActorState.Running;
                                        this.Facing = ActorFacing.Left;
                                    }
                                }
                                else if (this.Command == ActorCommand.RunRight)
                                {
                                    if (this.Facing == ActorFacing.Left)
                                    {
                                        this.State = ActorState.Turning;
                                    }
                                    else
                                    {
                                        this.State = ActorState.Running;
                                        this.Facing = ActorFacing.Right;
                                    }
                                }
                                else if (this.Command == ActorCommand.SlowWalkLeft)
                                {
                                    if (this.Facing == ActorFacing.Right)
                                    {
                                        this.State = ActorState.Turning;
                                    }
                                    else
                                    {
                                        this.State = ActorState.SlowWalking;
                                        this.Facing = ActorFacing.Left;
                                    }
                                }
                                else if (this.Command == ActorCommand.WalkLeft)
                                {
                                    if (this.Facing == ActorFacing.Right)
                                    {
                                        this.State = ActorState.Turning;
                                    }
                                    else
                                    {
                                        this.State = ActorState.Walking;
                                        this.Facing = ActorFacing.Left;
                                    }
                                }
                                else if (this.Command == ActorCommand.WalkRight)
                                {
                                    if (this.Facing == ActorFacing.Left)
                                    {
                                        this.State = ActorState.Turning;
                                    }
                                    else
                                    {
                                        this.State = ActorState.Walking;
                                        this.Facing = ActorFacing.Right;
                                    }
                                }
                                else if (this.Command == ActorCommand.Stop)
                                {
                                    this.State = ActorState.StandingStill;
                                }
                                else if (this.Command == ActorCommand.Idle1)
                                {
                                    this.State = ActorState.Idle1;
                                }
                                else if (this.Command == ActorCommand.Idle2)
                                {
                                    this.State = ActorState.Idle2;
                                }
                                else if (this.Command == ActorCommand.Idle3)
                                {
                                    this.State = ActorState.Idle3;
                                }
                                else if (this.Command == ActorCommand.GunOn)
                                {
                                    this.State = ActorState.GunUp;
                                }
                            }

                            // LookIn works only from StandingStill while facing left or right; the
                            // TurningIn completion below sets Facing to In.
                            if (this.Command == ActorCommand.LookIn)
                            {
                                if (this.State == ActorState.StandingStill)
                                {
                                    if (this.Facing != ActorFacing.In && this.Facing != ActorFacing.Out)
                                    {
                                        this.State = ActorState.TurningIn;
                                        this.WaitingForAnimation = true;
                                    }
                                }
                            }
                        }

                        // Checked every frame, not only on change; OutOfAmmo leaves State as it
                        // was.
                        if (this.Command == ActorCommand.Attack)
                        {
                            if (this.Facing == ActorFacing.Left || this.Facing == ActorFacing.Right)
                            {

                                switch (this.ActiveGun)
                                {
                                    case ActivateResult.OutOfAmmo:
                                        break;
                                    case ActivateResult.Fired:
                                        this.State = ActorState.FiringGun;
                                        break;
                                    case ActivateResult.CoolingDown:
                                        this.State = ActorState.StandingStill;
                                        break;
                                    case ActivateResult.NeedsReloading:
                                        this.State = ActorState.ReloadingGun;
                                        break;
                                }
                            }
                        }

                        // Animations start only when state or facing changed, so looping states
                        // are not restarted every frame.
                        if (this.State != this.LastState || this.LastFacing != this.Facing)
                        {
                            switch (this.State)
                            {
                                case ActorState.StandingStill:
                                    
                                    break;
						
						// These states have no entry action here.
						case ActorState.Jumping:
						case ActorState.Rolling:
						case ActorState.TurningInToLeft:
						case ActorState.TurningInToRight:
						case ActorState.TurningInToOut:
						case ActorState.TurningOutToLeft:
						case ActorState.TurningOutToRight:
						case ActorState.TurningOutToIn:
						case ActorState.GunDown:
						case ActorState.Falling:
						case ActorState.ClimbDown:
						case ActorState.ReloadingGun:
						case ActorState.ClearingJam:
						case ActorState.EmptyClip:
						break;

                        case ActorState.Walking:
                            {
                                this.Sprite.Velocity = new Vector2((this.Facing == ActorFacing.Right) ? this.WalkSpeed : -this.WalkSpeed, 0);
                                this.Sprite.Play((this.Facing == ActorFacing.Right) ? "walk_R" : "walk_L");
                            }
                            break;

                        // Plays the walk cycle in place; the completion handler below moves the
                        // sprite 2 pixels left and replays it.
                        case ActorState.SlowWalking:
                            {
                                this.Sprite.Velocity = new Vector2(0, 0);
                                this.Sprite.Play((this.Facing == ActorFacing.Right) ? "walk_R" : "walk_L");
                                this.WaitingForAnimation = true;
                            }
                            break;

                        case ActorState.Running:
                            {
                                this.Sprite.Velocity = new Vector2((this.Facing == ActorFacing.Right) ? this.RunSpeed : -this.RunSpeed, 0);
                                this.Sprite.Play((this.Facing == ActorFacing.Right) ? "run_R" : "run_L");
                            }
                            break;

                        case ActorState.Turning:
                            {
                                this.Sprite.Velocity = new Vector2(0, 0);
                                this.Sprite.Play("Turn");
                                this.WaitingForAnimation = true;
							}
							break;

                        case ActorState.TurningIn:
                            {
                                this.Sprite.Velocity = new Vector2(0, 0);
                                this.Sprite.Play("ForwardToIn");
                                this.WaitingForAnimation = true;
                            }
                            break;

                        case ActorState.ClimbUp:
                            {
                                // Moves up a single pixel, and only on the frame the state is
                                // entered.
                                this.Sprite.Y -= 1f;
                                this.Sprite.Play("ClimbUp");
                            }
                            break;

                            case ActorState.Idle1:
                            case ActorState.Idle2:
                            case ActorState.Idle3:
                            {
                                this.Sprite.Velocity = new Vector2(0, 0);
                                // Builds names such as "idle_2_R" from Idle2; only the _R variant
                                // is used.
                                this.Sprite.Play(this.State.ToString().Replace("Idle", "idle_") + "_R");
                                this.WaitingForAnimation = true;
                            }
                            break;
                        
                        
                        case ActorState.GunUp:
                                this.Sprite.Velocity = new Vector2(0, 0);
                                this.Sprite.Play((this.Facing == ActorFacing.Right) ? "gun_up_R" : "gun_up_L");
                                this.WaitingForAnimation = true;
                                GunUp = true;
                                break;
                        

                            }
                        }
                    // Runs every frame while standing or firing with the gun up, and only if the
                    // sprite has the left-facing aim animation.
                    if (this.State == ActorState.FiringGun || this.State == ActorState.StandingStill)
                    {
                        if (GunUp)
                        {
                            string gunFireL = "AimGun_L";
                            string gunFireR = "AimGun_R";
                            if (State == ActorState.FiringGun)
                            {
                                gunFireL = "AimGunFire_L";
                                gunFireR = "AimGunFire_R";
                            }
                            if (Sprite.Animations.Contains(gunFireL))
                            {
                                if (Facing == ActorFacing.Left || Facing == ActorFacing.Right)
                                {


                                    this.Sprite.Velocity = new Vector2(0, 0);
                                    this.Sprite.Play((this.Facing == ActorFacing.Right) ? gunFireR : gunFireL);


                                    // Angle between Mike's sprite and this sprite; it is folded
                                    // below into 0..180.
                                    float theDeg = Kitae.Mathematics.DegreesBetweenPointsEastClockwise(DamageGame.mike.Sprite.X, DamageGame.mike.Sprite.Y, this.Sprite.X, this.Sprite.Y);

                                    


                                    int framecounttotal = this.Sprite.Animations[gunFireR].Frames.Count;
                                    int selectedframe = 0;




                                    int degreesReal = 0;
                                    // Folding: 90..270 maps to theDeg-90, above 270 to 450-theDeg,
                                    // and below 90 to 90-theDeg; e.g. 180 gives 90, 300 gives 150
                                    // and 30 gives 60.
                                    if (theDeg >= 90 && theDeg <= 270)
                                    {
                                        degreesReal = (int)(theDeg - 90);

                                    }
                                    else if (theDeg > 270)
                                    {
                                        degreesReal = 90 - (int)(theDeg - 270) + 90;
                                    }
                                    else
                                    {
                                        degreesReal = (int)(90 - theDeg);
                                    }
                                    // Splits 180 degrees evenly across the frames; e.g. 9 frames
                                    // and 90 degrees give 90/20=4.5, truncated to frame 4, while
                                    // 180 gives 9, which the clamp makes 8. The count comes from
                                    // the right-facing animation for both sides.
                                    selectedframe = (int)(degreesReal / (180f / framecounttotal));



                                    this.Sprite.CurrentFrame = Sprite.Animations[this.Facing == ActorFacing.Right ? gunFireR : gunFireL].Frames[Kitae.Mathematics.Clamp(selectedframe, 0, framecounttotal - 1)];

                                    // Stopping holds the chosen aim frame instead of letting the
                                    // animation advance.
                                    this.Sprite.Stop();
                                }
                                else if (Facing == ActorFacing.In)
                                {
                                    Sprite.Play("StandStillIn");
                                }
                            }
                        else
                        {
                            this.Sprite.Velocity = new Vector2(0, 0);
                            this.Sprite.Play("StandStill");
                        }
                        }
                    }

                    if (this.State == ActorState.StandingStill && !GunUp)
                    {
                        this.Sprite.Velocity = new Vector2(0, 0);
                        this.Sprite.Play("StandStill" );
                    }

                    }
                    else
                    {
                        // A waited animation has ended. Turning flips Facing, and setting
                        // LastCommand to None ensures the next command is seen as new. The early
                        // returns skip the Last* updates and position rounding for this frame.
                        if (this.Sprite.IsCompleted)
                        {
                            if (this.State == ActorState.Turning)
                            {
                                this.Facing = (this.Facing == ActorFacing.Left) ? ActorFacing.Right : ActorFacing.Left;
                                Console.WriteLine("Facing Change: {0}", Facing);
                                this.LastCommand = ActorCommand.None;
                                this.Command = ActorCommand.Stop;
                                this.State = ActorState.StandingStill;
                                this.WaitingForAnimation = false;
                                return;
                            }
                            else if (this.State == ActorState.SlowWalking)
                            {
                                // Repeats the slow walk: a 2-pixel step left, then the cycle
                                // replays with waiting kept on.
                                Vector2 theLoc = this.Sprite.Location;
                                theLoc.X -= 2;
                                this.Sprite.Location = theLoc;
                                this.Sprite.Velocity = new Vector2(0, 0);
                                this.Sprite.Play((this.Facing == ActorFacing.Right) ? "walk_R" : "walk_L");
                                this.LastCommand = ActorCommand.None;
                                this.Command = ActorCommand.SlowWalkLeft;
                                this.State = ActorState.SlowWalking;
                                this.WaitingForAnimation = true;
                                return;
                            }
                            else if (this.State == ActorState.TurningIn)
                            {
                                this.Facing = ActorFacing.In;
                                Console.WriteLine("Facing Change: {0}", Facing);

                                this.Command = ActorCommand.Stop;
                                this.State = ActorState.StandingStill;
                                this.WaitingForAnimation = false;
                                return;
                            }
                            else
                            {
                                // Any other waited state, such as idle or gun up, falls back to
                                // StandingStill; this path still updates the Last* values below.
                                this.Command = ActorCommand.Stop;
                                this.State = ActorState.StandingStill;
                                this.WaitingForAnimation = false;
                            }
                        }
                    }

                
                    // Saved for the next frame's change checks.
                    this.LastFacing = this.Facing;
                    this.LastCommand = this.Command;
                    this.LastState = this.State;
                }


            }
            if (this.Facing == ActorFacing.Left)
            {
                this.Sprite.SpriteEffects = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
            }
            else if (this.Facing == ActorFacing.Right)
            {
                this.Sprite.SpriteEffects = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
            }

            // Snaps the position to whole pixels; this also runs when frozen, but not for dead
            // victims or after the early returns above.
            this.Sprite.X = (int)Math.Round(this.Sprite.X);
            this.Sprite.Y = (int)Math.Round(this.Sprite.Y);
        }

        public void Bleed(int amount, float force)
        { 
        }

        /// <summary>
        /// Finds the tile under the sprite on the Background layer's BackMap and returns the merged
        /// attributes of the tile shifted by offset. It returns null, a null map and (-1,-1) when
        /// the actor is unplaced or the sprite lies off the map.
        /// </summary>
        public Kitae.AttributeSet AttributesAtActor(Microsoft.Xna.Framework.Point offset, out Microsoft.Xna.Framework.Point tileLocation, out Kitae.TileMapActor tileMap)
        {
            if (this.Sprite.Parent != null && this.Sprite.Parent.Parent != null)
            {
                Kitae.Scene scene = this.Sprite.Parent.Parent;
                Kitae.Layer layer = scene["Background"];
                tileMap = (layer["BackMap"] as Kitae.TileMapActor);
                tileLocation = tileMap.PickGridTileLocal(this.Sprite.Location, new Vector2(1f, 1f));
                if (tileLocation.X != -1)
                {
                    return tileMap.GetTileGraphicMergedAttributes(tileLocation.X + offset.X, tileLocation.Y + offset.Y);
                }
            }
            tileMap = null;
            tileLocation = new Microsoft.Xna.Framework.Point(-1, -1);
            return null;
        }

        public void ForceStop()
        {
            // Setting the Last* values to match means the next Update sees no command or state
            // change and starts no new animation.
            this.LastCommand = ActorCommand.Stop;
            this.LastState = ActorState.StandingStill;
            this.State = ActorState.StandingStill;
            this.Command = ActorCommand.Stop;
            this.WaitingForAnimation = false;

        }

        /// <summary>
        /// Update skips the state machine while Frozen; the sprite is halted here.
        /// </summary>
        public void Freeze()
        {
            this.Frozen = true;
            this.Sprite.Stop();
            this.Sprite.Velocity = Vector2.Zero;
        }

        /// <summary>
        /// Resets to a standing state so a stale wait or climb does not resume after the freeze.
        /// </summary>
        public void Unfreeze()
        {
            this.Frozen = false;
            this.WaitingForAnimation = false;
            this.IsClimbing = false;
            this.Command = ActorCommand.Stop;
            this.State = ActorState.StandingStill;
            this.LastState = ActorState.StandingStill;
            this.Sprite.Play("StandStill");
        }
    }
}
