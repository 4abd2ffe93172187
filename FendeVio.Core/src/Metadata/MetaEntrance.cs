using FendeVio.Models;
using FendeVio.Models.Commands;

namespace FendeVio.Core.Metadata;

/// <summary>An entrance placed in an elevation.</summary>
public class MetaEntrance
{
    /// <summary>The job's entrance system.</summary>
    public Entrance System { get; set; } = new();

    public DoorFrame DoorFrame => System.DoorFrame;

    public DoorLeaf? DoorLeaf1 => System.DoorLeaf1;

    /// <summary>The command that placed the entrance.</summary>
    public EntranceCommand Command { get; set; } = new();

    /// <summary>The panel the entrance stands in.</summary>
    public int PanelNumber { get; set; }

    public bool IsSubframe { get; set; }

    public MetaVertical? SubframeJambLeft { get; set; }

    public MetaVertical? SubframeJambRight { get; set; }

    /// <summary>The geometry of the door leaves.</summary>
    public MetaDoorLeaf MetaDoorLeaf { get; set; } = new();
}
