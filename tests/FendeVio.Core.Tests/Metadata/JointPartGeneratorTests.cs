/*
 * Checks that joints add their listed parts as counted misc parts, multiplied by the joint part
 * quantity and the elevation's copies and named "<type> Joint". Joints give no cuts, and an
 * optimized part on a joint is reported as an error.
 */
using FendeVio.Core.Metadata;
using static FendeVio.Core.Tests.SmallElevation;

namespace FendeVio.Core.Tests.Metadata;

public class JointPartGeneratorTests
{
    [Fact]
    public void Joints_add_their_counted_parts_for_each_copy_named_after_the_joint_and_no_cuts()
    {
        var elevation = Empty();
        elevation.AddParts(Counted("CL-1"), Counted("EN-1"), Counted("RC-1"), Optimized("M-1"));
        elevation.Metadata.Joints =
        [
            new() { Type = JointType.MemberToMember, Parts = [Member("CL-1", 2)] },
            new() { Type = JointType.Edge, Parts = [Member("EN-1")] },
            new() { Type = JointType.Receptor, ReceptorType = ReceptorType.HeadReceptor, Parts = [Member("RC-1"), Member("M-1")] },
        ];

        // Generate runs the whole pipeline on the small elevation and returns the cut list and the
        // misc parts.
        var (cuts, misc) = elevation.Generate();

        Assert.Empty(cuts);
        // CL-1 has a quantity of 2 on its joint and comes back as 4, so each joint part is taken
        // once per copy, and there are two copies. A receptor joint is named after its
        // ReceptorType.
        Assert.Equal([("CL-1", "Member Joint", 4d), ("EN-1", "Edge Joint", 2), ("RC-1", "HeadReceptor Joint", 2)],
            misc.Select(p => (p.PartNumber, p.Component, p.Quantity)));
        // The optimized M-1 on the receptor joint gives no part; it raises a single FRAME-08 error
        // instead.
        Assert.Equal(("FRAME-08", "HeadReceptor Joint"), (Assert.Single(elevation.Errors.JobErrors).Code, elevation.Errors.JobErrors[0].Distinction));
    }
}
