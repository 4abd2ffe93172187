namespace FendeVio.Core;

/// <summary>
/// Names of operating system environment variables consumed by FendeVio.
/// Each value is truthy when set to yes/on/true/enabled/1 (see <see cref="Processing.Metadata.MetadataProfilerGate.IsTruthyEnvironmentValue"/>).
/// </summary>
public static class EnvironmentVariableNames
{
    /// <summary>Enables metadata profiling (<c>metadata-profile.jsonl</c> under LocalApplicationData\FendeVio\logs). Also enabled when <see cref="Logging"/> is truthy.</summary>
    public const string MetadataProfile = "FENDEVIO_METADATA_PROFILE";

    /// <summary>Distribution / dev feature switch: path picker in Job Upload and Job Editing → Purchasing (Metalogic PDF export).</summary>
    public const string DeveloperToolsEnabled = "WBP_DEV_TOOLS_ENABLED";

    /// <summary>Master switch for extension-backed proprietary UI.</summary>
    public const string ExtensionsEnabled = "WBP_EXTENSIONS_ENABLED";

    /// <summary>Central application logging: File, RAM, Server, or combinations (e.g. File,RAM). Overrides the corresponding user toggles when set.</summary>
    public const string Logging = "FENDEVIO_LOGGING";
}
