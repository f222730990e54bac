// Stand-in for the Kitae engine: it draws nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Kitae.Effects;

namespace Kitae
{
    /// <summary>
    /// What scenes and layers share: an alpha that FadeIn and FadeOut run over game time.
    /// </summary>
    public abstract class Fadable
    {
        private Fade fade;

        protected Fadable()
        {
            Alpha = 1;
        }

        public float Alpha { get; set; }

        public event EventHandler FadeComplete;

        internal abstract KitaeGame FadeGame { get; }

        /// <summary>
        /// Alpha goes from 0 to 1 over duration of game time; then FadeComplete is raised once.
        /// </summary>
        public void FadeIn(InterpolationMethod method, TimeSpan duration)
        {
            StartFade(0, 1, method, duration);
        }

        /// <summary>
        /// Alpha goes from 1 to 0 over duration of game time; then FadeComplete is raised once.
        /// </summary>
        public void FadeOut(InterpolationMethod method, TimeSpan duration)
        {
            StartFade(1, 0, method, duration);
        }

        private void StartFade(float from, float to, InterpolationMethod method, TimeSpan duration)
        {
            if (fade != null)
            {
                fade.Cancel();
            }
            Alpha = from;
            fade = new Fade(FadeGame, a => Alpha = a, from, to, method, duration, () =>
            {
                fade = null;
                if (FadeComplete != null)
                {
                    FadeComplete(this, EventArgs.Empty);
                }
            });
        }
    }

    /// <summary>
    /// A scene of a module: layers of actors, a camera, and the Load/Start/Update/Stop life cycle.
    /// </summary>
    public class Scene : Fadable
    {
        private bool loaded;

        public Scene()
        {
            Layers = new LayerCollection(this);
            Cameras = new List<Camera> { new Camera() };
            Effects = new List<LayerEffect>();
            Visible = true;
            Enabled = true;
            Color = Color.White;
        }

        public string Name { get; set; }

        public Module Parent { get; internal set; }

        public KitaeGame Game { get { return Parent == null ? null : Parent.Game; } }

        internal override KitaeGame FadeGame { get { return Game; } }

        public LayerCollection Layers { get; private set; }

        /// <summary>
        /// The layer of that name, or null.
        /// </summary>
        public Layer this[string name]
        {
            get { return Layers[name]; }
        }

        public List<Camera> Cameras { get; private set; }

        public List<LayerEffect> Effects { get; private set; }

        /// <summary>
        /// Null until EnsureAttributes (or content) gives the scene a set.
        /// </summary>
        public AttributeSet Attributes { get; private set; }

        public bool Visible { get; set; }

        public bool Enabled { get; set; }

        public Color Color { get; set; }

        public KeyboardManager Keyboard { get { return Game.Keyboard; } }

        public PadCollection Pads { get { return Game.Pads; } }

        public SoundManager SoundManager { get { return Game.SoundManager; } }

        /// <summary>
        /// Activated and not deactivated since.
        /// </summary>
        public bool IsActive { get; private set; }

        internal int ActiveSince { get; private set; }

        public void EnsureAttributes()
        {
            if (Attributes == null)
            {
                Attributes = new AttributeSet();
            }
        }

        /// <summary>
        /// Loads the scene if it has not been loaded, starts it, and has the game update it every
        /// frame from the next frame on.
        /// </summary>
        public void Activate()
        {
            EnsureLoaded();
            if (!IsActive)
            {
                IsActive = true;
                ActiveSince = Game.Frame;
                Game.ActiveScenes.Add(this);
                Start();
            }
        }

        public void Deactivate()
        {
            if (IsActive)
            {
                IsActive = false;
                Game.ActiveScenes.Remove(this);
                Stop();
            }
        }

        internal void EnsureLoaded()
        {
            if (!loaded)
            {
                loaded = true;
                Load();
            }
        }

        public virtual void Load()
        {
        }

        public virtual void Start()
        {
        }

        public virtual void Stop()
        {
        }

        public virtual void Update(UpdateState state)
        {
        }
    }

    public class Layer : Fadable
    {
        public Layer(string name)
        {
            Name = name;
            Actors = new ActorCollection(this);
            Visible = true;
            Enabled = true;
            Color = Color.White;
        }

        public string Name { get; set; }

        public Scene Parent { get; internal set; }

        internal override KitaeGame FadeGame { get { return Parent.Game; } }

        public ActorCollection Actors { get; private set; }

        /// <summary>
        /// The actor of that name, or null.
        /// </summary>
        public Actor this[string name]
        {
            get { return Actors[name]; }
        }

        public bool Visible { get; set; }

        public bool Enabled { get; set; }

        public Color Color { get; set; }

        public Color ClearColor { get; set; }
    }

    public class LayerCollection : Collection<Layer>
    {
        private readonly Scene owner;

        internal LayerCollection(Scene owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The layer of that name, or null.
        /// </summary>
        public Layer this[string name]
        {
            get
            {
                foreach (Layer layer in this)
                {
                    if (layer.Name == name)
                    {
                        return layer;
                    }
                }
                return null;
            }
        }

        protected override void InsertItem(int index, Layer item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public class Camera
    {
        public Camera()
        {
            Scale = Vector2.One;
        }

        public Vector2 Location { get; set; }

        public Vector2 Scale { get; set; }

        public bool CustomViewPort { get; set; }
    }

    /// <summary>
    /// A running fade of a scene's or layer's alpha, advanced by the game every frame.
    /// </summary>
    internal class Fade
    {
        private readonly KitaeGame game;
        private readonly Action<float> setAlpha;
        private readonly float from;
        private readonly float to;
        private readonly InterpolationMethod method;
        private readonly TimeSpan duration;
        private readonly Action complete;
        private TimeSpan elapsed;

        internal Fade(KitaeGame game, Action<float> setAlpha, float from, float to, InterpolationMethod method,
            TimeSpan duration, Action complete)
        {
            this.game = game;
            this.setAlpha = setAlpha;
            this.from = from;
            this.to = to;
            this.method = method;
            this.duration = duration;
            this.complete = complete;
            game.Fades.Add(this);
        }

        internal void Cancel()
        {
            game.Fades.Remove(this);
        }

        internal void Advance(TimeSpan frame)
        {
            elapsed += frame;
            float amount = elapsed >= duration ? 1 : (float)(elapsed.TotalMilliseconds / duration.TotalMilliseconds);
            float f = Vector2Range.Ease(method, amount);
            setAlpha(from * (1 - f) + to * f);
            if (amount >= 1)
            {
                game.Fades.Remove(this);
                complete();
            }
        }
    }
}
