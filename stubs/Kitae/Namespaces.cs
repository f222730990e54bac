// Stand-in for the Kitae engine: it draws nothing and plays no sound.
// The game imports these engine namespaces but uses no type from them; one small public class
// each makes them exist for its using directives.

namespace Kitae.Animations
{
    public static class AnimationsNamespace
    {
    }
}

namespace Kitae.Audio
{
    public static class AudioNamespace
    {
    }
}

namespace Kitae.Collections
{
    public static class CollectionsNamespace
    {
    }
}

namespace Kitae.Collisions
{
    public static class CollisionsNamespace
    {
    }
}

namespace Kitae.Content
{
    public static class ContentNamespace
    {
    }
}

namespace Kitae.Controllers
{
    public static class ControllersNamespace
    {
    }
}

namespace Kitae.Controllers.Physics
{
    public static class ControllersPhysicsNamespace
    {
    }
}

namespace Kitae.Controllers.Physics.TileLayer
{
    public static class ControllersPhysicsTileLayerNamespace
    {
    }
}

namespace Kitae.Controllers.Player
{
    public static class ControllersPlayerNamespace
    {
    }
}

namespace Kitae.Data
{
    public static class DataNamespace
    {
    }
}

namespace Kitae.Entities.Components
{
    public static class EntitiesComponentsNamespace
    {
    }
}

namespace Kitae.Entities.Components.Physics
{
    public static class EntitiesComponentsPhysicsNamespace
    {
    }
}

namespace Kitae.Entities.Components.Player
{
    public static class EntitiesComponentsPlayerNamespace
    {
    }
}

namespace Kitae.Graphics
{
    public static class GraphicsNamespace
    {
    }
}

namespace Kitae.Graphics.Tiles
{
    public static class GraphicsTilesNamespace
    {
    }
}

namespace Kitae.IO
{
    public static class IONamespace
    {
    }
}

namespace Kitae.IO.Streams
{
    public static class IOStreamsNamespace
    {
    }
}

namespace Kitae.Input
{
    public static class InputNamespace
    {
    }
}

namespace Kitae.Serialization
{
    public static class SerializationNamespace
    {
    }
}
