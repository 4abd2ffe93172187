namespace FendeVio.Core.Processing;

/// <summary>
/// Applies markup snapshots to a job and its cache.
/// </summary>
public interface IMarkupSnapshotService
{
    /// <summary>
    /// The returned flag reports whether a snapshot was applied.
    /// </summary>
    bool ApplySnapshot(FendeVio.Models.Job job, JobDataCache cache);
}
