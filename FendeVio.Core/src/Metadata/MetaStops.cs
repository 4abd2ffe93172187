using FendeVio.Models.Assemblies;

namespace FendeVio.Core.Metadata;

/// <summary>The glazing stops round one lite: the assembly and the pieces of each side. A side
/// has a stop when its assembly is set.</summary>
public class MetaStops
{
    public AssemblyBaseWithProfile? BottomStop { get; set; }

    public AssemblyBaseWithProfile? TopStop { get; set; }

    public AssemblyBaseWithProfile? LeftStop { get; set; }

    public AssemblyBaseWithProfile? RightStop { get; set; }

    public bool HasTop => TopStop is not null;

    public bool HasLeft => LeftStop is not null;

    public bool HasRight => RightStop is not null;

    public List<MetaHorizontalFragment>? BottomFragments { get; set; }

    public List<MetaHorizontalFragment> TopFragments { get; set; } = [];

    public MetaVerticalFragment? LeftFragment { get; set; }

    public MetaVerticalFragment? RightFragment { get; set; }
}
