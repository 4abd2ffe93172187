namespace FendeVio.Core.Metadata;

/// <summary>
/// Which edge of the elevation a caulk joint sits along.
/// Vertical edges are Left/Right; horizontal edges are Top/Bottom.
/// </summary>
public enum CaulkJointLocation
{
    /// <summary>
    /// Top and Bottom are horizontal edges; Left and Right are vertical edges.
    /// </summary>
    Top,
    Bottom,
    Left,
    Right
}
