using FendeVio.Core.Metadata;

namespace FendeVio.Core.Processing;

/// <summary>The outcome of generating one elevation's metadata.</summary>
public class ElevationMetadataGenerationResult
{
    public ElevationMetadataGenerationResult(string elevationId, ElevationMetadata? metadata, Exception? exception, bool wasMetadataRequestTriggered)
    {
        ElevationId = elevationId;
        Metadata = metadata;
        Exception = exception;
        WasMetadataRequestTriggered = wasMetadataRequestTriggered;
    }

    public string ElevationId { get; }

    public ElevationMetadata? Metadata { get; }

    /// <summary>The failure, or null when generation succeeded or was not asked for.</summary>
    public Exception? Exception { get; }

    /// <summary>False when the elevation could not be drawn, so no metadata was asked for.</summary>
    public bool WasMetadataRequestTriggered { get; }
}

/// <summary>The outcome of generating one elevation's glass cuts.</summary>
public class GlassCutsGenerationResult
{
}

/// <summary>The outcome of generating one elevation's operable windows.</summary>
public class OperableWindowGenerationResult
{
}
