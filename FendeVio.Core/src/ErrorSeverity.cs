namespace FendeVio.Core;

/// <summary>
/// Severity classification for job and elevation errors.
/// Determines persistence behavior, CES marking step behavior, and UI presentation.
/// </summary>
public enum ErrorSeverity
{
    /// <summary>Lowest severity. Informational. Not persisted. No CES marking step. Triggers orange tile overlay. Hidden after dismiss.</summary>
    Info = 0,

    /// <summary>Medium severity. Persisted (unless filtered). No CES marking step. Triggers data-modification in processing engine (behaviors handle sequencing by severity). Severity icon displayed in highlight color. Pulsing effect while viewing elevation.</summary>
    Warning = 1,

    /// <summary>Highest severity. Persisted. Triggers CES marking step at startup. Triggers data-modification downstream in JPE. Severity icon displayed in highlight color. Pulsing effect while viewing. Hidden after dismiss.</summary>
    Error = 2,

    /// <summary>Error that still participates in downstream data processing behaviors but is not shown to the user while viewing an elevation. Does not trigger CES marking step on its own.</summary>
    Silenced = 3,
}
