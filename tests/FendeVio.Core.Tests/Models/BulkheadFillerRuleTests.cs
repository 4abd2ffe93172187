/*
 * Checks BulkheadFillerRule.Resolve. It returns the setting from the chosen source (framing system
 * or door frame), falls back to the other source when the chosen one is null, and returns Keep
 * when both are null.
 */
using FendeVio.Models;

namespace FendeVio.Core.Tests.Models;

public class BulkheadFillerRuleTests
{
    [Fact]
    public void Source_picks_the_definition_and_the_other_one_stands_in_when_it_is_missing()
    {
        var framing = new FramingSystem { FillerAlongBulkhead = FillerAlongBulkheadSettings.CloseBack };
        var door = new DoorFrame { FillerAlongBulkhead = FillerAlongBulkheadSettings.Remove };

        Assert.Equal(FillerAlongBulkheadSettings.CloseBack, BulkheadFillerRule.Resolve(BulkheadFillerRuleSource.FramingSystem, framing, door));
        Assert.Equal(FillerAlongBulkheadSettings.Remove, BulkheadFillerRule.Resolve(BulkheadFillerRuleSource.DoorFrame, framing, door));
        // The framing system is chosen but is null, so the door frame's Remove is used.
        Assert.Equal(FillerAlongBulkheadSettings.Remove, BulkheadFillerRule.Resolve(BulkheadFillerRuleSource.FramingSystem, null, door));
        Assert.Equal(FillerAlongBulkheadSettings.CloseBack, BulkheadFillerRule.Resolve(BulkheadFillerRuleSource.DoorFrame, framing, null));
        // With neither source present, the result is Keep.
        Assert.Equal(FillerAlongBulkheadSettings.Keep, BulkheadFillerRule.Resolve(BulkheadFillerRuleSource.DoorFrame, null, null));
    }
}
