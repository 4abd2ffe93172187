/*
 * Holds everything processing produced for one elevation: cut lists, glass cuts, generated items,
 * the region map and labor results. The clear methods reset groups of these, and each one also
 * replaces the labor summary. HydrateFrom swaps in a full set of stored artifacts. Model may only
 * be replaced by an elevation with the same Id.
 */
using devDept.Eyeshot.Entities;
using System;
using System.Collections.Generic;
using FendeVio.Core.Metadata;
using FendeVio.Core.Processing.Cache;
using FendeVio.Models;

namespace FendeVio.Core.Processing;

/// <summary>
/// Processed data attached to an <see cref="Elevation"/>.
/// </summary>
public class ElevationDataCache
{
    public List<CutListItem> UnexpandedCutList { get; internal set; } = [];

    public List<CutListItem> CutList { get; internal set; } = [];

    public List<GlassCut> GlassCuts { get; internal set; } = [];

    public List<GlassCut> GeneratedGlassCuts { get; internal set; } = [];

    public List<OperableWindowItem> GeneratedOperableWindows { get; internal set; } = [];

    public List<CutListItem> GeneratedCutListItems { get; internal set; } = [];

    public List<MiscPartListItem> GeneratedMiscPartListItems { get; internal set; } = [];

    public Dictionary<string, Region> CutListRegionMap { get; internal set; } = [];

    /// <summary>
    /// Most recent labor line items for this elevation. Empty before processing.
    /// </summary>
    public List<LaborLineItemResult> LaborListItems { get; internal set; } = [];

    /// <summary>
    /// Elevation-level labor numbers: aggregated minutes per category plus the hourly rates resolved
    /// for this elevation.
    /// </summary>
    public ElevationLaborSummary LaborSummary { get; set; } = new();

    public ElevationDataCache(Elevation elevation)
    {
	    // Model is never null after construction, which ElevationId and Mark rely on.
	    Model = elevation ?? throw new ArgumentNullException();
    }

    public Elevation Model { get; private set; }
    public string ElevationId => Model.Id;
    public string Mark => Model.Code;
    public ElevationMetadata Metadata { get; set; }

    /// <summary>
    /// Clears all three groups, but UnexpandedCutList and LaborListItems keep their contents.
    /// </summary>
    public void ClearMetadata()
    {
	    this.Metadata = null;
	    
	    ClearCutsAndMiscParts();
	    ClearGlassCuts();
	    ClearOperableWindows();
    }

    public void ClearCutsAndMiscParts()
    {
	    GeneratedCutListItems.Clear();
	    GeneratedMiscPartListItems.Clear();
	    CutList.Clear();
	    CutListRegionMap.Clear();
	    ClearLabor();
    }

    public void ClearGlassCuts()
    {
	    GeneratedGlassCuts.Clear();
	    GlassCuts.Clear();
	    ClearLabor();
    }

    public void ClearOperableWindows()
    {
	    GeneratedOperableWindows.Clear();
	    ClearLabor();
    }

    private void ClearLabor()
    {
	    // The new summary has zero minutes, zero rates and HourlyRatesResolved false, so any later
	    // cost reads as zero until rates are resolved again.
	    LaborSummary = new ElevationLaborSummary();
    }

    public void HydrateFrom(ProcessedElevationArtifacts artifacts)
    {
	    // Metadata is taken as is and may be null; every collection below falls back to an empty
	    // one, so readers never see a null list.
	    Metadata = artifacts.Metadata;
	    UnexpandedCutList = artifacts.UnexpandedCutList ?? [];
		CutList = artifacts.CutList ?? [];
		GeneratedCutListItems = artifacts.GeneratedCutListItems ?? [];
		GeneratedMiscPartListItems = artifacts.GeneratedMiscPartListItems ?? [];
		GlassCuts = artifacts.GlassCuts ?? [];
		GeneratedGlassCuts = artifacts.GeneratedGlassCuts ?? [];
		GeneratedOperableWindows = artifacts.GeneratedOperableWindows ?? [];
		LaborListItems = artifacts.LaborListItems ?? [];
		LaborSummary = artifacts.LaborSummary ?? new ElevationLaborSummary();
    }

	public void ReplaceModel(Elevation elevation)
	{
		ArgumentNullException.ThrowIfNull(elevation);

		// Only a refreshed instance of the same elevation may take its place, which keeps
		// ElevationId stable for the cache's lifetime.
		if (elevation.Id != ElevationId)
		{
			throw new InvalidOperationException($"Cannot replace elevation '{ElevationId}' with '{elevation.Id}'.");
		}

		Model = elevation;
	}
}
