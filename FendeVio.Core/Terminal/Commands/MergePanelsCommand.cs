namespace FendeVio.Terminal.Commands;

/// <summary>A terminal command to merge one panel of a window into another.</summary>
public class MergePanelsCommand
{
    /// <summary>Position of the panel that is emptied, as text ("1" for the first panel).</summary>
    public string FromPanel { get; set; } = string.Empty;

    /// <summary>Position of the panel that is kept.</summary>
    public string ToPanel { get; set; } = string.Empty;
}
