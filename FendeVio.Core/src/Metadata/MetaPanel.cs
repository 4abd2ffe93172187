using devDept.Eyeshot.Entities;
using Newtonsoft.Json;

namespace FendeVio.Core.Metadata;

/// <summary>One panel of an elevation: the bay between two verticals.</summary>
public partial class MetaPanel
{
    /// <summary>1-based panel number from the left.</summary>
    public int Number { get; set; }

    /// <summary>The panel's horizontal members: the one list that the metalogic names
    /// <see cref="MetaHorizontal"/>.</summary>
    [JsonIgnore]
    public List<MetaHorizontal> Horizontals { get => MetaHorizontal; set => MetaHorizontal = value; }

    /// <summary>The outline of the panel.</summary>
    public Region? Region { get; set; }

    /// <summary>The height of the panel's top.</summary>
    public double TopY { get; set; }

    /// <summary>The height of the top of the bulkhead below the panel; 0 without one.</summary>
    public double BulkheadHeight { get; set; }

    /// <summary>The caulk joint between the bulkhead and the panel's bottom.</summary>
    public double BottomCaulkJoint { get; set; }

    public bool IsRaked { get; set; }

    /// <summary>True when a command set the panel's height.</summary>
    public bool PanelHasHeightCommand { get; set; }

    /// <summary>The entrance standing in this panel, or null.</summary>
    public MetaEntrance? Entrance { get; set; }

    public bool IsPartOfEntrance => Entrance is not null;

    /// <summary>True for the entrance's start panel, which alone generates the entrance's
    /// parts.</summary>
    public bool IsFirstInEntrance => Entrance?.Command.StartPanel == Number;
}
