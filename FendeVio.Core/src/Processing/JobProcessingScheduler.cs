/*
 * Recalculates a job's elevations and then its job-wide results, letting newer requests cancel and
 * replace older work. EnqueueAsync turns each request into per-elevation slots, each with a
 * generation counter and a pending start point, and into dirty flags for the job pass. Worker
 * loops take elevation ids from a priority channel and a normal channel and run metadata,
 * cut-list, glass and operable stages, checking the generation and session before keeping each
 * stage's output. One job loop, woken through a coalescing channel, runs optimization, labor and
 * markup once no elevation still feeds them, then may build a report. Shared state is guarded by
 * one gate lock, callbacks are posted to the request's UI context, and each waiter completes once
 * its required generations are committed and any job pass it needs has resolved.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using FendeVio.Models;
using FendeVio.Core.Metadata;

namespace FendeVio.Core.Processing;

/// <summary>
/// Elevation-first job processing. A new request for an elevation cancels and supersedes its
/// running pass; a newer job cancels all elevation and job work before any result can be committed.
/// </summary>
public sealed class JobProcessingScheduler : IJobProcessingScheduler
{
    private readonly IJobProcessingEngine _engine;
    private readonly ILogger<JobProcessingScheduler> _logger;
    private readonly IMarkupSnapshotService? _markup;
    private readonly IJobReportBuilder? _jobReportBuilder;
    /// <summary>
    /// Serializes glass-cut and operable-window generation across all workers; metadata and cut
    /// lists run in parallel.
    /// </summary>
    private readonly object _sharedStageLock = new();
    /// <summary>
    /// Guards slots, waiters, dirty flags, session, snapshot, job, cache, the running flag and the
    /// job token source. Hooks and waiter completion run after it is released.
    /// </summary>
    private readonly object _gate = new();
    /// <summary>
    /// One slot per elevation id, created on first enqueue and removed only when CancelAll_NoLock
    /// clears them all.
    /// </summary>
    private readonly Dictionary<string, ElevationSlot> _slots = new();
    private readonly List<PassWaiter> _waiters = new();
    /// <summary>
    /// Elevation ids whose labor summaries the next job pass recomputes; emptied when a pass starts
    /// and refilled if that pass is canceled.
    /// </summary>
    private readonly HashSet<string> _elevationsForLabor = new();
    /// <summary>
    /// Carries elevation ids to workers. The same id may be written more than once; a read whose
    /// slot has no pending work returns without doing anything.
    /// </summary>
    private readonly Channel<string> _priority = Channel.CreateUnbounded<string>(new UnboundedChannelOptions { SingleReader = false, SingleWriter = false });
    private readonly Channel<string> _normal = Channel.CreateUnbounded<string>(new UnboundedChannelOptions { SingleReader = false, SingleWriter = false });
    /// <summary>
    /// Wake tokens for the job loop. The byte value is ignored, and the loop drains every queued
    /// token before one attempt, so a burst of wakes yields a single check.
    /// </summary>
    private readonly Channel<byte> _jobWake = Channel.CreateUnbounded<byte>(new UnboundedChannelOptions { SingleReader = true, SingleWriter = false });
    private readonly CancellationTokenSource _stop = new();
    private readonly int _workerCount;
    /// <summary>
    /// 0 before Start and 1 after; swapped atomically so workers start once.
    /// </summary>
    private int _started;
    /// <summary>
    /// Bumped by CancelAll_NoLock. Any work that captured an older value is discarded when it tries
    /// to report back.
    /// </summary>
    private int _session;
    /// <summary>
    /// Bumped whenever metadata inputs may have changed, so a cached snapshot tagged with an older
    /// revision is rebuilt.
    /// </summary>
    private int _snapshotRevision;
    /// <summary>
    /// Job pass ids start at 1, which leaves 0 free to mean "not assigned to a pass" in
    /// PassWaiter.AssignedPass.
    /// </summary>
    private int _passSerial;
    private (int Revision, MetadataJobSnapshot Snapshot)? _snapshot;
    private Job? _job;
    private JobDataCache? _cache;
    /// <summary>
    /// Dirty flags for the three job-wide stages, set by requests and cleared when a pass takes
    /// them.
    /// </summary>
    private bool _optimizeDirty;
    private bool _laborDirty;
    private bool _markupDirty;
    private bool _jobRunning;
    private CancellationTokenSource? _jobCts;
    /// <summary>
    /// Replaced by every request, so later elevation and job work reports through the callbacks of
    /// the most recent request.
    /// </summary>
    private Hooks _hooks = new();

    /// <summary>
    /// Uses a worker count of 0, which becomes the processor count, and starts the loops at once.
    /// </summary>
    public JobProcessingScheduler(
        IJobProcessingEngine engine,
        ILogger<JobProcessingScheduler> logger,
        IMarkupSnapshotService? markupSnapshotService = null,
        IJobReportBuilder? jobReportBuilder = null)
        : this(engine, logger, markupSnapshotService, 0, true, jobReportBuilder)
    {
    }

    /// <summary>Constructs a scheduler with an explicit worker count. Test use only.</summary>
    public static JobProcessingScheduler CreateForTests(
        IJobProcessingEngine engine,
        ILogger<JobProcessingScheduler> logger,
        int workerCount,
        bool startWorkers,
        IMarkupSnapshotService? markupSnapshotService = null,
        IJobReportBuilder? jobReportBuilder = null)
        => new(engine, logger, markupSnapshotService, workerCount, startWorkers, jobReportBuilder);

    private JobProcessingScheduler(
        IJobProcessingEngine engine,
        ILogger<JobProcessingScheduler> logger,
        IMarkupSnapshotService? markupSnapshotService,
        int workerCount,
        bool startWorkers,
        IJobReportBuilder? jobReportBuilder)
    {
        _engine = engine ?? throw new ArgumentNullException(nameof(engine));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _markup = markupSnapshotService;
        _jobReportBuilder = jobReportBuilder;
        // Non-positive counts fall back to the processor count with a floor of 1; for example 0 on
        // an 8-core machine gives 8 workers, while 2 gives 2.
        _workerCount = workerCount <= 0 ? Math.Max(1, Environment.ProcessorCount) : workerCount;

        if (startWorkers)
            Start();
    }

    /// <summary>Starts elevation workers and the single job orchestrator. Safe to call more than once.</summary>
    public void Start()
    {
        // Only the first caller sees 0 and goes on to start the loops.
        if (Interlocked.Exchange(ref _started, 1) == 1)
            return;

        // Each worker is a long-running task; Unwrap yields the async loop's own task, which is
        // discarded because the loop logs its own failures.
        for (var i = 0; i < _workerCount; i++)
            _ = Task.Factory.StartNew(() => ElevationLoop(_stop.Token), CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default).Unwrap();

        // Exactly one job loop is started, which keeps job passes sequential.
        _ = Task.Factory.StartNew(() => JobLoop(_stop.Token), CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default).Unwrap();
    }

    /// <summary>
    /// Enqueues elevation work and waits until every submitted elevation reaches its target stage.
    /// Canceling the token cancels this wait but does not discard the recalculation.
    /// </summary>
    public Task EnqueueAsync(JobProcessingSchedulerRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw new ArgumentNullException(nameof(request));

        // The waiter is registered under the lock before the caller can observe it, so a worker
        // may already have completed it by the time the token is hooked up.
        var waiter = EnqueueCore(request);
        if (cancellationToken.CanBeCanceled)
        {
            // Canceling only ends the caller's task; the waiter stays in the list until satisfied
            // or cleared, and the later TrySetResult becomes a no-op.
            var registration = cancellationToken.Register(() => waiter.Tcs.TrySetCanceled(cancellationToken));
            // The registration is released once the task finishes in any way, so long-lived tokens
            // do not accumulate callbacks.
            waiter.Tcs.Task.ContinueWith(_ => registration.Dispose(), TaskScheduler.Default);
        }

        return waiter.Tcs.Task;
    }

    /// <summary>Cancels every queued, running, or waiting job-data task.</summary>
    public void CancelAll()
    {
        // Waiters are collected under the lock and canceled only after it is released.
        List<PassWaiter> cancelled;
        lock (_gate)
            cancelled = CancelAll_NoLock();

        CompleteCancelled(cancelled);
    }

    private PassWaiter EnqueueCore(JobProcessingSchedulerRequest request)
    {
        var startStage = request.StartAtStage;
        // BeginAfterStage moves the start one stage past StartAtStage.
        if (request.BeginAfterStage)
            startStage++;

        // Stages after markup have nothing to run and are rejected.
        if (startStage > JobProcessingPipeline.PIPELINE_STAGE_MARKUP)
            throw new ArgumentException($"Invalid target stage '{startStage}'.", nameof(request));

        // Null when the stage lies after operable-window generation; then no elevation is queued
        // and the waiter depends only on the job pass.
        var elevationWork = ElevationWorkForStage(startStage);
        var needsCutList = startStage <= JobProcessingPipeline.PIPELINE_STAGE_OPTIMIZATION;
        var needsGlass = startStage <= JobProcessingPipeline.PIPELINE_STAGE_LABOR;
        // Given the check above, needsOperable holds for every request that reaches here, so each
        // waiter needs a job pass and markup is marked dirty each time.
        var needsOperable = startStage <= JobProcessingPipeline.PIPELINE_STAGE_MARKUP;
        // Full and cut-list work change the inputs to optimization, so such requests cancel a job
        // pass that is already running.
        var supersedesJobPass = elevationWork == PendingWork.Full
            || elevationWork == PendingWork.FromCutList;
        List<PassWaiter> cancelled;
        PassWaiter waiter;

        lock (_gate)
        {
            // A different Job reference cancels all current work and waiters; the same reference
            // only swaps in the new cache.
            cancelled = AdoptJob_NoLock(request.Job, request.JobDataCache);
            _hooks = Hooks.From(request);

            if (elevationWork == PendingWork.Full)
            {
                // Full work may change what the metadata snapshot captures, so the revision moves
                // on and the cached snapshot is dropped.
                _snapshotRevision++;
                _snapshot = null;
            }

            waiter = new PassWaiter { NeedsJobPass = needsCutList || needsGlass || needsOperable };
            foreach (var elevation in request.Elevations)
            {
                if (elevationWork is PendingWork work)
                {
                    // Only the elevation whose id matches PriorityElevationId goes to the priority
                    // channel.
                    var priority = elevation.ElevationId == request.PriorityElevationId;
                    var required = EnqueueSlot_NoLock(elevation.ElevationId, work, priority);
                    // If an elevation appears twice in the request, the generation from its last
                    // occurrence is the one the waiter requires.
                    waiter.RequiredGeneration[elevation.ElevationId] = required;
                }
            }

            if (waiter.NeedsJobPass)
            {
                // The previous completed report may already have left the screen, so the cache
                // must not retain it as a reusable answer while the summary is recalculated.
                request.JobDataCache.CompletedJobReport = null;

                // The flags cascade downward: cut-list changes dirty optimization, labor and
                // markup; glass changes dirty labor and markup.
                if (needsCutList)
                    _optimizeDirty = true;

                if (needsGlass || needsCutList)
                    _laborDirty = true;

                if (needsOperable || needsGlass || needsCutList)
                    _markupDirty = true;

                // Every requested elevation joins the labor set, even when only operable or markup
                // work was asked for.
                foreach (var elevation in request.Elevations)
                    _elevationsForLabor.Add(elevation.ElevationId);

                // The canceled pass restores its flags in RunJobPass, so its work is redone on a
                // later pass.
                if (supersedesJobPass && _jobRunning)
                    _jobCts?.Cancel();

                // The job loop decides on its own whether elevations still block it; this only
                // prompts a check.
                _jobWake.Writer.TryWrite(0);
            }

            _waiters.Add(waiter);
        }

        CompleteCancelled(cancelled);
        return waiter;
    }

    /// <summary>
    /// Returns the generation the waiter must see committed for this elevation, bumping it only
    /// when existing work does not already cover the request.
    /// </summary>
    private int EnqueueSlot_NoLock(string elevationId, PendingWork work, bool priority)
    {
        if (!_slots.TryGetValue(elevationId, out var slot))
        {
            slot = new ElevationSlot { ElevationId = elevationId };
            _slots.Add(elevationId, slot);
        }

        slot.ElevationId = elevationId;
        // Covered work adds no generation. A running slot returns the generation it is running,
        // and the waiter is satisfied once that generation or any later one is committed.
        if (work != PendingWork.Full && Covers(slot, work))
            return slot.Running ? slot.RunningGeneration : slot.Generation;

        // Bumping the generation makes the running pass fail its next StillCurrent or SetPhase
        // check, and canceling its token makes it stop sooner.
        slot.Generation++;
        slot.Cts?.Cancel();
        // Merges with any work already pending, keeping the earlier start point; for example,
        // pending FromGlass plus incoming FromCutList becomes FromCutList.
        slot.Pending = Earlier(slot.Pending, work);
        // Priority sticks until a worker claims the pending work.
        slot.Priority = priority || slot.Priority;

        // A running pass is not doubled: FinishElevation wakes the slot again when it ends.
        if (!slot.Running)
            Wake(elevationId, slot.Priority);
        // Full and cut-list work on any elevation invalidate optimization input, so a running job
        // pass is canceled here as well; the token source is null while no pass runs.
        if (work == PendingWork.Full || work == PendingWork.FromCutList)
            _jobCts?.Cancel();

        return slot.Generation;
    }

    /// <summary>
    /// True when work already pending or running will still reach every stage the incoming request
    /// needs. Full requests never reach here because the caller checks for them first.
    /// </summary>
    private static bool Covers(ElevationSlot slot, PendingWork work)
    {
        // Pending Full work redoes everything. A running Full pass still in Metadata has not yet
        // begun its later stages, so it will see the new inputs too.
        if (slot.Pending == PendingWork.Full
            || (slot.Running && slot.RunningWork == PendingWork.Full && slot.Phase == ElevationPhase.Metadata))
        {
            return true;
        }

        // Pending cut-list work runs on through glass and operable windows.
        if ((work == PendingWork.FromGlass || work == PendingWork.FromOperable)
            && slot.Pending == PendingWork.FromCutList)
        {
            return true;
        }

        // A pass running metadata or cut lists has not reached glass yet. A cut-list request is
        // not covered here, because cut lists already being generated may have used stale input.
        if ((work == PendingWork.FromGlass || work == PendingWork.FromOperable)
            && slot.Running && (slot.Phase == ElevationPhase.Metadata || slot.Phase == ElevationPhase.CutList))
            return true;

        // Operable work is covered by glass work that is pending or running, since the glass stage
        // is followed by the operable stage.
        if (work == PendingWork.FromOperable
            && (slot.Pending == PendingWork.FromGlass
                || (slot.Running && slot.Phase == ElevationPhase.Glass)))
            return true;

        return false;
    }

    /// <summary>
    /// Lower non-zero PendingWork values start earlier. None is replaced outright, because taking
    /// the minimum would keep None and lose the request.
    /// </summary>
    private static PendingWork Earlier(PendingWork current, PendingWork incoming)
        => current == PendingWork.None ? incoming : (PendingWork)Math.Min((int)current, (int)incoming);

    /// <summary>
    /// A failure in one elevation is logged and the worker moves on. Only cancellation of the
    /// stopping token ends the loop.
    /// </summary>
    private async Task ElevationLoop(CancellationToken stopping)
    {
        try
        {
            while (!stopping.IsCancellationRequested)
            {
                var id = await ReadElevationIdAsync(stopping).ConfigureAwait(false);
                if (id == null)
                    return;

                try
                {
                    ProcessElevation(id);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Elevation worker failed for {ElevationId}.", id);
                }
            }
        }
        catch (OperationCanceledException)
        {
            // Pipeline is shutting down.
        }
    }

    /// <summary>
    /// Priority ids are always tried first. When both channels are empty it waits for either, then
    /// loops back so priority is checked again. A canceled wait completes WhenAny, and the loop
    /// condition then returns null.
    /// </summary>
    private async Task<string?> ReadElevationIdAsync(CancellationToken stopping)
    {
        while (!stopping.IsCancellationRequested)
        {
            if (_priority.Reader.TryRead(out var id)) return id;
            if (_normal.Reader.TryRead(out id)) return id;

            var priorityWait = _priority.Reader.WaitToReadAsync(stopping).AsTask();
            var normalWait = _normal.Reader.WaitToReadAsync(stopping).AsTask();
            await Task.WhenAny(priorityWait, normalWait).ConfigureAwait(false);
        }
        return null;
    }

    private void ProcessElevation(string id)
    {
        PendingWork work;
        int generation;
        int session;
        CancellationToken token;
        Job? job;
        JobDataCache? cache;
        Hooks hooks;

        lock (_gate)
        {
            // A duplicate id in a channel, or a slot removed by CancelAll_NoLock, leaves nothing
            // to claim.
            if (!_slots.TryGetValue(id, out var slot) || slot.Pending == PendingWork.None)
                return;

            // Pending work moves to running under the lock, so requests arriving during the run
            // land in Pending and cannot disturb what this pass claimed.
            work = slot.Pending;
            slot.Pending = PendingWork.None;
            slot.Priority = false;
            generation = slot.Generation;
            session = _session;
            slot.Running = true;
            slot.RunningGeneration = generation;
            slot.RunningWork = work;
            slot.Phase = FirstPhase(work);
            // Every run gets a fresh token source, which EnqueueSlot_NoLock cancels when a newer
            // generation arrives.
            slot.Cts?.Dispose();
            slot.Cts = new CancellationTokenSource();
            token = slot.Cts.Token;
            // Job, cache and hooks are captured under the lock so the whole run uses one
            // consistent set even if a new request replaces them.
            job = _job;
            cache = _cache;
            hooks = _hooks;
        }

        if (job == null || cache == null || !cache.Elevations.TryGetValue(id, out var elevationCache))
        {
            // Without a job or elevation cache there is nothing to compute, which counts as
            // done: the generation is committed so its waiters are released.
            FinishElevation(id, generation, session, superseded: false, hooks, null, null, null);
            return;
        }

        ElevationMetadataGenerationResult? metadataResult = null;
        PartListGenerationResult? cutResult = null;
        GlassCutsGenerationResult? glassResult = null;
        var superseded = false;

        try
        {
            // Results are returned through ref parameters so that stages completed before an
            // exception are still reported.
            RunStages(id, elevationCache, job, cache, work, generation, session, token, hooks,
                ref metadataResult, ref cutResult, ref glassResult);
        }
        catch (OperationCanceledException)
        {
            // Cancellation counts as superseded, so nothing is committed and OnElevationFinished
            // is not raised.
            superseded = true;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Elevation {ElevationId} processing failed.", id);
            // Any other failure still commits the generation, so waiters are released; the
            // exception travels in the metadata result.
            metadataResult ??= new ElevationMetadataGenerationResult(id, null, ex, true);
        }

        // A newer request may have arrived after the last stage check, so currency is checked once
        // more before finishing.
        if (!StillCurrent(id, generation, session, token))
            superseded = true;

        FinishElevation(id, generation, session, superseded, hooks, metadataResult, cutResult, glassResult);
    }

    /// <summary>
    /// Runs the stages from the claimed start point onward in fixed order. Each stage starts with
    /// SetPhase and returns quietly once superseded; the caller's final StillCurrent check then
    /// marks the run superseded. Cut-list, glass and operable output is cleared again when found
    /// stale.
    /// </summary>
    private void RunStages(
        string id,
        ElevationDataCache elevationCache,
        Job job,
        JobDataCache cache,
        PendingWork work,
        int generation,
        int session,
        CancellationToken token,
        Hooks hooks,
        ref ElevationMetadataGenerationResult? metadataResult,
        ref PartListGenerationResult? cutResult,
        ref GlassCutsGenerationResult? glassResult)
    {
        if (work == PendingWork.Full)
        {
            if (!SetPhase(id, generation, session, ElevationPhase.Metadata))
                return;

            token.ThrowIfCancellationRequested();
            // Preparation runs even for elevations that cannot be drawn, which then get an empty
            // metadata result.
            _engine.PrepareElevationForMetadata(elevationCache);
            if (JobProcessingPipeline.CanDrawElevation(elevationCache.Model))
            {
                // The snapshot is shared by all workers and rebuilt only when its revision
                // changes.
                var snapshot = GetSnapshot(job);
                if (!StillCurrent(id, generation, session, token))
                    return;

                var frameSystem = job.FramingSystems.FirstOrDefault(fs => fs.Id == elevationCache.Model.FrameId);
                metadataResult = _engine.GenerateElevationMetadataForScheduler(elevationCache, frameSystem!, snapshot, token);
                if (!StillCurrent(id, generation, session, token))
                    return;

                // Metadata is committed only after the currency check, so a superseded run never
                // writes its output.
                if (metadataResult.Metadata != null)
                    _engine.CommitElevationMetadata(elevationCache, metadataResult.Metadata);
            }

            metadataResult ??= new ElevationMetadataGenerationResult(id, null, null, false);
            if (!StillCurrent(id, generation, session, token))
                return;

            // Ref parameters cannot be captured by a lambda, so the result is copied into a local
            // first.
            var metadata = metadataResult;
            Post(hooks, () => hooks.OnMetadataGenerated?.Invoke(metadata));
        }

        if (work == PendingWork.Full || work == PendingWork.FromCutList)
        {
            if (!SetPhase(id, generation, session, ElevationPhase.CutList))
                return;

            token.ThrowIfCancellationRequested();
            // Old cuts are cleared before regeneration so the engine starts from an empty list.
            elevationCache.ClearCutsAndMiscParts();
            var results = _engine.UpdateCutListsForMultipleElevations(new[] { elevationCache }, cache);
            if (!StillCurrent(id, generation, session, token))
            {
                elevationCache.ClearCutsAndMiscParts();
                return;
            }

            cutResult = results.FirstOrDefault();
            Post(hooks, () => hooks.OnCutListGenerated?.Invoke(elevationCache));
        }

        if (work == PendingWork.Full || work == PendingWork.FromCutList || work == PendingWork.FromGlass)
        {
            if (!SetPhase(id, generation, session, ElevationPhase.Glass))
                return;

            token.ThrowIfCancellationRequested();
            elevationCache.ClearGlassCuts();
            GlassCutsGenerationResult[] results;
            // Glass generation receives the shared job cache, so only one worker runs it at a
            // time.
            lock (_sharedStageLock)
            {
                results = _engine.GenerateGlassCutsForElevations(new List<ElevationDataCache> { elevationCache }, cache);
            }

            if (!StillCurrent(id, generation, session, token))
            {
                elevationCache.ClearGlassCuts();
                return;
            }

            glassResult = results.FirstOrDefault();
            // The redraw flag is true only when glass was where this run started.
            var redraw = work == PendingWork.FromGlass;
            Post(hooks, () => hooks.OnGlassUpdated?.Invoke(id, redraw));
        }

        if (work == PendingWork.Full || work == PendingWork.FromCutList || work == PendingWork.FromGlass || work == PendingWork.FromOperable)
        {
            if (!SetPhase(id, generation, session, ElevationPhase.Operable))
                return;

            token.ThrowIfCancellationRequested();
            elevationCache.ClearOperableWindows();
            lock (_sharedStageLock)
            {
                _engine.GenerateOperableWindowsForElevations(new List<ElevationDataCache> { elevationCache }, cache);
            }

            if (!StillCurrent(id, generation, session, token))
            {
                elevationCache.ClearOperableWindows();
                return;
            }
        }
    }

    /// <summary>
    /// Releases the slot, records the generation as committed when it was not superseded, requeues
    /// work that arrived during the run, and completes any waiters that are now satisfied.
    /// </summary>
    private void FinishElevation(
        string id,
        int generation,
        int session,
        bool superseded,
        Hooks hooks,
        ElevationMetadataGenerationResult? metadataResult,
        PartListGenerationResult? cutResult,
        GlassCutsGenerationResult? glassResult)
    {
        var immediateWork = false;
        var immediatePriority = false;
        List<PassWaiter>? ready = null;
        lock (_gate)
        {
            // A session change means CancelAll_NoLock already reset everything and canceled the
            // waiters, so nothing is recorded and no hook fires.
            if (session != _session || !_slots.TryGetValue(id, out var slot))
                return;

            slot.Running = false;
            slot.Phase = ElevationPhase.Idle;
            slot.Cts?.Dispose();
            slot.Cts = null;
            // For example, a run of generation 3 whose slot has since moved to 4 is not committed;
            // waiters needing 3 are released when 4 commits.
            if (!superseded && slot.Generation == generation)
                slot.CommittedGeneration = generation;

            // EnqueueSlot_NoLock does not wake a running slot, so new pending work is requeued
            // here.
            if (slot.Pending != PendingWork.None)
            {
                immediateWork = true;
                immediatePriority = slot.Priority;
            }
            else
                MaybeClean_NoLock(slot);

            ready = DrainCompleted_NoLock();
            // This elevation may have been the last one holding back the job pass.
            if (!AnyElevationBlocksOptimization_NoLock() && (_optimizeDirty || _laborDirty || _markupDirty))
                _jobWake.Writer.TryWrite(0);
        }

        if (immediateWork)
            Wake(id, immediatePriority);

        if (!superseded)
            Post(hooks, () => hooks.OnElevationFinished?.Invoke(metadataResult, cutResult, glassResult));
        CompleteReady(ready);
    }

    /// <summary>
    /// Returns false once the run is stale, which ends RunStages before its next stage.
    /// </summary>
    private bool SetPhase(string id, int generation, int session, ElevationPhase phase)
    {
        var wakeJobLoop = false;
        lock (_gate)
        {
            if (session != _session || !_slots.TryGetValue(id, out var slot) || slot.Generation != generation)
                return false;

            slot.Phase = phase;
            // Moving into a later phase can remove the last block on optimization, so the job
            // loop is woken.
            if (!AnyElevationBlocksOptimization_NoLock() && (_optimizeDirty || _laborDirty || _markupDirty))
                wakeJobLoop = true;
        }

        if (wakeJobLoop)
            _jobWake.Writer.TryWrite(0);

        return true;
    }

    /// <summary>
    /// The token is checked first because a canceled token already settles the answer without
    /// taking the lock.
    /// </summary>
    private bool StillCurrent(string id, int generation, int session, CancellationToken token)
    {
        if (token.IsCancellationRequested)
            return false;

        lock (_gate)
            return session == _session && _slots.TryGetValue(id, out var slot) && slot.Generation == generation;
    }

    /// <summary>
    /// WaitToReadAsync returns false only when the wake channel is completed, and that ends the
    /// loop.
    /// </summary>
    private async Task JobLoop(CancellationToken stopping)
    {
        try
        {
            while (!stopping.IsCancellationRequested)
            {
                if (!_jobWake.Reader.TryRead(out _))
                {
                    if (!await _jobWake.Reader.WaitToReadAsync(stopping).ConfigureAwait(false))
                        return;
                    continue;
                }

                // Extra tokens are drained so that many wakes lead to one pass attempt.
                while (_jobWake.Reader.TryRead(out _)) { }

                // Null when a pass is running, nothing is dirty, or elevations still block.
                // FinishElevation, SetPhase and RunJobPass wake the loop again when that changes.
                var pass = TryBeginJobPass();
                if (pass == null)
                    continue;

                // The pass runs on this loop, so no second pass can start until it returns.
                RunJobPass(pass);
            }
        }
        catch (OperationCanceledException) { }
    }

    private JobPass? TryBeginJobPass()
    {
        lock (_gate)
        {
            // Only one job pass runs at a time. Optimization also waits while any elevation still
            // has metadata or cut lists pending or running, and labor while it has glass.
            if (_jobRunning || _job == null || _cache == null)
                return null;
            if (AnyElevationBlocksOptimization_NoLock())
                return null;
            if (!_optimizeDirty && !_laborDirty && !_markupDirty)
                return null;

            // Stages cascade: optimization implies labor and markup, and labor implies markup. For
            // example, with only _laborDirty set, the pass runs labor and markup but not
            // optimization.
            var pass = new JobPass
            {
                Session = _session,
                Id = ++_passSerial,
                Optimize = _optimizeDirty,
                Labor = _laborDirty || _optimizeDirty,
                Markup = _markupDirty || _laborDirty || _optimizeDirty,
                Job = _job,
                Cache = _cache,
                LaborElevations = _elevationsForLabor.ToList(),
                Hooks = _hooks
            };

            // Flags are cleared at the start, so requests made during the pass set them again for
            // a later pass.
            _optimizeDirty = false;
            _laborDirty = false;
            _markupDirty = false;
            _elevationsForLabor.Clear();
            _jobRunning = true;
            _jobCts?.Dispose();
            // This token is canceled by cut-list-level requests and by CancelAll_NoLock.
            _jobCts = new CancellationTokenSource();
            pass.Token = _jobCts.Token;

            // Only waiters already present are tied to this pass; later ones wait for the next
            // pass.
            foreach (var waiter in _waiters.Where(w => w.NeedsJobPass && w.AssignedPass == 0))
                waiter.AssignedPass = pass.Id;

            return pass;
        }
    }

    /// <summary>
    /// Runs the claimed job stages in order, optionally builds a report, then settles the pass
    /// under the lock: a canceled pass in the current session puts its flags and labor ids back,
    /// while a finished one resolves its waiters.
    /// </summary>
    private void RunJobPass(JobPass pass)
    {
        Exception? error = null;
        var cancelled = false;
        JobReport? builtReport = null;
        var clearBuiltReport = false;
        try
        {
            if (pass.Optimize)
            {
                pass.Token.ThrowIfCancellationRequested();
                _engine.OptimizeAll(pass.Cache, pass.Token);
            }

            if (pass.Labor)
            {
                pass.Token.ThrowIfCancellationRequested();
                var elevations = new List<ElevationDataCache>();
                // Labor ids with no entry in the cache are skipped.
                foreach (var id in pass.LaborElevations)
                    if (pass.Cache.Elevations.TryGetValue(id, out var ec)) elevations.Add(ec);
                // A job with no vendor is treated as non-metric.
                _engine.UpdateElevationLaborSummaries(elevations, pass.Job.LaborConfiguration,
                    pass.Job.Vendor?.IsMetric ?? false, pass.Job.LaborRulesets, pass.Job.FramingSystems);
                Post(pass.Hooks, () => pass.Hooks.OnLaborUpdated?.Invoke());
            }

            // Markup failures are logged and swallowed, so the pass still counts as successful.
            if (pass.Markup && _markup != null)
            {
                pass.Token.ThrowIfCancellationRequested();
                try { _markup.ApplySnapshot(pass.Job, pass.Cache); }
                catch (Exception ex) { _logger.LogError(ex, "Markup snapshot failed."); }
            }
        }
        catch (OperationCanceledException)
        {
            cancelled = true;
        }
        catch (Exception ex)
        {
            error = ex;
            _logger.LogError(ex, "Job processing pass failed.");
        }
        finally
        {
            // A report is built only after a pass that was neither canceled nor failed.
            if (!cancelled && error == null && _jobReportBuilder != null)
            {
                try
                {
                    builtReport = _jobReportBuilder.Build(pass.Job, pass.Cache);
                    // A null report means the cached report is to be cleared.
                    clearBuiltReport = builtReport == null;
                }
                catch (Exception ex)
                {
                    // A failed summary must not invalidate the already-committed project changes.
                    _logger.LogError(ex, "Job report build failed.");
                }
            }

            List<PassWaiter>? ready = null;
            var resolved = false;
            lock (_gate)
            {
                _jobRunning = false;
                _jobCts?.Dispose();
                _jobCts = null;

                // A canceled pass in the current session restores its flags, labor ids and waiter
                // assignments so the next pass does everything over. For example, a canceled
                // optimize pass sets all three flags again.
                if (pass.Session == _session && cancelled)
                {
                    foreach (var id in pass.LaborElevations)
                        _elevationsForLabor.Add(id);
                    foreach (var waiter in _waiters.Where(w => w.AssignedPass == pass.Id))
                        waiter.AssignedPass = 0;
                    if (pass.Optimize) _optimizeDirty = true;
                    if (pass.Labor) _laborDirty = true;
                    if (pass.Markup) _markupDirty = true;
                }
                else if (pass.Session == _session)
                {
                    // Errors also resolve the pass: its waiters are released, and only the hook
                    // differs.
                    resolved = true;
                    foreach (var waiter in _waiters.Where(w => w.AssignedPass == pass.Id))
                        waiter.JobSatisfied = true;

                    // After an error the cached report stays cleared as set at enqueue, and no
                    // elevation is marked clean.
                    if (error == null)
                    {
                        // A report built off to the side can be adopted only when no newer
                        // mutation marked the graph dirty while it was under construction.
                        if (clearBuiltReport)
                            pass.Cache.CompletedJobReport = null;
                        else if (builtReport != null && !_optimizeDirty && !_laborDirty && !_markupDirty)
                            pass.Cache.CompletedJobReport = builtReport;

                        // The job handled requirements included by this generation.
                        foreach (var slot in _slots.Values)
                            MaybeClean_NoLock(slot);
                    }

                    // Waiters may now be satisfied by their job pass as well as their elevations.
                    ready = DrainCompleted_NoLock();
                }

                // Flags may be dirty again from the restore above or from requests during the
                // pass, so the loop is woken if nothing blocks it.
                if (_optimizeDirty || _laborDirty || _markupDirty)
                {
                    if (!AnyElevationBlocksOptimization_NoLock())
                        _jobWake.Writer.TryWrite(0);
                }
            }

            // Superseded sessions and canceled passes raise no job hook.
            if (resolved)
            {
                if (error != null)
                    Post(pass.Hooks, () => pass.Hooks.OnJobPassFailed?.Invoke(error));
                else
                    Post(pass.Hooks, () => pass.Hooks.OnJobPassCommitted?.Invoke());
            }
            CompleteReady(ready);
        }
    }

    /// <summary>
    /// Returns the cached snapshot for the current revision, or builds one outside the lock. For
    /// example, if revision 5 moves to 6 during the build, the result is discarded and the loop
    /// tries again. If another worker stored a snapshot for the same revision first, that one is
    /// returned.
    /// </summary>
    private MetadataJobSnapshot GetSnapshot(Job job)
    {
        while (true)
        {
            int revision;
            lock (_gate)
            {
                revision = _snapshotRevision;
                if (_snapshot is { Revision: var cached, Snapshot: var snapshot } && cached == revision)
                    return snapshot;
            }

            var built = MetadataJobSnapshot.CreateFrom(job);
            lock (_gate)
            {
                if (_snapshotRevision != revision)
                    continue;

                if (_snapshot is { Revision: var cached, Snapshot: var snapshot } && cached == revision)
                    return snapshot;

                _snapshot = (revision, built);
                return built;
            }
        }
    }

    /// <summary>
    /// A Job is matched by reference; a different instance counts as a new job even if its contents
    /// are equal.
    /// </summary>
    private List<PassWaiter> AdoptJob_NoLock(Job job, JobDataCache cache)
    {
        if (ReferenceEquals(_job, job))
        {
            _cache = cache;
            return new();
        }

        var cancelled = CancelAll_NoLock();
        _job = job;
        _cache = cache;
        return cancelled;
    }

    /// <summary>
    /// Bumping the session makes every in-flight elevation run and job pass fail its checks.
    /// Clearing the slots makes their lookups fail too. The returned waiters are canceled by the
    /// caller after the lock is released.
    /// </summary>
    private List<PassWaiter> CancelAll_NoLock()
    {
        _session++;
        _snapshotRevision++;
        _snapshot = null;

        foreach (var slot in _slots.Values)
            slot.Cts?.Cancel();
        _slots.Clear();

        // A running pass keeps _jobRunning set until its own finally block, so no new pass can
        // overlap it.
        _jobCts?.Cancel();
        _jobCts = null;
        _optimizeDirty = false;
        _laborDirty = false;
        _markupDirty = false;
        _elevationsForLabor.Clear();

        var cancelled = _waiters.ToList();
        _waiters.Clear();
        return cancelled;
    }

    /// <summary>
    /// Pending or running metadata and cut-list work holds back every job stage, including markup
    /// alone.
    /// </summary>
    private bool AnyElevationBlocksOptimization_NoLock()
    {
        foreach (var slot in _slots.Values)
        {
            if (slot.Pending == PendingWork.Full || slot.Pending == PendingWork.FromCutList)
                return true;
            if (slot.Running && (slot.Phase == ElevationPhase.Metadata || slot.Phase == ElevationPhase.CutList))
                return true;
            // Glass feeds labor, so a pass that computes labor also waits for pending glass.
            if ((_optimizeDirty || _laborDirty)
                && (slot.Pending == PendingWork.FromGlass || (slot.Running && slot.Phase == ElevationPhase.Glass)))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Clears the model's dirty mark only when the slot is idle, its newest generation is
    /// committed, and no job work is dirty or running. The success path of RunJobPass tries again
    /// for every slot.
    /// </summary>
    private void MaybeClean_NoLock(ElevationSlot slot)
    {
        if (_cache == null || slot.Running || slot.Pending != PendingWork.None)
            return;
        // Generation 0 means nothing was ever enqueued, which would otherwise match the initial
        // committed value of 0.
        if (slot.CommittedGeneration != slot.Generation || slot.Generation == 0)
            return;
        if (_optimizeDirty || _laborDirty || _markupDirty || _jobRunning)
            return;
        if (_cache.Elevations.TryGetValue(slot.ElevationId, out var elevation))
            elevation.Model.IsDirty = false;
    }

    private List<PassWaiter> DrainCompleted_NoLock()
    {
        var ready = new List<PassWaiter>();
        // Iterating backwards keeps RemoveAt from shifting waiters that are not yet checked.
        for (var i = _waiters.Count - 1; i >= 0; i--)
        {
            var waiter = _waiters[i];
            if (IsSatisfied_NoLock(waiter))
            {
                _waiters.RemoveAt(i);
                ready.Add(waiter);
            }
        }
        return ready;
    }

    /// <summary>
    /// For example, a waiter requiring {A: 4} is satisfied once A has committed 4 or later and any
    /// job pass it needs has resolved. A missing slot counts as unsatisfied.
    /// </summary>
    private bool IsSatisfied_NoLock(PassWaiter waiter)
    {
        if (waiter.NeedsJobPass && !waiter.JobSatisfied)
            return false;
        foreach (var required in waiter.RequiredGeneration)
        {
            if (!_slots.TryGetValue(required.Key, out var slot) || slot.CommittedGeneration < required.Value)
                return false;
        }
        return true;
    }

    private static void CompleteReady(List<PassWaiter>? ready)
    {
        if (ready == null)
            return;
        // TrySetResult ignores waiters whose callers already canceled.
        foreach (var waiter in ready)
            waiter.Tcs.TrySetResult(true);
    }

    private static void CompleteCancelled(List<PassWaiter> cancelled)
    {
        foreach (var waiter in cancelled)
            waiter.Tcs.TrySetCanceled();
    }

    private void Wake(string elevationId, bool priority)
        => (priority ? _priority : _normal).Writer.TryWrite(elevationId);

    /// <summary>
    /// Runs inline when there is no UI context or the caller is already on it; otherwise it posts.
    /// Either way, a throwing hook is logged and does not break scheduling.
    /// </summary>
    private void Post(Hooks hooks, Action action)
    {
        var context = hooks.UiContext;
        if (context == null || ReferenceEquals(context, SynchronizationContext.Current))
        {
            InvokeHook(action);
            return;
        }

        context.Post(_ => InvokeHook(action), null);
    }

    private void InvokeHook(Action action)
    {
        try { action(); }
        catch (Exception ex) { _logger.LogError(ex, "Processing hook failed."); }
    }

    /// <summary>
    /// Maps a start stage to the earliest elevation work that covers it. A stage after
    /// operable-window generation needs no elevation work and yields null.
    /// </summary>
    private static PendingWork? ElevationWorkForStage(int stage)
    {
        if (stage <= JobProcessingPipeline.PIPELINE_STAGE_METADATA)
            return PendingWork.Full;
        if (stage <= JobProcessingPipeline.PIPELINE_STAGE_CUTLIST_GENERATION)
            return PendingWork.FromCutList;
        if (stage <= JobProcessingPipeline.PIPELINE_STAGE_GLASSLIST_GENERATION)
            return PendingWork.FromGlass;
        if (stage <= JobProcessingPipeline.PIPELINE_STAGE_OPERABLEWINDOWLIST_GENERATION)
            return PendingWork.FromOperable;
        return null;
    }

    /// <summary>
    /// None falls into the default arm but never gets here, since ProcessElevation returns when
    /// nothing is pending.
    /// </summary>
    private static ElevationPhase FirstPhase(PendingWork work) => work switch
    {
        PendingWork.Full => ElevationPhase.Metadata,
        PendingWork.FromCutList => ElevationPhase.CutList,
        PendingWork.FromGlass => ElevationPhase.Glass,
        _ => ElevationPhase.Operable
    };

    private enum ElevationPhase { Idle, Metadata, CutList, Glass, Operable }
    /// <summary>
    /// The declaration order matters: Earlier treats a lower non-zero value as an earlier start
    /// point.
    /// </summary>
    private enum PendingWork { None, Full, FromCutList, FromGlass, FromOperable }

    /// <summary>
    /// Generation counts accepted requests, RunningGeneration is the one claimed by a worker, and
    /// CommittedGeneration is the last one finished without being superseded.
    /// </summary>
    private sealed class ElevationSlot
    {
        public string ElevationId { get; set; } = "";
        public int Generation;
        public int CommittedGeneration;
        public int RunningGeneration;
        public PendingWork Pending;
        public PendingWork RunningWork;
        public ElevationPhase Phase;
        public bool Running;
        public bool Priority;
        public CancellationTokenSource? Cts;
    }

    private sealed class PassWaiter
    {
        /// <summary>
        /// Continuations run asynchronously, so completing a waiter does not run caller code on a
        /// worker or job loop thread.
        /// </summary>
        public TaskCompletionSource<bool> Tcs { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);
        public Dictionary<string, int> RequiredGeneration { get; } = new();
        public bool NeedsJobPass;
        public bool JobSatisfied;
        /// <summary>
        /// 0 means not yet tied to a job pass; a canceled pass resets this to 0.
        /// </summary>
        public int AssignedPass;
    }

    /// <summary>
    /// Everything a job pass needs, captured under the lock so the pass runs unaffected by requests
    /// that arrive while it is running.
    /// </summary>
    private sealed class JobPass
    {
        public int Session;
        public int Id;
        public bool Optimize;
        public bool Labor;
        public bool Markup;
        public CancellationToken Token;
        public Job Job { get; set; } = null!;
        public JobDataCache Cache { get; set; } = null!;
        public List<string> LaborElevations { get; set; } = new();
        public Hooks Hooks { get; set; } = new();
    }

    /// <summary>
    /// The callbacks and UI context copied from the most recent request.
    /// </summary>
    private sealed class Hooks
    {
        public SynchronizationContext? UiContext;
        public Action<ElevationMetadataGenerationResult>? OnMetadataGenerated;
        public Action<ElevationDataCache>? OnCutListGenerated;
        public Action<string, bool>? OnGlassUpdated;
        public Action? OnLaborUpdated;
        public Action? OnJobPassCommitted;
        public Action<Exception>? OnJobPassFailed;
        public Action<ElevationMetadataGenerationResult?, PartListGenerationResult?, GlassCutsGenerationResult?>? OnElevationFinished;

        public static Hooks From(JobProcessingSchedulerRequest request) => new()
        {
            UiContext = request.UiContext,
            OnMetadataGenerated = request.OnMetadataGenerated,
            OnCutListGenerated = request.OnCutListGenerated,
            OnGlassUpdated = request.OnGlassUpdated,
            OnLaborUpdated = request.OnLaborUpdated,
            OnJobPassCommitted = request.OnJobPassCommitted,
            OnJobPassFailed = request.OnJobPassFailed,
            OnElevationFinished = request.OnElevationFinished
        };
    }
}
