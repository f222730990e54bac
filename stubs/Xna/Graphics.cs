// Stand-in for XNA (Microsoft.Xna.Framework.Graphics): it draws nothing and plays no sound.
namespace Microsoft.Xna.Framework.Graphics
{
    public class Texture2D
    {
    }

    public class BlendState
    {
        public static readonly BlendState AlphaBlend = new BlendState();
    }

    public enum SpriteSortMode
    {
        Deferred = 0,
        Immediate = 1,
        Texture = 2,
        BackToFront = 3,
        FrontToBack = 4
    }

    [System.Flags]
    public enum SpriteEffects
    {
        None = 0,
        FlipHorizontally = 1,
        FlipVertically = 2
    }

    /// <summary>
    /// Accepts the draw calls and draws nothing.
    /// </summary>
    public class SpriteBatch
    {
        public void Begin(SpriteSortMode sortMode, BlendState blendState)
        {
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation,
            Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
        }

        public void End()
        {
        }
    }
}
