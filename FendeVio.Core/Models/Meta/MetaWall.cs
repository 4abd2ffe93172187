namespace FendeVio.Models.Meta;

/// <summary>The wall a panel stands in, with the mullion groups set for it.</summary>
public class MetaWall
{
    public List<MetaMullionGroup> MetaMullionGroup { get; set; } = [];
}

/// <summary>The mullion type used for units of one orientation.</summary>
public class MetaMullionGroup
{
    public string MullionType { get; set; } = string.Empty;

    public MetaUnitOrientation? MetaUnitOrientation { get; set; }
}
