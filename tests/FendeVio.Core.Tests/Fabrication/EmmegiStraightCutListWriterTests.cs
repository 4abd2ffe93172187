/*
 * Checks the straight cut-list text. A C job record comes first, then an S record for each part
 * number with its finish name and assembly type, then a P record for each piece with label,
 * quantity, length in millimetres and two 90° end angles. Lines end in CRLF, and Build filters out
 * cuts that cannot be written.
 */
using FendeVio.Core.Fabrication;
using FendeVio.Core.Processing;
using FendeVio.Models;
using FendeVio.Models.Assemblies;

namespace FendeVio.Core.Tests.Fabrication;

public class EmmegiStraightCutListWriterTests
{
    private static CutListItem Cut(string partNumber, string label, double length, int quantity = 1, CutListItemState state = CutListItemState.Generated) =>
        new(partNumber, "el-1", label)
        {
            Length = length,
            Quantity = quantity,
            State = state,
            AssemblyType = AssemblyType.Vertical,
            Finish = new Finish { Name = "Clear" },
        };

    [Fact]
    public void Write_puts_a_job_record_one_profile_record_a_key_and_a_piece_record_a_cut_in_millimetres_without_a_bom()
    {
        var path = Path.Combine(Path.GetTempPath(), "fv-ustd-" + Guid.NewGuid().ToString("N"), "cuts.txt");
        // Lengths are scaled by 25.4: 120 → 3048.0, 60 → 1524.0, 10 → 254.0 and 12.5 → 317.5. The
        // second "v1" cut is written as "v1-2", and the unlabelled cut takes its part number as
        // its label.
        var cuts = new[]
        {
            Cut("A100", "v1", 120, quantity: 2),
            Cut("A100", "v1", 60),
            Cut("A100", "", 10),
            Cut("B200", "h1", 12.5),
        };

        var result = EmmegiStraightCutListWriter.Write(path, cuts, new EmmegiStraightCutListWriter.Options { ProjectName = "Tower;A" });

        var bytes = File.ReadAllBytes(path);
        // The first byte is the job record's 'C', so no byte order mark comes before it.
        Assert.Equal((byte)'C', bytes[0]);
        // The semicolon in "Tower;A" is the field separator, so it comes out as a space.
        Assert.Equal(
            "C;Tower A;;\r\n" +
            "S;WBP;A100;Clear;Vertical;;\r\n" +
            "P;v1;2;3048.0;90.0;90.0\r\n" +
            "P;v1-2;1;1524.0;90.0;90.0\r\n" +
            "P;A100;1;254.0;90.0;90.0\r\n" +
            "S;WBP;B200;Clear;Vertical;;\r\n" +
            "P;h1;1;317.5;90.0;90.0\r\n",
            File.ReadAllText(path));
        // Four records are written, so PiecesWritten is 4, not the quantity total of 5.
        Assert.Equal(4, result.PiecesWritten);
        Directory.Delete(Path.GetDirectoryName(path)!, true);
    }

    [Fact]
    public void Removed_empty_and_zero_length_cuts_are_left_out_and_raked_cuts_are_reported()
    {
        var raked = Cut("A100", "r1", 50);
        raked.IsRaked = true;
        // The cut in the Removed state, the zero-length cut and the zero-quantity cut are each
        // dropped. The raked cut is still written.
        var cuts = new[] { Cut("A100", "x", 50, state: CutListItemState.Removed), Cut("A100", "z", 0), Cut("A100", "q", 50, quantity: 0), raked };

        // Build returns the text without writing a file. With LengthsAreMillimetres set, 50 is
        // written as 50.0 with no scaling.
        var text = EmmegiStraightCutListWriter.Build(cuts, new EmmegiStraightCutListWriter.Options { LengthsAreMillimetres = true, SeriesOf = _ => "a/b" }, out var result);

        Assert.Equal(1, result.PiecesWritten);
        // The raked cut is also reported back in MiteredCuts.
        Assert.Same(raked, Assert.Single(result.MiteredCuts));
        Assert.Contains("S;WBP;A100", text);
        Assert.EndsWith("P;r1;1;50.0;90.0;90.0\r\n", text);
    }
}
