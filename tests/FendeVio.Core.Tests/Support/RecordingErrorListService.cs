/*
 * An in-memory error list used in place of the real service. Every add builds a JobError whose
 * message and resolution are formatted from the JobAlertText for its code with the given data, and
 * the clear methods remove errors by elevation or by code. Only EnsureJobError and
 * TryAddDistinctError skip duplicates; every other add always appends. There is no locking, so it
 * suits tests that report errors from one thread.
 */
namespace FendeVio.Core.Tests;

/// <summary>Keeps the errors reported to it; a distinct error is kept once.</summary>
public sealed class RecordingErrorListService : IErrorListService
{
    private readonly List<JobError> _errors = [];

    public IReadOnlyList<JobError> JobErrors => _errors;

    /// <summary>
    /// Keeps each elevation id passed to ClearErrorsForElevation, in call order and with repeats,
    /// even when that elevation had no errors.
    /// </summary>
    public List<string> ClearedElevations { get; } = [];

    public void ClearAllErrors() => _errors.Clear();

    public void ClearErrorsForElevation(string elevationId)
    {
        ClearedElevations.Add(elevationId);
        _errors.RemoveAll(e => e.ElevationId == elevationId);
    }

    public void ClearJobError(string code) => _errors.RemoveAll(e => e.Code == code);

    public void EnsureJobError(string code, ErrorSeverity severity, params object[] data)
    {
        // Duplicates here are judged by code alone, across job and elevation errors alike.
        if (!_errors.Any(e => e.Code == code)) AddJobError(code, severity, data);
    }

    public void AddJobError(JobError error) => _errors.Add(error);

    public void AddJobError(string code, ErrorSeverity severity, params object[] data) => Add(null, code, severity, null, data);

    public void AddElevationError(string elevationId, string code, ErrorSeverity severity, params object[] data)
        => Add(elevationId, code, severity, null, data);

    public void RemoveErrorsByCode(string code) => ClearJobError(code);

    public void AddElevationErrorWithExtraDistinction(string elevationId, string code, ErrorSeverity severity, string distinction, params object[] data)
        => Add(elevationId, code, severity, distinction, data);

    public bool TryAddDistinctError(string elevationId, string code, ErrorSeverity severity, string? distinction = null, params object[] data)
    {
        // A duplicate must match elevation, code and distinction; two null distinctions count as
        // equal.
        if (ElevationAlreadyContainsThisError(elevationId, code, distinction)) return false;
        Add(elevationId, code, severity, distinction, data);
        return true;
    }

    public bool JobHasErrorsPrompt() => _errors.Count > 0;

    public bool ElevationAlreadyContainsThisError(string elevationId, string code, string? distinction = null)
        => _errors.Any(e => e.ElevationId == elevationId && e.Code == code && e.Distinction == distinction);

    public void ShowPermissionDeniedDialog(string rawApiResponse)
    {
    }

    /// <summary>
    /// string.Format throws a FormatException when the text has more placeholders than there are
    /// data items.
    /// </summary>
    private void Add(string? elevationId, string code, ErrorSeverity severity, string? distinction, object[] data) => _errors.Add(new JobError
    {
        Code = code,
        Severity = severity,
        ElevationId = elevationId,
        Distinction = distinction,
        Error = string.Format(FendeVio.Core.Processing.JobAlertText.Message(code), data),
        Resolution = string.Format(FendeVio.Core.Processing.JobAlertText.Resolution(code), data),
    });
}
