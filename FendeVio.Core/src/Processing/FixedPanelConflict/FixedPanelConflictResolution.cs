/*
 * Choices for resolving a fixed panel conflict, including deferring or cancelling.
 */
namespace FendeVio.Core.Processing.FixedPanelConflict;

public enum FixedPanelConflictResolution
{
    MatchDoorFrameToFixedPanels = 0,
    UnfixPanelsForEntrance = 1,
    DealWithLater = 2,
    Cancelled = 3
}
