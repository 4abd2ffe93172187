using FendeVio.Models;

namespace FendeVio.Core.Metadata;

/// <summary>One glazed lite of an elevation.</summary>
public class MetaLite
{
    public string LocationLabel { get; set; } = string.Empty;

    /// <summary>The glazing stops round the lite.</summary>
    public MetaStops Stops { get; set; } = new();

    /// <summary>Parts added once for the lite; null when there are none.</summary>
    public AccessoryList? PerLiteAccessories { get; set; }
}
