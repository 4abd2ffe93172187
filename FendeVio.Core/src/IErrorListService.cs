/*
 * Declares the job error list: errors go in at job or elevation scope with a code, an
 * ErrorSeverity and format data, come out by code, by elevation or all at once, and are read back
 * through JobErrors. The nullable context is turned off, so the optional distinction parameters
 * are plain string references that default to null.
 */
#nullable disable

using System.Collections.Generic;

namespace FendeVio.Core;

/// <summary>
/// Interface for managing job and elevation errors.
/// </summary>
public interface IErrorListService
{
    IReadOnlyList<JobError> JobErrors { get; }

    void ClearAllErrors();
    void ClearErrorsForElevation(string elevationId);
    void ClearJobError(string code);
    void EnsureJobError(string code, ErrorSeverity severity, params object[] data);
    void AddJobError(JobError error);
    void AddJobError(string code, ErrorSeverity severity, params object[] data);
    void AddElevationError(string elevationId, string code, ErrorSeverity severity, params object[] data);
    void RemoveErrorsByCode(string code);
    void AddElevationErrorWithExtraDistinction(string elevationId, string code, ErrorSeverity severity, string distinction, params object[] data);
    /// <summary>
    /// Unlike the void Add methods, this one returns a bool, so a caller can learn whether the
    /// error went in.
    /// </summary>
    bool TryAddDistinctError(string elevationId, string code, ErrorSeverity severity, string distinction = null, params object[] data);
    bool JobHasErrorsPrompt();
    bool ElevationAlreadyContainsThisError(string elevationId, string code, string distinction = null);
    void ShowPermissionDeniedDialog(string rawApiResponse);
}
