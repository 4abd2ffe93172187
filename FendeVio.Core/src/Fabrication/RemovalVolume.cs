using devDept.Geometry;

namespace FendeVio.Core.Fabrication;

/// <summary>
/// A circular pass from <paramref name="Start"/>, the point where the drill enters,
/// to <paramref name="End"/>, the point it reaches, with the given
/// <paramref name="Radius"/>.
/// </summary>
public sealed record CylinderRemoval(Point3D Start, Point3D End, double Radius)
    : RemovalVolume;

/// <summary>
/// A rectangular sweep placed at <paramref name="Center"/> and oriented by
/// <paramref name="Axis"/> and <paramref name="Along"/>, sized by
/// <paramref name="Length"/>, <paramref name="Width"/> and <paramref name="Depth"/>.
/// </summary>
public sealed record SlotSweepRemoval(
    Point3D Center,
    Vector3D Axis,
    Vector3D Along,
    double Length,
    double Width,
    double Depth) : RemovalVolume;

/// <summary>
/// The material beyond a saw plane through <paramref name="Point"/>, on the side
/// that <paramref name="OutwardNormal"/> faces, across <paramref name="Span"/>.
/// </summary>
public sealed record HalfSpaceRemoval(Point3D Point, Vector3D OutwardNormal, double Span)
    : RemovalVolume;

/// <summary>The material one fabrication step takes away.</summary>
public abstract record RemovalVolume;

/// <summary>No material removed: an index step, a square end, or a feature with no size.</summary>
public sealed record EmptyRemoval : RemovalVolume
{
    public static EmptyRemoval Instance { get; } = new();

    private EmptyRemoval()
    {
    }
}
