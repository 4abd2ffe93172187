namespace FendeVio.Terminal.Ui;

/// <summary>How a system message posted to the terminal is to be taken.</summary>
public enum MessageTier
{
    /// <summary>Something was refused or failed.</summary>
    Error,

    /// <summary>Something worth knowing that is not a failure.</summary>
    Notice,
}
