using FendeVio.Core.Processing;
using FendeVio.Models;
using FendeVio.Models.Assemblies;
using static FendeVio.Core.Tests.SmallElevation;

namespace FendeVio.Core.Tests.Processing;

public class CutListGeneratorTests
{
    [Fact]
    public void Small_elevation_gives_its_cuts_and_parts_for_each_copy_with_the_job_finish()
    {
        var elevation = Build();

        var (cuts, misc) = elevation.Generate();

        Assert.Equal(
            [("L1-B", 44d, 2), ("L1-L", 92, 2), ("L1-R", 92, 2), ("L1-T", 44, 2), ("L1.adpt-ext2-B", 44, 2), ("L1.adpt-int1-B", 44, 2),
             ("dr-thr.p2", 36, 2), ("h-r0.p1", 44, 2), ("hr-0(1)", 60, 2), ("hr-0(2)", 26, 2), ("sr-0", 24, 2), ("sr-1", 24, 2),
             ("v0#1", 96, 2), ("v1#1", 96, 2), ("v1-fill/1", 95, 2), ("v2#1", 96, 2), ("v2-fill/1", 96, 2)],
            cuts.Select(c => (c.Label, c.Length, c.Quantity)).OrderBy(c => c.Label, StringComparer.Ordinal));
        Assert.All(cuts, c => Assert.Equal((4, "F1"), (c.Precision, c.Finish.Id)));
        Assert.Equal(AssemblyType.ExteriorAdaptor, Cut(cuts, "L1.adpt-ext2-B").AssemblyType);
        Assert.Equal(
            [("ED-1", 0d, 4d), ("ED-1", 0, 4), ("G-1", 44.25, 2), ("SB-1", 0, 4), ("SP-1", 0, 2)],
            misc.Select(p => (p.PartNumber, p.Length, p.Quantity)).Order());
        Assert.All(misc, p => Assert.Equal("F1", p.Finish!.Id));
        Assert.Empty(elevation.Errors.JobErrors);
    }

    [Fact]
    public void Merge_replaces_modified_and_removed_cuts_in_place_adds_the_users_and_drops_zero_lengths()
    {
        var elevation = Build();
        CutListItem Generated(string label, double length) => new("M-1", "E1", label) { Length = length, Quantity = 2 };
        CutListModification Change(string label, double length, CutListItemState state = CutListItemState.Generated)
            => new() { ElevationId = "E1", PartNumber = "M-1", Label = label, Length = length, Quantity = 1, State = state };
        var modification = Change("v0", 95);
        var generator = new CutListGenerator(elevation.Errors);

        var merged = generator.MergeGeneratedCutsWithUserChangesSync(
            [Generated("v0", 96), Generated("v1", 96), Generated("zero", 0), Generated("v2", 96)],
            [modification, Change("v1", 96, CutListItemState.Removed), Change("extra", 12)],
            elevation.Elevation,
            elevation.Job);
        var unchanged = generator.MergeGeneratedCutsWithUserChangesSync([Generated("v0", 96), Generated("zero", 0)], [], elevation.Elevation, elevation.Job);

        Assert.Equal(
            [("v0", 95d, CutListItemState.Modified), ("v1", 96, CutListItemState.Removed), ("v2", 96, CutListItemState.Generated), ("extra", 12, CutListItemState.AddedByUser)],
            merged.Select(c => (c.Label, c.Length, c.State)));
        Assert.True(merged[1].IsExcluded);
        Assert.True(merged[3].IsAddedByUser);
        Assert.Equal("F1", merged[3].Finish.Id);
        Assert.Same(elevation.Elevation, merged[3].Elevation);
        Assert.Equal(CutListItemState.Generated, modification.State);
        Assert.Equal(["v0"], unchanged.Select(c => c.Label));
    }
}
