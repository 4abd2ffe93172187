/*
 * Carries one elevation's part-list generation result: generated cuts, misc parts, the merged cut
 * list and a region map, or else the exception that stopped generation.
 */
using devDept.Eyeshot.Entities;
using System;
using System.Collections.Generic;
using Assembly = FendeVio.Models.Assemblies.Assembly;

namespace FendeVio.Core.Processing;

public class PartListGenerationResult(string elevationId, List<CutListItem> generatedCuts, List<MiscPartListItem> miscParts, List<CutListItem> mergedCutList, Dictionary<string, Region> regionMap = null)
{
	public List<MiscPartListItem> GeneratedMiscPartListItems { get; private set; } = miscParts;

	public string ElevationId => elevationId;

	public List<CutListItem> GeneratedCutListItems { get; private set; } = generatedCuts;

	public Dictionary<string, Region> RegionMap { get; private set; } = regionMap ?? [];

	public List<CutListItem> MergedCutList { get; internal set; } = mergedCutList;

	public Exception Exception { get; } = null;

	/// <summary>
	/// The error form chains to fresh empty lists, so readers can walk the lists without null
	/// checks; only this constructor sets Exception.
	/// </summary>
	public PartListGenerationResult(string elevationId, Exception exception) : this(elevationId, [], [], [])
	{
		Exception = exception;
	}
}
