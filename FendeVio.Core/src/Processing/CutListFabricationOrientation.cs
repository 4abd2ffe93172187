namespace FendeVio.Core.Processing;

/// <summary>
/// Fabrication column orientation for a part in cut-list order.
/// </summary>
public enum CutListFabricationOrientation
{
    /// <summary>
    /// Vertical is the default when the value is unset.
    /// </summary>
    Vertical,
    Horizontal
}
