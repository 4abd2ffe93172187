/*
 * Runs a job's processing stages in a fixed order (metadata, cutlists, glass cuts, operable
 * windows, optimization, labor, markup) against in-memory elevation caches, then builds the
 * completed job report. Each stage runs only when the requested start stage is at or below that
 * stage's constant. Before regenerating, each stage clears its own output from every cache. Each
 * stage is timed and reported through the request's progress and callbacks. Any failure is stored
 * in the result instead of being thrown, while markup and report failures are only logged so that
 * the run carries on.
 */
using Microsoft.Extensions.Logging;
using System.Linq;
using FendeVio.Core;
using FendeVio.Models;

namespace FendeVio.Core.Processing;

/// <summary>
/// Runs the full "Process Job" pipeline against an in-memory <see cref="Job"/>: generate metadata
/// for every elevation, build cutlists, generate glass cuts and operable windows, run the optimizer,
/// update labor summaries, snapshot markup and build the completed job report.
/// Does not touch UI or database state.
/// </summary>
public class JobProcessingPipeline : IJobProcessingPipeline
{
    private readonly IJobProcessingEngine _jobProcessingEngine;
    private readonly IErrorListService _errorListService;
    private readonly Microsoft.Extensions.Logging.ILogger<JobProcessingPipeline> _logger;
    /// <summary>
    /// Optional: when null the markup stage is skipped entirely, even if the start stage would
    /// include it.
    /// </summary>
    private readonly IMarkupSnapshotService? _markupSnapshotService;
    /// <summary>
    /// Optional: when null no completed job report is assigned to the job data cache.
    /// </summary>
    private readonly IJobReportBuilder? _jobReportBuilder;

    /// <summary>
    /// Stage thresholds in run order; the gaps let a start value fall between stages. For example,
    /// a start value of 21 skips metadata and cutlists and begins at glass cuts (25), and any value
    /// of 10 or below runs every stage.
    /// </summary>
    public const int PIPELINE_STAGE_METADATA = 10, 
        PIPELINE_STAGE_CUTLIST_GENERATION = 20, 
        PIPELINE_STAGE_GLASSLIST_GENERATION = 25, 
        PIPELINE_STAGE_OPERABLEWINDOWLIST_GENERATION = 26,
        PIPELINE_STAGE_OPTIMIZATION = 30, 
        PIPELINE_STAGE_LABOR = 40,
        PIPELINE_STAGE_MARKUP = 50;

    public JobProcessingPipeline(
        IJobProcessingEngine jobProcessingEngine,
        IErrorListService errorListService,
        Microsoft.Extensions.Logging.ILogger<JobProcessingPipeline> logger,
        IMarkupSnapshotService? markupSnapshotService = null,
        IJobReportBuilder? jobReportBuilder = null)
    {
        _jobProcessingEngine = jobProcessingEngine;
        _errorListService = errorListService;
        _logger = logger;
        _markupSnapshotService = markupSnapshotService;
        _jobReportBuilder = jobReportBuilder;
    }

