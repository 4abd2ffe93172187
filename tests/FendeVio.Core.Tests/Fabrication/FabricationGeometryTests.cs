/*
 * Checks the fabrication geometry helpers. OutwardNormal gives end normals that point opposite
 * ways at the two ends of a bar, Unit leaves a zero vector unchanged, and
 * FabricationData.TransformBy applies the full transform to the centre but only the rotation to
 * the direction.
 */
using devDept.Geometry;
using FendeVio.Core.Fabrication;

namespace FendeVio.Core.Tests.Fabrication;

public class FabricationGeometryTests
{
    [Fact]
    public void OutwardNormal_is_a_unit_normal_pointing_opposite_ways_at_the_two_ends()
    {
        // At 45° the start normal is (0, √0.5, −√0.5). The end normal has its Y and Z negated, and
        // X stays 0 at both ends.
        var start = FabricationEndGeometry.OutwardNormal(true, 45);
        var end = FabricationEndGeometry.OutwardNormal(false, 45);

        Assert.Equal(0, start.X);
        Assert.Equal(Math.Sqrt(0.5), start.Y, 12);
        Assert.Equal(-Math.Sqrt(0.5), start.Z, 12);
        Assert.Equal(-start.Y, end.Y, 12);
        Assert.Equal(-start.Z, end.Z, 12);
    }

    [Fact]
    public void Unit_leaves_a_zero_vector_as_it_is()
    {
        // A zero vector has no direction, so it comes back as (0, 0, 0) rather than being divided
        // by a zero length.
        var v = FabricationEndGeometry.Unit(0, 0, 0);

        Assert.Equal((0d, 0d, 0d), (v.X, v.Y, v.Z));
    }

    [Fact]
    public void TransformBy_moves_the_centre_and_turns_the_direction_only()
    {
        var data = new FabricationData("T1", 6, "Drill")
        {
            Center = new Point3D(1, 0, 0),
            Direction = new Vector3D(1, 0, 0),
            BoxSize = new Point3D(2, 2, 2),
        };
        // A quarter turn about Z, then a shift of (10, 20, 30).
        var turn = new Transformation(new double[,] { { 0, -1, 0, 10 }, { 1, 0, 0, 20 }, { 0, 0, 1, 30 }, { 0, 0, 0, 1 } });

        // The centre (1, 0, 0) turns to (0, 1, 0) and is then shifted, giving (10, 21, 30). The
        // direction (1, 0, 0) only turns, giving (0, 1, 0). BoxSize is untouched.
        data.TransformBy(turn);

        Assert.Equal((10d, 21d, 30d), (data.Center.X, data.Center.Y, data.Center.Z));
        Assert.Equal((0d, 1d, 0d), (data.Direction.X, data.Direction.Y, data.Direction.Z));
        Assert.Equal((2d, 2d, 2d), (data.BoxSize.X, data.BoxSize.Y, data.BoxSize.Z));
    }
}
