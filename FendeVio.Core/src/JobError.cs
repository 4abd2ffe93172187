namespace FendeVio.Core;

/// <summary>
/// An alert on a job or one of its elevations. <see cref="Error"/> and <see cref="Resolution"/>
/// hold the texts filled in from the code's templates.
/// </summary>
public class JobError
{
    public const string PartNotInJob = "JOB_001";
    public const string PartNumberMissing = "JOB_002";

    /// <summary>Templates by code; string.Format arguments as the reporting code passes them.</summary>
    public static Dictionary<string, string> ErrorMessages = new()
    {
        { PartNotInJob, "Part {0} used by {1} is not in the job." },
        { PartNumberMissing, "{0} has no part number." },
    };

    public static Dictionary<string, string> ResolutionMessages = new()
    {
        { PartNotInJob, "Add part {0} to the job, or pick another part for {1}." },
        { PartNumberMissing, "Enter a part number for {0}." },
    };

    public string Code { get; set; } = string.Empty;

    public ErrorSeverity Severity { get; set; }

    /// <summary>The elevation the alert belongs to; null for a job-level alert.</summary>
    public string? ElevationId { get; set; }

    /// <summary>Tells apart alerts of one code on one elevation.</summary>
    public string? Distinction { get; set; }

    public string Error { get; set; } = string.Empty;

    public string Resolution { get; set; } = string.Empty;
}
