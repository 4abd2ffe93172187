using FendeVio.Core.Metadata;

namespace FendeVio.Models.Meta;

/// <summary>The metalogic topology of one window: the panels that metalogic commands edit.</summary>
public class MetaWindow
{
    public List<MetaPanel> MetaPanel { get; set; } = [];
}
