/*
 * Caches the results of processing a job's elevations within one process. ElevationFingerprint
 * hashes the inputs that affect an elevation's output, together with a per-job generation number,
 * and that hash becomes part of the cache key. A changed elevation or a new generation therefore
 * produces a different key, and the older entry is simply no longer found.
 * InMemoryProcessedJobCache stores entries as JSON text under keys built by ProcessedJobCacheKeys,
 * keeps the generation counters, and hands out one async lock per job for mutations.
 * JobProcessingConcurrencyGate caps how many runs are in flight, and the model classes are the
 * serializable shapes that get stored.
 */
using Microsoft.Extensions.Logging;
using MongoDB.Bson;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FendeVio.Core.Metadata;
using FendeVio.Core.Processing.JobAlerts;
using FendeVio.Models;
using FendeVio.Models.Commands;
using FendeVio.Models.Json;

namespace FendeVio.Core.Processing.Cache
{
    #region Fingerprint

    /// <summary>
    /// Turns an elevation's inputs into a fixed-length string for use in cache keys; equal payloads
    /// always produce the same string.
    /// </summary>
    public static class ElevationFingerprint
    {
        /// <summary>
        /// The generation is part of the payload, so bumping a job's generation changes every
        /// fingerprint of that job at once. Parts and inventory come from the whole job, so editing
        /// any part or inventory row changes every elevation's fingerprint. Cut-list and glass-list
        /// modifications only affect the elevation whose id they carry.
        /// </summary>
        public static string Compute(Job job, Elevation elevation, long generation)
        {
            // Null when no framing system has the elevation's FrameId; the null still goes into
            // the payload, and how it is written depends on the JSON settings.
            FramingSystem system = job.FramingSystems.FirstOrDefault(fs => fs.Id == elevation.FrameId);

            // The JSON text depends on the member names, their order and the settings from
            // JsonSettings.CreateJsonSettings, so changing any of these changes every fingerprint
            // and leaves earlier entries unreachable. The finish falls back to the job's FinishId
            // when the elevation has none. Only entrances referenced by an EntranceCommand in this
            // elevation's commands are included.
            string payload = JsonConvert.SerializeObject(new
            {
                generation,
                elevationId = elevation.Id,
                elevation.Quantity,
                elevation.OriginalWidth,
                elevation.OriginalHeight,
                elevation.NumberOfPanels,
                elevation.FrameId,
                elevation.CaulkJoints,
                elevation.IsPunchOpening,
                commands = elevation.Commands,
                framingSystem = system,
                isAluminiumVendor = job.Vendor?.IsMetric ?? false,
                finishId = elevation.FinishId ?? job.FinishId,
                elevation.Settings,
                entrances = job.Entrances
                    .Where(e => elevation.Commands.Any(c => c is EntranceCommand s && s.EntranceId == e.Id))
                    .ToList(),

                parts = job.Parts
                    .Select(p => new { p.PartNumber, p.Handling, p.Length })
                    .ToList(),

                inventory = job.Inventory
                    .Select(i => new { i.PartNumber, i.Length, i.Units })
                    .ToList(),

                cutListModifications = job.CutListModifications
                    .Where(m => m.ElevationId == elevation.Id)
                    .ToList(),

                glassListModifications = job.GlassListModifications
                    .Where(m => m.ElevationId == elevation.Id)
                    .ToList()
            }, JsonSettings.CreateJsonSettings());

            // SHA-256 yields 32 bytes, which Convert.ToHexString writes as 64 upper-case hex
            // characters; lower-casing keeps one key form, e.g. bytes 0xAB, 0x0F start the string
            // as "ab0f".
            return Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(payload))).ToLowerInvariant();
        }
    }

    #endregion

    #region Memory cache implementation

    /// <summary>
    /// Process-local implementation of <see cref="IProcessedJobCache"/>. Entries survive
    /// in-process for the lifetime of the host.
    /// </summary>
    public sealed class InMemoryProcessedJobCache : IProcessedJobCache
    {
        /// <summary>
        /// One single-permit semaphore per job mutate key, created on first use and never removed
        /// here, so all callers for the same dataset and job wait on the same instance.
        /// </summary>
        private readonly ConcurrentDictionary<string, SemaphoreSlim> _locks =
            new ConcurrentDictionary<string, SemaphoreSlim>(StringComparer.Ordinal);

        /// <summary>
        /// Elevation, overlay and latest entries share this one dictionary as JSON text, kept apart
        /// only by their key prefixes.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _values =
            new ConcurrentDictionary<string, string>(StringComparer.Ordinal);

        /// <summary>
        /// Per-job generation counters; the code here only ever creates them at 0 or 1 and
        /// increments them.
        /// </summary>
        private readonly ConcurrentDictionary<string, long> _generations =
            new ConcurrentDictionary<string, long>(StringComparer.Ordinal);

        /// <summary>
        /// If two callers race to create the semaphore, GetOrAdd may run the factory twice, but
        /// only one instance is stored and returned to both, so exclusion still holds. The returned
        /// lock must be disposed to let the next waiter in.
        /// </summary>
        public Task<IProcessedJobLock> AcquireJobLockAsync(string datasetId, string jobId, CancellationToken cancellationToken = default)
        {
            SemaphoreSlim gate = _locks.GetOrAdd(ProcessedJobCacheKeys.MutateLock(datasetId, jobId), _ => new SemaphoreSlim(1, 1));
            return AcquireAsync(gate, cancellationToken);
        }

        /// <summary>
        /// If the token is cancelled while waiting, WaitAsync throws before a lock object exists,
        /// so there is nothing to release.
        /// </summary>
        private static async Task<IProcessedJobLock> AcquireAsync(SemaphoreSlim gate, CancellationToken cancellationToken)
        {
            await gate.WaitAsync(cancellationToken).ConfigureAwait(false);
            return new MemoryLock(gate);
        }

        private sealed class MemoryLock : IProcessedJobLock, IAsyncDisposable
        {
            private readonly SemaphoreSlim _gate;
            /// <summary>
            /// 0 while held, 1 once disposed.
            /// </summary>
            private int _disposed;

            public MemoryLock(SemaphoreSlim gate) => _gate = gate;

            public ValueTask DisposeAsync()
            {
                // Exchange turns a repeated or concurrent DisposeAsync into a no-op. A second
                // Release on a semaphore capped at 1 would otherwise throw SemaphoreFullException,
                // or admit a second holder if another caller had already taken the permit.
                if (Interlocked.Exchange(ref _disposed, 1) == 0)
                    _gate.Release();

                return ValueTask.CompletedTask;
            }
        }

        /// <summary>
        /// Reading an unknown job stores and returns 0, so the first fingerprints for a job use
        /// generation 0.
        /// </summary>
        public Task<long> GetGenerationAsync(string datasetId, string jobId, CancellationToken cancellationToken = default)
            => Task.FromResult(_generations.GetOrAdd(ProcessedJobCacheKeys.Generation(datasetId, jobId), 0L));

        /// <summary>
        /// AddOrUpdate starts a missing counter at 1 and otherwise adds one, so get, bump, bump
        /// returns 0, 1, 2, and a bump on a fresh job also returns 1. The update delegate may rerun
        /// under contention, but each call still advances the stored value by exactly one.
        /// </summary>
        public Task<long> BumpGenerationAsync(string datasetId, string jobId, CancellationToken cancellationToken = default)
            => Task.FromResult(_generations.AddOrUpdate(ProcessedJobCacheKeys.Generation(datasetId, jobId), 1L, (_, current) => current + 1L));

        /// <summary>
        /// Returns null on a miss; because the fingerprint is in the key, an entry written for
        /// older inputs is never returned for new ones.
        /// </summary>
        public Task<ProcessedElevationArtifacts> GetElevationAsync(string datasetId, string jobId, string elevationId, string fingerprint, CancellationToken cancellationToken = default)
            => Task.FromResult(Get<ProcessedElevationArtifacts>(ProcessedJobCacheKeys.Elevation(datasetId, jobId, elevationId, fingerprint)));

        public Task SetElevationAsync(string datasetId, string jobId, string elevationId, string fingerprint, ProcessedElevationArtifacts artifacts, CancellationToken cancellationToken = default)
        {
            TryStore(ProcessedJobCacheKeys.Elevation(datasetId, jobId, elevationId, fingerprint), artifacts);
            return Task.CompletedTask;
        }

        public Task<ProcessedJobApplyDto> GetOverlayAsync(string datasetId, string jobId, int token, CancellationToken cancellationToken = default)
            => Task.FromResult(Get<ProcessedJobApplyDto>(ProcessedJobCacheKeys.Overlay(datasetId, jobId, token)));

        /// <summary>
        /// The overlay's own Token chooses the key, so GetOverlayAsync must be given that same
        /// token to read it back.
        /// </summary>
        public Task SetOverlayAsync(string datasetId, string jobId, ProcessedJobApplyDto overlay, CancellationToken cancellationToken = default)
        {
            TryStore(ProcessedJobCacheKeys.Overlay(datasetId, jobId, overlay.Token), overlay);
            return Task.CompletedTask;
        }

        public Task<ProcessedJobLatest> GetLatestAsync(string datasetId, string jobId, CancellationToken cancellationToken = default)
            => Task.FromResult(Get<ProcessedJobLatest>(ProcessedJobCacheKeys.Latest(datasetId, jobId)));

        /// <summary>
        /// Overwrites any previous latest entry for the job.
        /// </summary>
        public Task SetLatestAsync(string datasetId, string jobId, ProcessedJobLatest latest, CancellationToken cancellationToken = default)
        {
            TryStore(ProcessedJobCacheKeys.Latest(datasetId, jobId), latest);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Stores serialized text rather than the object itself. When serialization throws a
        /// JsonException the write is dropped, and any earlier value under the same key stays in
        /// place.
        /// </summary>
        private void TryStore<T>(string key, T value)
        {
            try { _values[key] = ProcessedJobJson.Serialize(value); }
            catch (JsonException) { /* non-critical cache write; skip unserializable values */ }
        }

        /// <summary>
        /// A miss returns default(T), which is null for the reference types stored here; a hit
        /// deserializes the stored text on every read.
        /// </summary>
        private T Get<T>(string key)
            => _values.TryGetValue(key, out string json) ? ProcessedJobJson.Deserialize<T>(json) : default;
    }

    #endregion

    #region Concurrency gate

    /// <summary>
    /// Process-local concurrency gate capping how many job processing runs may be in flight at
    /// once.
    /// </summary>
    public sealed class JobProcessingConcurrencyGate
    {
        private readonly SemaphoreSlim _gate;

        /// <summary>
        /// Half the logical processors, never fewer than one: 8 processors give 4 permits, and 1
        /// processor gives 0, which is raised to 1.
        /// </summary>
        public JobProcessingConcurrencyGate() : this(Math.Max(1, Environment.ProcessorCount / 2)) { }

        public JobProcessingConcurrencyGate(int permits)
        {
            // Zero or negative permits become 1. The maximum equals the initial count, so
            // releasing more often than acquired throws SemaphoreFullException.
            _gate = new SemaphoreSlim(Math.Max(1, permits), Math.Max(1, permits));
        }

        /// <summary>
        /// Returns false when no permit frees up before the timeout and throws if the token is
        /// cancelled; call Release only after a true result.
        /// </summary>
        public async Task<bool> TryWaitAsync(TimeSpan timeout, CancellationToken cancellationToken = default)
            => await _gate.WaitAsync(timeout, cancellationToken).ConfigureAwait(false);

        public void Release() => _gate.Release();
    }

    #endregion

    #region Ordinary per-job cache models

    /// <summary>
    /// Cache keys shared by the cache implementations, kept in one place so they agree on naming.
    /// </summary>
    public static class ProcessedJobCacheKeys
    {
        public static readonly TimeSpan ElevationTtl = TimeSpan.FromMinutes(30);
        public static readonly TimeSpan OverlayTtl = TimeSpan.FromMinutes(15);
        public static readonly TimeSpan MutateLockTtl = TimeSpan.FromMinutes(10);

        /// <summary>
        /// Elevation keys have their own prefix and end with the fingerprint, e.g.
        /// ("d1","j1","e1","ab0f") gives "wbp:elev:d1:j1:e1:ab0f". A new fingerprint yields a new
        /// key rather than overwriting the old one.
        /// </summary>
        public static string Elevation(string datasetId, string jobId, string elevationId, string fingerprint)
            => $"wbp:elev:{datasetId}:{jobId}:{elevationId}:{fingerprint}";

        /// <summary>
        /// Each token gets its own key, so several overlays of one job can be held at once.
        /// </summary>
        public static string Overlay(string datasetId, string jobId, int token)
            => $"wbp:job:{datasetId}:{jobId}:overlay:{token}";

        public static string Latest(string datasetId, string jobId)
            => $"wbp:job:{datasetId}:{jobId}:latest";

        public static string Generation(string datasetId, string jobId)
            => $"wbp:job:{datasetId}:{jobId}:generation";

        public static string MutateLock(string datasetId, string jobId)
            => $"wbp:job:{datasetId}:{jobId}:mutate";
    }

    /// <summary>
    /// A serializable view of a <see cref="JobError"/> used inside cached artifacts/overlays.
    /// </summary>
    public sealed class ProcessedJobAlert
    {
        /// <summary>
        /// Code, Severity, Message and Resolution default to empty strings, while ElevationId and
        /// Distinction may stay null.
        /// </summary>
        public string Code { get; set; } = "";
        public string ElevationId { get; set; }
        public string Severity { get; set; } = "";
        public string Message { get; set; } = "";
        public string Resolution { get; set; } = "";
        public string Distinction { get; set; }

        /// <summary>
        /// Severity is stored as the enum member's name, and the JobError's Error text becomes
        /// Message.
        /// </summary>
        public static ProcessedJobAlert From(JobError error) => new ProcessedJobAlert
        {
            Code = error.Code,
            Severity = error.Severity.ToString(),
            ElevationId = error.ElevationId,
            Message = error.Error,
            Resolution = error.Resolution,
            Distinction = error.Distinction
        };
    }

    /// <summary>
    /// Per-elevation report values: a small, report-focused subset of
    /// <see cref="ElevationMetadata"/>.
    /// </summary>
    public sealed class ElevationReportSnapshot
    {
        public string ElevationId { get; set; } = "";
        public double RoughOpeningWidth { get; set; }
        public double RoughOpeningHeight { get; set; }
        public double FrameWidth { get; set; }
        public double FrameHeight { get; set; }
        public int PanelCount { get; set; }
        public int LiteCount { get; set; }
        public int JointCount { get; set; }
        public List<string> MetadataErrorCodes { get; set; } = new List<string>();

        public static ElevationReportSnapshot From(ElevationMetadata metadata)
        {
            // Missing metadata yields no snapshot rather than an empty one.
            if (metadata == null) return null;

            // Panel and lite counts fall back to 0 when those lists are null. Repeated error codes
            // are reduced to one each, e.g. FRAME-01, FRAME-01, GLASS-02 become two entries.
            return new ElevationReportSnapshot
            {
                ElevationId = metadata.ElevationId,
                RoughOpeningWidth = metadata.RoughOpeningWidth,
                RoughOpeningHeight = metadata.RoughOpeningHeight,
                FrameWidth = metadata.FrameWidth,
                FrameHeight = metadata.FrameHeight,
                PanelCount = metadata.Panels?.Count ?? 0,
                LiteCount = metadata.Lites?.Count ?? 0,
                JointCount = metadata.JointCount,
                MetadataErrorCodes = metadata.Errors.Select(e => e.Code).Distinct().ToList()
            };
        }
    }

    /// <summary>
    /// The cached, per-elevation half of a processed job, keyed by
    /// <see cref="ElevationFingerprint"/>.
    /// </summary>
    public sealed class ProcessedElevationArtifacts
    {
        public string ElevationId { get; set; } = "";
        public ElevationMetadata Metadata { get; set; }
        public List<CutListItem> UnexpandedCutList { get; set; } = new List<CutListItem>();
        public List<CutListItem> CutList { get; set; } = new List<CutListItem>();
        public List<CutListItem> GeneratedCutListItems { get; set; } = new List<CutListItem>();
        public List<MiscPartListItem> GeneratedMiscPartListItems { get; set; } = new List<MiscPartListItem>();
        public List<GlassCut> GlassCuts { get; set; } = new List<GlassCut>();
        public List<GlassCut> GeneratedGlassCuts { get; set; } = new List<GlassCut>();
        public List<OperableWindowItem> GeneratedOperableWindows { get; set; } = new List<OperableWindowItem>();
        public List<LaborLineItemResult> LaborListItems { get; set; } = new List<LaborLineItemResult>();
        public ElevationLaborSummary LaborSummary { get; set; }
        public List<ProcessedJobAlert> Alerts { get; set; } = new List<ProcessedJobAlert>();
        public ElevationReportSnapshot Report { get; set; }

        /// <summary>
        /// Builds a cache entry from an already-processed <see cref="ElevationDataCache"/> plus the
        /// job-level errors tagged to the same elevation.
        /// </summary>
        public static ProcessedElevationArtifacts FromCache(ElevationDataCache cache, IEnumerable<JobError> jobErrors)
        {
            // ToList gives this entry its own lists, so later changes to the cache's lists don't
            // alter it; Metadata and LaborSummary are assigned as they are. Alerts keep only job
            // errors whose ElevationId equals this one under ordinal comparison, so differently
            // cased ids are left out, and so are errors without an id when this elevation has one.
            string elevationId = cache.ElevationId;
            return new ProcessedElevationArtifacts
            {
                ElevationId = elevationId,
                Metadata = cache.Metadata,
                UnexpandedCutList = cache.UnexpandedCutList.ToList(),
                CutList = cache.CutList.ToList(),
                GeneratedCutListItems = cache.GeneratedCutListItems.ToList(),
                GeneratedMiscPartListItems = cache.GeneratedMiscPartListItems.ToList(),
                GlassCuts = cache.GlassCuts.ToList(),
                GeneratedGlassCuts = cache.GeneratedGlassCuts.ToList(),
                GeneratedOperableWindows = cache.GeneratedOperableWindows.ToList(),
                LaborListItems = cache.LaborListItems.ToList(),
                LaborSummary = cache.LaborSummary,
                Alerts = jobErrors.Where(e => string.Equals(e.ElevationId, elevationId, StringComparison.Ordinal))
                                   .Select(ProcessedJobAlert.From)
                                   .ToList(),
                Report = ElevationReportSnapshot.From(cache.Metadata)
            };
        }
    }

    /// <summary>The latest processed token for a job.</summary>
    public sealed class ProcessedJobLatest
    {
        public int Token { get; set; }
        public string CorrelationId { get; set; } = "";
        public DateTime OccurredAt { get; set; }
    }

    #endregion
}
