// Stand-in for XNA (Microsoft.Xna.Framework.Content): it draws nothing and plays no sound.
namespace Microsoft.Xna.Framework.Content
{
    /// <summary>
    /// Holds the content folder name only; the engine stand-in loads nothing from disk.
    /// </summary>
    public class ContentManager
    {
        public string RootDirectory { get; set; }
    }
}
