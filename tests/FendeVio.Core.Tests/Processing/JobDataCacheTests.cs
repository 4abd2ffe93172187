/*
 * Checks JobDataCache, which keeps the job model, its per-elevation caches and the job-level
 * derived lists consistent. Structural edits such as adding, replacing, removing or syncing
 * elevations must also prune derived entries tagged with affected elevation ids and drop the stock
 * list. Entrance and adjustment edits check their references against the job. Overlays from
 * processing replace either the whole job or only the listed elevations.
 */
using FendeVio.Core.Processing;
using FendeVio.Core.Processing.Cache;
using FendeVio.Models;

namespace FendeVio.Core.Tests.Processing;

public class JobDataCacheTests
{
    /// <summary>
    /// Seeds one expanded misc part, one cut modification and one glass modification for each of
    /// el-1 and el-2, plus a misc part list and a one-piece stock list taken from el-2.
    /// </summary>
    private static (Job Job, JobDataCache Cache) NewCache()
    {
        var job = TestJobs.Job();
        var cache = new JobDataCache(job);
        foreach (var id in new[] { "el-1", "el-2" })
        {
            cache.ExpandedMiscPartList.Add(new ExpandedMiscPartListItem(job.Parts[1], job.Finishes[0]) { ElevationId = id });
            job.CutListModifications.Add(new CutListModification { ElevationId = id, PartNumber = "A100", Label = "v1" });
            job.GlassListModifications.Add(new GlassCutModification { ElevationId = id });
        }
        cache.MiscPartList = [new MiscPartListItem { ElevationId = "el-1" }, new MiscPartListItem { ElevationId = "el-2" }];
        cache.StockList = [new StockListItem { Pieces = { new CutListItem("A100", "el-2", "v1") } }];
        return (job, cache);
    }

    /// <summary>
    /// Every entry must carry the given id. An empty list passes, so naming an elevation with no
    /// seeded entries asserts that every list is empty.
    /// </summary>
    private static void AssertDerivedListsOnlyFor(Job job, JobDataCache cache, string elevationId)
    {
        Assert.All(cache.ExpandedMiscPartList, m => Assert.Equal(elevationId, m.ElevationId));
        Assert.All(cache.MiscPartList, m => Assert.Equal(elevationId, m.ElevationId));
        Assert.All(job.CutListModifications, m => Assert.Equal(elevationId, m.ElevationId));
        Assert.All(job.GlassListModifications, m => Assert.Equal(elevationId, m.ElevationId));
    }

    [Fact]
    public void Elevations_are_added_replaced_and_removed_with_their_derived_lists()
    {
        var (job, cache) = NewCache();

        // Entries are seeded only for el-1 and el-2, so el-3 adds none. Replacing el-1 and
        // removing el-2 must then drop all of their entries, which the el-3 check confirms.
        cache.AddElevation(TestJobs.Elevation("el-3"));
        var replacement = TestJobs.Elevation("el-1", quantity: 5);
        cache.ReplaceElevation(replacement);
        cache.RemoveElevation("el-2");

        Assert.Equal(["el-1", "el-3"], job.Elevations.Select(e => e.Id));
        Assert.Same(replacement, cache.Elevations["el-1"].Model);
        Assert.False(cache.Elevations.ContainsKey("el-2"));
        // Any elevation change clears the stock list instead of trimming it.
        Assert.Empty(cache.StockList!);
        AssertDerivedListsOnlyFor(job, cache, "el-3");
    }

    [Fact]
    public void Elevation_edits_are_refused_without_their_frame_or_with_an_unknown_id()
    {
        var (_, cache) = NewCache();

        // An empty id is rejected with ArgumentException, while a frame id missing from the job is
        // rejected with InvalidOperationException.
        Assert.Throws<ArgumentException>(() => cache.AddElevation(TestJobs.Elevation("")));
        Assert.Throws<InvalidOperationException>(() => cache.AddElevation(TestJobs.Elevation("el-3", frameId: "missing")));
        // A punch opening is accepted even though its frame id is missing.
        cache.AddElevation(new Elevation { Id = "po", FrameId = "missing", IsPunchOpening = true });
        Assert.Throws<InvalidOperationException>(() => cache.ReplaceElevation(TestJobs.Elevation("nope")));
        // Assert.Throws matches the exact type, so removing an unknown id throws a plain
        // Exception, not a subclass.
        Assert.Throws<Exception>(() => cache.RemoveElevation("nope"));
    }

