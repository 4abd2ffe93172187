using System.Collections.Generic;
using devDept.Geometry;

namespace FendeVio.Core.Fabrication;

/// <summary>The machining program of one bar: its two end cuts and its steps in order.</summary>
public sealed class FabricationProgram
{
    public string PartNumber { get; init; } = string.Empty;
    public string Label { get; init; } = string.Empty;
    public FabricationEndCut Start { get; init; } = FabricationEndCut.Square;
    public FabricationEndCut End { get; init; } = FabricationEndCut.Square;
    public IReadOnlyList<FabricationStep> Steps { get; init; } = [];
}

/// <summary>One machining operation of a bar program.</summary>
public abstract record FabricationStep;

/// <summary>Turns the bar to present another face to the spindle; it removes nothing.</summary>
public sealed record IndexFaceStep : FabricationStep;

/// <summary>A round hole drilled from <paramref name="Center"/> along <paramref name="Axis"/>.</summary>
public sealed record DrillStep(Point3D Center, Vector3D Axis, double Diameter, double Depth) : FabricationStep;

/// <summary>A slot routed through the wall, <paramref name="Length"/> long along <paramref name="Along"/>.</summary>
public sealed record SlotStep(Point3D Center, Vector3D Axis, Vector3D Along, double Length, double Width, double Depth)
    : FabricationStep;

/// <summary>A pocket routed to <paramref name="Depth"/>, <paramref name="Length"/> long along <paramref name="Along"/>.</summary>
public sealed record PocketStep(Point3D Center, Vector3D Axis, Vector3D Along, double Length, double Width, double Depth)
    : FabricationStep;

/// <summary>A saw cut through <paramref name="PlanePoint"/> whose plane faces <paramref name="OutwardNormal"/>.</summary>
public sealed record SawStep(FabricationEndKind Kind, Point3D PlanePoint, Vector3D OutwardNormal, double Span)
    : FabricationStep;
