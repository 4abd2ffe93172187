namespace FendeVio.Core.Util;

public static class MathEx
{
    /// <summary>Largest difference at which two lengths count as the same.</summary>
    public const double Tolerance = 1e-4;

    public static bool AreApproximatelySame(double a, double b) => Math.Abs(a - b) < Tolerance;

    /// <summary>Rounds to <paramref name="precision"/> decimal places, halves away from zero.</summary>
    public static double RoundToPrecision(double value, int precision)
        => Math.Round(value, precision, MidpointRounding.AwayFromZero);
}
