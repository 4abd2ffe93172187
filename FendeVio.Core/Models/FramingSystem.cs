using FendeVio.Models.Assemblies;

namespace FendeVio.Models;

/// <summary>A framing system: its assemblies, glazing settings and accessories.</summary>
public class FramingSystem
{
    public string Id { get; set; } = string.Empty;

    /// <summary>Default profile depth of the system's assemblies.</summary>
    public double Profile { get; set; }

    public List<FramingSystemAssembly> Assemblies { get; set; } = [];

    public List<AccessoryList> AccessoryLists { get; set; } = [];

    public List<LinealComponent> LinealComponents { get; set; } = [];

    public bool HasContinuousSill { get; set; }

    public bool HasFaceCovers { get; set; }

    public bool HasPressurePlates { get; set; }

    /// <summary>Extra gasket length, as a fraction of the gasket run.</summary>
    public double GasketAllowance { get; set; }

    public double HorizontalGasketATD { get; set; }

    public double VerticalGasketATD { get; set; }

    public double HorizontalAdaptorATD { get; set; }

    public double VerticalAdatporATD { get; set; }

    /// <summary>The filler along a door's bulkhead when the framing system's rule applies.</summary>
    public FillerAlongBulkheadSettings FillerAlongBulkhead { get; set; }

    public string? Notes { get; set; }

    public DateTime CreatedOn { get; set; }

    public string? CreatedBy { get; set; }

    public DateTime LastModified { get; set; }

    public string? LastModifiedBy { get; set; }
}

/// <summary>Glazing parts and their spacing for one glazing edge.</summary>
public class GlazingOption
{
    public string? SettingBlock { get; set; }

    public string? SettingChair { get; set; }

    public string? InteriorAdaptor { get; set; }

    public string? ExteriorAdaptor { get; set; }

    public string? InteriorGasket { get; set; }

    public string? ExteriorGasket { get; set; }

    public string? Fastener { get; set; }

    public double FastenerSpacing { get; set; }

    public double FastenerDistanceFromEnds { get; set; }
}

public class AccessoryList
{
    public AccessoryType Type { get; set; }

    public List<AccessoryPart> AccessoryParts { get; set; } = [];
}

public class AccessoryPart
{
    public string PartNumber { get; set; } = string.Empty;

    public int Quantity { get; set; }
}

public enum AccessoryType
{
    PerElevation,
    DoorFrame,
    /// <summary>Once for each leaf of an entrance.</summary>
    PerLeaf
}

/// <summary>Parts that run along a component, such as the gaskets or the frame perimeter.</summary>
public class LinealComponent
{
    public LinealComponentType Type { get; set; }

    public List<AssemblyPart> Parts { get; set; } = [];
}

public enum LinealComponentType
{
    Gasket,
    AccessoryList
}

/// <summary>What happens to the filler below a door's bulkhead.</summary>
public enum FillerAlongBulkheadSettings
{
    Keep,
    CloseBack,
    ExtendWithSill,
    Remove
}

/// <summary>Which definition decides the filler along a door's bulkhead.</summary>
public enum BulkheadFillerRuleSource
{
    FramingSystem,
    DoorFrame
}
