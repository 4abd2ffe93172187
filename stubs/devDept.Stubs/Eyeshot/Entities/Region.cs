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

    public double GetMinX() => ContourVertices.Min(p => p.X);

    public double GetMaxX() => ContourVertices.Max(p => p.X);

    public double GetMinY() => ContourVertices.Min(p => p.Y);

    public double GetMaxY() => ContourVertices.Max(p => p.Y);

    /// <summary>The length of the contour, the edge from the last corner back to the first
    /// included.</summary>
    public double GetPerimeter()
        => ContourVertices.Select((p, i) => p.DistanceTo(ContourVertices[(i + 1) % ContourVertices.Count])).Sum();
}
