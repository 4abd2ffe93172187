// Stand-in for the devDept CAD engine's Size2D (the engine is not rebuilt): a type only, which
// the page classes of Translators and DevDeptD3D show.
namespace devDept.Geometry;

/// <summary>A width and height in the plane.</summary>
public class Size2D
{
}
