/*
 * Exercises JobProcessingScheduler's queueing. These tests check per-elevation stages, the single
 * job pass after them and the ordering between the two. They also check that a newer job cancels
 * an older one, that a second edit of the same elevation is serialised behind the first, and that
 * CancelAll cancels queued work. The engine callbacks block or spin inside a stage to open timing
 * windows, and every await is bounded by Timeout so a stalled scheduler fails instead of hanging.
 */
using FendeVio.Core.Processing;

namespace FendeVio.Core.Tests.Processing;

public class JobProcessingSchedulerTests
{
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

    private static JobProcessingSchedulerRequest Request(JobDataCache cache, int start = 0) =>
        new(cache.Model, cache, cache.Elevations.Values.ToList()) { StartAtStage = start };

    [Fact]
    public async Task EnqueueAsync_completes_once_every_elevation_stage_and_the_job_pass_are_done()
    {
        var engine = new RecordingEngine();
        var services = new RecordingJobServices();
        var scheduler = JobProcessingScheduler.CreateForTests(engine, new RecordingLogger<JobProcessingScheduler>(), 2, true, services, services);
        var cache = new JobDataCache(TestJobs.Job());
        cache.Model.Elevations.ForEach(e => e.IsDirty = true);
        var finished = 0;
        var request = new JobProcessingSchedulerRequest(cache.Model, cache, cache.Elevations.Values.ToList())
        {
            OnElevationFinished = (_, _, _) => Interlocked.Increment(ref finished),
        };

        // The task completes only after both elevations finish every stage and the job pass has
        // run optimize, labor, markup and the report once.
        await scheduler.EnqueueAsync(request).WaitAsync(Timeout);

        var calls = engine.Calls;
        foreach (var stage in new[] { "prepare", "metadata", "commit", "cutlist", "glass", "operable" })
        {
            Assert.Contains($"{stage}:el-1", calls);
            Assert.Contains($"{stage}:el-2", calls);
        }
        // Optimize must come after the last el-1 cut list.
        Assert.True(calls.IndexOf("optimize") > calls.LastIndexOf("cutlist:el-1"));
        Assert.Equal(1, calls.Count(c => c == "labor"));
        Assert.Equal((1, 1), (services.MarkupCalls, services.ReportCalls));
        Assert.Equal(2, finished);
        Assert.NotNull(cache.CompletedJobReport);
        Assert.All(cache.Model.Elevations, e => Assert.False(e.IsDirty));
    }

    [Fact]
    public async Task A_glass_start_skips_metadata_and_cut_lists_and_still_runs_the_job_pass_and_a_stage_past_markup_is_refused()
    {
        var engine = new RecordingEngine();
        // This scheduler is built without job services.
        var scheduler = JobProcessingScheduler.CreateForTests(engine, new RecordingLogger<JobProcessingScheduler>(), 1, true);
        var cache = new JobDataCache(TestJobs.Job());

        await scheduler.EnqueueAsync(Request(cache, JobProcessingPipeline.PIPELINE_STAGE_GLASSLIST_GENERATION)).WaitAsync(Timeout);

        Assert.DoesNotContain(engine.Calls, c => c.StartsWith("metadata") || c.StartsWith("cutlist"));
        Assert.Contains("glass:el-1", engine.Calls);
        Assert.Contains("labor", engine.Calls);
        // Record.Exception around a discarded call catches only a synchronous throw, so an
        // out-of-range start stage makes EnqueueAsync throw before any task is returned.
        Assert.IsType<ArgumentException>(Record.Exception(() => { _ = scheduler.EnqueueAsync(Request(cache, 51)); }));
    }

    [Fact]
    public async Task The_job_pass_waits_for_pending_glass_before_it_computes_labor()
    {
        var laborDuringGlass = false;
        RecordingEngine engine = null!;
        // engine is assigned before the callback can run, so the lambda reads the finished
        // instance through the captured variable.
        engine = new RecordingEngine
        {
            DuringGlass = _ => laborDuringGlass |= SpinWait.SpinUntil(() => engine.Calls.Contains("labor"), 500),
        };
        var scheduler = JobProcessingScheduler.CreateForTests(engine, new RecordingLogger<JobProcessingScheduler>(), 1, true);
        var cache = new JobDataCache(TestJobs.Job());

        await scheduler.EnqueueAsync(Request(cache, JobProcessingPipeline.PIPELINE_STAGE_GLASSLIST_GENERATION)).WaitAsync(Timeout);

        Assert.False(laborDuringGlass);
        Assert.Contains("labor", engine.Calls);
    }

