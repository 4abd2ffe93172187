/*
 * Declares a per-job cache in which every call is keyed by dataset id and job id. It offers a lock
 * that allows one processing pass at a time, a long generation counter that can be read or bumped,
 * per-elevation artifacts stored under a fingerprint, an overlay looked up by an int token, and a
 * latest record. Getters return nullable results, so callers must handle a miss.
 */
using System.Threading;
using System.Threading.Tasks;

namespace FendeVio.Core.Processing.Cache;

/// <summary>
/// Index second tier: Mongo-backed documents, generation counter, and coalescing.
/// </summary>
public interface IProcessedJobCache
{
    /// <summary>One processing pass at a time per (<paramref name="datasetId"/>, <paramref name="jobId"/>) across all machines using the same Mongo dataset.</summary>
    Task<IProcessedJobLock> AcquireJobLockAsync(string datasetId, string jobId, CancellationToken cancellationToken = default);

    Task<long> GetGenerationAsync(string datasetId, string jobId, CancellationToken cancellationToken = default);

    Task<long> BumpGenerationAsync(string datasetId, string jobId, CancellationToken cancellationToken = default);

    /// <summary>
    /// The fingerprint forms part of the key together with the elevation id; a null result means
    /// nothing is returned for that key.
    /// </summary>
    Task<ProcessedElevationArtifacts?> GetElevationAsync(
        string datasetId,
        string jobId,
        string elevationId,
        string fingerprint,
        CancellationToken cancellationToken = default);

    Task SetElevationAsync(
        string datasetId,
        string jobId,
        string elevationId,
        string fingerprint,
        ProcessedElevationArtifacts artifacts,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The generation is a long but the overlay token is an int, matching
    /// ProcessedJobApplyDto.Token, so a generation used as a token must stay within int range.
    /// </summary>
    Task<ProcessedJobApplyDto?> GetOverlayAsync(string datasetId, string jobId, int token, CancellationToken cancellationToken = default);

    Task SetOverlayAsync(string datasetId, string jobId, ProcessedJobApplyDto overlay, CancellationToken cancellationToken = default);

    Task<ProcessedJobLatest?> GetLatestAsync(string datasetId, string jobId, CancellationToken cancellationToken = default);

    Task SetLatestAsync(string datasetId, string jobId, ProcessedJobLatest latest, CancellationToken cancellationToken = default);
}
