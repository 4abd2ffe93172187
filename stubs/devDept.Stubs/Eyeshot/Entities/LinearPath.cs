// Stand-in for the devDept CAD engine's LinearPath (the engine is not rebuilt): an open polyline
// with the members that the built code calls.
using devDept.Geometry;

namespace devDept.Eyeshot.Entities;

/// <summary>An open polyline through its vertices in order.</summary>
public class LinearPath : Entity, ICurve
{
    public LinearPath(IEnumerable<Point3D> vertices)
    {
        Vertices = vertices.ToList();
    }

    public IReadOnlyList<Point3D> Vertices { get; }

    /// <summary>The sum of the segment lengths; 0 for fewer than two vertices.</summary>
    public double Length() => Vertices.Zip(Vertices.Skip(1), (a, b) => a.DistanceTo(b)).Sum();
}
