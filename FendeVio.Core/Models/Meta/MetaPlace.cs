namespace FendeVio.Models.Meta;

/// <summary>A place in a panel where a horizontal group is set, named by a location code.</summary>
public class MetaPlace
{
    public string LocationCode { get; set; } = string.Empty;

    public List<MetaDimension> MetaDimension { get; set; } = [];

    /// <summary>The group set at this place; null when the place holds none.</summary>
    public MetaGroup? MetaGroup { get; set; }

    /// <summary>Removes the dimensions that match; returns how many went.</summary>
    public int RemoveAllMetaDimension(Predicate<MetaDimension> match) => MetaDimension.RemoveAll(match);
}

/// <summary>A built part of a panel that belongs to a horizontal group.</summary>
public class MetaComponent
{
    public string HorizontalGroupId { get; set; } = string.Empty;
}

/// <summary>A jamb of a panel.</summary>
public class MetaJamb
{
    public string LocationCode { get; set; } = string.Empty;
}
