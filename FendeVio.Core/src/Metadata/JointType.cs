namespace FendeVio.Core.Metadata;

/// <summary>
/// Discriminates the kind of joint described by <c>ConnectionGeometry</c> in the IL output:
/// <list type="bullet">
///   <item><description><see cref="MemberToMember"/> — interior joint between two framing members (cornerLeg / centerLeg / centerHead).</description></item>
///   <item><description><see cref="Edge"/> — a member end that meets the elevation edge (enders).</description></item>
///   <item><description><see cref="Receptor"/> — sill or head receptor reference.</description></item>
/// </list>
/// </summary>
public enum JointType
{
    /// <summary>
    /// Values are explicit so serialized metadata keeps its meaning if members are reordered.
    /// </summary>
    MemberToMember = 0,

    Edge = 1,

    Receptor = 2,
}
