using System.Threading;
using System.Threading.Tasks;

namespace FendeVio.Core.Processing;

/// <summary>
/// Executes FendeVio procedures using checked-out cache objects.
/// </summary>
public interface IJobProcessingScheduler
{
    /// <summary>
    /// Completing the task means the requested stages and the job pass have run; it is cancelled
    /// when a newer job or CancelAll drops the request.
    /// </summary>
    Task EnqueueAsync(JobProcessingSchedulerRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Cancels every queued and running request, not one job only.
    /// </summary>
    void CancelAll();
}
