using FendeVio.Models.Assemblies;

namespace FendeVio.Core.Metadata;

/// <summary>The head or sill receptor of an elevation.</summary>
public class MetaReceptor
{
    public FramingSystemAssembly? Assembly { get; set; }

    /// <summary>The runs of the receptor, from left to right; mullions that pass through the
    /// receptor divide it into runs.</summary>
    public List<MetaReceptorRun> ReceptorRuns { get; set; } = [];
}

/// <summary>One run of a head or sill receptor, between two of its ends.</summary>
public class MetaReceptorRun
{
    /// <summary>The X of the run's left end.</summary>
    public double X { get; set; }

    /// <summary>The X of the run's right end.</summary>
    public double RightX { get; set; }

    public bool IsExcluded { get; set; }

    /// <summary>False when the left end takes no end dam (it butts another run); null or true
    /// when it does.</summary>
    public bool? NeedsEndDamLeft { get; set; }

    /// <summary>False when the right end takes no end dam; null or true when it does.</summary>
    public bool? NeedsEndDamRight { get; set; }

    public FragmentList<MetaHorizontalFragment> ReceptorFragments { get; set; } = [];
}
