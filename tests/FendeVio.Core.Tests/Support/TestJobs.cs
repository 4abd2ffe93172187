/*
 * Builds small jobs, elevations and entrances for tests, using fixed ids that refer to each other.
 * Elevations point at framing system "fs-1", the job's finish is "clear", and the entrance command
 * in the first elevation names "en-1", which Entrance can build with a chosen subframe part
 * number. Each call returns new objects, so a test may change them freely.
 */
using FendeVio.Models;
using FendeVio.Models.Assemblies;
using FendeVio.Models.Commands;

namespace FendeVio.Core.Tests;

/// <summary>Small jobs built the way the host builds them.</summary>
public static class TestJobs
{
    /// <summary>
    /// Code is the id in upper case, so "el-1" gives "EL-1"; every elevation is 96 wide and 120
    /// high with two panels.
    /// </summary>
    public static Elevation Elevation(string id, string frameId = "fs-1", int quantity = 1) => new()
    {
        Id = id,
        Code = id.ToUpperInvariant(),
        FrameId = frameId,
        Quantity = quantity,
        NumberOfPanels = 2,
        OriginalWidth = 96,
        OriginalHeight = 120,
    };

    /// <summary>A job with one framing system, two elevations (the first places entrance "en-1"),
    /// two parts and one finish.</summary>
    public static Job Job()
    {
        // A100 is an optimized part 288 long, and B200 is a counted part with a package quantity
        // of 4.
        var job = new Job
        {
            Id = "job-1",
            FinishId = "clear",
            Vendor = new Vendor(),
            FramingSystems = { new FramingSystem { Id = "fs-1", Profile = 4.5 } },
            Parts =
            {
                new Part { Id = "p-1", PartNumber = "A100", Length = 288, Handling = PartHandling.Optimized },
                new Part { Id = "p-2", PartNumber = "B200", Handling = PartHandling.Counted, PackageQuantity = 4 },
            },
            Finishes = { new Finish { Id = "clear", Name = "Clear" } },
        };
        job.Elevations.Add(Elevation("el-1"));
        job.Elevations.Add(Elevation("el-2"));
        // Only the first elevation places an entrance, and it spans panel 1 alone.
        job.Elevations[0].Commands.Add(new EntranceCommand { EntranceId = "en-1", StartPanel = 1, EndPanel = 1 });
        return job;
    }

    public static Entrance Entrance(string id, string partNumber) => new()
    {
        Id = id,
        DoorFrame = new DoorFrame
        {
            Width = 36,
            Height = 84,
            Assemblies = { new DoorFrameAssembly { Type = AssemblyType.SubframeLeft, AssemblyParts = { new AssemblyPart { PartNumber = partNumber } } } },
        },
        DoorLeaf1 = new DoorLeaf(),
    };
}
