// Stand-in for the Kitae engine (Kitae.Effects): it draws nothing and plays no sound.
namespace Kitae.Effects
{
    /// <summary>
    /// A full-screen effect of a scene; nothing is drawn.
    /// </summary>
    public class LayerEffect
    {
        public bool Enabled { get; set; }
    }

    public class DirectionalBlurLayerEffect : LayerEffect
    {
        public float Amount { get; set; }
    }
}
