namespace FendeVio.Core.Metadata;

/// <summary>
/// Receptor role on a joint when <see cref="JointType.Receptor"/> applies.
/// </summary>
public enum ReceptorType
{
    /// <summary>
    /// Only meaningful when the joint type is Receptor.
    /// </summary>
    SillReceptor,

    HeadReceptor,
}
