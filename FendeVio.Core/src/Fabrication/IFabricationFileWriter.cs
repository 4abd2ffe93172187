using System.Collections.Generic;

namespace FendeVio.Core.Fabrication;

/// <summary>
/// Vendor file emitter (Shopbot, Avanti, or a future batch machine).
/// </summary>
public interface IFabricationFileWriter
{
    /// <summary>Stable id such as "Fab.Shopbot" persisted to settings.</summary>
    string MachineId { get; }

    /// <summary>Localized label shown in the machine combo.</summary>
    string DisplayName { get; }

    /// <summary>Save dialog filter line.</summary>
    string FileDialogFilter { get; }

    /// <summary>Default extension without the dot (e.g. "sbp", "txt").</summary>
    string DefaultExtension { get; }

    /// <summary>When false the row layout writer mirrors piece center stations for right-to-left saws.</summary>
    bool SupportsLeftToRightFeed { get; }

    /// <summary>When false the dropdown hides this machine and fabrication-from-cut-list bounces (Avanti).</summary>
    bool IsOffered { get; }

    /// <summary>
    /// Programs are written to the one file at filePath; success or failure comes back in the
    /// returned result.
    /// </summary>
    FabricationExportResult Write(string filePath, IReadOnlyList<FabricationProgram> programs, FabricationExportContext context);
}
