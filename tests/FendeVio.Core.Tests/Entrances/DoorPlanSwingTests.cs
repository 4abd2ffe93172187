/*
 * Checks that DoorPlanSwing.GetPolyline samples the swing arc counter-clockwise about its centre,
 * from the start point to the end point, returning one more point than the segment count asked
 * for.
 */
using FendeVio.Core.Entrances.Geometry;

namespace FendeVio.Core.Tests.Entrances;

public class DoorPlanSwingTests
{
    [Fact]
    public void GetPolyline_runs_counter_clockwise_from_start_to_end_on_the_radius()
    {
        // The centre is the origin, the start is (36, 0) and the end is (0, 36), a quarter turn.
        // Two segments give points at 0°, 45° and 90°, so the middle point is (36√0.5, 36√0.5) ≈
        // (25.456, 25.456).
        var swing = new DoorPlanSwing(new EntrancePoint(0, 0), new EntrancePoint(36, 0), new EntrancePoint(0, 36), 36);

        var points = swing.GetPolyline(2);

        Assert.Equal(3, points.Count);
        Assert.Equal((36d, 0d), (points[0].X, points[0].Y));
        Assert.Equal(36 * Math.Sqrt(0.5), points[1].X, 9);
        Assert.Equal(36 * Math.Sqrt(0.5), points[1].Y, 9);
        Assert.Equal(0, points[2].X, 9);
        Assert.Equal(36, points[2].Y, 9);
    }

    [Fact]
    public void GetPolyline_sweeps_the_long_way_round_to_an_end_behind_the_start_and_uses_at_least_one_segment()
    {
        // The end (0, −1) lies 270° counter-clockwise from (1, 0). Three segments therefore step
        // 90° at a time through (0, 1) and (−1, 0). A request for zero segments still yields one
        // segment, which is two points.
        var swing = new DoorPlanSwing(new EntrancePoint(0, 0), new EntrancePoint(1, 0), new EntrancePoint(0, -1), 1);

        var points = swing.GetPolyline(3);
        var single = swing.GetPolyline(0);

        Assert.Equal(4, points.Count);
        Assert.Equal(1, points[1].Y, 9);
        Assert.Equal(-1, points[2].X, 9);
        Assert.Equal(2, single.Count);
    }
}
