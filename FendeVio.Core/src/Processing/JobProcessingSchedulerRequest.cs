using FendeVio.Models;

namespace FendeVio.Core.Processing;

/// <summary>
/// Inputs for a pipelined, scheduler-based processing run. Callbacks are dispatched via the
/// supplied SynchronizationContext.
/// </summary>
public sealed class JobProcessingSchedulerRequest
{
    /// <summary>
    /// Job, cache and elevation list must be non-null; the constructor throws ArgumentNullException
    /// otherwise.
    /// </summary>
    public JobProcessingSchedulerRequest(Job job, JobDataCache jobDataCache, IReadOnlyList<ElevationDataCache> elevations)
    {
        Job = job ?? throw new ArgumentNullException(nameof(job));
        JobDataCache = jobDataCache ?? throw new ArgumentNullException(nameof(jobDataCache));
        Elevations = elevations ?? throw new ArgumentNullException(nameof(elevations));
    }

    public Job Job { get; }

    public JobDataCache JobDataCache { get; }

    /// <summary>
    /// Uses the same stage numbering as JobProcessingPipeline, so stage values should come from its
    /// constants.
    /// </summary>
    public IReadOnlyList<ElevationDataCache> Elevations { get; }

    /// <summary>Stage to start at. Pattern matches JobProcessingRequest.StartAtStage.</summary>
    public int StartAtStage { get; init; } = 0;

    /// <summary>When true, run starts at <c>StartAtStage + 1</c> (inclusive otherwise).</summary>
    public bool BeginAfterStage { get; init; } = false;

    /// <summary>
    /// If non-null, the elevation that should be given priority so the user's currently-edited
    /// elevation is processed first.
    /// </summary>
    public string? PriorityElevationId { get; init; }

    /// <summary>SynchronizationContext used for UI callbacks.</summary>
    public SynchronizationContext? UiContext { get; init; }

    /// <summary>Per-elevation hook fired once an elevation's metadata has been generated (UI thread).</summary>
    public Action<ElevationMetadataGenerationResult>? OnMetadataGenerated { get; init; }

    /// <summary>Per-elevation hook fired once an elevation's cutlist has been generated (UI thread).</summary>
    public Action<ElevationDataCache>? OnCutListGenerated { get; init; }

    /// <summary>Per-elevation hook fired once an elevation's glass has been generated (UI thread).</summary>
    public Action<string, bool>? OnGlassUpdated { get; init; }

    /// <summary>Project-wide hook fired once labor summary has been updated (UI thread).</summary>
    public Action? OnLaborUpdated { get; init; }

    /// <summary>Hook fired once a job pass has been committed (UI thread).</summary>
    public Action? OnJobPassCommitted { get; init; }

    /// <summary>Job-pass failure hook (UI thread).</summary>
    public Action<Exception>? OnJobPassFailed { get; init; }

    /// <summary>
    /// Per-elevation completion hook fired once all three of an elevation's stages (metadata,
    /// cutlist, glass) have been applied.
    /// </summary>
    public Action<ElevationMetadataGenerationResult, PartListGenerationResult, GlassCutsGenerationResult>? OnElevationFinished { get; init; }
}
