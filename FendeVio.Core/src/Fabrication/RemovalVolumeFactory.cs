using devDept.Geometry;

namespace FendeVio.Core.Fabrication;

/// <summary>
/// The one place that turns a feature's own dimensions into the geometry it
/// removes. A hole removes a cylinder, a slot or pocket removes its swept
/// rectangle, and an angled saw cut removes a half-space; a square end and an
/// index remove nothing.
///
/// <para>An unknown step or end kind throws rather than being ignored.</para>
/// </summary>
public static class RemovalVolumeFactory
{
    /// <summary>
    /// Maps one step to the material it removes. An index step removes nothing; an unrecognised
    /// step type throws instead of silently producing no removal.
    /// </summary>
    public static RemovalVolume Create(FabricationStep step) => step switch
    {
        IndexFaceStep => EmptyRemoval.Instance,
        DrillStep drill => Cylinder(drill.Center, drill.Axis, drill.Diameter, drill.Depth),
        SlotStep slot => Sweep(
            slot.Center, slot.Axis, slot.Along, slot.Length, slot.Width, slot.Depth),
        PocketStep pocket => Sweep(
            pocket.Center, pocket.Axis, pocket.Along, pocket.Length, pocket.Width, pocket.Depth),
        SawStep saw => Saw(saw),
        _ => Unknown(step),
    };

    private static RemovalVolume Cylinder(Point3D center, Vector3D axis, double diameter, double depth)
    {
        // A zero or negative diameter or depth yields no removal rather than a degenerate
        // cylinder.
        if (diameter <= 0 || depth <= 0)
        {
            return EmptyRemoval.Instance;
        }

        // The axis is normalised so the exit point lands exactly depth away from the entry; for
        // example, a depth of 20 along (0, 0, -2) ends 20 below the centre, not 40.
        var along = FabricationEndGeometry.Unit(axis.X, axis.Y, axis.Z);
        var exit = new Point3D(
            center.X + (along.X * depth),
            center.Y + (along.Y * depth),
            center.Z + (along.Z * depth));
        // The cylinder takes half the diameter as its radius, and the entry point is copied so the
        // removal holds its own point rather than the step's.
        return new CylinderRemoval(Copy(center), exit, diameter / 2.0);
    }

    /// <summary>
    /// Any non-positive length, width or depth gives no removal. Both direction vectors are
    /// normalised so the stored lengths alone set the size.
    /// </summary>
    private static RemovalVolume Sweep(
        Point3D center, Vector3D axis, Vector3D along, double length, double width, double depth) =>
        length <= 0 || width <= 0 || depth <= 0
            ? EmptyRemoval.Instance
            : new SlotSweepRemoval(
                Copy(center),
                FabricationEndGeometry.Unit(axis.X, axis.Y, axis.Z),
                FabricationEndGeometry.Unit(along.X, along.Y, along.Z),
                length,
                width,
                depth);

    /// <summary>
    /// A square end removes nothing. A miter or bevel removes a half-space only when its span is
    /// positive, and any other end kind throws.
    /// </summary>
    private static RemovalVolume Saw(SawStep saw) => saw.Kind switch
    {
        FabricationEndKind.Square => EmptyRemoval.Instance,
        FabricationEndKind.Miter or FabricationEndKind.Bevel => saw.Span <= 0
            ? EmptyRemoval.Instance
            : new HalfSpaceRemoval(
                Copy(saw.PlanePoint),
                FabricationEndGeometry.Unit(saw.OutwardNormal.X, saw.OutwardNormal.Y, saw.OutwardNormal.Z),
                saw.Span),
        _ => UnknownKind(saw.Kind),
    };

    private static RemovalVolume Unknown(FabricationStep step) =>
        throw new InvalidOperationException($"Unhandled fabrication step '{step.GetType().Name}'.");

    private static RemovalVolume UnknownKind(FabricationEndKind kind) =>
        throw new InvalidOperationException($"Unhandled end kind '{kind}'.");

    private static Point3D Copy(Point3D point) => new(point.X, point.Y, point.Z);
}
