// Stand-in for XNA (Microsoft.Xna.Framework): it draws nothing and plays no sound.
using System;
using Microsoft.Xna.Framework.Content;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 Zero { get { return new Vector2(0, 0); } }

        public static Vector2 One { get { return new Vector2(1, 1); } }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X + b.X, a.Y + b.Y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X - b.X, a.Y - b.Y);
        }

        public static Vector2 operator *(Vector2 a, float f)
        {
            return new Vector2(a.X * f, a.Y * f);
        }

        public static bool operator ==(Vector2 a, Vector2 b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector2 && this == (Vector2)obj;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ Y.GetHashCode();
        }

        public override string ToString()
        {
            return "{X:" + X + " Y:" + Y + "}";
        }
    }

    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static Point Zero { get { return new Point(0, 0); } }

        public static bool operator ==(Point a, Point b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(Point a, Point b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Point && this == (Point)obj;
        }

        public override int GetHashCode()
        {
            return X ^ (Y << 16);
        }

        public override string ToString()
        {
            return "{X:" + X + " Y:" + Y + "}";
        }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Right { get { return X + Width; } }

        public int Bottom { get { return Y + Height; } }
    }

    public struct Color
    {
        private byte r, g, b, a;

        /// <summary>
        /// Each part is clamped to 0..255, as XNA does; A is 255.
        /// </summary>
        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int alpha)
        {
            this.r = Clamp(r);
            this.g = Clamp(g);
            this.b = Clamp(b);
            this.a = Clamp(alpha);
        }

        public byte R { get { return r; } set { r = value; } }

        public byte G { get { return g; } set { g = value; } }

        public byte B { get { return b; } set { b = value; } }

        public byte A { get { return a; } set { a = value; } }

        public static Color White { get { return new Color(255, 255, 255, 255); } }

        private static byte Clamp(int value)
        {
            return (byte)Math.Max(0, Math.Min(255, value));
        }

        public override string ToString()
        {
            return "{R:" + r + " G:" + g + " B:" + b + " A:" + a + "}";
        }
    }

    public enum PlayerIndex
    {
        One = 0,
        Two = 1,
        Three = 2,
        Four = 3
    }

    public class GameTime
    {
        public GameTime(TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalGameTime { get; private set; }

        public TimeSpan ElapsedGameTime { get; private set; }
    }

    /// <summary>
    /// The game loop without a window: fixed 1/60 s frames of game time, run as fast as they
    /// come, until Exit.
    /// </summary>
    public class Game : IDisposable
    {
        private static readonly TimeSpan frameTime = TimeSpan.FromTicks(166667);

        private bool initialized;
        private bool exiting;
        private bool resetElapsed;
        private TimeSpan total;

        public Game()
        {
            Content = new ContentManager();
        }

        public ContentManager Content { get; private set; }

        /// <summary>
        /// Runs Initialize, then frames until Exit is called.
        /// </summary>
        public void Run()
        {
            exiting = false;
            if (!initialized)
            {
                initialized = true;
                Initialize();
            }
            while (!exiting)
            {
                Tick();
            }
        }

        /// <summary>
        /// Runs one frame (Update, then Draw), running Initialize first if it has not run yet.
        /// </summary>
        public void Tick()
        {
            if (!initialized)
            {
                initialized = true;
                Initialize();
            }
            TimeSpan elapsed = resetElapsed ? TimeSpan.Zero : frameTime;
            resetElapsed = false;
            total += elapsed;
            GameTime time = new GameTime(total, elapsed);
            Update(time);
            Draw(time);
        }

        /// <summary>
        /// Makes Run return after the current frame.
        /// </summary>
        public void Exit()
        {
            exiting = true;
        }

        /// <summary>
        /// The next frame gets no elapsed time.
        /// </summary>
        public void ResetElapsedTime()
        {
            resetElapsed = true;
        }

        protected virtual void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        /// <summary>
        /// Does nothing, unlike XNA's Game.Dispose, which releases the game's resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
