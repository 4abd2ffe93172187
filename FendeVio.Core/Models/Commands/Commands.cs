using FendeVio.Models.Assemblies;

namespace FendeVio.Models.Commands;

/// <summary>A command that shapes an elevation.</summary>
public abstract class ElevationCommand
{
}

/// <summary>Places an entrance over a run of panels.</summary>
public class EntranceCommand : ElevationCommand
{
    public string EntranceId { get; set; } = string.Empty;

    public int StartPanel { get; set; }

    public int EndPanel { get; set; }
}

/// <summary>Picks another framing-system assembly for one slot of the elevation.</summary>
public class UpdateAssemblyCommand : ElevationCommand
{
    public string AssemblyId { get; set; } = string.Empty;

    public AssemblyType Type { get; set; }

    /// <summary>The panel column the pick applies to.</summary>
    public int MetaColumnNumber { get; set; }
}
