// Stand-in for the devDept CAD engine's Transformation (the engine is not rebuilt): a 4x4
// homogeneous matrix with the products that the built code calls.
namespace devDept.Geometry;

/// <summary>A 4x4 homogeneous transformation, row-major, acting on column vectors.</summary>
public class Transformation
{
    private readonly double[,] _matrix;

    public Transformation(double[,] matrix)
    {
        _matrix = (double[,])matrix.Clone();
    }

    /// <summary>Moves the point: the full matrix, translation included, with the perspective
    /// divide.</summary>
    public static Point3D operator *(Transformation t, Point3D p)
    {
        var m = t._matrix;
        var w = (m[3, 0] * p.X) + (m[3, 1] * p.Y) + (m[3, 2] * p.Z) + m[3, 3];
        return new Point3D(
            ((m[0, 0] * p.X) + (m[0, 1] * p.Y) + (m[0, 2] * p.Z) + m[0, 3]) / w,
            ((m[1, 0] * p.X) + (m[1, 1] * p.Y) + (m[1, 2] * p.Z) + m[1, 3]) / w,
            ((m[2, 0] * p.X) + (m[2, 1] * p.Y) + (m[2, 2] * p.Z) + m[2, 3]) / w);
    }

    /// <summary>Turns the vector: the upper 3x3 part only, so a translation leaves it as it is.</summary>
    public static Vector3D operator *(Transformation t, Vector3D v)
    {
        var m = t._matrix;
        return new Vector3D(
            (m[0, 0] * v.X) + (m[0, 1] * v.Y) + (m[0, 2] * v.Z),
            (m[1, 0] * v.X) + (m[1, 1] * v.Y) + (m[1, 2] * v.Z),
            (m[2, 0] * v.X) + (m[2, 1] * v.Y) + (m[2, 2] * v.Z));
    }
}
