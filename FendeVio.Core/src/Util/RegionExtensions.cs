using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace FendeVio.Core.Util;

public static class RegionExtensions
{
    /// <summary>
    /// Splits the corners of a panel region into those on its top edge and those on its bottom
    /// edge, each ordered from left to right. A corner is on the top edge when no part of the
    /// contour lies above it at its X, and on the bottom edge when none lies below it; so of the
    /// two corners of an upright side, the upper one is a top point and the lower one a bottom
    /// point.
    /// </summary>
    public static (List<Point3D> Top, List<Point3D> Bottom) GetTopBottomPoints(this Region region)
    {
        var corners = region.ContourVertices;
        var edges = corners.Select((p, i) => (A: p, B: corners[(i + 1) % corners.Count])).ToList();
        var top = new List<Point3D>();
        var bottom = new List<Point3D>();
        foreach (var corner in corners)
        {
            var heights = edges.SelectMany(e => HeightsAt(e.A, e.B, corner.X)).ToList();
            if (corner.Y >= heights.Max() - MathEx.Tolerance)
            {
                top.Add(corner);
            }
            else if (corner.Y <= heights.Min() + MathEx.Tolerance)
            {
                bottom.Add(corner);
            }
        }

        return (top.OrderBy(p => p.X).ToList(), bottom.OrderBy(p => p.X).ToList());
    }

    /// <summary>The heights at which the edge from a to b crosses the upright line at x: both ends
    /// of an upright edge, one point of a slanted one, none when the edge misses x.</summary>
    private static IEnumerable<double> HeightsAt(Point3D a, Point3D b, double x)
    {
        if (Math.Abs(a.X - b.X) < MathEx.Tolerance)
        {
            return Math.Abs(a.X - x) < MathEx.Tolerance ? [a.Y, b.Y] : [];
        }

        var t = (x - a.X) / (b.X - a.X);
        return t is >= 0 and <= 1 ? [a.Y + (t * (b.Y - a.Y))] : [];
    }
}
