namespace FendeVio.Models.Meta;

/// <summary>A unit (a fixed lite or a vent) in a panel, with its opening.</summary>
public class MetaUnit
{
    public MetaUnitOpening MetaOpening { get; set; } = new();

    /// <summary>"Vertical" or "Horizontal"; null when the unit takes no orientation of its own.</summary>
    public string? Orientation { get; set; }
}

public class MetaUnitOpening
{
    public MetaOpeningInfo Opening { get; set; } = new();

    /// <summary>An opening type chosen over the one the opening has; null for none.</summary>
    public string? OverrideOpeningType { get; set; }

    /// <summary>The opening's number in its window; 0 for none.</summary>
    public int Number { get; set; }
}

public class MetaOpeningInfo
{
    public bool IsFixed { get; set; }
}

public class MetaUnitOrientation
{
    public string Orientation { get; set; } = string.Empty;
}
