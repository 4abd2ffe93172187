/*
 * Tests that BoundingCone contains a direction within its half angle plus a small tolerance,
 * including along its own axis when the dot product rounds above one, and tests the subset check
 * between two cones.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Fragments.Tests;

public class BoundingConeTests
{
    private static Vector3D Unit(double x, double y, double z)
    {
        var v = new Vector3D(x, y, z);
        v.Normalize();
        return v;
    }

    /// <summary>
    /// Sets the axis exactly as given, so the first test's (1, 1, 1) axis is left unnormalized.
    /// </summary>
    private static BoundingCone Cone(Vector3D axis, double halfAngle) => new() { Axis = axis, HalfAngle = halfAngle };

    [Fact]
    public void ContainsTheDirectionAlongItsAxisWhenTheCosineRoundsPastOne()
    {
        // The unit (1, 1, 1) dotted with itself comes to 1.0000000000000002.
        var cone = Cone(new Vector3D(1, 1, 1), 0.1);

        Assert.True(cone.Contains(Unit(1, 1, 1)));
    }

    [Fact]
    public void ContainsADirectionJustOutsideWithinTheTolerance()
    {
        var cone = Cone(Vector3D.AxisZ, 0.5);

        // 0.505 is 0.005 past the 0.5 half angle yet expected inside, while 0.6 in the next test
        // is 0.1 past and refused, so the tolerance lies between these two.
        Assert.True(cone.Contains(new Vector3D(Math.Sin(0.505), 0, Math.Cos(0.505))));
    }

    [Fact]
    public void DoesNotContainADirectionOutsideTheTolerance()
    {
        var cone = Cone(Vector3D.AxisZ, 0.5);

        Assert.False(cone.Contains(new Vector3D(Math.Sin(0.6), 0, Math.Cos(0.6))));
    }

    [Fact]
    public void ANarrowConeInsideAWideOneIsASubset()
    {
        // The narrow axis tilts 0.1 from Z, and 0.1 + 0.2 = 0.3 stays within the wide cone's 0.5.
        var narrow = Cone(Unit(0, Math.Sin(0.1), Math.Cos(0.1)), 0.2);
        var wide = Cone(Vector3D.AxisZ, 0.5);

        Assert.True(narrow.IsSubsetOf(wide));
    }

    [Fact]
    public void AWideConeIsNotASubsetOfANarrowOne()
    {
        var narrow = Cone(Vector3D.AxisZ, 0.2);
        var wide = Cone(Vector3D.AxisZ, 0.5);

        Assert.False(wide.IsSubsetOf(narrow));
    }
}
