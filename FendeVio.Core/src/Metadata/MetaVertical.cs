using FendeVio.Models;
using FendeVio.Models.Assemblies;

namespace FendeVio.Core.Metadata;

/// <summary>One vertical member of an elevation: a jamb, a mullion or a door jamb.</summary>
public partial class MetaVertical
{
    /// <summary>0-based from the left, so the vertical left of panel n is n - 1.</summary>
    public int VerticalNumber { get; set; }

    public AssemblyBase? Assembly { get; set; }

    /// <summary>The entrance this vertical is a door jamb of.</summary>
    public MetaEntrance? Entrance { get; set; }

    /// <summary>The X of the vertical's left face.</summary>
    public double X { get; set; }

    /// <summary>True when the vertical was removed and takes no parts.</summary>
    public bool IsExcluded { get; set; }

    /// <summary>The stretches, from bottom to top, that the back member fills.</summary>
    public List<MullionRun> BackMemberRuns { get; set; } = [];

    public FragmentList<MetaVerticalFragment> BackMemberFragments { get; set; } = [];

    public FragmentList<MetaVerticalFragment> PressurePlateFragments { get; set; } = [];

    public FragmentList<MetaVerticalFragment> FaceCoverFragments { get; set; } = [];

    /// <summary>The glazing option of a vertical glazed with adaptors; null otherwise.</summary>
    public GlazingOption? GlazingOption { get; set; }

    /// <summary>The stretches that take an interior adaptor; their lengths include the adaptor
    /// allowance.</summary>
    public List<MullionRun> AdaptorRuns { get; set; } = [];
}
