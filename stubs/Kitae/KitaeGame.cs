// Stand-in for the Kitae engine: it draws nothing and plays no sound.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Kitae.Transitions;

namespace Kitae
{
    /// <summary>
    /// The engine's game: modules, input, sound and the scenes it updates every frame.
    /// </summary>
    public class KitaeGame : Microsoft.Xna.Framework.Game
    {
        internal readonly List<Scene> ActiveScenes = new List<Scene>();
        internal readonly List<Fade> Fades = new List<Fade>();
        internal int Frame;

        private Scene transitionFrom;
        private Scene transitionTo;
        private TimeSpan transitionDuration;
        private TimeSpan transitionElapsed;

        public KitaeGame()
        {
            Modules = new ModuleCollection(this);
            Project = new Project();
            Renderer = new Renderer();
            Keyboard = new KeyboardManager();
            Mouse = new MouseManager();
            Pads = new PadCollection();
            SoundManager = new SoundManager();
        }

        public ModuleCollection Modules { get; private set; }

        public Project Project { get; private set; }

        public Renderer Renderer { get; private set; }

        public KeyboardManager Keyboard { get; private set; }

        public MouseManager Mouse { get; private set; }

        public PadCollection Pads { get; private set; }

        public SoundManager SoundManager { get; private set; }

        public bool IsTransitionActive { get { return transitionTo != null; } }

        public event EventHandler TransitionComplete;

        /// <summary>
        /// When duration has passed, from is deactivated, to is activated and TransitionComplete
        /// is raised. The transition effect itself is not drawn.
        /// </summary>
        public void StartTransition(Scene from, Scene to, TimeSpan duration, InterpolationMethod method,
            Transition transition, TransitionBuffer buffer)
        {
            transitionFrom = from;
            transitionTo = to;
            transitionDuration = duration;
            transitionElapsed = TimeSpan.Zero;
        }

        /// <summary>
        /// An actor by "@Module\\Name", or by Name in any loaded module.
        /// </summary>
        public Actor FindActor(string name)
        {
            foreach (Module module in Modules.Qualified(ref name))
            {
                Actor actor = module.FindActor(name);
                if (actor != null)
                {
                    return actor;
                }
            }
            return null;
        }

        /// <summary>
        /// A sound by "@Module\\Name", or by Name in any loaded module.
        /// </summary>
        public Sound FindSound(string name)
        {
            foreach (Module module in Modules.Qualified(ref name))
            {
                Sound sound = module.FindSound(name);
                if (sound != null)
                {
                    return sound;
                }
            }
            return null;
        }

        /// <summary>
        /// Drops the presses that nothing has read yet.
        /// </summary>
        public void FlushInput()
        {
            Keyboard.Flush();
            Mouse.Flush();
            foreach (Pad pad in Pads)
            {
                pad.Flush();
            }
        }

        protected override void Update(GameTime gameTime)
        {
            Frame++;
            MiniTimer.Advance(gameTime.ElapsedGameTime);
            Update(new UpdateState(gameTime));
        }

        protected override void Draw(GameTime gameTime)
        {
            Draw(new UpdateState(gameTime));
        }

        /// <summary>
        /// One frame: the transition, every active scene's Update (a scene activated during this
        /// frame starts on the next), the actors of the active scenes, the fades, and last the
        /// input presses are cleared.
        /// </summary>
        protected virtual void Update(UpdateState state)
        {
            TimeSpan elapsed = state.GameTime.ElapsedGameTime;

            if (transitionTo != null)
            {
                transitionElapsed += elapsed;
                if (transitionElapsed >= transitionDuration)
                {
                    Scene from = transitionFrom;
                    Scene to = transitionTo;
                    transitionFrom = null;
                    transitionTo = null;
                    from.Deactivate();
                    to.Activate();
                    if (TransitionComplete != null)
                    {
                        TransitionComplete(this, EventArgs.Empty);
                    }
                }
            }

            foreach (Scene scene in ActiveScenes.ToArray())
            {
                if (scene.IsActive && scene.ActiveSince < Frame)
                {
                    scene.Update(state);
                }
            }

            foreach (Scene scene in ActiveScenes.ToArray())
            {
                if (scene.IsActive && scene.ActiveSince < Frame)
                {
                    foreach (Layer layer in scene.Layers)
                    {
                        foreach (Actor actor in new List<Actor>(layer.Actors))
                        {
                            actor.Advance(state, layer);
                        }
                    }
                }
            }

            foreach (Fade fade in Fades.ToArray())
            {
                // A fade that a FadeComplete handler of this frame replaced is skipped.
                if (Fades.Contains(fade))
                {
                    fade.Advance(elapsed);
                }
            }

            FlushInput();
        }

        protected virtual void Draw(UpdateState state)
        {
        }
    }

    /// <summary>
    /// What every Update and Draw of a frame gets.
    /// </summary>
    public class UpdateState
    {
        internal UpdateState(GameTime gameTime)
        {
            GameTime = gameTime;
        }

        public GameTime GameTime { get; private set; }

        /// <summary>
        /// The frame's length in 1/60 s frames: 1 at 60 frames a second.
        /// </summary>
        public float FrameMultiplier
        {
            get { return (float)(GameTime.ElapsedGameTime.TotalMilliseconds * 60 / 1000); }
        }
    }

    public class Project
    {
        public Project()
        {
            GameSpeed = 1;
        }

        public Size RenderResolution { get; set; }

        public Size ScreenResolution { get; set; }

        public bool FullScreen { get; set; }

        public float GameSpeed { get; set; }

        /// <summary>
        /// There is no window: the settings are only kept.
        /// </summary>
        public void ApplyChanges()
        {
        }
    }

    public struct Size
    {
        public Size(int width, int height) : this()
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }

    public class Renderer
    {
        public Renderer()
        {
            Sprites = new SpriteBatch();
            SwapChain = new SwapChain();
        }

        public SpriteBatch Sprites { get; private set; }

        public SwapChain SwapChain { get; private set; }
    }

    public class SwapChain
    {
        public SwapChain()
        {
            Final = new SwapChainTarget();
        }

        public SwapChainTarget Final { get; private set; }
    }

    public class SwapChainTarget
    {
        public Texture2D GetTexture()
        {
            return new Texture2D();
        }
    }
}
