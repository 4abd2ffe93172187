using FendeVio.Models.Meta;
using Newtonsoft.Json;

namespace FendeVio.Core.Metadata;

/// <summary>The metalogic members of a panel: what panel-merge commands read and edit.</summary>
public partial class MetaPanel
{
    /// <summary>The panel's place from the left, as merge commands name it: its <see cref="Number"/>.</summary>
    [JsonIgnore]
    public int PanelPosition => Number;

    /// <summary>The mullion type the panel's frame takes, e.g. "FM12".</summary>
    public string FrameType { get; set; } = string.Empty;

    /// <summary>The panel's edges and transoms.</summary>
    public List<MetaHorizontal> MetaHorizontal { get; set; } = [];

    /// <summary>The verticals on the panel's sides and within it.</summary>
    public List<MetaVertical> MetaVertical { get; set; } = [];

    public List<MetaDimension> MetaDimension { get; set; } = [];

    public List<MetaPlace> MetaPlace { get; set; } = [];

    public List<MetaComponent> MetaComponent { get; set; } = [];

    public List<MetaUnit> MetaUnit { get; set; } = [];

    /// <summary>The panel's jambs.</summary>
    public List<MetaJamb> MetaJamb { get; set; } = [];

    /// <summary>The jambs along the panel's head and sill.</summary>
    public List<MetaJamb> MetaJambH { get; set; } = [];

    public MetaWall? MetaWall { get; set; }
}
