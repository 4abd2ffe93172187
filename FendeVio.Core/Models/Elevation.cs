using FendeVio.Core.Metadata;
using FendeVio.Models.Commands;

namespace FendeVio.Models;

/// <summary>One elevation of a job: its size, framing system and the commands that shape it.</summary>
public class Elevation
{
    public string Id { get; set; } = string.Empty;

    /// <summary>The elevation mark shown to the user.</summary>
    public string Code { get; set; } = string.Empty;

    /// <summary>Id of the framing system; unused for a punch opening.</summary>
    public string FrameId { get; set; } = string.Empty;

    public string? FinishId { get; set; }

    public bool IsPunchOpening { get; set; }

    /// <summary>Set when the elevation must be processed again.</summary>
    public bool IsDirty { get; set; }

    public int Quantity { get; set; }

    public int NumberOfPanels { get; set; }

    public double OriginalWidth { get; set; }

    public double OriginalHeight { get; set; }

    /// <summary>The edges of the elevation that take a caulk joint.</summary>
    public List<CaulkJointLocation> CaulkJoints { get; set; } = [];

    public List<ElevationCommand> Commands { get; set; } = [];

    public ElevationSettings Settings { get; set; } = new();
}

public class ElevationSettings
{
    /// <summary>Cut length precision; 0 or more selects 64th rounding of adaptor cuts.</summary>
    public int Precision { get; set; }
}
