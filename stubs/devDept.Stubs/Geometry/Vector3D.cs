// Stand-in for the devDept CAD engine's Vector3D (the engine is not rebuilt): only the members
// that the built code calls.
namespace devDept.Geometry;

/// <summary>A direction in 3D space.</summary>
public class Vector3D
{
    public Vector3D(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    /// <summary>A new +Z unit vector on each read, so a caller that normalises or edits its copy
    /// changes no one else's.</summary>
    public static Vector3D AxisZ => new(0, 0, 1);

    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }

    public double Length => Math.Sqrt((X * X) + (Y * Y) + (Z * Z));

    /// <summary>Scales the vector to unit length in place.</summary>
    public void Normalize()
    {
        var length = Length;
        X /= length;
        Y /= length;
        Z /= length;
    }

    /// <summary>A new vector with the same components.</summary>
    public object Clone() => new Vector3D(X, Y, Z);

    public static double Dot(Vector3D a, Vector3D b) => (a.X * b.X) + (a.Y * b.Y) + (a.Z * b.Z);

    /// <summary>The angle between the two directions, in radians from 0 to π.</summary>
    public static double AngleBetween(Vector3D a, Vector3D b)
    {
        var cx = (a.Y * b.Z) - (a.Z * b.Y);
        var cy = (a.Z * b.X) - (a.X * b.Z);
        var cz = (a.X * b.Y) - (a.Y * b.X);
        return Math.Atan2(Math.Sqrt((cx * cx) + (cy * cy) + (cz * cz)), Dot(a, b));
    }
}
