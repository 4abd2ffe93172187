using FendeVio.Core.Util;
using FendeVio.Models;

namespace FendeVio.Core.Tests.Util;

public class PartSelectionHelpersTests
{
    [Fact]
    public void Finish_is_the_named_one_and_none_for_a_part_outside_the_job_or_an_unknown_finish()
    {
        var part = new Part { PartNumber = "M-1" };
        var finishes = new Dictionary<string, Finish> { ["F2"] = new() { Id = "F2" } };

        Assert.Equal((part, finishes["F2"]), PartSelectionHelpers.DetermineFinishToUse(part, finishes, "F2"));
        Assert.Null(PartSelectionHelpers.DetermineFinishToUse(null, finishes, "F2").Finish);
        Assert.Null(PartSelectionHelpers.DetermineFinishToUse(part, finishes, "F9").Finish);
    }
}
