using System.Threading;
using System.Threading.Tasks;

namespace FendeVio.Core.Processing;

/// <summary>
/// Executes FendeVio procedures using checked-out cache objects.
/// </summary>
public interface IJobProcessingScheduler
{
    /// <summary>
    /// Completing the task means the request was queued, not that processing has finished.
    /// </summary>
    Task EnqueueAsync(JobProcessingSchedulerRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Cancels every queued and running request, not one job only.
    /// </summary>
    void CancelAll();
}
