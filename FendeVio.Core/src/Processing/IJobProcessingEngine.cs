/*
 * Declares the processing steps that run on JobDataCache and ElevationDataCache objects: stock
 * optimization for all parts or a single part number, cut-list updates, elevation metadata, labor
 * summaries, glass cuts and operable windows. Batch methods take several elevation caches along
 * with the job cache and return an array of results for their kind.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using FendeVio.Core.Metadata;
using FendeVio.Models;

namespace FendeVio.Core.Processing;

/// <summary>
/// Public JobProcessingEngine API used by UI startup tasks.
/// </summary>
public interface IJobProcessingEngine
{
    void OptimizeAll(JobDataCache jobDataCache, CancellationToken cancellationToken = default);

    PartListGenerationResult[] UpdateCutListsForMultipleElevations(
        IList<ElevationDataCache> elevationCachesToPopulate,
        JobDataCache jobCacheObject);

    Task GenerateElevationMetadata(
        ElevationDataCache elevationDataCache,
        FramingSystem framingSystem,
        MetadataJobSnapshot jobSnapshot);

    void PrepareElevationForMetadata(ElevationDataCache elevationDataCache);

    /// <summary>
    /// A synchronous, cancellable counterpart of GenerateElevationMetadata that returns a result
    /// object instead of a Task; CommitElevationMetadata then takes an ElevationMetadata together
    /// with the elevation cache.
    /// </summary>
    ElevationMetadataGenerationResult GenerateElevationMetadataForScheduler(
        ElevationDataCache elevationDataCache,
        FramingSystem framingSystem,
        MetadataJobSnapshot jobSnapshot,
        CancellationToken cancellationToken);

    void CommitElevationMetadata(
        ElevationDataCache elevationDataCache,
        ElevationMetadata metadata);

    /// <summary>
    /// jobLaborConfigurations and framingSystems default to null, so callers may leave them out.
    /// </summary>
    void UpdateElevationLaborSummaries(
        IEnumerable<ElevationDataCache> cachesToPopulate,
        LaborSettings jobLaborConfig,
        bool isMetric,
        IList<LaborRuleset> jobLaborConfigurations = null,
        IEnumerable<FramingSystem> framingSystems = null);

    void OptimizePart(string partNumber, JobDataCache jobDataCache);

    GlassCutsGenerationResult[] GenerateGlassCutsForElevations(
        List<ElevationDataCache> elevationCaches,
        JobDataCache jobDataCache);

    OperableWindowGenerationResult[] GenerateOperableWindowsForElevations(
        List<ElevationDataCache> elevationCaches,
        JobDataCache jobDataCache);
}
