using devDept.Eyeshot.Entities;
using FendeVio.Models;
using FendeVio.Models.Assemblies;

namespace FendeVio.Core.Metadata;

/// <summary>The door leaves of an entrance, as the regions of their stiles, rails and sweeps.</summary>
public class MetaDoorLeaf
{
    public List<RegionWrapper> RegionWrappers { get; set; } = [];

    /// <summary>The number of leaves: 2 for a pair, 1 for a single door.</summary>
    public int LeafCount => Math.Max(RegionWrappers.Select(r => r.LeafIndex).Distinct().Count(), 1);

    /// <summary>How many sets of an accessory list the leaves take: a per-leaf list one set for
    /// each leaf, any other list one set.</summary>
    public int GetAccessoryComponentCount(AccessoryType type) => type == AccessoryType.PerLeaf ? LeafCount : 1;

    /// <summary>
    /// The length of a lineal component of the leaves (a gasket or a strip), which runs round a
    /// leaf: the perimeter of the largest leaf, measured over the extents of its regions, so one
    /// length fits either leaf of a pair. 0 without regions.
    /// </summary>
    public double GetLinealComponentLength(LinealComponentType type)
        => RegionWrappers.GroupBy(r => r.LeafIndex)
            .Select(leaf => 2 * ((leaf.Max(r => r.Region.GetMaxX()) - leaf.Min(r => r.Region.GetMinX()))
                + (leaf.Max(r => r.Region.GetMaxY()) - leaf.Min(r => r.Region.GetMinY()))))
            .DefaultIfEmpty(0)
            .Max();
}

/// <summary>One stile, rail or sweep of a door leaf: its assembly and its region.</summary>
public class RegionWrapper
{
    /// <summary>1 for the first leaf, 2 for the second leaf of a pair.</summary>
    public int LeafIndex { get; set; } = 1;

    public required AssemblyBase Assembly { get; set; }

    public required Region Region { get; set; }
}
