using System.Threading.Tasks;

namespace FendeVio.Core.Processing;

/// <summary>
/// UI-agnostic orchestration used by startup work.
/// </summary>
public interface IJobProcessingPipeline
{
    /// <summary>
    /// Callers await the result; any UI work is left to the caller.
    /// </summary>
    Task<JobProcessingResult> ProcessAsync(JobProcessingRequest request);
}
