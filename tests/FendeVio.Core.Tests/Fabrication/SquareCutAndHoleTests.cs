/*
 * SquareCutAndHoleSelection.Select keeps only bars with square ends. It carries their holes, and
 * their slots and pockets only when asked, and records each bar or feature it leaves out with its
 * label and reason. SquareCutAndHoleFileWriter refuses to write while unmeasured, calls
 * WriteMeasured only when some bar qualifies, and returns the bar count with the skips.
 */
using devDept.Geometry;
using FendeVio.Core.Fabrication;

namespace FendeVio.Core.Tests.Fabrication;

public class SquareCutAndHoleTests
{
    private static readonly Vector3D Up = new(0, 0, 1);
    private static readonly DrillStep Hole = new(new Point3D(10, 0, 0), Up, 6, 3);
    private static readonly SlotStep Slot = new(new Point3D(20, 0, 0), Up, new Vector3D(1, 0, 0), 20, 6, 3);
    private static readonly PocketStep Pocket = new(new Point3D(40, 0, 0), Up, new Vector3D(1, 0, 0), 20, 6, 3);

    private static FabricationProgram Bar(string label, FabricationEndCut end, params FabricationStep[] steps) => new()
    {
        PartNumber = "P-1",
        Label = label,
        End = end,
        Steps = steps,
    };

    [Fact]
    public void Select_leaves_out_mitred_bars_and_unwanted_slots_and_pockets_with_their_reasons()
    {
        var mitred = Bar("m", new FabricationEndCut(FabricationEndKind.Miter, 45), Hole);
        // The index step appears nowhere in the result: not in holes, not in slots, and not among
        // the skips.
        var square = Bar("s", FabricationEndCut.Square, new IndexFaceStep(), Hole, Slot, Pocket);

        var selection = SquareCutAndHoleSelection.Select([mitred, square]);

        var bar = Assert.Single(selection.Bars);
        Assert.Same(square, bar.Program);
        Assert.Same(Hole, Assert.Single(bar.Holes));
        Assert.Empty(bar.Slots);
        // The skips follow input order and then step order. The mitred bar is skipped as a whole
        // with one reason, and its hole is not listed separately.
        Assert.Equal(
            [("m", SquareCutAndHoleSelection.MiterReason), ("s", SquareCutAndHoleSelection.SlotReason), ("s", SquareCutAndHoleSelection.PocketReason)],
            selection.Skipped.Select(s => (s.Label, s.Reason)));
    }

    [Fact]
    public void Select_keeps_slots_and_pockets_when_the_writer_takes_them()
    {
        // With both flags true, slots and pockets are kept, so nothing is skipped.
        var selection = SquareCutAndHoleSelection.Select([Bar("s", FabricationEndCut.Square, Slot, Pocket)], true, true);

        Assert.Empty(selection.Skipped);
        Assert.Same(Slot, Assert.Single(selection.Bars[0].Slots));
        Assert.Same(Pocket, Assert.Single(selection.Bars[0].Pockets));
    }

    [Fact]
    public void Write_refuses_while_unmeasured()
    {
        // An unmeasured writer is also not offered.
        var writer = new RecordingWriter(measured: false);

        Assert.False(writer.IsOffered);
        // It throws even for an empty bar list.
        Assert.Throws<InvalidOperationException>(() => writer.Write("x", [], new FabricationExportContext()));
    }

    [Fact]
    public void Measured_writer_writes_the_selection_and_reports_the_skips()
    {
        var writer = new RecordingWriter(measured: true);

        // With the default selection the slot is skipped, so one bar is written and one skip is
        // reported.
        var result = writer.Write("out.txt", [Bar("s", FabricationEndCut.Square, Hole, Slot)], new FabricationExportContext());

        Assert.Equal("out.txt", writer.WrittenPath);
        Assert.Equal(1, result.BarsWritten);
        Assert.Equal(SquareCutAndHoleSelection.SlotReason, Assert.Single(result.Skipped).Reason);
    }

    [Fact]
    public void Measured_writer_writes_no_file_when_no_bar_qualifies()
    {
        var writer = new RecordingWriter(measured: true);

        // A bevel end is not square either. No bar qualifies, so WriteMeasured is never called and
        // WrittenPath stays null.
        var result = writer.Write("out.txt", [Bar("m", new FabricationEndCut(FabricationEndKind.Bevel, 30))], new FabricationExportContext());

        Assert.Null(writer.WrittenPath);
        Assert.Equal(0, result.BarsWritten);
        Assert.Single(result.Skipped);
    }

    /// <summary>
    /// The constructor argument sets IsMeasured, and WriteMeasured only records the path it was
    /// given.
    /// </summary>
    private sealed class RecordingWriter(bool measured) : SquareCutAndHoleFileWriter
    {
        public string? WrittenPath { get; private set; }
        public override string MachineId => "Fab.Test";
        public override string DisplayName => "Test machine";
        public override string FileDialogFilter => "Text|*.txt";
        public override string DefaultExtension => "txt";
        public override bool IsMeasured => measured;

        protected override void WriteMeasured(string filePath, SquareCutAndHoleSelection.Selection selection, FabricationExportContext context)
            => WrittenPath = filePath;
    }
}
