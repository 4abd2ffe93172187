using FendeVio.Models.Meta;

namespace FendeVio.Core.Metadata;

/// <summary>The metalogic members of a vertical.</summary>
public partial class MetaVertical
{
    /// <summary>Verticals that run on together share a group id (a mullion seen from both panels).</summary>
    public string VerticalGroupId { get; set; } = string.Empty;

    /// <summary>True for the vertical on the panel's left side.</summary>
    public bool IsHead { get; set; }

    /// <summary>True for the vertical on the panel's right side.</summary>
    public bool IsEnd { get; set; }

    /// <summary>The units set against the vertical.</summary>
    public List<MetaUnit> MetaUnit { get; set; } = [];
}
