/*
 * Drives JobProcessingPipeline end to end against recording fakes and checks which engine stages
 * run, in what order and from which start stage. It also checks what the pipeline leaves on the
 * cache: dirty flags, the completed report and the stage report. Run gives el-2 zero panels and
 * marks every elevation dirty before processing. StartAtStage picks the first stage, or with
 * BeginAfterStage the one after it.
 */
using FendeVio.Core.Processing;
using Microsoft.Extensions.Logging;

namespace FendeVio.Core.Tests.Processing;

public class JobProcessingPipelineTests
{
    /// <summary>
    /// Passes the same RecordingJobServices twice so one fake serves both service parameters;
    /// markupThrows makes its markup step fail.
    /// </summary>
    private static async Task<(JobProcessingResult Result, RecordingEngine Engine, JobDataCache Cache, RecordingLogger<JobProcessingPipeline> Log, RecordingErrorListService Errors)> Run(
        int start, bool after = false, bool markupThrows = false, bool noVendor = false)
    {
        var job = TestJobs.Job();
        if (noVendor) job.Vendor = null;
        job.Elevations[1].NumberOfPanels = 0;
        job.Elevations.ForEach(e => e.IsDirty = true);
        var cache = new JobDataCache(job);
        var engine = new RecordingEngine();
        var log = new RecordingLogger<JobProcessingPipeline>();
        var errors = new RecordingErrorListService();
        var services = new RecordingJobServices(markupThrows);
        var pipeline = new JobProcessingPipeline(engine, errors, log, services, services);

        var result = await pipeline.ProcessAsync(new JobProcessingRequest(job, cache, cache.Elevations.Values.ToList())
        {
            StartAtStage = start,
            BeginAfterStage = after,
        });
        return (result, engine, cache, log, errors);
    }

    [Fact]
    public async Task A_full_run_generates_every_stage_marks_the_elevations_clean_and_builds_the_report()
    {
        var (result, engine, cache, _, errors) = await Run(0);

        Assert.Null(result.Exception);
        // Metadata runs only for el-1, matching the true, false trigger flags. Every other
        // per-elevation stage covers both elevations, and optimize and labor run once each at the
        // end.
        Assert.Equal(
            ["metadata:el-1", "cutlist:el-1", "cutlist:el-2", "glass:el-1", "glass:el-2", "operable:el-1", "operable:el-2", "optimize", "labor"],
            engine.Calls);
        Assert.Equal(["el-1", "el-2"], errors.ClearedElevations);
        Assert.Equal([true, false], result.MetadataResults!.Select(r => r.WasMetadataRequestTriggered));
        // The engine gets a single snapshot, and its job is a different object from the cache's
        // model.
        Assert.NotSame(cache.Model, Assert.Single(engine.Snapshots)!.Job);
        Assert.All(cache.Model.Elevations, e => Assert.False(e.IsDirty));
        Assert.NotNull(cache.CompletedJobReport);
        // Each stage report line starts with a stage name before a colon, one line per stage
        // including Markup.
        Assert.Equal(["Metadata", "CutList", "GlassCuts", "OperableWindows", "Optimization", "Labor", "Markup"],
            result.StageReport.Split(Environment.NewLine).Select(l => l.Split(':')[0]));
    }

    [Fact]
    public async Task BeginAfterStage_starts_at_the_stage_after_the_one_named()
    {
        // Begins after glass-list generation, so the run starts at operable windows and the glass
        // results stay null.
        var (result, engine, _, _, _) = await Run(JobProcessingPipeline.PIPELINE_STAGE_GLASSLIST_GENERATION, after: true);

        Assert.Equal(["operable:el-1", "operable:el-2", "optimize", "labor"], engine.Calls);
        Assert.Null(result.GlassCutsResults);
        Assert.NotNull(result.OperableWindowResults);
    }

    [Fact]
    public async Task A_job_without_a_vendor_runs_the_labor_stage()
    {
        // Starting at the labor stage with no vendor runs labor alone without an exception.
        var (result, engine, _, _, _) = await Run(JobProcessingPipeline.PIPELINE_STAGE_LABOR, noVendor: true);

        Assert.Null(result.Exception);
        Assert.Equal(["labor"], engine.Calls);
    }

    [Fact]
    public async Task A_stage_past_markup_is_returned_as_the_exception_and_nothing_runs()
    {
        // Beginning after markup names a stage that does not exist. The ArgumentException is
        // returned in the result instead of thrown, no stage runs and the elevations stay dirty.
        var (result, engine, cache, _, _) = await Run(JobProcessingPipeline.PIPELINE_STAGE_MARKUP, after: true);

        Assert.IsType<ArgumentException>(result.Exception);
        Assert.Empty(engine.Calls);
        Assert.True(cache.Model.Elevations[0].IsDirty);
    }

    [Fact]
    public async Task A_markup_failure_is_only_logged()
    {
        // A markup failure is only logged at Error level; the run still clears dirty flags and
        // builds the report.
        var (result, _, cache, log, _) = await Run(JobProcessingPipeline.PIPELINE_STAGE_MARKUP, markupThrows: true);

        Assert.Null(result.Exception);
        Assert.Contains(log.Entries, e => e.Level == LogLevel.Error && e.Message == "Markup snapshot failed.");
        Assert.False(cache.Model.Elevations[0].IsDirty);
        Assert.NotNull(cache.CompletedJobReport);
    }
}
