namespace FendeVio.Core.Metadata;

/// <summary>One horizontal member of a panel.</summary>
public partial class MetaHorizontal
{
    /// <summary>Horizontals that run on together across panels share a group id.</summary>
    public string HorizontalGroupId { get; set; } = string.Empty;
}
