namespace FendeVio.Core.Metadata;

/// <summary>One panel of an elevation: the bay between two verticals.</summary>
public partial class MetaPanel
{
    /// <summary>1-based panel number from the left.</summary>
    public int Number { get; set; }
}
