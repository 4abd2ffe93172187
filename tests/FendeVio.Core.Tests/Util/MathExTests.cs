using FendeVio.Core.Util;

namespace FendeVio.Core.Tests.Util;

public class MathExTests
{
    [Fact]
    public void Fraction_rounding_is_one_step_coarser_without_the_64th_preference_and_takes_halves_away_from_zero()
    {
        Assert.Equal(1.015625, MathEx.RoundTo64th(1 + (1 / 128d), true));
        Assert.Equal(1, MathEx.RoundTo64th(1 + (1 / 128d), false));
        Assert.Equal(3 / 32d, MathEx.RoundTo32nd(3 / 32d, true));
        Assert.Equal(0.125, MathEx.RoundTo32nd(3 / 32d, false));
        Assert.Equal(-0.125, MathEx.RoundTo32nd(-3 / 32d, false));
        Assert.Equal(0.13, MathEx.RoundToPrecision(0.125, 2));
    }
}