    [Fact]
    public void An_entrance_is_added_only_when_its_parts_are_in_the_job_and_only_once()
    {
        var (job, cache) = NewCache();

        // Z999 is not among the job's parts, so the entrance is rejected; the second add fails
        // because en-1 already exists.
        Assert.Throws<InvalidOperationException>(() => cache.AddEntrance(TestJobs.Entrance("en-1", "Z999")));
        cache.AddEntrance(TestJobs.Entrance("en-1", "A100"));
        Assert.Throws<InvalidOperationException>(() => cache.AddEntrance(TestJobs.Entrance("en-1", "A100")));

        Assert.Single(job.Entrances);
    }

    [Fact]
    public void A_cut_list_change_replaces_the_earlier_one_with_the_same_key_as_a_copy()
    {
        var (job, cache) = NewCache();
        var change = new CutListModification { ElevationId = "el-1", PartNumber = "A100", Label = "v1", Length = 50 };

        // The new change shares elevation, part number and label with the seeded el-1 change, so
        // it replaces that entry instead of being added.
        cache.AddOrUpdateCutListItemChanges(change);
        // Editing the caller's object afterwards leaves the stored 50, so the cache keeps a copy.
        change.Length = 60;

        var stored = Assert.Single(job.CutListModifications, m => m.ElevationId == "el-1");
        Assert.Equal(50, stored.Length);
    }

    [Fact]
    public void Final_part_adjustments_get_an_id_bring_their_part_and_update_by_id()
    {
        var (job, cache) = NewCache();
        var newPart = new Part { PartNumber = "C300" };
        var adjustment = new MiscPartListItem { PartId = "p-3", PartNumber = "C300", Quantity = 2 };

        // The first call assigns the adjustment an Id and adds newPart to the job's parts; the
        // second call with that Id updates the quantity instead of adding a second entry.
        cache.AddOrUpdateFinalPartAdjustment(adjustment, newPart);
        cache.AddOrUpdateFinalPartAdjustment(new MiscPartListItem { Id = adjustment.Id, PartId = "p-3", Quantity = 7 }, newPart);

        Assert.NotNull(adjustment.Id);
        Assert.Equal(7, Assert.Single(job.FinalPartAdjustments).Quantity);
        Assert.Contains(newPart, job.Parts);
        // An adjustment needs a PartId and a nonzero quantity; the unset Quantity in the second
        // call is enough to refuse it.
        Assert.Throws<InvalidOperationException>(() => cache.AddOrUpdateFinalPartAdjustment(new MiscPartListItem { Quantity = 1 }, newPart));
        Assert.Throws<InvalidOperationException>(() => cache.AddOrUpdateFinalPartAdjustment(new MiscPartListItem { PartId = "p-3" }, newPart));
        // Removal reports whether anything was removed, so a repeat returns false.
        Assert.True(cache.RemoveFinalPartAdjustment(adjustment.Id!));
        Assert.False(cache.RemoveFinalPartAdjustment(adjustment.Id!));
    }

