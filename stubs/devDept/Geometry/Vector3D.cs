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

    public override string ToString() => $"{X}, {Y}, {Z}";
}
