// Stand-in for the Kitae engine: it draws nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Kitae
{
    /// <summary>
    /// Anything placed in a layer. Velocity is in pixels per millisecond of game time.
    /// </summary>
    public class Actor
    {
        public Actor()
        {
            Visible = true;
            Enabled = true;
            ScaleX = 1;
            ScaleY = 1;
            Controllers = new List<Controller>();
        }

        public string Name { get; set; }

        public float X { get; set; }

        public float Y { get; set; }

        public Vector2 Location
        {
            get { return new Vector2(X, Y); }
            set
            {
                X = value.X;
                Y = value.Y;
            }
        }

        public Vector2 Velocity { get; set; }

        public bool Visible { get; set; }

        public bool Enabled { get; set; }

        public float RotationRadians { get; set; }

        public float ScaleX { get; set; }

        public float ScaleY { get; set; }

        public Layer Parent { get; internal set; }

        public KitaeGame Game
        {
            get { return Parent == null || Parent.Parent == null ? null : Parent.Parent.Game; }
        }

        /// <summary>
        /// Run every frame while the actor's scene is active.
        /// </summary>
        public List<Controller> Controllers { get; private set; }

        public TextActor TextActor { get { return this as TextActor; } }

        public TileMapActor TileMapActor { get { return this as TileMapActor; } }

        public void Halt()
        {
            Velocity = Vector2.Zero;
        }

        /// <summary>
        /// A copy of the same type with the name, position, attributes (a new set with the same
        /// entries) and animations, in no layer.
        /// </summary>
        public Actor ShallowCopy(bool deep = false)
        {
            Actor copy = (Actor)MemberwiseClone();
            copy.Parent = null;
            copy.Controllers = new List<Controller>(Controllers);
            copy.CopyParts();
            return copy;
        }

        internal virtual void CopyParts()
        {
        }

        /// <summary>
        /// One frame: the controllers, then the movement by Velocity.
        /// </summary>
        internal virtual void Advance(UpdateState state, Layer layer)
        {
            if (!Enabled)
            {
                return;
            }
            foreach (Controller controller in Controllers.ToArray())
            {
                controller.Update(state, layer, this, Location, false);
            }
            Move(state.GameTime.ElapsedGameTime.TotalMilliseconds);
        }

        internal virtual void Move(double milliseconds)
        {
            X += (float)(Velocity.X * milliseconds);
            Y += (float)(Velocity.Y * milliseconds);
        }
    }

    public class ActorCollection : Collection<Actor>
    {
        private readonly Layer owner;

        internal ActorCollection(Layer owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The first actor of that name, or null.
        /// </summary>
        public Actor this[string name]
        {
            get
            {
                foreach (Actor actor in this)
                {
                    if (actor.Name == name)
                    {
                        return actor;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Moves the actor to the end, where it is drawn last.
        /// </summary>
        public void BringToFront(Actor actor)
        {
            if (Remove(actor))
            {
                Add(actor);
            }
        }

        protected override void InsertItem(int index, Actor item)
        {
            if (owner != null)
            {
                item.Parent = owner;
            }
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            if (this[index].Parent == owner)
            {
                this[index].Parent = null;
            }
            base.RemoveItem(index);
        }
    }

    public class Controller
    {
        /// <summary>
        /// Called every frame for the actor that holds the controller.
        /// </summary>
        public virtual bool Update(UpdateState state, Layer layer, Actor actor, Vector2 originalLocation,
            bool removedPreviously)
        {
            return false;
        }
    }

    public class SpriteActor : Actor
    {
        public SpriteActor()
        {
            Attributes = new AttributeSet();
            Alpha = 1;
            Color = Color.White;
        }

        public AttributeSet Attributes { get; private set; }

        public float Alpha { get; set; }

        public Color Color { get; set; }

        public int FrameIndex { get; set; }

        public string GraphicName { get; set; }

        /// <summary>
        /// The sprite's rectangle at its position; there are no graphics, so it has no size.
        /// </summary>
        public Rectangle IdentityRectangle
        {
            get { return new Rectangle((int)X, (int)Y, 0, 0); }
        }

        internal override void CopyParts()
        {
            Attributes = new AttributeSet(Attributes);
        }
    }

    /// <summary>
    /// A sprite playing named animations; each frame lasts 100 ms of game time at Speed 1.
    /// </summary>
    public class AnimatedSpriteActor : SpriteActor
    {
        private const double frameMilliseconds = 100;

        private Animation current;
        private double played;
        private bool playing;

        public AnimatedSpriteActor()
        {
            Animations = new AnimationCollection();
            Speed = 1;
        }

        public AnimationCollection Animations { get; private set; }

        public float Speed { get; set; }

        public SpriteEffects SpriteEffects { get; set; }

        /// <summary>
        /// True once a non-looping animation has played all its frames (and when no animation of
        /// the played name exists).
        /// </summary>
        public bool IsCompleted
        {
            get { return current == null || (!current.Loop && played >= current.Frames.Count * frameMilliseconds); }
        }

        public AnimationFrame CurrentFrame
        {
            get
            {
                if (current == null || current.Frames.Count == 0)
                {
                    return null;
                }
                int index = (int)(played / frameMilliseconds);
                index = current.Loop ? index % current.Frames.Count : Math.Min(index, current.Frames.Count - 1);
                return current.Frames[index];
            }
            set
            {
                foreach (Animation animation in Animations)
                {
                    int index = animation.Frames.IndexOf(value);
                    if (index >= 0)
                    {
                        current = animation;
                        played = index * frameMilliseconds;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Starts the animation from its first frame, unless it is already playing and not done.
        /// </summary>
        public void Play(string name)
        {
            Animation animation = Animations[name];
            if (animation == current && playing && !IsCompleted)
            {
                return;
            }
            current = animation;
            played = 0;
            playing = true;
        }

        /// <summary>
        /// Resumes the current animation.
        /// </summary>
        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        public void RemoveImmediate()
        {
            if (Parent != null)
            {
                Parent.Actors.Remove(this);
            }
        }

        internal override void CopyParts()
        {
            base.CopyParts();
            AnimationCollection animations = new AnimationCollection();
            foreach (Animation animation in Animations)
            {
                animations.Add(animation);
            }
            Animations = animations;
        }

        internal override void Move(double milliseconds)
        {
            if (playing)
            {
                played += milliseconds * Speed;
            }
            base.Move(milliseconds * Speed);
        }
    }

    public class Animation
    {
        public Animation(string name, int frameCount, bool loop)
        {
            Name = name;
            Loop = loop;
            Frames = new List<AnimationFrame>();
            for (int i = 0; i < frameCount; i++)
            {
                Frames.Add(new AnimationFrame());
            }
        }

        public string Name { get; set; }

        public bool Loop { get; set; }

        public List<AnimationFrame> Frames { get; private set; }
    }

    public class AnimationFrame
    {
        public AnimationFrame()
        {
            Attributes = new AttributeSet();
        }

        public AttributeSet Attributes { get; private set; }
    }

    public class AnimationCollection : Collection<Animation>
    {
        /// <summary>
        /// The animation of that name, or null.
        /// </summary>
        public Animation this[string name]
        {
            get
            {
                foreach (Animation animation in this)
                {
                    if (animation.Name == name)
                    {
                        return animation;
                    }
                }
                return null;
            }
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }
    }

    public class TextActor : Actor
    {
        public string Text { get; set; }

        /// <summary>
        /// The text's size in the stand-in's fixed font: 8 pixels a character, 10 a line.
        /// </summary>
        public TextBounds ComputeRectangle(Camera camera)
        {
            string[] lines = (Text ?? "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Math.Max(longest, line.Length);
            }
            return new TextBounds(longest * 8, lines.Length * 10);
        }
    }

    public struct TextBounds
    {
        public float Width;
        public float Height;

        public TextBounds(float width, float height)
        {
            Width = width;
            Height = height;
        }
    }

    public class EmitterActor : Actor
    {
        public float RotationDegrees { get; set; }

        /// <summary>
        /// Set by Start; nothing is emitted.
        /// </summary>
        public bool IsStarted { get; private set; }

        public void Activate()
        {
        }

        public void Start()
        {
            IsStarted = true;
        }
    }

    /// <summary>
    /// A map of 32x32-pixel tiles, each with its own attributes.
    /// </summary>
    public class TileMapActor : Actor
    {
        private const int tileSize = 32;

        public TileMapActor(int widthInTiles, int heightInTiles)
        {
            MapSize = new Size(widthInTiles, heightInTiles);
            Map = new Tile[widthInTiles, heightInTiles];
            for (int x = 0; x < widthInTiles; x++)
            {
                for (int y = 0; y < heightInTiles; y++)
                {
                    Map[x, y] = new Tile();
                }
            }
        }

        public Tile[,] Map { get; private set; }

        public Size MapSize { get; private set; }

        /// <summary>
        /// The tile under a location (relative to the map's own position, divided by scale), or
        /// (-1, -1) off the map.
        /// </summary>
        public Point PickGridTileLocal(Vector2 location, Vector2 scale)
        {
            int x = (int)Math.Floor((location.X - X) / scale.X / tileSize);
            int y = (int)Math.Floor((location.Y - Y) / scale.Y / tileSize);
            if (x < 0 || y < 0 || x >= MapSize.Width || y >= MapSize.Height)
            {
                return new Point(-1, -1);
            }
            return new Point(x, y);
        }

        /// <summary>
        /// The tile's attributes (the stand-in's tiles have no graphic of their own to merge), or
        /// null off the map.
        /// </summary>
        public AttributeSet GetTileGraphicMergedAttributes(int x, int y)
        {
            if (x < 0 || y < 0 || x >= MapSize.Width || y >= MapSize.Height)
            {
                return null;
            }
            return Map[x, y].Attributes;
        }
    }

    public class Tile
    {
        public Tile()
        {
            Attributes = new AttributeSet();
        }

        public AttributeSet Attributes { get; private set; }

        public int FrameIndex { get; set; }
    }

    public class RenderTargetActor : Actor
    {
        public static RenderTargetActor Create(KitaeGame game, int width, int height)
        {
            return new RenderTargetActor();
        }
    }

    /// <summary>
    /// A point moved along a heading: 0 degrees is east, angles grow clockwise (y points down).
    /// </summary>
    public class DirectionalTrack
    {
        public Vector2 Location { get; set; }

        public float RotationDegrees { get; set; }

        public void Move(float distance)
        {
            double radians = RotationDegrees * Math.PI / 180;
            Location = new Vector2(Location.X + (float)(Math.Cos(radians) * distance),
                Location.Y + (float)(Math.Sin(radians) * distance));
        }
    }
}
