// Stand-in for XNA (Audio, Media, GamerServices): it draws nothing and plays no sound.
// The game imports these namespaces but uses nothing from them; one XNA type each makes them exist.
namespace Microsoft.Xna.Framework.Audio
{
    public enum SoundState
    {
        Playing,
        Paused,
        Stopped
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public enum MediaState
    {
        Stopped,
        Playing,
        Paused
    }
}

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
    }
}
