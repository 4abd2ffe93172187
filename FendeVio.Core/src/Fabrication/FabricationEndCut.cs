using devDept.Geometry;

namespace FendeVio.Core.Fabrication;

/// <summary>Fabrication end treatment — square or a mitre at an angle.</summary>
public sealed class FabricationEndCut
{
    /// <summary>A square end.</summary>
    public static FabricationEndCut Square { get; } = new(FabricationEndKind.Square, 0d);

    public FabricationEndCut(FabricationEndKind kind, double angleDegrees)
    {
        Kind = kind;
        AngleDegrees = angleDegrees;
    }

    public FabricationEndKind Kind { get; }

    public double AngleDegrees { get; }
}
