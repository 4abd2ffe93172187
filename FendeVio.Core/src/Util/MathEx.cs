namespace FendeVio.Core.Util;

public static class MathEx
{
    /// <summary>Largest difference at which two lengths count as the same.</summary>
    public const double Tolerance = 1e-4;

    public static bool AreApproximatelySame(double a, double b) => Math.Abs(a - b) < Tolerance;

    /// <summary>Rounds to <paramref name="precision"/> decimal places, halves away from zero.</summary>
    public static double RoundToPrecision(double value, int precision)
        => Math.Round(value, precision, MidpointRounding.AwayFromZero);

    /// <summary>
    /// Rounds to the nearest 1/64 when the user works in 64ths, otherwise to the nearest 1/32.
    /// </summary>
    public static double RoundTo64th(double value, bool is64th) => RoundToFraction(value, is64th ? 64 : 32);

    /// <summary>
    /// Rounds to the nearest 1/32 when the user works in 64ths, otherwise to the nearest 1/16, so
    /// without the 64th preference no 32nd survives.
    /// </summary>
    public static double RoundTo32nd(double value, bool is64th) => RoundToFraction(value, is64th ? 32 : 16);

    /// <summary>The nearest multiple of 1/<paramref name="denominator"/>, halves away from zero.</summary>
    private static double RoundToFraction(double value, int denominator)
        => Math.Round(value * denominator, MidpointRounding.AwayFromZero) / denominator;
}