    [Fact]
    public async Task A_newer_job_cancels_the_waiting_work_of_the_older_one()
    {
        using var release = new ManualResetEventSlim();
        // The older job's metadata stage blocks until release is set, so the newer request arrives
        // while the older one still has waiting work.
        var engine = new RecordingEngine { DuringMetadata = _ => release.Wait(Timeout) };
        var scheduler = JobProcessingScheduler.CreateForTests(engine, new RecordingLogger<JobProcessingScheduler>(), 1, true);
        var older = scheduler.EnqueueAsync(Request(new JobDataCache(TestJobs.Job())));

        var newer = scheduler.EnqueueAsync(Request(new JobDataCache(TestJobs.Job())));
        release.Set();

        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => older.WaitAsync(Timeout));
        await newer.WaitAsync(Timeout);
    }

    [Fact]
    public async Task A_second_edit_of_a_running_elevation_waits_for_its_pass_and_the_job_is_optimized_after_it()
    {
        using var secondPass = new ManualResetEventSlim();
        int passes = 0, running = 0, overlapped = 0;
        var engine = new RecordingEngine
        {
            DuringMetadata = _ =>
            {
                if (Interlocked.Increment(ref running) > 1) Interlocked.Exchange(ref overlapped, 1);
                // The first pass waits up to 500 ms for a second pass to start. If the second pass
                // ran alongside it, the running counter would pass 1 and set overlapped. If the
                // second pass waits, the first times out and the second then runs alone.
                if (Interlocked.Increment(ref passes) == 1) secondPass.Wait(TimeSpan.FromMilliseconds(500));
                else secondPass.Set();
                Interlocked.Decrement(ref running);
            },
        };
        var scheduler = JobProcessingScheduler.CreateForTests(engine, new RecordingLogger<JobProcessingScheduler>(), 2, true);
        var cache = new JobDataCache(TestJobs.Job());
        JobProcessingSchedulerRequest Edit() => new(cache.Model, cache, [cache.Elevations["el-1"]]);

        var first = scheduler.EnqueueAsync(Edit());
        // The second edit is sent only once the first pass is inside metadata, so it really meets
        // a running elevation.
        SpinWait.SpinUntil(() => Volatile.Read(ref passes) == 1, Timeout);
        await Task.WhenAll(first, scheduler.EnqueueAsync(Edit())).WaitAsync(Timeout);

        Assert.Equal(0, overlapped);
        // The last optimize must follow the last el-1 cut list, so the job is optimised after the
        // second pass as well.
        Assert.True(engine.Calls.LastIndexOf("optimize") > engine.Calls.LastIndexOf("cutlist:el-1"));
    }

    [Fact]
    public async Task A_request_for_an_elevation_not_in_the_cache_completes_with_nothing_to_compute()
    {
        var engine = new RecordingEngine();
        var scheduler = JobProcessingScheduler.CreateForTests(engine, new RecordingLogger<JobProcessingScheduler>(), 1, true);
        var cache = new JobDataCache(TestJobs.Job());

        // el-9 is not in the job's cache, so the request completes without running any stage for
        // it.
        await scheduler.EnqueueAsync(new(cache.Model, cache, [new ElevationDataCache(TestJobs.Elevation("el-9"))])).WaitAsync(Timeout);

        Assert.DoesNotContain(engine.Calls, c => c.EndsWith(":el-9"));
    }

    [Fact]
    public async Task CancelAll_cancels_queued_work()
    {
        // With startWorkers false nothing takes the request, so it stays queued until CancelAll.
        var scheduler = JobProcessingScheduler.CreateForTests(new RecordingEngine(), new RecordingLogger<JobProcessingScheduler>(), 1, startWorkers: false);
        var waiting = scheduler.EnqueueAsync(Request(new JobDataCache(TestJobs.Job())));

        scheduler.CancelAll();

        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => waiting.WaitAsync(Timeout));
    }
}
