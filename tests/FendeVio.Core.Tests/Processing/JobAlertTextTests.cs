/*
 * Checks the lookup from alert codes to message and resolution templates. The templates take
 * positional string.Format arguments. Unknown codes, including a known code in different case,
 * fall back to "Unknown error code" and an empty resolution.
 */
using FendeVio.Core.Processing;
using FendeVio.Core.Processing.JobAlerts;

namespace FendeVio.Core.Tests.Processing;

public class JobAlertTextTests
{
    [Fact]
    public void Every_code_the_library_reports_has_a_message_and_a_resolution_taking_its_arguments()
    {
        Assert.Equal("Part X1 used by Interior Gasket is not in the job.", string.Format(JobAlertText.Message("JOB_001"), "X1", "Interior Gasket"));
        Assert.Equal("Enter a part number for HeadReceptor.", string.Format(JobAlertText.Resolution("JOB_002"), "HeadReceptor"));
        foreach (var code in new[] { "JOB_001", "JOB_002", "CUT-03", "FRAME-07", "FRAME-08", "FRAME-12", "ENTRANCE-07", "ENTRANCE-08", "ENTRANCE-09", "ENTRANCE-10", JobAlertText.ProcessingQueued })
        {
            Assert.NotEqual("Unknown error code", JobAlertText.Message(code));
            Assert.NotEmpty(JobAlertText.Resolution(code));
        }
        // Assert.Same checks reference equality: the CUT-03 message is the same string instance
        // held in CutGenerationAlert's table.
        Assert.Same(CutGenerationAlert.ErrorMessages[CutGenerationAlert.SplicePartHasNoExactLength], JobAlertText.Message("CUT-03"));
    }

    [Fact]
    public void An_unknown_or_differently_cased_code_falls_back()
    {
        // The lookup is case-sensitive, so lowercase job_001 misses.
        Assert.Equal("Unknown error code", JobAlertText.Message("job_001"));
        Assert.Equal("", JobAlertText.Resolution("NOPE"));
    }
}
