/*
 * Checks how an elevation's cached results are cleared, refilled and rebound to a model. Filled
 * builds a cache with exactly one entry in every artifact list and a resolved labor summary. Every
 * list starts at one entry, so a count of 0 or 1 afterwards shows which lists an operation
 * touched. Each clear runs on its own fresh cache because clearing changes the cache it runs on.
 */
using FendeVio.Core.Metadata;
using FendeVio.Core.Processing;
using FendeVio.Core.Processing.Cache;
using FendeVio.Models;

namespace FendeVio.Core.Tests.Processing;

public class ElevationDataCacheTests
{
    private static ElevationDataCache Filled()
    {
        var cache = new ElevationDataCache(TestJobs.Elevation("el-1"))
        {
            Metadata = new ElevationMetadata(),
            LaborSummary = new ElevationLaborSummary { HourlyRatesResolved = true },
        };
        cache.HydrateFrom(new ProcessedElevationArtifacts
        {
            Metadata = cache.Metadata,
            UnexpandedCutList = [new CutListItem("A", "el-1", "u")],
            CutList = [new CutListItem("A", "el-1", "c")],
            GeneratedCutListItems = [new CutListItem("A", "el-1", "g")],
            GeneratedMiscPartListItems = [new MiscPartListItem()],
            GlassCuts = [new GlassCut()],
            GeneratedGlassCuts = [new GlassCut()],
            GeneratedOperableWindows = [new OperableWindowItem()],
            LaborSummary = new ElevationLaborSummary { HourlyRatesResolved = true },
        });
        return cache;
    }

    [Fact]
    public void Each_clear_empties_its_own_lists_and_resets_the_labor_summary()
    {
        var cuts = Filled();
        // Only the three expanded and generated cut and misc lists are emptied; UnexpandedCutList
        // and GlassCuts keep their single item, and the labor summary is replaced by one whose
        // rates are unresolved.
        cuts.ClearCutsAndMiscParts();
        Assert.Equal((0, 0, 0, 1, 1), (cuts.CutList.Count, cuts.GeneratedCutListItems.Count, cuts.GeneratedMiscPartListItems.Count, cuts.UnexpandedCutList.Count, cuts.GlassCuts.Count));
        Assert.False(cuts.LaborSummary.HourlyRatesResolved);

        var glass = Filled();
        // Both glass lists are emptied, while the cut list keeps its item.
        glass.ClearGlassCuts();
        Assert.Equal((0, 0, 1), (glass.GlassCuts.Count, glass.GeneratedGlassCuts.Count, glass.CutList.Count));

        var all = Filled();
        // ClearMetadata reaches every group: Metadata becomes null, and cut, glass and operable
        // lists are all emptied.
        all.ClearMetadata();
        Assert.Null(all.Metadata);
        Assert.Equal((0, 0, 0), (all.CutList.Count, all.GlassCuts.Count, all.GeneratedOperableWindows.Count));
    }

    [Fact]
    public void HydrateFrom_turns_missing_artifact_parts_into_empty_lists_and_a_fresh_summary()
    {
        var cache = Filled();

        // The null! values get past nullability on purpose; hydration must turn them into an empty
        // list and a new unresolved summary rather than keep nulls.
        cache.HydrateFrom(new ProcessedElevationArtifacts { CutList = null!, LaborSummary = null! });

        Assert.Empty(cache.CutList);
        Assert.NotNull(cache.LaborSummary);
        Assert.False(cache.LaborSummary.HourlyRatesResolved);
    }

    [Fact]
    public void ReplaceModel_takes_only_the_same_elevation()
    {
        var cache = new ElevationDataCache(TestJobs.Elevation("el-1"));
        var same = TestJobs.Elevation("el-1");

        cache.ReplaceModel(same);

        Assert.Same(same, cache.Model);
        // A model with a different elevation id is refused with an exception, and the cache is not
        // rebound.
        Assert.Throws<InvalidOperationException>(() => cache.ReplaceModel(TestJobs.Elevation("el-2")));
    }
}
