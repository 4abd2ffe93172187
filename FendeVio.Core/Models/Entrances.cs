/*
 * Entrance models: an entrance holds one door frame and an optional first leaf. The door frame and
 * the leaf each implement ISystemOfParts, so a caller can list every part number they name before
 * letting them into a job.
 */
using FendeVio.Models.Assemblies;

namespace FendeVio.Models;

/// <summary>A set of parts that may only join a job once all its part numbers are in the job.</summary>
public interface ISystemOfParts
{
    IEnumerable<string> GetReferencedPartNumbers();
}

/// <summary>An entrance system: a door frame and its first leaf.</summary>
public class Entrance
{
    public string Id { get; set; } = string.Empty;

    public DoorFrame DoorFrame { get; set; } = new();

    /// <summary>
    /// Null when the entrance has no leaf; the frame's part numbers never include the leaf's.
    /// </summary>
    public DoorLeaf? DoorLeaf1 { get; set; }
}

public class DoorFrame : ISystemOfParts
{
    public string Description { get; set; } = string.Empty;

    public double Width { get; set; }

    public double Height { get; set; }

    public Hand Hand { get; set; }

    public bool HasRemovableMullion { get; set; }

    public bool JambsAreClosedBack { get; set; }

    public double DefaultProfile { get; set; }

    public FillerPocketDepth LeftJambPocketDepth { get; set; }

    public FillerPocketDepth RightJambPocketDepth { get; set; }

    /// <summary>The filler along the bulkhead when the door frame's rule applies.</summary>
    public FillerAlongBulkheadSettings FillerAlongBulkhead { get; set; }

    public List<DoorFrameAssembly> Assemblies { get; set; } = [];

    public List<AccessoryList> AccessoryLists { get; set; } = [];

    /// <summary>
    /// Gathers both the AssemblyParts and SpliceParts of each assembly, then the accessory parts;
    /// Distinct keeps one copy of a number that appears in several places. LINQ evaluation is
    /// deferred, so each enumeration reads the lists as they are at that moment.
    /// </summary>
    public IEnumerable<string> GetReferencedPartNumbers()
        => Assemblies.SelectMany(a => a.AssemblyParts.Concat(a.SpliceParts)).Select(p => p.PartNumber)
            .Concat(AccessoryLists.SelectMany(l => l.AccessoryParts).Select(p => p.PartNumber))
            .Distinct();
}

public class DoorLeaf : ISystemOfParts
{
    public double OpeningWidth { get; set; }

    public double OpeningHeight { get; set; }

    public List<AccessoryList> AccessoryLists { get; set; } = [];

    public List<LinealComponent> LinealComponents { get; set; } = [];

    /// <summary>
    /// Takes accessory parts and lineal component parts, without duplicates; empty lists yield an
    /// empty sequence.
    /// </summary>
    public IEnumerable<string> GetReferencedPartNumbers()
        => AccessoryLists.SelectMany(l => l.AccessoryParts).Select(p => p.PartNumber)
            .Concat(LinealComponents.SelectMany(c => c.Parts).Select(p => p.PartNumber))
            .Distinct();
}

public enum Hand
{
    Left,
    Right,
    RemovableMullion
}

public enum FillerPocketDepth
{
    Shallow,
    Deep
}
