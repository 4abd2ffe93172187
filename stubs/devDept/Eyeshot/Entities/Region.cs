// Stand-in for the devDept CAD engine's Region (the engine is not rebuilt): a planar region
// bounded by one closed contour, with the members that the built code calls.
using devDept.Geometry;

namespace devDept.Eyeshot.Entities;

/// <summary>A planar region bounded by a closed polygon in the XY plane.</summary>
public class Region : Entity
{
    public Region(IEnumerable<Point3D> contourVertices)
    {
        ContourVertices = contourVertices.ToList();
    }

    /// <summary>The contour's corners in order; the last joins back to the first.</summary>
    public IReadOnlyList<Point3D> ContourVertices { get; }
}
