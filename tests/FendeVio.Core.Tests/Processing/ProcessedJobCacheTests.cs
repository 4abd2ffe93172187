/*
 * Covers the in-memory processed-job cache, the concurrency gate and the overlay snapshot. The
 * cache gives out per-job async locks, per-job generation counters and stored overlays and
 * elevation artifacts. Overlays are keyed by token and artifacts by fingerprint, and both come
 * back as copies. The gate is a permit counter with a timeout. FromJob builds the overlay handed
 * between processing and apply, either full or limited to affected elevations.
 */
using FendeVio.Core.Processing;
using FendeVio.Core.Processing.Cache;
using FendeVio.Models;
using FendeVio.Models.Commands;

namespace FendeVio.Core.Tests.Processing;

public class ProcessedJobCacheTests
{
    [Fact]
    public async Task The_job_lock_lets_one_holder_in_at_a_time_per_job()
    {
        var cache = new InMemoryProcessedJobCache();
        var held = await cache.AcquireJobLockAsync("ds", "job-1");

        // The same data source and job must wait while the lock is held, but another job's lock is
        // granted at once.
        var waiting = cache.AcquireJobLockAsync("ds", "job-1");
        var otherJob = await cache.AcquireJobLockAsync("ds", "job-2");
        Assert.False(waiting.IsCompleted);

        await held.DisposeAsync();
        // Disposing a lock handle twice is tolerated.
        await held.DisposeAsync();
        await (await waiting).DisposeAsync();
        await otherJob.DisposeAsync();
        using var cancelled = new CancellationTokenSource();
        var third = await cache.AcquireJobLockAsync("ds", "job-1");
        var blocked = cache.AcquireJobLockAsync("ds", "job-1", cancelled.Token);
        cancelled.Cancel();
        // Cancelling the token ends a waiting acquire with OperationCanceledException.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => blocked);
        await third.DisposeAsync();
    }

    [Fact]
    public async Task The_generation_starts_at_0_and_counts_up_per_job()
    {
        var cache = new InMemoryProcessedJobCache();

        // An unseen job reads generation 0, and each bump returns the new value for that job only.
        Assert.Equal(0, await cache.GetGenerationAsync("ds", "job-1"));
        Assert.Equal(1, await cache.BumpGenerationAsync("ds", "job-1"));
        Assert.Equal(2, await cache.BumpGenerationAsync("ds", "job-1"));
        Assert.Equal(1, await cache.BumpGenerationAsync("ds", "job-2"));
    }

    [Fact]
    public async Task Stored_values_come_back_as_independent_copies_and_a_miss_is_null()
    {
        var cache = new InMemoryProcessedJobCache();
        var overlay = new ProcessedJobApplyDto
        {
            Token = 3,
            Elevations = [TestJobs.Job().Elevations[0]],
            StockList = [new StockListItem { Pieces = { new CutListItem("A100", "el-1", "v1") { Length = 12.5 } } }],
        };

        await cache.SetOverlayAsync("ds", "job-1", overlay);
        await cache.SetElevationAsync("ds", "job-1", "el-1", "fp", new ProcessedElevationArtifacts { ElevationId = "el-1" });
        var first = await cache.GetOverlayAsync("ds", "job-1", 3);
        // Changing a value read from the cache must not affect the next read, so every get returns
        // its own copy.
        first!.Elevations[0].Quantity = 99;
        var second = await cache.GetOverlayAsync("ds", "job-1", 3);

        Assert.Equal(1, second!.Elevations[0].Quantity);
        // The copy keeps the EntranceCommand type of the elevation's command and its data.
        Assert.Equal("en-1", Assert.IsType<EntranceCommand>(Assert.Single(second.Elevations[0].Commands)).EntranceId);
        Assert.Equal(12.5, second.StockList![0].Pieces[0].Length);
        Assert.Equal("el-1", (await cache.GetElevationAsync("ds", "job-1", "el-1", "fp"))!.ElevationId);
        // A different fingerprint or token misses and returns null.
        Assert.Null(await cache.GetElevationAsync("ds", "job-1", "el-1", "other"));
        Assert.Null(await cache.GetOverlayAsync("ds", "job-1", 4));
        // GetLatestAsync is null here even though an overlay with token 3 was stored.
        Assert.Null(await cache.GetLatestAsync("ds", "job-1"));
    }

    [Fact]
    public async Task The_concurrency_gate_gives_out_its_permits_and_times_out_without_one()
    {
        // Built with 0, the gate still gives out exactly one permit. A second wait times out, and
        // releasing beyond the single permit throws SemaphoreFullException.
        var gate = new JobProcessingConcurrencyGate(0);

        Assert.True(await gate.TryWaitAsync(TimeSpan.Zero));
        Assert.False(await gate.TryWaitAsync(TimeSpan.FromMilliseconds(10)));
        gate.Release();
        Assert.True(await gate.TryWaitAsync(TimeSpan.Zero));
        gate.Release();
        Assert.Throws<SemaphoreFullException>(gate.Release);
    }

    [Fact]
    public void FromJob_snapshots_the_affected_elevations_with_their_artifacts_and_alerts()
    {
        var job = TestJobs.Job();
        var cache = new JobDataCache(job);
        cache.StockList = [];
        var errors = new List<JobError>
        {
            new() { Code = "JOB_001", ElevationId = "el-2", Severity = ErrorSeverity.Warning, Error = "missing" },
            new() { Code = "JOB_002", ElevationId = "el-1" },
        };

        // The partial snapshot covers only el-2 and omits stock. An empty affected list produces a
        // full snapshot that includes the stock list.
        var partial = ProcessedJobApplyDto.FromJob(job, 7, ["el-2"], cache, errors, includeStock: false, processingIncomplete: true);
        var full = ProcessedJobApplyDto.FromJob(job, 8, [], cache, errors, includeStock: true, processingIncomplete: false);
        // Clearing the job's parts afterwards leaves the snapshot's two parts, so FromJob copies
        // them when it is called.
        job.Parts.Clear();

        Assert.Equal(["el-2"], partial.Elevations.Select(e => e.Id));
        var alert = Assert.Single(Assert.Single(partial.ElevationArtifacts).Alerts);
        // The el-2 artifact carries only el-2's error; its Severity enum becomes the text
        // "Warning" and Error becomes Message.
        Assert.Equal(("JOB_001", "Warning", "missing"), (alert.Code, alert.Severity, alert.Message));
        // The job-level Alerts keep every error, whatever its elevation.
        Assert.Equal(2, partial.Alerts.Count);
        Assert.Null(partial.StockList);
        Assert.True(partial.ProcessingIncomplete);
        Assert.Equal(2, partial.Parts.Count);
        Assert.Equal(2, full.Elevations.Count);
        Assert.Same(cache.StockList, full.StockList);
    }
}
