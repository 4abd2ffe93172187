using FendeVio.Models.Assemblies;

namespace FendeVio.Core.Metadata;

/// <summary>Where members meet: two framing members, a member end and the elevation edge, or a
/// member and a receptor; with the parts the joint takes.</summary>
public class MetaJoint
{
    public JointType Type { get; set; }

    /// <summary>The receptor of a <see cref="JointType.Receptor"/> joint; not read for the other
    /// types.</summary>
    public ReceptorType? ReceptorType { get; set; }

    /// <summary>The hardware one such joint takes (clips, shear blocks, enders), each counted.</summary>
    public List<AssemblyPart> Parts { get; set; } = [];
}
