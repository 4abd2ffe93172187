namespace FendeVio.Core.Processing;

/// <summary>
/// Outputs of the in-memory processing pipeline. Each per-stage collection is <see langword="null"/>
/// when its stage was skipped (<see cref="JobProcessingRequest.StartAtStage"/> past that stage);
/// <see cref="Exception"/> is null on success and populated otherwise.
/// </summary>
public sealed class JobProcessingResult
{
    /// <summary>Per-elevation metadata generation outcomes (one entry per cache).</summary>
    public ElevationMetadataGenerationResult[]? MetadataResults { get; internal set; }

    /// <summary>Per-elevation cutlist generation outcomes (one entry per cache).</summary>
    public PartListGenerationResult[]? PartListResults { get; internal set; }

    /// <summary>Per-elevation glass-cuts generation outcomes (one entry per cache).</summary>
    public GlassCutsGenerationResult[]? GlassCutsResults { get; internal set; }
    
    /// <summary>
    /// Per-elevation operable window generation outcomes; null when the run started past that
    /// stage.
    /// </summary>
    public OperableWindowGenerationResult[]? OperableWindowResults { get; internal set; }

    /// <summary>Serialized timing report of the pipeline stages.</summary>
    public string StageReport { get; internal set; } = "";

    /// <summary>First unhandled exception encountered, or null if every requested stage succeeded.</summary>
    public Exception? Exception { get; internal set; }

    /// <summary>Number of elevations the pipeline ran against.</summary>
    public int ElevationCount { get; internal set; }
}
