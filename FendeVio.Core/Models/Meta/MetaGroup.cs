namespace FendeVio.Models.Meta;

/// <summary>
/// A horizontal group: the member built along horizontals that run on together, in one panel
/// or across several. Its dimensions give the width it covers.
/// </summary>
public class MetaGroup
{
    public string HorizontalGroupId { get; set; } = string.Empty;

    public List<MetaDimension> MetaDimension { get; set; } = [];
}

/// <summary>An opening that stands on a horizontal, with its dimensions along the horizontal.</summary>
public class MetaOpeningRef
{
    public List<MetaDimension> MetaDimension { get; set; } = [];
}
