namespace FendeVio.Models;

/// <summary>Decides what happens to the filler along a door's bulkhead.</summary>
public static class BulkheadFillerRule
{
    /// <summary>
    /// The setting of the definition the job's rule source picks, the framing system or the door
    /// frame. When the picked one is missing (a punch opening has no framing system), the other
    /// one decides; with neither, the filler is kept.
    /// </summary>
    public static FillerAlongBulkheadSettings Resolve(BulkheadFillerRuleSource source, FramingSystem? framingSystem, DoorFrame? doorFrame)
        => source == BulkheadFillerRuleSource.DoorFrame
            ? doorFrame?.FillerAlongBulkhead ?? framingSystem?.FillerAlongBulkhead ?? FillerAlongBulkheadSettings.Keep
            : framingSystem?.FillerAlongBulkhead ?? doorFrame?.FillerAlongBulkhead ?? FillerAlongBulkheadSettings.Keep;
}
