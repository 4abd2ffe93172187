using FendeVio.Core;
using FendeVio.Models;

namespace FendeVio.Core.Processing;

/// <summary>
/// Inputs for an in-memory <see cref="JobProcessingPipeline.ProcessAsync"/> run. Purely in-memory:
/// generates metadata, cutlists and glass cuts for each elevation and (by default) runs the
/// optimizer, without touching UI or database state.
/// </summary>
public sealed class JobProcessingRequest
{
    public JobProcessingRequest(Job job, JobDataCache jobDataCache, IReadOnlyList<ElevationDataCache> elevationCaches)
    {
        // All three inputs are required; only the hooks and stage options are optional.
        Job = job ?? throw new ArgumentNullException(nameof(job));
        JobDataCache = jobDataCache ?? throw new ArgumentNullException(nameof(jobDataCache));
        ElevationCaches = elevationCaches ?? throw new ArgumentNullException(nameof(elevationCaches));
    }

    public Job Job { get; }

    public JobDataCache JobDataCache { get; }

    public IReadOnlyList<ElevationDataCache> ElevationCaches { get; }

    /// <summary>
    /// Stage to run from when <see cref="BeginAfterStage"/> is false, or to run
    /// after when it is. Defaults to 0 (run everything).
    /// </summary>
    public int StartAtStage { get; init; } = 0;

    /// <summary>
    /// When true, <see cref="StartAtStage"/> is exclusive: the pipeline skips that stage and
    /// begins at the next one.
    /// </summary>
    public bool BeginAfterStage { get; init; } = false;

    public IProgress<JobProcessingStageProgress>? Progress { get; init; }

    public Action<ElevationMetadataGenerationResult[]>? OnMetadataGenerated { get; init; }

    public Action<IReadOnlyList<ElevationDataCache>>? OnCutListsGenerated { get; init; }

    /// <summary>
    /// Receives the elevation id and whether the broadcast should be skipped.
    /// </summary>
    public Action<string, bool>? OnElevationGlassUpdated { get; init; }

    public Action? OnLaborSummariesUpdated { get; init; }
}
