using devDept.Eyeshot.Entities;
using FendeVio.Models;

namespace FendeVio.Core.Metadata;

/// <summary>
/// The geometry of one elevation worked out from its model: panels, members, lites, glazing
/// edges and receptors, with the alerts found on the way.
/// </summary>
public class ElevationMetadata
{
    public string ElevationId { get; set; } = string.Empty;

    /// <summary>Null for a punch opening.</summary>
    public FramingSystem? FramingSystem { get; set; }

    public bool IsPunchOpening { get; set; }

    public double RoughOpeningWidth { get; set; }

    public double RoughOpeningHeight { get; set; }

    public double FrameWidth { get; set; }

    public double FrameHeight { get; set; }

    public int JointCount { get; set; }

    public List<MetaPanel> Panels { get; set; } = [];

    public List<MetaVertical> Verticals { get; set; } = [];

    public List<MetaLite> Lites { get; set; } = [];

    public MetaReceptor? HeadReceptor { get; set; }

    public MetaReceptor? SillReceptor { get; set; }

    public List<JobError> Errors { get; set; } = [];
}
