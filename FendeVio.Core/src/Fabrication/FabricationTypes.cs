namespace FendeVio.Core.Fabrication;

/// <summary>Machine-neutral tool dispatch type.</summary>
public enum FabricationToolKind
{
    /// <summary>
    /// Machine writers map these kinds to their own tool codes, so renaming or reordering affects
    /// every writer.
    /// </summary>
    Drill,
    EndMill,
    Saw
}

/// <summary>Logical cut end condition shared across CNC controllers.</summary>
public enum FabricationEndKind
{
    /// <summary>
    /// Shared by all CNC writers; a new value needs handling in each writer.
    /// </summary>
    Square,
    Miter,
    Bevel
}
