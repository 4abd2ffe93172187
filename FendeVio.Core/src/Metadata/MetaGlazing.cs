using devDept.Geometry;
using FendeVio.Models;

namespace FendeVio.Core.Metadata;

/// <summary>
/// One glazing edge of a lite: its daylight opening edge, its direction round the lite and, when
/// it is glazed with an adaptor, the adaptor's ends. What the edge takes follows from its glazing
/// option and adaptor.
/// </summary>
public class MetaGlazing
{
    public required MetaLite Lite { get; set; }

    public GlazingOption? GlazingOption { get; set; }

    /// <summary>The start of the daylight opening edge.</summary>
    public Point3D DloP1 { get; set; } = new();

    /// <summary>The end of the daylight opening edge.</summary>
    public Point3D DloP2 { get; set; } = new();

    /// <summary>The unit direction from <see cref="DloP1"/> to <see cref="DloP2"/>; the bottom
    /// edge runs towards -X.</summary>
    public Vector3D Direction { get; set; } = new(1, 0, 0);

    /// <summary>The adaptor's ends, allowance included; null without an adaptor.</summary>
    public Point3D? AdapterP1 { get; set; }

    public Point3D? AdapterP2 { get; set; }

    /// <summary>The side of the lite in labels, such as "B" or "L".</summary>
    public string LabelDirection { get; set; } = string.Empty;

    public bool HasGasket => GlazingOption is { InteriorGasket: not null } or { ExteriorGasket: not null };

    public bool HasAdaptor => GlazingOption is not null && AdapterP1 is not null && AdapterP2 is not null;

    public bool HasSettingBlock => GlazingOption?.SettingBlock is not null;

    public bool HasSettingChair => GlazingOption?.SettingChair is not null;
}
