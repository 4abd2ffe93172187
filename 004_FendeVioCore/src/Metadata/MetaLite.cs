namespace FendeVio.Core.Metadata;

/// <summary>One glazed lite of an elevation.</summary>
public class MetaLite
{
    public string LocationLabel { get; set; } = string.Empty;
}
