using System.Collections.Generic;

namespace FendeVio.Core.Fabrication;

/// <summary>What a fabrication writer wrote, and what it left out with the reason.</summary>
public sealed class FabricationExportResult
{
    /// <summary>Bars written to the file; 0 when no file was written.</summary>
    public int BarsWritten { get; init; }

    public IReadOnlyList<FabricationExportSkip> Skipped { get; init; } = [];

    public static FabricationExportResult FromSelection(SquareCutAndHoleSelection.Selection selection) => new()
    {
        BarsWritten = selection.Bars.Count,
        Skipped = selection.Skipped,
    };
}
