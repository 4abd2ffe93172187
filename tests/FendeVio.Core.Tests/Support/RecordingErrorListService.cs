using FendeVio.Core.Processing;

namespace FendeVio.Core.Tests;

/// <summary>Keeps the errors reported to it; a distinct error is kept once per elevation, code
/// and distinction.</summary>
public sealed class RecordingErrorListService : IErrorListService
{
    private readonly List<JobError> _errors = [];

    public IReadOnlyList<JobError> JobErrors => _errors;

    public bool TryAddDistinctError(string elevationId, string code, ErrorSeverity severity, string? distinction = null, params object[] data)
    {
        if (ElevationAlreadyContainsThisError(elevationId, code, distinction))
        {
            return false;
        }

        _errors.Add(new JobError
        {
            ElevationId = elevationId,
            Code = code,
            Severity = severity,
            Distinction = distinction,
            Error = string.Format(JobAlertText.Message(code), data),
        });
        return true;
    }

    public bool ElevationAlreadyContainsThisError(string elevationId, string code, string? distinction = null)
        => _errors.Any(e => e.ElevationId == elevationId && e.Code == code && e.Distinction == distinction);

    public void AddElevationErrorWithExtraDistinction(string elevationId, string code, ErrorSeverity severity, string distinction, params object[] data)
        => TryAddDistinctError(elevationId, code, severity, distinction, data);

    public void AddElevationError(string elevationId, string code, ErrorSeverity severity, params object[] data)
        => _errors.Add(new JobError { ElevationId = elevationId, Code = code, Severity = severity });

    public void AddJobError(JobError error) => _errors.Add(error);

    public void AddJobError(string code, ErrorSeverity severity, params object[] data)
        => _errors.Add(new JobError { Code = code, Severity = severity });

    public void EnsureJobError(string code, ErrorSeverity severity, params object[] data)
    {
        if (!_errors.Any(e => e.Code == code))
        {
            AddJobError(code, severity, data);
        }
    }

    public void ClearAllErrors() => _errors.Clear();

    public void ClearErrorsForElevation(string elevationId) => _errors.RemoveAll(e => e.ElevationId == elevationId);

    public void ClearJobError(string code) => RemoveErrorsByCode(code);

    public void RemoveErrorsByCode(string code) => _errors.RemoveAll(e => e.Code == code);

    public bool JobHasErrorsPrompt() => _errors.Count > 0;

    public void ShowPermissionDeniedDialog(string rawApiResponse)
    {
    }
}
