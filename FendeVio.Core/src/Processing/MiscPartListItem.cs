using FendeVio.Models;

namespace FendeVio.Core.Processing;

/// <summary>A part ordered by count or by length rather than cut from stock.</summary>
public class MiscPartListItem
{
    /// <summary>Null until the item is stored on the job.</summary>
    public string? Id { get; set; }

    public string? PartId { get; set; }

    public string PartNumber { get; set; } = string.Empty;

    public string ElevationId { get; set; } = string.Empty;

    /// <summary>The component that needs the part.</summary>
    public string? Component { get; set; }

    public Finish? Finish { get; set; }

    /// <summary>A count, or a total length for a measured part.</summary>
    public double Quantity { get; set; }

    /// <summary>Length of one piece of a measured part.</summary>
    public double Length { get; set; }

    public bool IsEntranceRelated { get; set; }
}
