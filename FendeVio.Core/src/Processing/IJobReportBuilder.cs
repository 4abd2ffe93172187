using System.Linq;
using FendeVio.Models;

namespace FendeVio.Core.Processing;

/// <summary>
/// Builds job report payloads from a job and its processing cache.
/// </summary>
public interface IJobReportBuilder
{
    /// <summary>
    /// Reads the cache as well as the job, so processing must run before this for a complete
    /// report.
    /// </summary>
    JobReport Build(Job job, JobDataCache cache);
}
