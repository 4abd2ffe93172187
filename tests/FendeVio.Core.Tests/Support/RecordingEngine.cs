/*
 * Test doubles that stand in for the processing engine and for the markup and report services.
 * RecordingEngine writes each call into a locked list as a stage name, optionally followed by ":"
 * and the elevation id, so tests can assert the order of stages even when calls come from several
 * threads. Its DuringMetadata and DuringGlass hooks run inside those stages, so a test can hold
 * one stage open while it checks what else runs. The results it returns are empty shells that fill
 * in only the elevation id where a type asks for one, and RecordingJobServices only counts its
 * calls.
 */
using FendeVio.Core.Metadata;
using FendeVio.Core.Processing;
using FendeVio.Models;

namespace FendeVio.Core.Tests;

/// <summary>An engine that records each call as "stage" or "stage:elevationId".</summary>
public sealed class RecordingEngine : IJobProcessingEngine
{
    /// <summary>
    /// Guarded by a lock on the list itself, which both Record and Calls take.
    /// </summary>
    private readonly List<string> _calls = [];

    /// <summary>
    /// Returns a copy made under the lock, so a test can enumerate it while other threads keep
    /// recording.
    /// </summary>
    public List<string> Calls { get { lock (_calls) return _calls.ToList(); } }

    /// <summary>
    /// Filled only by GenerateElevationMetadata, under a lock on this list; the scheduler path adds
    /// nothing here.
    /// </summary>
    public List<MetadataJobSnapshot?> Snapshots { get; } = [];

    /// <summary>Runs inside each scheduler metadata generation, e.g. to hold it.</summary>
    public Action<ElevationDataCache>? DuringMetadata { get; set; }

    /// <summary>Runs inside each glass generation, e.g. to hold it.</summary>
    public Action<ElevationDataCache>? DuringGlass { get; set; }

    private void Record(string call) { lock (_calls) _calls.Add(call); }

    public void OptimizeAll(JobDataCache jobDataCache, CancellationToken cancellationToken = default) => Record("optimize");

    public PartListGenerationResult[] UpdateCutListsForMultipleElevations(IList<ElevationDataCache> elevationCachesToPopulate, JobDataCache jobCacheObject)
    {
        foreach (var cache in elevationCachesToPopulate) Record("cutlist:" + cache.ElevationId);
        return elevationCachesToPopulate.Select(c => new PartListGenerationResult(c.ElevationId, [], [], [])).ToArray();
    }

    public Task GenerateElevationMetadata(ElevationDataCache elevationDataCache, FramingSystem framingSystem, MetadataJobSnapshot jobSnapshot)
    {
        Record("metadata:" + elevationDataCache.ElevationId);
        lock (Snapshots) Snapshots.Add(jobSnapshot);
        // This path stores the metadata on the cache itself, while the scheduler path leaves that
        // to CommitElevationMetadata.
        elevationDataCache.Metadata = new ElevationMetadata { ElevationId = elevationDataCache.ElevationId };
        return Task.CompletedTask;
    }

    public void PrepareElevationForMetadata(ElevationDataCache elevationDataCache) => Record("prepare:" + elevationDataCache.ElevationId);

    public ElevationMetadataGenerationResult GenerateElevationMetadataForScheduler(ElevationDataCache elevationDataCache, FramingSystem framingSystem, MetadataJobSnapshot jobSnapshot, CancellationToken cancellationToken)
    {
        // Records the same "metadata:" entry as GenerateElevationMetadata, so the call list cannot
        // tell the two paths apart. The hook runs after recording, so a held stage is already
        // visible in Calls, and the cache is left unchanged.
        Record("metadata:" + elevationDataCache.ElevationId);
        DuringMetadata?.Invoke(elevationDataCache);
        return new(elevationDataCache.ElevationId, new ElevationMetadata { ElevationId = elevationDataCache.ElevationId }, null, true);
    }

    public void CommitElevationMetadata(ElevationDataCache elevationDataCache, ElevationMetadata metadata)
    {
        Record("commit:" + elevationDataCache.ElevationId);
        elevationDataCache.Metadata = metadata;
    }

    public void UpdateElevationLaborSummaries(IEnumerable<ElevationDataCache> cachesToPopulate, LaborSettings jobLaborConfig, bool isMetric, IList<LaborRuleset> jobLaborConfigurations = null!, IEnumerable<FramingSystem> framingSystems = null!)
        => Record("labor");

    public void OptimizePart(string partNumber, JobDataCache jobDataCache) => Record("optimize:" + partNumber);

    public GlassCutsGenerationResult[] GenerateGlassCutsForElevations(List<ElevationDataCache> elevationCaches, JobDataCache jobDataCache)
    {
        // Each cache is recorded before its hook runs, so a hook that blocks leaves the later
        // elevations unrecorded until it returns.
        foreach (var cache in elevationCaches) { Record("glass:" + cache.ElevationId); DuringGlass?.Invoke(cache); }
        return elevationCaches.Select(_ => new GlassCutsGenerationResult()).ToArray();
    }

    public OperableWindowGenerationResult[] GenerateOperableWindowsForElevations(List<ElevationDataCache> elevationCaches, JobDataCache jobDataCache)
    {
        foreach (var cache in elevationCaches) Record("operable:" + cache.ElevationId);
        return elevationCaches.Select(_ => new OperableWindowGenerationResult()).ToArray();
    }
}

/// <summary>Markup and report services that count their calls; markup may be told to throw.</summary>
public sealed class RecordingJobServices(bool markupThrows = false) : IMarkupSnapshotService, IJobReportBuilder
{
    /// <summary>
    /// These are public fields rather than properties so that Interlocked.Increment can take them
    /// by ref when calls arrive on several threads.
    /// </summary>
    public int MarkupCalls;
    public int ReportCalls;

    public bool ApplySnapshot(Job job, JobDataCache cache)
    {
        Interlocked.Increment(ref MarkupCalls);
        // The call is counted before any throw, so a failing markup still shows in MarkupCalls.
        return markupThrows ? throw new InvalidOperationException("markup") : true;
    }

    public JobReport Build(Job job, JobDataCache cache)
    {
        Interlocked.Increment(ref ReportCalls);
        return new JobReport();
    }
}
