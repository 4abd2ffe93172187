using System;
using System.Collections.Generic;
using System.Linq;
using FendeVio.Models;

namespace FendeVio.Core.Processing.Cache;

/// <summary>Light snapshot of processed-job data for client apply (elevations, errors, inventory overlay).</summary>
public sealed class ProcessedJobApplyDto
{
    /// <summary>Monotonic generation at build time; client rejects stale overlays.</summary>
    public int Token { get; set; }

    /// <summary>Elevation identity keys, or null for a full job replace (all elevations).</summary>
    public List<string>? AffectedElevationIds { get; set; }

    /// <summary>Missing references / other blockers — do not apply job-shaped result.</summary>
    public bool ProcessingIncomplete { get; set; }

    /// <summary>Updated elevations (light download level 2); replace matching rows by <see cref="Elevation.Id"/>.</summary>
    public List<Elevation> Elevations { get; set; } = new();

    /// <summary>Optional job-level lists when pipeline modified them (same schema as client overlay).</summary>
    public List<Entrance> Entrances { get; set; } = new();

    public List<FramingSystem> FramingSystems { get; set; } = new();

    public List<Part> Parts { get; set; } = new();

    public List<Finish> Finishes { get; set; } = new();

    public List<CutListModification> CutListModifications { get; set; } = new();

    public List<GlassCutModification> GlassListModifications { get; set; } = new();

    public List<GlassProduct> GlassProducts { get; set; } = new();

    /// <summary>Usable inventory (empty ModelIds) for <see cref="InventoryService.ApplyUpdatedInventory"/>.</summary>
    public List<InventoryItem> Inventory { get; set; } = new();

    /// <summary>Per-elevation optimizer/pipeline outputs for the elevations in <see cref="Elevations"/>.</summary>
    public List<ProcessedElevationArtifacts> ElevationArtifacts { get; set; } = new();

    /// <summary>Job error banner / current errors (client applies to <see cref="JobErrorService"/> when overlay applied).</summary>
    public List<ProcessedJobAlert> Alerts { get; set; } = new();

    public List<StockListItem>? StockList { get; set; }

    public static ProcessedJobApplyDto FromJob(
        Job job,
        int token,
        IReadOnlyList<string>? affectedElevationIds,
        JobDataCache cache,
        IReadOnlyList<JobError> errors,
        bool includeStock,
        bool processingIncomplete)
    {
        // A null or empty id list selects every elevation, so an empty list acts as a full job
        // replace, not as "no elevations".
        var elevations = affectedElevationIds is { Count: > 0 }
            ? job.Elevations.Where(e => affectedElevationIds.Contains(e.Id)).ToList()
            : job.Elevations.ToList();

        // Elevations with no cache entry get no artifacts, so this list can be shorter than
        // Elevations.
        var artifacts = new List<ProcessedElevationArtifacts>();
        foreach (var el in elevations)
        {
            if (cache.Elevations.TryGetValue(el.Id, out var ed))
                artifacts.Add(ProcessedElevationArtifacts.FromCache(ed, errors));
        }

        // Job-level lists are shallow-copied so later edits to the job's collections do not change
        // the snapshot's lists; the items themselves are shared.
        var dto = new ProcessedJobApplyDto
        {
            Token = token,
            AffectedElevationIds = affectedElevationIds?.ToList(),
            ProcessingIncomplete = processingIncomplete,
            Elevations = elevations,
            Entrances = job.Entrances.ToList(),
            FramingSystems = job.FramingSystems.ToList(),
            Parts = job.Parts.ToList(),
            Finishes = job.Finishes.ToList(),
            CutListModifications = job.CutListModifications.ToList(),
            GlassListModifications = job.GlassListModifications.ToList(),
            GlassProducts = job.GlassProducts.ToList(),
            Inventory = job.Inventory.ToList(),
            ElevationArtifacts = artifacts,
            Alerts = errors.Select(ProcessedJobAlert.From).ToList(),
            StockList = includeStock ? cache.StockList : null
        };

        // Token is stored as given; this method does not check that it is newer than earlier ones.
        return dto;
    }
}
