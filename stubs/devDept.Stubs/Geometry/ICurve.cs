// Stand-in for the devDept CAD engine's curve interface (the engine is not rebuilt): only the
// member that the built code calls.
namespace devDept.Geometry;

/// <summary>A curve that can be measured.</summary>
public interface ICurve
{
    /// <summary>The length along the curve.</summary>
    double Length();
}
