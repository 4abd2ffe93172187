// Stand-in for the devDept CAD engine's Point3D (the engine is not rebuilt): only the members
// that the built code calls.
namespace devDept.Geometry;

/// <summary>A point in 3D space.</summary>
public class Point3D
{
    public Point3D()
    {
    }

    public Point3D(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }

    public double DistanceTo(Point3D other)
    {
        var dx = other.X - X;
        var dy = other.Y - Y;
        var dz = other.Z - Z;
        return Math.Sqrt((dx * dx) + (dy * dy) + (dz * dz));
    }
}
