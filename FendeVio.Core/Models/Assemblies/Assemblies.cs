namespace FendeVio.Models.Assemblies;

/// <summary>Root of the assembly types.</summary>
public abstract class Assembly
{
}

/// <summary>An assembly of parts that forms one member of an elevation or a door.</summary>
public abstract class AssemblyBase : Assembly
{
    public string Id { get; set; } = string.Empty;

    public string Name { get; set; } = string.Empty;

    public AssemblyType Type { get; set; }

    /// <summary>Order among the assemblies of one type; 0 is the default.</summary>
    public int Order { get; set; }

    public List<AssemblyPart> AssemblyParts { get; set; } = [];

    /// <summary>Parts added once for each splice of the member.</summary>
    public List<AssemblyPart> SpliceParts { get; set; } = [];

    /// <summary>True for the framing system's own filler types along a door jamb.</summary>
    public static bool IsFramingSystemFiller(AssemblyType type)
        => type is AssemblyType.SubframeJambFlat or AssemblyType.SubframeJambLeft or AssemblyType.SubframeJambRight;
}

public abstract class AssemblyBaseWithProfile : AssemblyBase
{
    /// <summary>Depth of the member.</summary>
    public double Profile { get; set; }
}

public class FramingSystemAssembly : AssemblyBaseWithProfile
{
    /// <summary>Sidelite glass bite on the left, for a filler.</summary>
    public double? DaylightLeft { get; set; }

    public double? DaylightRight { get; set; }

    /// <summary>Parts closing the open ends of a receptor run.</summary>
    public List<AssemblyPart> EndDamParts { get; set; } = [];

    public double PressurePlateGapAtEnds { get; set; }

    public double FaceCoverGapAtEnds { get; set; }

    /// <summary>How far a receptor trims the verticals it takes.</summary>
    public double VerticalTrim { get; set; }
}

public class FillerAssembly : FramingSystemAssembly
{
    /// <summary>True for a filler made for a deep jamb pocket.</summary>
    public bool IsDeep { get; set; }
}

public class DoorFrameAssembly : AssemblyBaseWithProfile
{
}

/// <summary>One part of an assembly and how its quantity and length are worked out.</summary>
public class AssemblyPart
{
    public string Id { get; set; } = string.Empty;

    public string PartNumber { get; set; } = string.Empty;

    public int Quantity { get; set; }

    public AssemblyType AssemblyType { get; set; }

    public MemberType Member { get; set; }

    /// <summary>A fixed cut length, in place of the member's length.</summary>
    public double? ExactLength { get; set; }

    /// <summary>Added to the member's length.</summary>
    public double? LengthAdjustment { get; set; }

    /// <summary>One part for each such distance along the member; 0 for a fixed quantity.</summary>
    public double SpacingPartEveryDistance { get; set; }

    /// <summary>Least distance of a spaced part from the member's ends.</summary>
    public double EdgeMinDistance { get; set; }
}

public enum MemberType
{
    Backmember,
    Pressureplate,
    Facecover
}

public enum AssemblyType
{
    Vertical,
    LeftWallJamb,
    RightWallJamb,
    InteriorAdaptor,
    ExteriorAdaptor,
    DoorHeaderDownFace,
    DoorFrameLeft,
    DoorFrameRight,
    DoorFrameStopLeft,
    DoorFrameStopRight,
    DoorFrameStopTop,
    DoorFrameThreshold,
    RemovableMullion,
    DoorLeafStileLatch,
    DoorLeafStileFlatBolt,
    DoorLeafMeetingStile,
    DoorLeafJambMilledRightHand,
    DoorLeafRailTop,
    DoorLeafRailBottom,
    DoorLeafCutoutSweepVertical,
    SubframeLeft,
    SubframeRight,
    SubframeFlat,
    SubframeJambLeft,
    SubframeJambRight,
    SubframeJambFlat
}
