namespace FendeVio.Core.Metadata.Generators;

/// <summary>The width a set of dimensions covers: from the leftmost foot to the rightmost position.</summary>
public sealed record DimensionRange((double Start, double End) Value);
