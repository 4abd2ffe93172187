using FendeVio.Models.Assemblies;

namespace FendeVio.Models;

/// <summary>A user's edit of one cut-list row, kept on the job and merged onto generated cuts.</summary>
public class CutListModification
{
    public string Id { get; set; } = string.Empty;

    public string ElevationId { get; set; } = string.Empty;

    public string PartNumber { get; set; } = string.Empty;

    public string Label { get; set; } = string.Empty;

    public string? ShowLabel { get; set; }

    public int Quantity { get; set; }

    public double Length { get; set; }

    public AssemblyType AssemblyType { get; set; }

    public CutListItemState State { get; set; }

    /// <summary>The same key as the cut it edits (<c>CutListItem.Key</c>).</summary>
    public string Key => $"{ElevationId}:{PartNumber}:{Label}";

    public CutListModification DeepCopy() => (CutListModification)MemberwiseClone();
}

public enum CutListItemState
{
    /// <summary>A generated cut, not touched by the user.</summary>
    Generated,
    Modified,
    AddedByUser,
    Removed
}

public class GlassCutModification
{
    public string ElevationId { get; set; } = string.Empty;
}

public class GlassCut
{
}

public class GlassProduct
{
}

public class OperableWindowItem
{
}
