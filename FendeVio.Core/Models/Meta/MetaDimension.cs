namespace FendeVio.Models.Meta;

/// <summary>
/// A dimension along the width of a window: it stands on its foot and reaches to its position
/// (both X). The tag says what it measures; "FH", "RH" and "EW" are edge dimensions of a panel.
/// </summary>
public class MetaDimension
{
    public string Tag { get; set; } = string.Empty;

    public double Foot { get; set; }

    public double Position { get; set; }
}

public static class MetaDimensionExtensions
{
    /// <summary>The leftmost foot of the dimensions, or 0 when there are none.</summary>
    public static double FootDimensionValue(this IEnumerable<MetaDimension> dimensions)
        => dimensions.Select(d => d.Foot).DefaultIfEmpty(0).Min();
}
