using devDept.Eyeshot.Entities;
using devDept.Geometry;
using FendeVio.Core.Util;

namespace FendeVio.Core.Tests.Util;

public class RegionExtensionsTests
{
    [Fact]
    public void Top_and_bottom_points_are_the_corners_with_nothing_above_or_below_them_from_left_to_right()
    {
        var gable = new Region([new Point3D(40, 0, 0), new Point3D(40, 60, 0), new Point3D(20, 90, 0), new Point3D(0, 60, 0), new Point3D(0, 0, 0)]);

        var (top, bottom) = gable.GetTopBottomPoints();

        Assert.Equal([(0d, 60d), (20, 90), (40, 60)], top.Select(p => (p.X, p.Y)));
        Assert.Equal([(0d, 0d), (40, 0)], bottom.Select(p => (p.X, p.Y)));
    }
}
