using FendeVio.Core.Processing;

namespace FendeVio.Models;

/// <summary>A job: its elevations, entrances, framing systems, parts and the user's edits.</summary>
public class Job
{
    public string Id { get; set; } = string.Empty;

    /// <summary>The job's default finish, used where an elevation names none.</summary>
    public string? FinishId { get; set; }

    public Vendor? Vendor { get; set; }

    /// <summary>Which definition decides the filler along a door's bulkhead.</summary>
    public BulkheadFillerRuleSource BulkheadFillerRuleSource { get; set; }

    public double LengthAddForArchedCuts { get; set; }

    public double LengthAddForRakedCuts { get; set; }

    public LaborSettings LaborConfiguration { get; set; } = new();

    public List<LaborRuleset> LaborRulesets { get; set; } = [];

    public List<Elevation> Elevations { get; set; } = [];

    public List<Entrance> Entrances { get; set; } = [];

    public List<FramingSystem> FramingSystems { get; set; } = [];

    public List<Part> Parts { get; set; } = [];

    public List<Finish> Finishes { get; set; } = [];

    public List<CutListModification> CutListModifications { get; set; } = [];

    public List<GlassCutModification> GlassListModifications { get; set; } = [];

    public List<GlassProduct> GlassProducts { get; set; } = [];

    public List<InventoryItem> Inventory { get; set; } = [];

    /// <summary>Parts the user added to or adjusted on the final part list.</summary>
    public List<MiscPartListItem> FinalPartAdjustments { get; set; } = [];

    /// <summary>
    /// A new map of the job's parts by part number; where two parts share a number, the first
    /// one is kept.
    /// </summary>
    public Dictionary<string, Part> GetPartsByPartNumberSnapshot()
    {
        var parts = new Dictionary<string, Part>();
        foreach (var part in Parts)
        {
            parts.TryAdd(part.PartNumber, part);
        }

        return parts;
    }
}

public class Vendor
{
    public bool IsMetric { get; set; }
}

/// <summary>A job report built once the job is processed.</summary>
public class JobReport
{
}
