/*
 * Declares cut-list work for an elevation: building a cut list, misc parts and a
 * part-number-to-Eyeshot-Region map from elevation metadata, and merging user cut-list
 * modifications into a generated cut list.
 */
using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using FendeVio.Core.Metadata;
using FendeVio.Models;

namespace FendeVio.Core.Processing;

/// <summary>
/// Instance contract for metadata-driven cut-list generation and merging.
/// </summary>
public interface ICutListGenerator
{
    (
        List<CutListItem> CutList,
        List<MiscPartListItem> MiscParts,
        Dictionary<string, Region> PartNumberToRegionMap
        ) CreateElevationPartListsFromMetadata(
            Job job,
            Dictionary<string, Part> jobParts,
            ElevationMetadata elevationMetadata,
            Elevation elevation);

    List<CutListItem> MergeGeneratedCutsWithUserChangesSync(
            List<CutListItem> generatedCutList,
            List<CutListModification> cutListModifications,
            Elevation model,
            Job job);
}
