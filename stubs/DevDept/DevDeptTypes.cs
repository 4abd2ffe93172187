// Stand-in for devDept CAD engine types that the DevDept fragments name and stubs/devDept.Stubs
// does not hold (the engine is not rebuilt): type names only, public where a public fragment
// shows them.

namespace devDept
{
    /// <summary>A unit of background work; its handler signatures are not known here.</summary>
    public class WorkUnit
    {
        public delegate void WorkCompletedEventHandler();

        public delegate void WorkCancelledEventHandler();

        public delegate void WorkFailedEventHandler();

        public delegate void ProgressChangedEventHandler();
    }
}

namespace devDept.Serialization
{
    internal interface ISurrogateWithReferenceId
    {
        int ReferenceId { get; set; }
    }
}

namespace devDept.Geometry
{
    internal class PointTangent
    {
    }

    internal class Plane
    {
    }
}

namespace devDept.Eyeshot
{
    internal class DrawParams
    {
    }

    internal class GfxAttributesWire
    {
    }
}

namespace devDept.Eyeshot.Entities
{
    public class BlockReference
    {
    }

    internal class Curve
    {
    }

    internal class Surface
    {
        internal enum ContactType
        {
        }

        internal enum cjm
        {
        }
    }
}

namespace devDept.Graphics
{
    public class RenderContextBase
    {
    }

    public enum backgroundStyleType
    {
    }

    public class TextureBase
    {
        public enum textureUnitType
        {
        }
    }
}