    public async Task<JobProcessingResult> ProcessAsync(JobProcessingRequest request)
    {
        var result = new JobProcessingResult();
        var timer = new ProcessingPipelineStopwatch();
        try
        {
            var job = request.Job;
            var jobDataCache = request.JobDataCache;
            var startAtStage = request.StartAtStage;
            // For example, StartAtStage 20 with BeginAfterStage becomes 21, so the cutlist stage
            // is skipped and the run begins at glass cuts.
            if (request.BeginAfterStage)
                startAtStage++;

            // Thrown inside the try, so the caller receives this in result.Exception rather than
            // as a thrown exception.
            if (startAtStage > PIPELINE_STAGE_MARKUP)
                throw new ArgumentException($"Invalid target stage for processing elevations. A value of '{startAtStage}' was specified but the max is '{PIPELINE_STAGE_MARKUP}'", nameof(request));

            // Copied into a List once so every stage's ForEach and each engine call share the same
            // list instance.
            var elevationCaches = request.ElevationCaches.ToList();
            result.ElevationCount = elevationCaches.Count;

            if (startAtStage <= PIPELINE_STAGE_METADATA)
            {
                request.Progress?.Report(new(PIPELINE_STAGE_METADATA, "Metadata"));
                elevationCaches.ForEach(c => { c.ClearMetadata(); });
                result.MetadataResults = await timer.TimeAsync(
                    "Metadata",
                    () => GenerateMetadataForElevations(job, elevationCaches));
                // The null-forgiving operator is fine here because MetadataResults was assigned on
                // the line above.
                request.OnMetadataGenerated?.Invoke(result.MetadataResults!);
            }

            if (startAtStage <= PIPELINE_STAGE_CUTLIST_GENERATION)
            {
                request.Progress?.Report(new(PIPELINE_STAGE_CUTLIST_GENERATION, "CutList"));
                elevationCaches.ForEach(c => { c.ClearCutsAndMiscParts(); });
                timer.Time(
                    "CutList",
                    () => result.PartListResults = _jobProcessingEngine.UpdateCutListsForMultipleElevations(elevationCaches, jobDataCache));
                request.OnCutListsGenerated?.Invoke(elevationCaches);
            }

            if (startAtStage <= PIPELINE_STAGE_GLASSLIST_GENERATION)
            {
                request.Progress?.Report(new(PIPELINE_STAGE_GLASSLIST_GENERATION, "GlassCuts"));
                elevationCaches.ForEach(c => { c.ClearGlassCuts(); });
                timer.Time(
                    "GlassCuts",
                    () =>
                    {
                        result.GlassCutsResults = _jobProcessingEngine.GenerateGlassCutsForElevations(elevationCaches, jobDataCache);
                        foreach (var elevationCache in elevationCaches)
                        {
                            // True whenever this pass began after the cutlist stage. In that case
                            // glass is the first stage to run, and the callback is told it may
                            // skip broadcasting.
                            var skipBroadcast = startAtStage > PIPELINE_STAGE_CUTLIST_GENERATION;
                            request.OnElevationGlassUpdated?.Invoke(elevationCache.ElevationId, skipBroadcast);
                        }
                    });
            }

            if (startAtStage <= PIPELINE_STAGE_OPERABLEWINDOWLIST_GENERATION)
            {
                request.Progress?.Report(new(PIPELINE_STAGE_OPERABLEWINDOWLIST_GENERATION, "OperableWindows"));
                elevationCaches.ForEach(c => { c.ClearOperableWindows(); });
                timer.Time(
                    "OperableWindows", 
                    () => result.OperableWindowResults = _jobProcessingEngine.GenerateOperableWindowsForElevations(elevationCaches, jobDataCache));
            }

            if (startAtStage <= PIPELINE_STAGE_OPTIMIZATION)
            {
                request.Progress?.Report(new(PIPELINE_STAGE_OPTIMIZATION, "Optimization"));
                // Unlike the other stages, optimization clears nothing per elevation and works on
                // the job-wide data cache only.
                timer.Time(
                    "Optimization",
                    () => _jobProcessingEngine.OptimizeAll(jobDataCache));
            }

            // This needs to be run before markup so that the labor summaries are already
            // taken into account.
            if (startAtStage <= PIPELINE_STAGE_LABOR)
            {
                request.Progress?.Report(new(PIPELINE_STAGE_LABOR, "Labor"));
                timer.Time(
                    "Labor",
                    () =>
                    {
                        _jobProcessingEngine.UpdateElevationLaborSummaries(
                            elevationCaches,
                            job.LaborConfiguration,
                            job.Vendor?.IsMetric ?? false,
                            job.LaborRulesets,
                            job.FramingSystems);
                        request.OnLaborSummariesUpdated?.Invoke();
                    });
            }

            // Snapshot markup after the optimize+labor wrap so the snapshot
            // captures the as-priced-to-this-stage state.
            if (startAtStage <= PIPELINE_STAGE_MARKUP && _markupSnapshotService is not null)
            {
                request.Progress?.Report(new(PIPELINE_STAGE_MARKUP, "Markup"));
                // Copied into a local so that the lambda captures a variable already checked as
                // non-null.
                var markupSnapshot = _markupSnapshotService;
                try
                {
                    timer.Time(
                        "Markup",
                        () => markupSnapshot.ApplySnapshot(job, jobDataCache));
                }
                catch (Exception ex)
                {
                    // Don't let a builder bug tank the pipeline result — the
                    // markup will be stale until the next recalc, but everything
                    // else is fine.
                    _logger.LogError(ex, "Markup snapshot failed.");
                }
            }

            // Only reached when every earlier stage finished without throwing, so a failed run
            // leaves the caches marked dirty.
            foreach (var elevationCache in elevationCaches)
            {
                elevationCache.Model.IsDirty = false;
            }

            // Assemble the completed job report once everything is settled.
            if (_jobReportBuilder is not null)
            {
                try
                {
                    // If Build throws, the assignment never happens and the cache keeps whatever
                    // report it already held.
                    jobDataCache.CompletedJobReport = _jobReportBuilder.Build(job, jobDataCache);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Job report build failed.");
                }
            }
        }
        catch(Exception ex)
        {
            // Stage results assigned before the failure stay on the result, so a caller can see
            // how far the run got.
            result.Exception = ex;
        }

        // Built after the try/catch, so timings for the stages that did run are reported even on
        // failure.
        result.StageReport = timer.Report();

        return result;
    }

