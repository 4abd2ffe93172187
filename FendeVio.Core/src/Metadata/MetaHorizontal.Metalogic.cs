using FendeVio.Models.Meta;

namespace FendeVio.Core.Metadata;

/// <summary>The metalogic members of a horizontal: a panel's edge or transom.</summary>
public partial class MetaHorizontal
{
    /// <summary>Height of the horizontal.</summary>
    public double Y { get; set; }

    public bool IsHead { get; set; }

    public bool IsSill { get; set; }

    public bool IsRaked { get; set; }

    /// <summary>What forms the edge; "Jamb" when a jamb does rather than a horizontal member.</summary>
    public string LocationType { get; set; } = string.Empty;

    /// <summary>Part number of the membrane along the horizontal; null for none.</summary>
    public string? MembranePart { get; set; }

    /// <summary>The group built along the horizontal; null once the group is removed.</summary>
    public MetaGroup? MetaGroup { get; set; }

    /// <summary>The openings standing on the horizontal.</summary>
    public List<MetaOpeningRef> MetaOpening { get; set; } = [];
}
