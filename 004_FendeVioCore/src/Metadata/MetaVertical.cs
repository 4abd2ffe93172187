using FendeVio.Models.Assemblies;

namespace FendeVio.Core.Metadata;

/// <summary>One vertical member of an elevation: a jamb, a mullion or a door jamb.</summary>
public partial class MetaVertical
{
    /// <summary>0-based from the left, so the vertical left of panel n is n - 1.</summary>
    public int VerticalNumber { get; set; }

    public AssemblyBase? Assembly { get; set; }

    /// <summary>The entrance this vertical is a door jamb of.</summary>
    public MetaEntrance? Entrance { get; set; }
}
