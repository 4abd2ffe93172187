/*
 * Defines an obsolete contract for running work. It runs or starts a WorkUnit, cancels work and
 * reports IsBusy, and it raises events for completion, cancellation, failure and progress.
 */
using System;

namespace devDept
{
    [Obsolete("ISupportWorkManager is deprecated. Use Workspace.DoWorkAsync(IReadOnlyList<devDept.WorkUnit>) to execute and queue WorkUnit instances asynchronously.")]
    public interface ISupportWorkManager
    {
        event WorkUnit.WorkCompletedEventHandler WorkCompleted;
        event WorkUnit.WorkCancelledEventHandler WorkCancelled;
        event WorkUnit.WorkFailedEventHandler WorkFailed;
        event WorkUnit.ProgressChangedEventHandler ProgressChanged;

        bool IsBusy { get; }

        void DoWork(WorkUnit workUnit);
        void StartWork(WorkUnit workUnit);
        void CancelWork();
    }
}