    /// <summary>
    /// True when the elevation has the minimum data needed to run metadata, cutlist and glass-cut
    /// generation.
    /// </summary>
    public static bool CanDrawElevation(Elevation elevation) =>
        elevation.Quantity > 0 &&
        elevation.NumberOfPanels > 0 &&
        elevation.OriginalWidth > 0 &&
        elevation.OriginalHeight > 0;


    /// <summary>
    /// Starts metadata generation for every drawable elevation at once, waits for them all, then
    /// returns one result per cache in input order. Failures are reported per elevation instead of
    /// being thrown.
    /// </summary>
    private async Task<ElevationMetadataGenerationResult[]> GenerateMetadataForElevations(Job job, IList<ElevationDataCache> elevationDataCaches)
    {
        MetadataJobSnapshot? jobSnapshot = null;
        // When no elevation is drawable, no snapshot is built and no engine call is made, so the
        // null snapshot is never passed on.
        if (elevationDataCaches.Any(e => CanDrawElevation(e.Model)))
        {
            // Take ONE snapshot from the job and hand it to every per-elevation
            // generation call instead of building a fresh one per elevation.
            var snapshotStopwatch = System.Diagnostics.Stopwatch.StartNew();
            // Materializing the snapshot is a deep copy of the job, so it runs on the thread pool
            // rather than inline on the caller's thread.
            jobSnapshot = await Task.Run(() => MetadataJobSnapshot.CreateFrom(job));
            _logger.LogInformation("Created shared job snapshot for metadata generation in {ElapsedMs} ms.", snapshotStopwatch.ElapsedMilliseconds);
        }

        var tasks = new Task[elevationDataCaches.Count];
        for (var i = 0; i < elevationDataCaches.Count; i++)
        {
            var elevationDataCache = elevationDataCaches[i];
            // Errors are cleared for every elevation, drawable or not, so stale errors from
            // earlier runs do not remain.
            _errorListService.ClearErrorsForElevation(elevationDataCache.ElevationId);

            if (CanDrawElevation(elevationDataCache.Model))
            {
                var framingSystem = job.FramingSystems.FirstOrDefault(fs => fs.Id == elevationDataCache.Model.FrameId);
                tasks[i] = _jobProcessingEngine.GenerateElevationMetadata(elevationDataCache, framingSystem, jobSnapshot);
            }
            else
            {
                // A completed placeholder keeps tasks aligned by index with the caches, so the
                // result loop can pair them up.
                tasks[i] = Task.CompletedTask;
            }
        }

        var allTasks = Task.WhenAll(tasks);
        try
        {
            // Task.WhenAll rethrows only the first failure, so the exception is dropped here and
            // each task's own Exception is read per index below.
            await allTasks;
        }
        catch(Exception)
        {

        }

        var results = new ElevationMetadataGenerationResult[tasks.Length];
        for (var i = 0; i < tasks.Length; i++)
        {
            var task = tasks[i];
            var elevation = elevationDataCaches[i];
            // Uses the same check as the scheduling loop, so the flag is true exactly for the
            // elevations that got an engine call.
            var wasMetadataRequestTriggered = CanDrawElevation(elevation.Model);
            results[i] = new ElevationMetadataGenerationResult(
                elevation.ElevationId,
                elevation.Metadata,
                task.Exception!,
                wasMetadataRequestTriggered);
        }

        return results;
    }
}

/// <summary>
/// Progress payload pairing a stage's threshold constant with the short name that is also used as
/// its timer label.
/// </summary>
public readonly record struct JobProcessingStageProgress(int Stage, string StageName);
