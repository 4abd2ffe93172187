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

    /// <summary>The number of joints; it counts <see cref="Joints"/>.</summary>
    public int JointCount => Joints.Count;

    /// <summary>Where members meet each other, the elevation edge or a receptor.</summary>
    public List<MetaJoint> Joints { get; set; } = [];

    /// <summary>The outline of the whole elevation; null when it was not drawn.</summary>
    public Region? ElevationRegion { get; set; }

    public List<MetaPanel> Panels { get; set; } = [];

    public List<MetaVertical> Verticals { get; set; } = [];

    public List<MetaLite> Lites { get; set; } = [];

    /// <summary>The glazing edges of every lite, each with its glazing option and adaptor.</summary>
    public List<MetaGlazing> Adaptors { get; set; } = [];

    /// <summary>The horizontal rows from the bottom, each with its pressure plate and face cover
    /// runs.</summary>
    public List<MetaHorizontalRow> HorizontalRows { get; set; } = [];

    public MetaReceptor? HeadReceptor { get; set; }

    public MetaReceptor? SillReceptor { get; set; }

    public List<JobError> Errors { get; set; } = [];
}
