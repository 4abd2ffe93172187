/*
 * Tests whether a B-rep vertex sits at a pole of an analytic surface: the two points at the
 * surface's radius along its plane's Z axis, for a sphere or for a revolved arc centred on the
 * plane origin. The file also declares a silhouette-drawing enum and a face predicate delegate.
 */
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public partial class Brep
    {
        /// <summary>
        /// Represents a vertex of a <see cref="devDept.Eyeshot.Entities.Brep"/>.
        /// </summary>
        public partial class Vertex : Point3D
        {
            private bool IsPole(AnalyticSurf a)
            {
                if (a is RevolvedSurf revolved && revolved.Generatrix is Arc arc)
                {
                    // The squared-distance tolerance of 1e-12 equals a linear distance of 1e-6.
                    if (Point3D.DistanceSquared(arc.Center, revolved.Plane.Origin) < 1e-12)
                    {
                        var northPole = revolved.Plane.Origin + revolved.Plane.AxisZ * arc.Radius;
                        var southPole = revolved.Plane.Origin - revolved.Plane.AxisZ * arc.Radius;
                        return Point3D.DistanceSquared(this, northPole) < 1e-12 || Point3D.DistanceSquared(this, southPole) < 1e-12;
                    }
                }

                // A revolved arc whose centre is off the origin falls through to here and returns
                // false.
                Point3D north = null, south = null;
                if (a is SphericalSurf sphere)
                {
                    north = sphere.Plane.Origin + sphere.Plane.AxisZ * sphere.Radius;
                    south = sphere.Plane.Origin - sphere.Plane.AxisZ * sphere.Radius;
                }

                // north stays null for any surface other than a sphere, so the result is false.
                return (north != null) && (Point3D.DistanceSquared(this, north) < 1e-12 || Point3D.DistanceSquared(this, south) < 1e-12);
            }
        }
    }
}
namespace devDept.Eyeshot.Entities
{
    public partial class Brep
    {
        public enum silhouettesDrawingType { Standard, SkipPlanars, SkipInwardPrimitives }
        private delegate bool FaceFilter(Face p0);
    }
}