    [Fact]
    public void Door_frame_and_leaf_edits_mark_the_elevations_that_place_the_entrance_dirty()
    {
        var (job, cache) = NewCache();
        cache.AddEntrance(TestJobs.Entrance("en-1", "A100"));

        // Only el-1 places en-1, so only it is marked dirty; the leaf's opening size is taken from
        // the new frame, 42 by 90.
        cache.UpdateEntranceDoorFrame("en-1", new DoorFrame { Width = 42, Height = 90 });

        Assert.Equal((true, false), (job.Elevations[0].IsDirty, job.Elevations[1].IsDirty));
        Assert.Equal((42d, 90d), (job.Entrances[0].DoorLeaf1!.OpeningWidth, job.Entrances[0].DoorLeaf1!.OpeningHeight));

        // The flag is reset first so the assertion below shows that the leaf edit sets it again.
        job.Elevations[0].IsDirty = false;
        var leaf = new DoorLeaf();
        cache.UpdateEntranceDoorLeaf("en-1", leaf);
        Assert.Same(leaf, job.Entrances[0].DoorLeaf1);
        Assert.True(job.Elevations[0].IsDirty);
        Assert.Throws<InvalidOperationException>(() => cache.UpdateEntranceDoorLeaf("nope", leaf));
    }

    [Fact]
    public void Sync_adds_new_elevations_drops_gone_ones_and_follows_replaced_models()
    {
        var (job, cache) = NewCache();
        var kept = cache.Elevations["el-1"];
        var replacement = TestJobs.Elevation("el-1");
        // Swapping in a new list makes the model diverge from the cache: el-1 is a new instance,
        // el-3 is new and el-2 is gone.
        job.Elevations = [replacement, TestJobs.Elevation("el-3")];

        var result = cache.SyncElevationsFromModel();

        Assert.Equal(["el-3"], result.AddedElevationIds);
        Assert.Equal(["el-2"], result.RemovedElevationIds);
        // The existing el-1 cache is kept and pointed at the new model, so its cached state
        // carries over instead of being rebuilt.
        Assert.Same(kept, cache.Elevations["el-1"]);
        Assert.Same(replacement, kept.Model);
        Assert.Empty(cache.StockList!);
        // el-2's derived entries are pruned and el-1's remain.
        AssertDerivedListsOnlyFor(job, cache, "el-1");
    }

    [Fact]
    public void A_full_overlay_replaces_the_elevations_and_lists_and_drops_the_report()
    {
        var (job, cache) = NewCache();
        var parts = job.Parts;
        cache.CompletedJobReport = new JobReport();
        // With no AffectedElevationIds the overlay counts as full. Artifacts exist only for el-4,
        // and the null FramingSystems stands for nothing to replace.
        var overlay = new ProcessedJobApplyDto
        {
            Elevations = [TestJobs.Elevation("el-2", quantity: 3), TestJobs.Elevation("el-4")],
            Parts = [new Part { PartNumber = "N1" }],
            ElevationArtifacts = [new ProcessedElevationArtifacts { ElevationId = "el-4", CutList = [new CutListItem("N1", "el-4", "v1")] }],
            StockList = [],
            FramingSystems = null!,
        };

        cache.ApplyProcessedOverlay(overlay);

        Assert.Null(cache.CompletedJobReport);
        Assert.Equal(["el-2", "el-4"], job.Elevations.Select(e => e.Id));
        Assert.Equal(3, cache.Elevations["el-2"].Model.Quantity);
        Assert.Equal("N1", Assert.Single(cache.Elevations["el-4"].CutList).PartNumber);
        // The job's parts list is refilled in place: same list instance, new content.
        Assert.Same(parts, job.Parts);
        Assert.Equal("N1", Assert.Single(job.Parts).PartNumber);
        // A null FramingSystems leaves the job's single framing system in place.
        Assert.Single(job.FramingSystems);
        Assert.Empty(cache.StockList!);
    }

    [Fact]
    public void A_partial_overlay_leaves_the_other_elevations_and_the_stock_list()
    {
        var (job, cache) = NewCache();
        var stock = cache.StockList;

        // Naming el-1 limits the overlay to that elevation: el-2 stays and the stock list keeps
        // its reference.
        cache.ApplyProcessedOverlay(new ProcessedJobApplyDto
        {
            AffectedElevationIds = ["el-1"],
            Elevations = [TestJobs.Elevation("el-1", quantity: 9)],
        });

        Assert.Equal(["el-1", "el-2"], job.Elevations.Select(e => e.Id));
        Assert.Equal(9, job.Elevations[0].Quantity);
        Assert.Same(stock, cache.StockList);
    }
}
