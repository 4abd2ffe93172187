/*
 * Holds read-only values for one elevation, identified by id and mark: a start and end panel, a
 * door frame width, a fixed panels width and a flag named IsFromMetalogic.
 */
namespace FendeVio.Core.Processing.FixedPanelConflict
{
    public class FixedPanelEntranceConflictEventArgs
    {
        /// <summary>
        /// Each value is set once here; doorFrameWidth comes before fixedPanelsWidth in the
        /// argument order, and isFromMetalogic is false when omitted.
        /// </summary>
        public FixedPanelEntranceConflictEventArgs(string elevationId, string elevationMark, int startPanel, int endPanel, double doorFrameWidth, double fixedPanelsWidth, bool isFromMetalogic = false)
        {
            ElevationId = elevationId;
            ElevationMark = elevationMark;
            StartPanel = startPanel;
            EndPanel = endPanel;
            FixedPanelsWidth = fixedPanelsWidth;
            DoorFrameWidth = doorFrameWidth;
            IsFromMetalogic = isFromMetalogic;
        }

        public string ElevationId { get; }
        public string ElevationMark { get; }
        public int StartPanel { get; }
        public int EndPanel { get; }
        public double DoorFrameWidth { get; }
        public double FixedPanelsWidth { get; }
        public bool IsFromMetalogic { get; }
    }
}
