using FendeVio.Models.Assemblies;

namespace FendeVio.Core.Metadata;

/// <summary>One row of horizontals across the elevation, with the plate and cover runs along
/// it.</summary>
public class MetaHorizontalRow
{
    public List<MetaHorizontalRun> PressurePlateRuns { get; set; } = [];

    public List<MetaHorizontalRun> FaceCoverRuns { get; set; } = [];
}

/// <summary>A pressure plate or face cover run along a row: its assembly and its pieces.</summary>
public class MetaHorizontalRun
{
    public required AssemblyBaseWithProfile Assembly { get; set; }

    public List<MetaHorizontalFragment> Fragments { get; set; } = [];
}
