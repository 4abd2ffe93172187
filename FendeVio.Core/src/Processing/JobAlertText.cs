/*
 * Builds merged code-to-text tables for alert messages and resolutions from the per-area alert
 * classes plus a local processing-queued entry. It exposes lookups that fall back to a fixed
 * unknown-code text or an empty string.
 */
using FendeVio.Core.Processing.JobAlerts;
using System;
using System.Collections.Generic;

namespace FendeVio.Core.Processing;

public static class JobAlertText
{
    /// <summary>Reported when the elevation was saved but server-side processing has not finished.</summary>
    public const string ProcessingQueued = "PROC-01";

    /// <summary>
    /// Sources are merged in argument order, so a code defined in a later source overrides an
    /// earlier one. The local entry comes last and wins any clash.
    /// </summary>
    public static readonly Dictionary<string, string> ErrorMessages = Merge(
        JobError.ErrorMessages,
        GlassAlerts.ErrorMessages,
        FrameAlerts.ErrorMessages,
        CommandAlerts.ErrorMessages,
        CutGenerationAlert.ErrorMessages,
        EntranceAlerts.ErrorMessages,
        new()
        {
            [ProcessingQueued] =
                "The elevation was saved, but server-side processing is busy. Call get_job_summary in a moment for alerts such as splice requirements.",
        });

    public static readonly Dictionary<string, string> ResolutionMessages = Merge(
        JobError.ResolutionMessages,
        GlassAlerts.ResolutionMessages,
        FrameAlerts.ResolutionMessages,
        CommandAlerts.ResolutionMessages,
        CutGenerationAlert.ResolutionMessages,
        EntranceAlerts.ResolutionMessages,
        new()
        {
            [ProcessingQueued] =
                "Retry get_job_summary after a short wait. If alerts are still missing, retry the mutation.",
        });

    /// <summary>
    /// An unrecognized code yields "Unknown error code" instead of throwing; a null code still
    /// throws from TryGetValue.
    /// </summary>
    public static string Message(string code) =>
        TryGet(ErrorMessages, code, out var message) ? message : "Unknown error code";

    /// <summary>
    /// Falls back to an empty string rather than a placeholder text.
    /// </summary>
    public static string Resolution(string code) =>
        TryGet(ResolutionMessages, code, out var resolution) ? resolution : "";

    private static bool TryGet(Dictionary<string, string> source, string code, out string value) =>
        source.TryGetValue(code, out value!);

    private static Dictionary<string, string> Merge(params Dictionary<string, string>[] sources)
    {
        // The ordinal comparer makes keys case-sensitive, so "proc-01" does not match "PROC-01".
        var merged = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var source in sources)
        {
            foreach (var (key, value) in source)
            {
                merged[key] = value;
            }
        }

        return merged;
    }
}
