using FendeVio.Models.Assemblies;

namespace FendeVio.Core.Metadata;

/// <summary>One horizontal member of a panel.</summary>
public partial class MetaHorizontal
{
    /// <summary>Horizontals that run on together across panels share a group id.</summary>
    public string HorizontalGroupId { get; set; } = string.Empty;

    public AssemblyBase? Assembly { get; set; }

    /// <summary>The row of horizontals the member belongs to, from the bottom.</summary>
    public int RowNumber { get; set; }

    /// <summary>The panel where the group starts; null for a door header of its own.</summary>
    public MetaPanel? StartPanel { get; set; }

    /// <summary>The command that made the member, such as "DoorHeaderHorizontal".</summary>
    public string? ParentCommandId { get; set; }

    /// <summary>True when the member was removed and takes no parts.</summary>
    public bool IsExcluded { get; set; }

    /// <summary>The back member pieces of the whole group, from left to right.</summary>
    public FragmentList<MetaHorizontalFragment> BackMemberFragments { get; set; } = [];
}
