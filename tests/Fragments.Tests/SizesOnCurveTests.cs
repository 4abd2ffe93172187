/*
 * Tests SizesOnCurve from Eyeshot meshing: a single size sets both ends, Swap returns a new value
 * with the ends exchanged, and a negative end size is refused naming the argument.
 */
using devDept.Eyeshot.Meshing;

namespace Fragments.Tests;

public class SizesOnCurveTests
{
    [Fact]
    public void OneSizeSetsBothEnds()
    {
        var sizes = new SizesOnCurve(2.5);

        Assert.Equal((2.5, 2.5), (sizes.StartSize, sizes.EndSize));
    }

    [Fact]
    public void SwapGivesANewInstanceWithTheEndsExchanged()
    {
        var sizes = new SizesOnCurve(1, 3);

        var swapped = sizes.Swap();

        Assert.Equal((3.0, 1.0), (swapped.StartSize, swapped.EndSize));
        // The original keeps 1 and 3, so Swap leaves its source unchanged.
        Assert.Equal((1.0, 3.0), (sizes.StartSize, sizes.EndSize));
    }

    [Fact]
    public void ANegativeSizeIsRefusedNamingTheArgument()
    {
        var error = Assert.Throws<ArgumentOutOfRangeException>(() => new SizesOnCurve(1, -0.5));

        Assert.Equal("endSize", error.ParamName);
    }
}
