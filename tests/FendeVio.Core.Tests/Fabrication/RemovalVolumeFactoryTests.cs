/*
 * Checks that RemovalVolumeFactory.Create turns each fabrication step into the volume it removes:
 * a cylinder for a drill, a sweep for a slot or pocket, and a half-space for an angled saw cut.
 * Steps with no size, index steps and square ends all give the shared empty removal, and an
 * unknown step or end kind throws.
 */
using devDept.Geometry;
using FendeVio.Core.Fabrication;

namespace FendeVio.Core.Tests.Fabrication;

public class RemovalVolumeFactoryTests
{
    private static readonly Point3D Origin = new(1, 2, 3);

    [Fact]
    public void Drill_removes_a_cylinder_of_half_the_diameter_ending_depth_along_the_unit_axis()
    {
        // A diameter of 10 gives radius 5. The axis (0, 0, −2) is normalised to (0, 0, −1), so a
        // depth of 20 ends at z = 3 − 20 = −17. The start is a separate point, not the Origin
        // instance.
        var removal = Assert.IsType<CylinderRemoval>(
            RemovalVolumeFactory.Create(new DrillStep(Origin, new Vector3D(0, 0, -2), 10, 20)));

        Assert.Equal(5, removal.Radius);
        Assert.NotSame(Origin, removal.Start);
        Assert.Equal((1d, 2d, -17d), (removal.End.X, removal.End.Y, removal.End.Z));
    }

    [Fact]
    public void Slot_and_pocket_remove_a_sweep_with_unit_directions()
    {
        // The axis (0, 0, 3) becomes (0, 0, 1) and the along direction (4, 0, 0) becomes (1, 0,
        // 0). Length 30, width 8 and depth 5 pass through unchanged, and a pocket yields the same
        // sweep type as a slot.
        var slot = Assert.IsType<SlotSweepRemoval>(RemovalVolumeFactory.Create(
            new SlotStep(Origin, new Vector3D(0, 0, 3), new Vector3D(4, 0, 0), 30, 8, 5)));
        var pocket = Assert.IsType<SlotSweepRemoval>(RemovalVolumeFactory.Create(
            new PocketStep(Origin, new Vector3D(0, 0, 3), new Vector3D(4, 0, 0), 30, 8, 5)));

        Assert.Equal(1, slot.Axis.Z, 12);
        Assert.Equal(1, slot.Along.X, 12);
        Assert.Equal((30d, 8d, 5d), (pocket.Length, pocket.Width, pocket.Depth));
    }

    [Fact]
    public void Index_square_end_and_sizeless_features_remove_nothing()
    {
        // A zero-diameter drill, a zero-depth slot, a square saw end and a miter with zero span
        // all give the one EmptyRemoval.Instance, checked by reference.
        var axis = new Vector3D(0, 0, 1);
        Assert.Same(EmptyRemoval.Instance, RemovalVolumeFactory.Create(new IndexFaceStep()));
        Assert.Same(EmptyRemoval.Instance, RemovalVolumeFactory.Create(new DrillStep(Origin, axis, 0, 5)));
        Assert.Same(EmptyRemoval.Instance, RemovalVolumeFactory.Create(new SlotStep(Origin, axis, axis, 10, 5, 0)));
        Assert.Same(EmptyRemoval.Instance, RemovalVolumeFactory.Create(
            new SawStep(FabricationEndKind.Square, Origin, axis, 100)));
        Assert.Same(EmptyRemoval.Instance, RemovalVolumeFactory.Create(
            new SawStep(FabricationEndKind.Miter, Origin, axis, 0)));
    }

    [Fact]
    public void Angled_saw_cut_removes_a_half_space()
    {
        // The direction (0, 2, 0) is normalised to the outward normal (0, 1, 0), and the span of
        // 50 is kept.
        var removal = Assert.IsType<HalfSpaceRemoval>(RemovalVolumeFactory.Create(
            new SawStep(FabricationEndKind.Miter, Origin, new Vector3D(0, 2, 0), 50)));

        Assert.Equal(1, removal.OutwardNormal.Y, 12);
        Assert.Equal(50, removal.Span);
    }

    [Fact]
    public void Unknown_step_and_end_kind_throw()
    {
        // An unhandled step type and an out-of-range end kind both throw rather than fall back to
        // an empty removal.
        Assert.Throws<InvalidOperationException>(() => RemovalVolumeFactory.Create(new UnknownStep()));
        Assert.Throws<InvalidOperationException>(() => RemovalVolumeFactory.Create(
            new SawStep((FabricationEndKind)99, Origin, new Vector3D(0, 1, 0), 10)));
    }

    /// <summary>
    /// This is a step type that the factory has no case for.
    /// </summary>
    private sealed record UnknownStep : FabricationStep;
}
