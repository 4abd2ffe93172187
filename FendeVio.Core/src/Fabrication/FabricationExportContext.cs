using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using FendeVio.Core.Infrastructure;
using FendeVio.Core.Processing;

namespace FendeVio.Core.Fabrication;

/// <summary>A non-extrusion cut item that remains in FendeVio's accepted list but
/// is intentionally excluded from the Emmegi USTD 4.2.1 punch list and optimiser.</summary>
public sealed class FabricationExportSkip
{
    public string PartNumber { get; init; } = string.Empty;
    public string Label { get; init; } = string.Empty;
    public string Reason { get; init; } = string.Empty;
}

/// <summary>Per-part-number fabrication source geometry and orientation.</summary>
public sealed class PartProfileSnapshot
{
    /// <summary>Region entities of the profile.</summary>
    public IReadOnlyList<Entity> Regions { get; init; } = Array.Empty<Entity>();

    /// <summary>Profile-to-fabrication transform, null when the profile had no
    /// assigned transform.</summary>
    public double[]? FabricationTransform { get; init; }

    /// <summary>Source part number (diagnostics).</summary>
    public string PartNumber { get; init; } = string.Empty;
}

/// <summary>
/// Per-export settings shared by the fabrication writers.
/// </summary>
public sealed class FabricationExportContext
{
    /// <summary>
    /// Series has no initializer, so it is null unless a caller sets it.
    /// </summary>
    public bool LeftToRightFeed { get; init; }
    public string Series { get; init; }
    /// <summary>Per-part-number geometry/orientation source.</summary>
    public IReadOnlyDictionary<string, PartProfileSnapshot>? Profiles { get; init; }
    public string ElevationCode { get; init; } = string.Empty;
    public string ProjectName { get; init; } = string.Empty;
    public string VendorName { get; init; } = string.Empty;

    /// <summary>
    /// True when machine-facing cut lengths and compensation values are exported in
    /// millimetres.
    /// </summary>
    public bool LengthsAreMillimetres { get; init; }
}
