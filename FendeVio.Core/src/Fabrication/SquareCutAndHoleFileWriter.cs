using System;
using System.Collections.Generic;

namespace FendeVio.Core.Fabrication;

/// <summary>
/// Base for a writer that handles simple square cuts and round holes.
/// A writer here is offered only when it <see cref="IsMeasured"/>; an unmeasured writer
/// refuses to write rather than guessing a machine dialect.
/// </summary>
public abstract class SquareCutAndHoleFileWriter : IFabricationFileWriter
{
    public abstract string MachineId { get; }
    public abstract string DisplayName { get; }
    public abstract string FileDialogFilter { get; }
    public abstract string DefaultExtension { get; }
    public abstract bool IsMeasured { get; }

    protected abstract void WriteMeasured(
        string filePath,
        SquareCutAndHoleSelection.Selection selection,
        FabricationExportContext context);

    /// <summary>
    /// Whether the machine feeds a bar left to right. False unless a writer overrides it.
    /// </summary>
    public virtual bool SupportsLeftToRightFeed => false;

    /// <summary>
    /// The offer depends only on measurement, so an unmeasured writer is never listed even though
    /// Write would refuse it anyway.
    /// </summary>
    public bool IsOffered => IsMeasured;

    /// <summary>
    /// Whether this writer writes slots. When false, the selection leaves any slot it finds out.
    /// </summary>
    protected virtual bool WritesSlots => false;

    protected virtual bool WritesPockets => false;

    public virtual FabricationExportResult Write(
        string filePath,
        IReadOnlyList<FabricationProgram> programs,
        FabricationExportContext context)
    {
        if (!IsMeasured)
        {
            throw new InvalidOperationException(
                $"{DisplayName} needs a known-good sample file before it can write a machine dialect.");
        }

        // Only writers that opt in receive slots or pockets; otherwise they come back as skipped
        // entries with a reason.
        var selection = SquareCutAndHoleSelection.Select(programs, WritesSlots, WritesPockets);
        // When no bar qualifies, no file is written, but the skips are still reported so the
        // caller can say why.
        if (selection.Bars.Count == 0)
        {
            return FabricationExportResult.FromSelection(selection);
        }

        WriteMeasured(filePath, selection, context);
        return FabricationExportResult.FromSelection(selection);
    }
}
