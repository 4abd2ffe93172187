using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace FendeVio.Core.Metadata;

/// <summary>A piece of a member as it is cut.</summary>
public interface IMetaFragment
{
    /// <summary>True for the pieces of a member longer than its stock, which are joined end to end
    /// by splices.</summary>
    bool IsSplicedFragment { get; }
}

/// <summary>The pieces of a member in order along it.</summary>
public class FragmentList<T> : List<T> where T : IMetaFragment
{
    public FragmentList()
    {
    }

    public FragmentList(IEnumerable<T> fragments) : base(fragments)
    {
    }

    /// <summary>
    /// The spliced pieces form one chain, so n spliced pieces take n - 1 splices: 3 give 2, and
    /// none or one give 0.
    /// </summary>
    public int SpliceCount => Math.Max(this.Count(f => f.IsSplicedFragment) - 1, 0);
}

/// <summary>A stretch of a vertical from <see cref="Item1"/>, the lower height, to
/// <see cref="Item2"/>, the upper height.</summary>
public sealed record MullionRun(double Item1, double Item2);

/// <summary>One piece of a vertical member: a back member, pressure plate or face cover piece.</summary>
public class MetaVerticalFragment : IMetaFragment
{
    /// <summary>The corners of the piece's bottom end; two at different heights on a raked
    /// end.</summary>
    public List<Point3D> BottomPoints { get; set; } = [];

    /// <summary>The corners of the piece's top end.</summary>
    public List<Point3D> TopPoints { get; set; } = [];

    /// <summary>The centre line of a piece drawn without end corners (a bent piece), which is
    /// measured along it; null otherwise.</summary>
    public ICurve? Path { get; set; }

    public string BottomMiterAngleText { get; set; } = string.Empty;

    public string TopMiterAngleText { get; set; } = string.Empty;

    public bool IsRaked { get; set; }

    public bool IsSplicedFragment { get; set; }

    /// <summary>The outline of the piece, highlighted with its cut.</summary>
    public Region? Region { get; set; }
}

/// <summary>One piece of a horizontal member, a receptor or a stop.</summary>
public class MetaHorizontalFragment : IMetaFragment
{
    /// <summary>The position of the piece in its run, used in labels.</summary>
    public int FragmentIndex { get; set; }

    public double Length { get; set; }

    public string LeftMiterAngleText { get; set; } = string.Empty;

    public string RightMiterAngleText { get; set; } = string.Empty;

    public bool IsRaked { get; set; }

    public bool IsArched { get; set; }

    public bool IsSplicedFragment { get; set; }

    /// <summary>The outline of the piece, highlighted with its cut.</summary>
    public Region? Region { get; set; }
}
