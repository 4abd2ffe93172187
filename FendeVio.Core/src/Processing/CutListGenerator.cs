/*
 * Turns one elevation's framing metadata into two part lists, one of cut list items (lineal stock
 * to be cut) and one of misc parts (counted or measured items), plus a map from cut keys to
 * highlight regions. CreateElevationPartListsFromMetadata installs a per-thread GenerationScope
 * and then walks receptors, end dams, horizontal covers and plates, back members and splices,
 * verticals, stops, entrances, per-lite accessories, glazing edges and framing accessories, in
 * that order, appending to the shared lists. After that it merges cuts with equal keys, scales by
 * elevation quantity, splits over-long cuts, applies finishes and hands the lists to the joint
 * generator. A part number missing from the job, or a wrong handling type, is reported through
 * IErrorListService and skipped rather than thrown. MergeGeneratedCutsWithUserChangesSync is
 * separate and overlays stored user modifications on a generated list.
 */
using FendeVio.Core.Metadata;
using FendeVio.Core.Metadata.Generators;
using FendeVio.Core.Processing.JobAlerts;
using FendeVio.Models;
using FendeVio.Models.Assemblies;
using FendeVio.Models.Commands;
using FendeVio.Core.Util;
using FendeVio.Core.Resolvers;
using System.Text.Json;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace FendeVio.Core.Processing;

public class CutListGenerator : ICutListGenerator
{
    /// <summary>
    /// Label templates filled with string.Format; for example HORIZONTAL_BACKMEMBER_LABEL_FORMAT
    /// with row 2 and panel 3 gives "h-r2.p3", and HORIZONTAL_PRESSUREPLATE_LABEL_FORMAT with row 1
    /// and fragment 2 gives "h.pp-r1#2".
    /// </summary>
    private const string VERTICAL_LABEL_FORMAT = "v{0}";
    private const string VERTICAL_PRESSUREPLATE_LABEL_FORMAT = "v{0}.pp";
    private const string VERTICAL_FACEPLATE_LABEL_FORMAT = "v{0}.fc";
    private const string FRAGMENT_FORMAT = "#{0}";
    /// <summary>
    /// Suffix appended to a base label for exact-length cuts, so the second mullion run of vertical
    /// 3 becomes "v3_1".
    /// </summary>
    private const string EXACT_CUT_INDEX_FORMAT = "_{0}";
    private const string SILL_RECEPTOR_LABEL_FORMAT = "sr-{0}";
    private const string HEAD_RECEPTOR_LABEL_FORMAT = "hr-{0}";
    private const string HORIZONTAL_BACKMEMBER_LABEL_FORMAT = "h-r{0}.p{1}";
    private const string HORIZONTAL_PRESSUREPLATE_LABEL_FORMAT = "h.pp-r{0}#{1}";
    private const string HORIZONTAL_FACECOVER_LABEL_FORMAT = "h.fc-r{0}#{1}";
    /// <summary>
    /// NO_LENGTH_ADJUSTMENT is not referenced by any method below.
    /// </summary>
    private const double NO_LENGTH_ADJUSTMENT = 0d;
    /// <summary>
    /// Fractions of an inch tested with the % operator to decide whether a length needs finer
    /// rounding than sixteenths.
    /// </summary>
    private const double ONE_SIXTYFOURTH = 0.015625;
    private const double ONE_THIRTYSECOND = 0.03125;
    private const double ONE_SIXTEENTH = 0.0625;
    /// <summary>
    /// Precision codes stored on each CutListItem and passed to MathEx.RoundToPrecision; as the
    /// names pair them, 4, 5 and 6 go with sixteenths, thirty-seconds and sixty-fourths (2 to the
    /// power of the code).
    /// </summary>
    private const int PRECISION_SIXTEENTH = 4;
    private const int PRECISION_THIRTYSECOND = 5;
    private const int PRECISION_SIXTYFOURTH = 6;

    /// <summary>
    /// Sink for every lookup and handling problem found while generating; the generator reports and
    /// moves on instead of throwing for these.
    /// </summary>
    private readonly IErrorListService _errorList;

    /// <summary>
    /// Per-call state for one CreateElevationPartListsFromMetadata run: the job, the region map
    /// that is returned to the caller, and the flag that marks items as entrance related.
    /// </summary>
    private sealed class GenerationScope
    {
        public GenerationScope(Job job)
        {
            Job = job;
            // A new map per call, so highlight regions from one elevation never appear in another
            // elevation's result.
            RegionMap = new Dictionary<string, Region>();
        }

        public Job Job { get; }
        public Dictionary<string, Region> RegionMap { get; }
        /// <summary>
        /// Read by the CreateCutListItem and Create*MiscPart factories to stamp IsEntranceRelated;
        /// GenerateEntranceParts turns it on and off.
        /// </summary>
        public bool IsGeneratingEntranceParts { get; set; }
    }

    /// <summary>
    /// Thread-static, so two threads generating at once through the same instance each see their
    /// own scope. It is null outside CreateElevationPartListsFromMetadata.
    /// </summary>
    [ThreadStatic]
    private static GenerationScope? _scope;

    /// <summary>
    /// These accessors use the null-forgiving operator, so any private helper that touches _job,
    /// the region map or the entrance flag throws NullReferenceException unless
    /// CreateElevationPartListsFromMetadata has installed a scope on the current thread.
    /// </summary>
    private Job _job => _scope!.Job;
    private Dictionary<string, Region> _cutListRegionMap => _scope!.RegionMap;
    private bool _isGeneratingEntranceParts
    {
        get => _scope!.IsGeneratingEntranceParts;
        set => _scope!.IsGeneratingEntranceParts = value;
    }

    public CutListGenerator(IErrorListService errorList)
    {
        _errorList = errorList;
    }

    /// <summary>
    /// Shared lookup used by most generators. It fails, and records an error with elevationId as
    /// the target, when the part number is null or empty or is not a key of jobParts. The
    /// distinctness key is the component name in the first case and "partNumber|componentName" in
    /// the second.
    /// </summary>
    private bool TryGetJobPart(
        Dictionary<string, Part> jobParts,
        string? partNumber,
        string elevationId,
        string componentName,
        [NotNullWhen(true)] out Part? part)
    {
        if (string.IsNullOrEmpty(partNumber))
        {
            _errorList.TryAddDistinctError(
                elevationId,
                JobError.PartNumberMissing,
                ErrorSeverity.Error,
                componentName,
                new object[] { componentName });
            // The out value has to be assigned on every return path; in the second failure branch
            // TryGetValue has already set it to null.
            part = null;
            return false;
        }
        if (!jobParts.TryGetValue(partNumber, out part))
        {
            _errorList.TryAddDistinctError(
                elevationId,
                JobError.PartNotInJob,
                ErrorSeverity.Error,
                $"{partNumber}|{componentName}",
                new object[] { partNumber, componentName });
            return false;
        }
        return true;
    }

    /// <summary>
    /// Entry point that produces the cut list, misc part list and highlight region map for one
    /// elevation. Every Generate* helper appends to the same two lists, so the order of the
    /// sections below is the order in which items appear before consolidation.
    /// </summary>
    public (List<CutListItem>, List<MiscPartListItem>, Dictionary<string, Region>) CreateElevationPartListsFromMetadata(
        Job job,
        Dictionary<string, Part> jobParts,
        ElevationMetadata elevationMetadata,
        Elevation elevation)
    {
        // The previous scope is saved and put back in the finally block, so a nested call on the
        // same thread leaves the outer call's job, region map and entrance flag intact.
        var scope = new GenerationScope(job);
        var previousScope = _scope;
        _scope = scope;
        try
        {
        // Both lists are passed by reference to every helper and only become the result after
        // consolidation, splitting and finishes.
        List<CutListItem> cuts = [];
        List<MiscPartListItem> miscParts = new();

        // --------------- Receptors ---------------- //

        // Head Receptor
        GenerateReceptorParts(elevationMetadata, elevationMetadata.HeadReceptor, jobParts, cuts, miscParts, HEAD_RECEPTOR_LABEL_FORMAT, "HeadReceptor");
        // Sill Recepter
        GenerateReceptorParts(elevationMetadata, elevationMetadata.SillReceptor, jobParts, cuts, miscParts, SILL_RECEPTOR_LABEL_FORMAT, "SillReceptor");
        // End dam parts run after the receptor parts for both head and sill. They depend only on
        // the receptor runs, not on the receptor cuts.
        GenerateEndDamParts(elevationMetadata, elevationMetadata.HeadReceptor, jobParts, cuts, miscParts, "HeadReceptor");
        GenerateEndDamParts(elevationMetadata, elevationMetadata.SillReceptor, jobParts, cuts, miscParts, "SillReceptor");

        // ------- Horizontal parts -------- //
        List<MetaHorizontal> metaHorizontals = elevationMetadata.Panels.SelectMany(p => p.Horizontals).Where(h => !h.IsExcluded).ToList();

        // Captured once and reused in the glazing section; when it is null, the whole glazing,
        // frame-perimeter and per-elevation accessory block is skipped.
        var framingSystem = elevationMetadata.FramingSystem;
        // Guards against generating back member parts twice for one horizontal group id.
        var processedGroupIds = new HashSet<string>();

        // Plate Parts & Spacing Parts
        if (elevationMetadata.FramingSystem?.HasPressurePlates ?? false)
        {
            foreach (var metaHorizontalRow in elevationMetadata.HorizontalRows)
            {
                // rowIndex is the row's position in HorizontalRows and becomes the "r" number in
                // the pressure plate labels.
                int rowIndex = elevationMetadata.HorizontalRows.IndexOf(metaHorizontalRow);

                // Each pressure plate run passes its own fragments, so a row with two runs yields
                // labels numbered by each fragment's FragmentIndex within the same row.
                foreach (var run in metaHorizontalRow.PressurePlateRuns)
                {
                    // Generate Each Member's parts
                    GenerateHorizontalCoverOrPressurePlateParts(elevationMetadata, run.Assembly, jobParts, cuts, miscParts, HORIZONTAL_PRESSUREPLATE_LABEL_FORMAT, MemberType.Pressureplate, run.Fragments, rowIndex);
                }
            }
        }

        if (elevationMetadata.FramingSystem?.HasFaceCovers ?? false)
        {
            foreach (var metaHorizontalRow in elevationMetadata.HorizontalRows)
            {
                // Same row numbering as the pressure plates, so a face cover and the plate in the
                // same row share the "r" number.
                int rowIndex = elevationMetadata.HorizontalRows.IndexOf(metaHorizontalRow);
                foreach (var run in metaHorizontalRow.FaceCoverRuns)
                {
                    GenerateHorizontalCoverOrPressurePlateParts(elevationMetadata, run.Assembly, jobParts, cuts, miscParts, HORIZONTAL_FACECOVER_LABEL_FORMAT, MemberType.Facecover, run.Fragments, rowIndex);

                    // A face cover run split into n fragments has n - 1 joints, so three fragments
                    // give two splice sets; a single fragment gives zero and GenerateSpliceParts
                    // returns at once.
                    int spliceCountFC = Math.Max(run.Fragments.Count - 1, 0);
                    var faceCoverAssemblyName = run.Assembly.Name;
                    GenerateSpliceParts(
                        elevationMetadata,
                        jobParts,
                        miscParts,
                        cuts,
                        run.Assembly.SpliceParts,
                        spliceCountFC,
                        faceCoverAssemblyName);
                }
            }
        }

        // Horizontals that share a HorizontalGroupId are one continuous member across panels, so
        // only the first member of each group supplies fragments, assembly and label.
        foreach (var grp in metaHorizontals.GroupBy(h => h.HorizontalGroupId))
        {
            var mh = grp.First();

            var backMembers = mh.BackMemberFragments;
            // A group with no back member fragments adds neither back member parts nor splice
            // parts.
            if (backMembers.Count <= 0)
            {
                continue;
            }

            // Primary Back Member Assembly Parts
            if (!processedGroupIds.Contains(grp.Key))
            {
                // GroupBy already yields each key once; the set only records that this group's
                // back members have been generated.
                processedGroupIds.Add(grp.Key);

                // A door header horizontal without a start panel gets the fixed label "h-r0.p1",
                // because there is no panel number to format.
                if (grp.First().ParentCommandId == "DoorHeaderHorizontal" && grp.First().StartPanel == null)
                {
                    GenerateBackMemberPartsForHorizontalRun(elevationMetadata, grp.First(), jobParts, cuts, miscParts, "h-r0.p1");
                }
                else
                {
                    var startPanel = grp.First().StartPanel;
                    if (grp.First().StartPanel == null)
                    {
                        throw new Exception("startPanel cannot be null");
                    }

                    // Row and start panel number fill the template, so row 2 starting at panel 4
                    // gives "h-r2.p4".
                    GenerateBackMemberPartsForHorizontalRun(elevationMetadata, grp.First(), jobParts, cuts, miscParts, String.Format(HORIZONTAL_BACKMEMBER_LABEL_FORMAT, grp.First().RowNumber, startPanel?.Number));
                }
            }

            // Process Splice Parts
            if (backMembers.Any(f => f.IsSplicedFragment))
            {
                // The splice count here counts the fragments flagged as spliced and passes one
                // less, so three spliced fragments give two splice sets.
                var spliceCount = backMembers.Count(f => f.IsSplicedFragment);
                GenerateSpliceParts(
                    elevationMetadata,
                    jobParts,
                    miscParts,
                    cuts,
                    mh.Assembly.SpliceParts,
                    spliceCount - 1,
                    mh.Assembly.Name);
            }
        }

        // Process Verticals
        for (int verticalIndex = 0; verticalIndex < elevationMetadata.Verticals.Where(v => !v.IsExcluded).Count(); verticalIndex++)
        {
            // verticalIndex counts only non-excluded verticals, so labels such as "v2" stay
            // consecutive even when an excluded vertical lies between them.
            var metaVertical = elevationMetadata.Verticals.Where(v => !v.IsExcluded).ElementAt(verticalIndex);
            GenerateVerticalParts(elevationMetadata, metaVertical, jobParts, cuts, miscParts, verticalIndex);
        }
        // Process Stops
        foreach (var lite in elevationMetadata.Lites)
        {
            // Stops are generated per lite before entrances, per-lite accessories and glazing,
            // which fixes their place in the lists.
            GenerateStopParts(lite, jobParts, cuts, miscParts, elevationMetadata.ElevationId);
        }
        // Process Adapters
        foreach (var metaGlazing in elevationMetadata.Adaptors)
        {
            GenerateAdapterParts(metaGlazing, jobParts, cuts, miscParts);
        }

        // Process Doors
        foreach (var panel in elevationMetadata.Panels)
        {
            // An entrance spanning several panels is attached to each of them; only the first
            // panel triggers generation, so its parts are emitted once.
            if (panel.Entrance != null && panel.IsFirstInEntrance)
            {
                GenerateEntranceParts(elevationMetadata, panel.Entrance, jobParts, cuts, miscParts, elevationMetadata.ElevationId);
            }
        }

        // Process Per-Lite Accessories
        foreach (var lite in elevationMetadata.Lites)
        {
            GenerateLiteParts(lite, jobParts, cuts, miscParts);
        }

        // Glazing Gasket
        // Build a dictionary that maps each MetaLite to the number of ADAPT parts that need to be created for it and increment as each adapt part gets created
        var adapterReferenceCounts = new Dictionary<MetaLite, int>();

        // The glazing edges are processed only when a framing system exists, because the gasket
        // ATD values, the gasket allowance and the adaptor ATD values all come from it.
        if (framingSystem != null)
        {
            // Process glazing parts for each pane if applicable
            var gasketComponent = framingSystem.LinealComponents.FirstOrDefault(lc => lc.Type == LinealComponentType.Gasket);
            // Each MetaGlazing is one glazing edge; one edge can add gasket, adaptor cuts, setting
            // blocks and setting chairs, each only when its flag is set.
            foreach (var metaGlazing in elevationMetadata.Adaptors)
            {
                if (metaGlazing.HasGasket)
                {
                    // An edge with its own gasket flag uses the glazing option's interior and
                    // exterior gaskets. Otherwise the framing system's gasket lineal component is
                    // used as a fallback, if there is one.
                    AddGlazingGasketCut(jobParts, miscParts, framingSystem, metaGlazing, elevation);
                }
                else if (gasketComponent is not null)
                {
                    AddFallbackGlazingGasketCut(jobParts, miscParts, framingSystem, metaGlazing, gasketComponent, elevation);
                }

                if (metaGlazing.HasAdaptor)
                {
                    // adapterReferenceCounts is shared across edges, so adaptor labels keep
                    // counting up for a lite over all its edges.
                    AddAdaptorCuts(jobParts, cuts, framingSystem, metaGlazing, adapterReferenceCounts, elevation);
                }
                if (metaGlazing.HasSettingBlock)
                {
                    AddSettingBlocks(jobParts, miscParts, metaGlazing, elevation);
                }
                if (metaGlazing.HasSettingChair)
                {
                    AddSettingChairs(jobParts, miscParts, metaGlazing, elevation);
                }
            }

            // The accessory lineal component is sized by the elevation's perimeter: each measured
            // part gets a lineal misc part of perimeter times the part quantity.
            var accessoryComponent = framingSystem.LinealComponents.FirstOrDefault(lc => lc.Type == LinealComponentType.AccessoryList);
            if (accessoryComponent is not null)
            {
                foreach (var part in accessoryComponent.Parts)
                {
                    // "Frame Perimeter" serves as the component name in any missing-part error.
                    if (TryGetJobPart(jobParts, part.PartNumber, elevation.Id, "Frame Perimeter", out var jobPart))
                    {
                        if (jobPart.Handling == PartHandling.Measured)
                        {
                            // If ElevationRegion is null the perimeter falls back to 0, so the
                            // misc part still appears, with zero length.
                            var perimeter = elevationMetadata.ElevationRegion?.GetPerimeter() ?? 0d;
                            miscParts.Add(CreateLinealMiscPart(part.PartNumber, perimeter * part.Quantity));
                        }
                        else
                        {
                            // Only measured parts can be sized by perimeter; any other handling is
                            // reported as the wrong handling type and produces no item.
                            _errorList.TryAddDistinctError(elevation.Id, FrameAlerts.ComponentPartIsWrongHandlingType, ErrorSeverity.Error, "Frame Perimeter", new object[] { part.PartNumber, "Frame Perimeter", PartHandling.Measured.ToString(), jobPart.Handling.ToString() });
                        }
                    }
                }
            }

            // --- Accessory Lists ---
            var accessoryList = framingSystem.AccessoryLists.FirstOrDefault(al => al.Type == AccessoryType.PerElevation);
            // Only the first accessory list of type PerElevation is used.
            if (accessoryList is not null)
            {
                foreach (var accessoryPart in accessoryList.AccessoryParts)
                {
                    if (TryGetJobPart(jobParts, accessoryPart.PartNumber, elevation.Id, "Per Elevation", out var jobPart))
                    {
                        if (jobPart.Handling == PartHandling.Measured)
                        {
                            // A measured per-elevation accessory takes the stock length of the job
                            // part as its length, with the default quantity of 1.
                            miscParts.Add(CreateLinealMiscPart(accessoryPart.PartNumber, (double)jobPart.Length));
                        }
                        else
                        {
                            // Counted or optimized per-elevation accessories become plain counted
                            // items using the accessory quantity.
                            miscParts.Add(new MiscPartListItem() { PartNumber = accessoryPart.PartNumber, Quantity = accessoryPart.Quantity });
                        }
                    }
                }
            }
        }

        // Add in the key metadata
        cuts.ForEach(c => c.Elevation = elevation);

        // Consolidate same parts together
        var groupings = cuts.GroupBy(e => e.Key);
        // Cuts with the same Key are merged: the first item of each group keeps its label and
        // other properties, and its quantity becomes the sum of the group, so two identical 48"
        // cuts of quantity 1 become one cut of quantity 2.
        var newCuts = new List<CutListItem>();
        foreach (var grp in groupings)
        {
            // GroupBy never yields an empty group, so only these two branches are ever taken.
            if (grp.Count() > 1)
            {
                var quantity = grp.Sum(f => f.Quantity);
                var item = grp.First();
                item.Quantity = quantity;
                newCuts.Add(item);
            }
            else if (grp.Count() == 1)
            {
                newCuts.Add(grp.First());
            }
        }

        // Split exceedingly long cuts
        foreach (var cut in newCuts.ToList())
        {
            // Generated cuts are scaled by the elevation's quantity; items flagged as modified,
            // added by the user or excluded keep their own quantity. The loop runs over a
            // snapshot, so pieces added by the split below are not visited again and are not
            // scaled a second time.
            if (!cut.IsModified && !cut.IsAddedByUser && !cut.IsExcluded)
            {
                cut.Quantity *= elevation.Quantity;
            }

            // The indexer requires every cut's part number to be present in jobParts; a miss
            // throws KeyNotFoundException here.
            var part = jobParts[cut.PartNumber];
            // Only parts allowed to break anywhere are split into stock lengths; other over-length
            // cuts stay as they are.
            if (part.AllowBreaksAnywhere)
            {
                float maxLength = part.Length;
                if (cut.Length > maxLength)
                {
                    // Example: a 300" cut on 288" stock becomes "X(1)" at 288 and a copy "X(2)" at
                    // 12; a 600" cut gives 288, 288 and 24 labelled (1), (2) and (3).
                    double lengthLeftOver = cut.Length;
                    lengthLeftOver -= maxLength;
                    cut.Length = maxLength;
                    var currentPartLabelBase = cut.Label;
                    cut.Label = currentPartLabelBase + "(1)";

                    // Runs after the first piece has been trimmed but before the loop; with a
                    // stock length of zero or less the loop below would never end.
                    if (maxLength <= 0)
                    {
                        throw new InvalidOperationException($"Max cut length for part '{part.Length}' is less than or equal to 0.");
                    }

                    int index = 2;
                    while (lengthLeftOver > 0)
                    {
                        var newLength = Math.Min((double)maxLength, lengthLeftOver);
                        lengthLeftOver -= newLength;
                        // The copies come from the cut after its quantity has been scaled, so
                        // every piece carries the same quantity as the first.
                        var newCut = cut.DeepCopy();
                        newCut.Length = newLength;
                        newCut.Label = $"{currentPartLabelBase}({index})";
                        newCuts.Add(newCut);

                        index++;
                    }
                }
            }
        }

        // Apply finishes
        var finishId = elevation.FinishId ?? job.FinishId;
        // Finish selection falls back from the elevation's finish to the job's finish. First
        // throws if a cut's part number is not in job.Parts.
        var finishesById = job.Finishes.ToDictionary(f => f.Id);
        var partsById = job.Parts;
        foreach (var cut in newCuts)
        {
            var (_, finish) = PartSelectionHelpers.DetermineFinishToUse(
                partsById.First(p => p.PartNumber == cut.PartNumber),
                finishesById,
                finishId);
            cut.Finish = finish;
        }

        // Joint parts are generated after cut quantities and finishes are applied, and are
        // appended to the returned cuts list.
        var jointPartGenerator = new JointPartGenerator(_errorList, _job);
        // JointPartGenerator runs on the consolidated, scaled and finished cuts and gets the same
        // miscParts list as every other step.
        jointPartGenerator.GenerateJointIntersectionParts(elevationMetadata, jobParts, newCuts, miscParts, elevation);

        foreach (var miscPart in miscParts)
        {
            // Runs after the joint generator, so every misc part in the list at this point,
            // including any added during joint generation, is scaled by the elevation quantity and
            // given a finish.
            miscPart.Quantity *= elevation.Quantity;

            var part = partsById.First(p => p.PartNumber == miscPart.PartNumber);
            var (_, finish) = PartSelectionHelpers.DetermineFinishToUse(part, finishesById, finishId);
            miscPart.Finish = finish;
        }

        // The region map is returned from the local scope variable; the finally block then
        // restores the previous thread scope.
        return (newCuts, miscParts, scope.RegionMap);
        }
        finally
        {
            _scope = previousScope;
        }
    }

    /// <summary>
    /// Fallback gasket sizing for an edge that has no gasket of its own. The path is the
    /// daylight-opening distance plus the horizontal or vertical gasket ATD, and each gasket
    /// component part adds its own LengthAdjustment.
    /// </summary>
    private void AddFallbackGlazingGasketCut(
        Dictionary<string, Part> jobParts,
        List<MiscPartListItem> miscParts,
        FramingSystem framingSystem,
        MetaGlazing edge,
        LinealComponent gasketComponent,
        Elevation elevation)
    {
        var pathLength = edge.DloP1.DistanceTo(edge.DloP2);
        // An edge whose direction has |Y| < 0.5 is treated as horizontal; any steeper edge,
        // including a 45° one, uses the vertical ATD.
        if (edge.Direction.Y < .5 && edge.Direction.Y > -.5)
        {
            pathLength += framingSystem.HorizontalGasketATD;
        }
        else
        {
            pathLength += framingSystem.VerticalGasketATD;
        }

        foreach (var part in gasketComponent.Parts)
        {
            // Example: a 48" path plus 0.25 ATD with a -0.125 adjustment gives 48.125, which is
            // then rounded.
            var length = pathLength + part.LengthAdjustment.GetValueOrDefault();
            length = MathEx.RoundToPrecision(length, 4);

            if (!TryGetJobPart(jobParts, part.PartNumber, elevation.Id, "Glazing Gasket", out var jobPart))
            {
                // A missing part ends the method, so gasket parts listed after it are not
                // generated for this edge; a wrong handling type only skips that one part.
                return;
            }

            if (jobPart.Handling != PartHandling.Measured)
            {
                _errorList.TryAddDistinctError(
                    elevation.Id,
                    FrameAlerts.ComponentPartIsWrongHandlingType,
                    ErrorSeverity.Error,
                    "Glazing Gasket",
                    new object[] { jobPart.PartNumber, "Glazing Gasket", PartHandling.Measured.ToString(), jobPart.Handling.ToString() });
                continue;
            }

            // If the adjustment drives the length to zero or below, the rounded path length
            // without the adjustment is used instead.
            miscParts.Add(CreateLinealMiscPart(
                jobPart.PartNumber,
                length > 0d ? length : MathEx.RoundToPrecision(pathLength, 4),
                part.Quantity));
        }
    }

    /// <summary>
    /// Adds two counted setting blocks for an edge that runs along the bottom of the glass. Callers
    /// check HasSettingBlock first; a missing glazing option or setting block counts as a call
    /// error and throws.
    /// </summary>
    private void AddSettingBlocks(Dictionary<string, Part> jobParts, List<MiscPartListItem> miscParts, MetaGlazing edge, Elevation elevation)
    {
        if (edge.GlazingOption == null)
        {
            throw new InvalidOperationException("Cannot call this function on an edge that has no glazing option set.");
        }
        if (edge.GlazingOption.SettingBlock == null)
        {
            throw new InvalidOperationException("Cannot call this function on an edge that has no setting block.");
        }

        // Direction to the bottom must be in the -x direction
        if (edge.Direction.X < 0 && edge.Direction.Y > -0.5 && edge.Direction.Y < 0.5)
        {
            // Lookup is done directly rather than through TryGetJobPart; the distinctness key
            // "part|GlazingOption.SettingBlock" has the same shape.
            if (!jobParts.TryGetValue(edge.GlazingOption.SettingBlock, out var part))
            {
                _errorList.TryAddDistinctError(elevation.Id, JobError.PartNotInJob, ErrorSeverity.Error, $"{edge.GlazingOption.SettingBlock}|GlazingOption.SettingBlock", new object[] { edge.GlazingOption.SettingBlock, "GlazingOption.SettingBlock" });
                return;
            }

            if (part.Handling != PartHandling.Counted)
            {
                _errorList.TryAddDistinctError(elevation.Id, FrameAlerts.ComponentPartIsWrongHandlingType, ErrorSeverity.Error, "GlazingOption.SettingBlock", new object[] { part.PartNumber, "GlazingOption.SettingBlock", PartHandling.Counted.ToString(), part.Handling.ToString() });
                return;
            }

            // Each bottom edge adds its own pair, so a lite with two bottom edges ends up with
            // four blocks before consolidation.
            miscParts.Add(CreateCountedMiscPart(part.PartNumber, 2));
        }
    }

    /// <summary>
    /// Same rules as AddSettingBlocks, applied to the glazing option's setting chair: bottom edges
    /// only, counted parts only, two per edge.
    /// </summary>
    private void AddSettingChairs(Dictionary<string, Part> jobParts, List<MiscPartListItem> miscParts, MetaGlazing edge, Elevation elevation)
    {
        if (edge.GlazingOption == null)
        {
            throw new InvalidOperationException("Cannot call this function on an edge that has no glazing option set.");
        }
        if (edge.GlazingOption.SettingChair == null)
        {
            throw new InvalidOperationException("Cannot call this function on an edge that has no setting chair.");
        }

        // Direction to the bottom must be in the -x direction
        if (edge.Direction.X < 0 && edge.Direction.Y > -0.5 && edge.Direction.Y < 0.5)
        {
            if (!jobParts.TryGetValue(edge.GlazingOption.SettingChair, out var part))
            {
                _errorList.TryAddDistinctError(elevation.Id, JobError.PartNotInJob, ErrorSeverity.Error, $"{edge.GlazingOption.SettingChair}|GlazingOption.SettingChair", new object[] { edge.GlazingOption.SettingChair, "GlazingOption.SettingChair" });
                return;
            }

            if (part.Handling != PartHandling.Counted)
            {
                _errorList.TryAddDistinctError(elevation.Id, FrameAlerts.ComponentPartIsWrongHandlingType, ErrorSeverity.Error, "GlazingOption.SettingChair", new object[] { part.PartNumber, "GlazingOption.SettingChair", PartHandling.Counted.ToString(), part.Handling.ToString() });
                return;
            }

            miscParts.Add(CreateCountedMiscPart(part.PartNumber, 2));
        }
    }

    /// <summary>
    /// Adds interior and exterior adaptor cuts for one glazing edge at the adaptor point distance.
    /// refCounters keeps one running number per lite, so each adaptor added to a lite takes the
    /// next label number whether it is interior or exterior.
    /// </summary>
    private void AddAdaptorCuts(
        Dictionary<string, Part> jobParts,
        List<CutListItem> cuts,
        FramingSystem framingSystem,
        MetaGlazing edge,
        Dictionary<MetaLite, int> refCounters,
        Elevation elevation)
    {
        if (edge.AdapterP1 == null)
        {
            throw new InvalidOperationException("Cannot call this function when the edge has no adapter");
        }
        if (edge.GlazingOption == null)
        {
            throw new InvalidOperationException("Cannot call this function when the edge has no glazing option");
        }

        var length = edge.AdapterP1.DistanceTo(edge.AdapterP2);
        // A precision setting of zero or more selects the sixty-fourth preference passed to both
        // rounding calls.
        var precisionPreferenceIs64th = elevation.Settings.Precision >= 0;
        length = MathEx.RoundTo64th(length, precisionPreferenceIs64th);

        // An edge with Direction.X exactly 0 uses the vertical adaptor ATD, and any other edge the
        // horizontal one; a null framing system gives 0. atd only decides the precision flag below
        // and is not added to length.
        var atd = MathEx.RoundTo32nd(edge.Direction.X == 0 ? (framingSystem?.VerticalAdatporATD ?? 0d) : (framingSystem?.HorizontalAdaptorATD ?? 0d), precisionPreferenceIs64th);

        // True when atd is an odd multiple of 1/32: 0.09375 leaves 0.03125 mod 1/16 and 0 mod
        // 1/32, so the cuts are created with 32nd precision. An ATD of 0 or a whole sixteenth
        // keeps sixteenths.
        bool is64th = atd != 0d && atd % ONE_SIXTEENTH != 0 && atd % ONE_THIRTYSECOND == 0;
        // The counter is created lazily at 0, so the first adaptor of a lite is numbered 1.
        if (!refCounters.ContainsKey(edge.Lite)) refCounters.Add(edge.Lite, 0);
        var go = edge.GlazingOption;

        // Add the interior adaptor
        if (go.InteriorAdaptor != null)
        {
            // An interior lookup or handling failure only skips the interior cut; the exterior
            // adaptor is still tried.
            if (!jobParts.TryGetValue(go.InteriorAdaptor, out var interiorAdaptor))
            {
                _errorList.TryAddDistinctError(elevation.Id, JobError.PartNotInJob, ErrorSeverity.Error, $"{go.InteriorAdaptor}|Interior Adapter", new object[] { go.InteriorAdaptor, "Interior Adapter" });
            }
            else if (interiorAdaptor.Handling != PartHandling.Optimized)
            {
                _errorList.TryAddDistinctError(elevation.Id, FrameAlerts.ComponentPartIsWrongHandlingType, ErrorSeverity.Error, "Interior Adapter", new object[] { interiorAdaptor.DisplayPartNumber, "Interior Adapter", PartHandling.Optimized.ToString(), interiorAdaptor.Handling.ToString() });
            }
            else
            {
                var lite = edge.Lite;
                // Example label: lite "A1" on its first adaptor gives "A1.adpt-int1-" followed by
                // the edge's LabelDirection; only optimized parts qualify.
                var item = CreateCutListItem(
                    AssemblyType.InteriorAdaptor,
                    interiorAdaptor.PartNumber,
                    length,
                    $"{lite.LocationLabel}.adpt-int{refCounters[edge.Lite] + 1}-{edge.LabelDirection}",
                    elevation.Id,
                    quantity: 1,
                    use32ndPrecision: is64th);
                cuts.Add(item);
                // The counter rises only when a cut was actually added, so a failed interior
                // lookup leaves the number free for the exterior adaptor.
                refCounters[edge.Lite]++;
            }
        }

        // Add the exterior adaptor
        if (go.ExteriorAdaptor != null)
        {
            if (!jobParts.TryGetValue(go.ExteriorAdaptor, out var exteriorAdaptor))
            {
                _errorList.TryAddDistinctError(elevation.Id, JobError.PartNotInJob, ErrorSeverity.Error, $"{go.ExteriorAdaptor}|Exterior Adapter", new object[] { go.ExteriorAdaptor, "Exterior Adapter" });
                return;
            }
            if (exteriorAdaptor.Handling != PartHandling.Optimized)
            {
                _errorList.TryAddDistinctError(elevation.Id, FrameAlerts.ComponentPartIsWrongHandlingType, ErrorSeverity.Error, "Exterior Adapter", new object[] { exteriorAdaptor.DisplayPartNumber, "Exterior Adapter", PartHandling.Optimized.ToString(), exteriorAdaptor.Handling.ToString() });
                return;
            }

            var lite = edge.Lite;
            // When an interior adaptor was added for the same edge, the exterior one takes the
            // next number, so one edge yields int1 and ext2.
            var item = CreateCutListItem(
                AssemblyType.ExteriorAdaptor,
                exteriorAdaptor.PartNumber,
                length,
                $"{lite.LocationLabel}.adpt-ext{refCounters[edge.Lite] + 1}-{edge.LabelDirection}",
                elevation.Id,
                quantity: 1,
                use32ndPrecision: is64th);
            cuts.Add(item);
            refCounters[edge.Lite]++;
        }
    }

    /// <summary>
    /// Sizes the interior and exterior glazing gaskets for an edge from the daylight-opening
    /// distance plus the direction-specific gasket ATD, then adds GasketAllowance for each foot of
    /// length.
    /// </summary>
    private void AddGlazingGasketCut(Dictionary<string, Part> jobParts, List<MiscPartListItem> miscParts, FramingSystem framingSystem, MetaGlazing edge, Elevation elevation)
    {
        var length = edge.DloP1.DistanceTo(edge.DloP2);
        // Horizontal
        if (edge.Direction.Y < .5 && edge.Direction.Y > -.5)
        {
            length += framingSystem.HorizontalGasketATD;
        }
        // Vertical
        else
        {
            length += framingSystem.VerticalGasketATD;
        }
        // Allowance is applied per 12 inches: 48.5" with an allowance of 0.25 adds 48.5 / 12 ×
        // 0.25 ≈ 1.01, giving about 49.51".
        length += (length / 12 * framingSystem.GasketAllowance);

        if (edge.GlazingOption == null)
        {
            throw new NullReferenceException("edge.GlazingOption is unexpectedly null.");
        }

        var glazingOption = edge.GlazingOption;

        // Create Gasket Part for Interior
        if (glazingOption.InteriorGasket != null)
        {
            // A missing interior gasket part ends the method, so the exterior gasket is skipped
            // too; a wrong interior handling type reports and still goes on to the exterior.
            if (!jobParts.TryGetValue(glazingOption.InteriorGasket, out var part))
            {
                _errorList.TryAddDistinctError(elevation.Id, JobError.PartNotInJob, ErrorSeverity.Error, $"{glazingOption.InteriorGasket}|Interior Gasket", new object[] { glazingOption.InteriorGasket, "Interior Gasket" });
                return;
            }

            if (part.Handling != PartHandling.Measured)
            {
                _errorList.TryAddDistinctError(elevation.Id, FrameAlerts.ComponentPartIsWrongHandlingType, ErrorSeverity.Error, null, new object[] { part.DisplayPartNumber, "Interior Gasket", PartHandling.Measured.ToString(), part.Handling.ToString() });
            }
            else
            {
                miscParts.Add(CreateLinealMiscPart(part.PartNumber, length));
            }
        }

        // Create Gasket Part for Exterior
        if (glazingOption.ExteriorGasket != null)
        {
            if (!jobParts.TryGetValue(glazingOption.ExteriorGasket, out var part))
            {
                _errorList.TryAddDistinctError(elevation.Id, JobError.PartNotInJob, ErrorSeverity.Error, $"{glazingOption.ExteriorGasket}|Exterior Gasket", new object[] { glazingOption.ExteriorGasket, "Exterior Gasket" });
                return;
            }
            if (part.Handling != PartHandling.Measured)
            {
                _errorList.TryAddDistinctError(elevation.Id, FrameAlerts.ComponentPartIsWrongHandlingType, ErrorSeverity.Error, null, new object[] { part.DisplayPartNumber, "Exterior Gasket", PartHandling.Measured.ToString(), part.Handling.ToString() });
                return;
            }
            var miscPart = CreateLinealMiscPart(part.PartNumber, length);
            miscParts.Add(miscPart);
        }
    }

    /// <summary>
    /// Generates pressure plate or face cover parts for one horizontal run of fragments. Each
    /// assembly part of the requested member type is handled once as a single exact cut, or once
    /// per fragment by its handling type.
    /// </summary>
    private void GenerateHorizontalCoverOrPressurePlateParts(
        ElevationMetadata elevationMetadata,
        AssemblyBaseWithProfile assembly,
        Dictionary<string, Part> jobParts,
        List<CutListItem> cuts,
        List<MiscPartListItem> miscParts,
        string labelFormat,
        MemberType memberType,
        List<MetaHorizontalFragment> fragments,
        int rowIndex)
    {
        if (memberType != MemberType.Pressureplate && memberType != MemberType.Facecover)
        {
            // Only the two cap members are accepted, because the gap precision and the label
            // templates assume one of them.
            throw new ArgumentException("This function only supports P and FC members", nameof(memberType));
        }

        var elevationId = elevationMetadata.ElevationId;

        if (fragments == null)
        {
            return;
        }

        // A gap at the ends of 1/32 or 1/64 forces that precision on every cut from this run,
        // overriding the length-option precision.
        int assemblyGapPrecision = GetAssemblyGapPrecision(assembly, memberType);

        foreach (var ap in assembly.AssemblyParts.Where(ap => ap.Member == memberType))
        {
            if (ap is null)
            {
                continue;
            }
            if (!TryGetJobPart(jobParts, ap.PartNumber, elevationMetadata.ElevationId, assembly.Name, out var jobPart))
            {
                continue;
            }

            // Handle exact length parts, usually splice pin
            if (ap.ExactLength.HasValue && ap.SpacingPartEveryDistance <= 0d)
            {
                if (jobPart.Handling == PartHandling.Optimized || jobPart.Handling == PartHandling.Measured)
                {
                    var label = string.Format(labelFormat, rowIndex, 0) + string.Format(EXACT_CUT_INDEX_FORMAT, 0);
                    var item = CreateCutListItem(ap, jobPart.PartNumber, ap.ExactLength.Value, label, elevationId, false, assemblyGapPrecision, jobPart, assembly);
                    cuts.Add(item);
                    continue;
                }
            }

            for (int i = 0; i < fragments.Count; i++)
            {
                var fragment = fragments[i];
                var sourceLength = fragment.Length;
                // sourceLength stays unadjusted because the measured and spacing counts below use
                // the raw fragment length, while optimized cuts use the adjusted one.
                var length = sourceLength + ap.LengthAdjustment.GetValueOrDefault();
                if (jobPart.Handling == PartHandling.Counted)
                {
                    CalculateQuantityForCountTypeAndCreatePart(length, miscParts, ap, jobPart);
                }
                else if (jobPart.Handling == PartHandling.Optimized)
                {
                    if (ap.ExactLength.HasValue)
                    {
                        // An exact-length optimized part with no spacing was already emitted
                        // above, so only the spaced case remains here.
                        if (ap.SpacingPartEveryDistance > 0d)
                        {
                            // Create one cut list item with a bigger quantity
                            var qty = GetQuantityForSpacedPart(ap, length);
                            var label = string.Format(labelFormat, rowIndex, fragment.FragmentIndex);
                            var item = CreateCutListItem(ap, jobPart.PartNumber, ap.ExactLength.Value, label, elevationId, false, assemblyGapPrecision, jobPart, assembly, null, null, null, fragment);
                            item.Quantity = qty * ap.Quantity;
                            RegisterHighlightRegion(item, fragment.Region);
                            cuts.Add(item);
                        }
                    }
                    else
                    {
                        // An arched fragment gets the arched allowance and a raked one the raked
                        // allowance; arched takes precedence if both are set.
                        if (fragment.IsArched)
                        {
                            length += _job.LengthAddForArchedCuts;
                        }
                        else if (fragment.IsRaked)
                        {
                            length += _job.LengthAddForRakedCuts;
                        }
                        var label = string.Format(labelFormat, rowIndex, fragment.FragmentIndex);
                        var item = CreateCutListItem(ap, jobPart.PartNumber, length, label, elevationId, fragment.IsRaked, assemblyGapPrecision, jobPart, assembly, null, null, null, fragment);
                        // End 1 and end 2 are the left and right miters of the fragment.
                        item.End1MiterAngleText = fragment.LeftMiterAngleText;
                        item.End2MiterAngleText = fragment.RightMiterAngleText;
                        RegisterHighlightRegion(item, fragment.Region);
                        cuts.Add(item);
                    }
                }
                else
                {
                    // Measured misc part, these usually have a tech dimension, so .ExactLength
                    // is used instead of .SpacingPartEveryDistance
                    if (ap.ExactLength.HasValue)
                    {
                        if (ap.SpacingPartEveryDistance > 0d)
                        {
                            // Measured spaced parts are counted on the raw fragment length and
                            // emitted as one lineal item at the exact length with that total
                            // quantity.
                            var qty = GetQuantityForSpacedPart(ap, sourceLength) * ap.Quantity;
                            miscParts.Add(CreateLinealMiscPart(jobPart.PartNumber, ap.ExactLength.Value, qty));
                        }
                        else
                        {
                            // Generate a part per number of assemblypart quantity
                            miscParts.Add(CreateLinealMiscPart(jobPart.PartNumber, ap.ExactLength.Value, ap.Quantity));
                        }
                    }
                    else
                    {
                        // The quantity goes into the length here (for example 96" × 2 = 192") and
                        // the item keeps the default quantity of 1.
                        miscParts.Add(CreateLinealMiscPart(jobPart.PartNumber, sourceLength * ap.Quantity));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Copies each per-lite accessory as a counted misc part without checking jobParts, so a part
    /// number unknown to the job surfaces later, when finishes are applied.
    /// </summary>
    private void GenerateLiteParts(MetaLite lite, Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts)
    {
        if (lite.PerLiteAccessories == null)
        {
            return;
        }

        foreach (var accessoryPart in lite.PerLiteAccessories.AccessoryParts)
        {
            miscParts.Add(CreateCountedMiscPart(accessoryPart.PartNumber, accessoryPart.Quantity));
        }
    }

    /// <summary>
    /// Generate parts (cut and misc) based on a metadata object that represents some vertical (column)
    /// </summary>
    private void GenerateVerticalParts(ElevationMetadata elevationMetadata, MetaVertical metaVertical, Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts, int verticalIndex)
    {
        // Back members come first, then pressure plates and face covers when the framing system
        // has them, then glazing adaptor runs; all append to the same lists.
        GenerateVerticalBackMemberParts(elevationMetadata, metaVertical, jobParts, cuts, miscParts, verticalIndex);
        // Process Vertical Plate (If applies) - rather than stacking BackMembers with filler profiles between them,
        // we build the back member one from top to bottom, adding any necessary filler profile. We then cut Press
        // Plates to the exact same lengths. There's no point to stacking the PPs if we are just going to cut them to
        // the same lengths as the back member. There is no change in material savings, so it is not worth the effort.
        if (elevationMetadata.FramingSystem?.HasPressurePlates ?? false)
        {
            GenerateVerticalPressurePlateParts(elevationMetadata, metaVertical, jobParts, cuts, miscParts, verticalIndex);
        }
        // Process FaceCovers (If applies)
        if (elevationMetadata.FramingSystem?.HasFaceCovers ?? false)
        {
            GenerateVerticalFaceCoverParts(elevationMetadata, metaVertical, jobParts, cuts, miscParts, verticalIndex);
        }

        if (metaVertical.GlazingOption != null)
        {
            var go = metaVertical.GlazingOption;
            // Runs are sorted by their start value so the run numbers in labels go bottom to top.
            var adaptorRuns = metaVertical.AdaptorRuns.OrderBy(r => r.Item1).ToList();
            for (int runIndex = 0; runIndex < adaptorRuns.Count; runIndex++)
            {
                var adaptorRun = adaptorRuns[runIndex];
                // Example: a run from 12 to 108 is 96" long and labelled "v{index}.int-adpt{n}"
                // with n counting from 1.
                var length = adaptorRun.Item2 - adaptorRun.Item1;

                if (go.InteriorAdaptor != null && TryGetJobPart(jobParts, go.InteriorAdaptor, elevationMetadata.ElevationId, "Interior Adapter", out _))
                {
                    var item = CreateCutListItem(AssemblyType.InteriorAdaptor, go.InteriorAdaptor, length, $"v{verticalIndex}.int-adpt{runIndex + 1}", elevationMetadata.ElevationId, metaVertical: metaVertical)
                        ;
                    cuts.Add(item);
                }
                if (go.Fastener != null && go.FastenerSpacing > 0 && TryGetJobPart(jobParts, go.Fastener, elevationMetadata.ElevationId, "Fastener", out _))
                {
                    // Fasteners are spaced between end offsets: 60" with 3" from each end and 12"
                    // spacing gives ceil(54 / 12) + 1 = 6.
                    var miscPart = new MiscPartListItem() { PartNumber = go.Fastener, Quantity = Math.Ceiling((length - (go.FastenerDistanceFromEnds * 2)) / go.FastenerSpacing) + 1 };
                    miscParts.Add(miscPart);
                }

                if (go.InteriorGasket != null && TryGetJobPart(jobParts, go.InteriorGasket, elevationMetadata.ElevationId, "Interior Gasket", out _))
                {
                    var framingSystem = elevationMetadata.FramingSystem;
                    if (framingSystem == null)
                    {
                        throw new NullReferenceException("elevationMetadata.FramingSystem is unexpectedly null.");
                    }

                    // The vertical gasket swaps the adaptor ATD for the gasket ATD and adds the
                    // per-foot allowance: 96 - 0.25 + 0.5 = 96.25, plus 96.25 / 12 × 0.125 ≈ 1.0,
                    // and two lineal items per run.
                    var gasketLength = length - framingSystem.VerticalAdatporATD + framingSystem.VerticalGasketATD;
                    gasketLength += gasketLength / 12 * framingSystem.GasketAllowance;
                    miscParts.Add(CreateLinealMiscPart(go.InteriorGasket, gasketLength, 2));
                }
            }
        }
    }

    /// <summary>
    /// Routes each back member part of the vertical's assembly by handling type to the counted,
    /// optimized or measured helper, then adds splice parts for the vertical's fragment joints.
    /// </summary>
    private void GenerateVerticalBackMemberParts(ElevationMetadata elevationMetadata, MetaVertical metaVertical, Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts, int verticalIndex)
    {
        var backMemberAssembly = metaVertical.Assembly ?? throw new NullReferenceException("metaVertical.Assembly is unexpectedly null.");
        var backMemberParts = backMemberAssembly.AssemblyParts.Where(ap => ap.Member == MemberType.Backmember);

        foreach (var assemblyPart in backMemberParts)
        {
            if (!TryGetJobPart(jobParts, assemblyPart.PartNumber, elevationMetadata.ElevationId, metaVertical.Assembly.Name, out var partInfo))
            {
                continue;
            }

            // Tackle counted-handling here b/c it is easier to generate it all at once rather than per run
            if (partInfo.Handling == PartHandling.Counted)
            {
                GenerateCountedPartsForVertical(metaVertical.BackMemberRuns.Count, metaVertical.BackMemberFragments, miscParts, assemblyPart, partInfo);
            }
            else if (partInfo.Handling == PartHandling.Optimized)
            {
                string label = String.Format(VERTICAL_LABEL_FORMAT, verticalIndex);
                // Back members pass a gap precision of 0, so their precision comes from each
                // part's length option.
                GenerateOptimizedPartsForVertical(label, metaVertical.BackMemberFragments, metaVertical.BackMemberRuns, cuts, verticalIndex, assemblyPart, partInfo, elevationMetadata.ElevationId, 0, metaVertical);
            }
            else if (partInfo.Handling == PartHandling.Measured)
            {
                GenerateMeasuredPartsForVertical(metaVertical.BackMemberRuns.Count, metaVertical.BackMemberFragments, miscParts, assemblyPart, partInfo);
            }
        }

        // Splice Parts (Spacer/Spline Parts)
        var spliceParts = metaVertical.Assembly.SpliceParts;
        // SpliceCount comes from the fragment collection; zero splices makes GenerateSpliceParts
        // return immediately.
        int spliceCount = metaVertical.BackMemberFragments.SpliceCount;
        var assemblyName = metaVertical.Assembly.Name;
        GenerateSpliceParts(elevationMetadata, jobParts, miscParts, cuts, spliceParts, spliceCount, assemblyName);
    }

    /// <summary>
    /// Adds the splice (spacer or spline) parts of an assembly, scaled by the number of joints.
    /// Counted parts need no length; every other handling needs an ExactLength above zero.
    /// </summary>
    private void GenerateSpliceParts(
        ElevationMetadata elevationMetadata,
        Dictionary<string, Part> jobParts,
        List<MiscPartListItem> miscParts,
        List<CutListItem> cuts,
        IReadOnlyList<AssemblyPart> spliceParts,
        int spliceCount,
        string? assemblyName)
    {
        // A negative count is not caught here and would give negative quantities.
        if (spliceCount == 0)
        {
            return;
        }

        foreach (var sp in spliceParts)
        {
            if (!TryGetJobPart(jobParts, sp.PartNumber, elevationMetadata.ElevationId, assemblyName + ".SpliceParts", out var partInfo))
            {
                continue;
            }

            // Non-counted splice parts without a positive exact length are reported under
            // "part|assembly.SpliceParts" and skipped.
            if (partInfo.Handling != PartHandling.Counted && (sp.ExactLength == null || sp.ExactLength <= 0))
            {
                _errorList.TryAddDistinctError(elevationMetadata.ElevationId, CutGenerationAlert.SplicePartHasNoExactLength, ErrorSeverity.Error, sp.PartNumber + "|" + assemblyName + ".SpliceParts", new object[] { sp.PartNumber, assemblyName + ".SpliceParts" });
                continue;
            }

            // Counted misc part
            if (partInfo.Handling == PartHandling.Counted)
            {
                // Example: 2 per joint with 3 joints gives one counted item of quantity 6.
                miscParts.Add(CreateCountedMiscPart(sp.PartNumber, sp.Quantity * spliceCount));
            }
            // Cut List Part
            else
            {
                if (sp.ExactLength > 0)
                {
                    // Optimized
                    if (partInfo.Handling == PartHandling.Optimized)
                    {
                        // Optimized splice pieces are all labelled "splice", so equal lengths of
                        // one part number tend to merge into one keyed cut.
                        cuts.Add(CreateCutListItem(sp.AssemblyType, partInfo.PartNumber, sp.ExactLength.Value, "splice", elevationMetadata.ElevationId, sp.Quantity * spliceCount));
                    }
                    // Misc Measured
                    else
                    {
                        miscParts.Add(CreateLinealMiscPart(sp.PartNumber, sp.ExactLength.GetValueOrDefault(), sp.Quantity * spliceCount));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same routing as the back members but over the pressure plate fragments; optimized plates
    /// also get the assembly's pressure plate gap precision.
    /// </summary>
    private void GenerateVerticalPressurePlateParts(ElevationMetadata elevationMetadata, MetaVertical metaVertical, Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts, int verticalIndex)
    {
        var pressurePlateAssembly = metaVertical.Assembly ?? throw new NullReferenceException("metaVertical.Assembly is unexpectedly null.");
        var assemblyParts = pressurePlateAssembly.AssemblyParts;

        // Only an assembly with a profile can hold a gap at the ends; any other assembly keeps
        // precision 0.
        int assemblyGapPrecision = pressurePlateAssembly is AssemblyBaseWithProfile a
            ? GetAssemblyGapPrecision(a, MemberType.Pressureplate)
            : 0;

        foreach (var assemblyPart in assemblyParts.Where((ap) => ap.Member == MemberType.Pressureplate))
        {
            if (!TryGetJobPart(jobParts, assemblyPart.PartNumber, elevationMetadata.ElevationId, metaVertical.Assembly.Name, out var partInfo))
            {
                continue;
            }

            // Tackle counted-handling here b/c it is easier to generate it all at once rather than per run
            if (partInfo.Handling == PartHandling.Counted)
            {
                // The counted fallback is per back member run, so plates and back members are
                // counted over the same runs.
                GenerateCountedPartsForVertical(metaVertical.BackMemberRuns.Count, metaVertical.PressurePlateFragments, miscParts, assemblyPart, partInfo);
            }
            else if (partInfo.Handling == PartHandling.Optimized)
            {
                string label = String.Format(VERTICAL_LABEL_FORMAT, verticalIndex);
                GenerateOptimizedPartsForVertical(label, metaVertical.PressurePlateFragments, metaVertical.BackMemberRuns, cuts, verticalIndex, assemblyPart, partInfo, elevationMetadata.ElevationId, assemblyGapPrecision, metaVertical);
            }
            else if (partInfo.Handling == PartHandling.Measured)
            {
                GenerateMeasuredPartsForVertical(metaVertical.BackMemberRuns.Count, metaVertical.PressurePlateFragments, miscParts, assemblyPart, partInfo);
            }
        }
    }

    /// <summary>
    /// Mirrors the pressure plate routing for face cover fragments, using the face cover gap at the
    /// ends for precision.
    /// </summary>
    private void GenerateVerticalFaceCoverParts(ElevationMetadata elevationMetadata, MetaVertical metaVertical, Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts, int verticalIndex)
    {
        var faceCoverAssembly = metaVertical.Assembly ?? throw new NullReferenceException("metaVertical.Assembly is unexpectedly null.");
        var assemblyParts = faceCoverAssembly.AssemblyParts;

        int assemblyGapPrecision = faceCoverAssembly is AssemblyBaseWithProfile a
            ? GetAssemblyGapPrecision(a, MemberType.Facecover)
            : 0;

        foreach (var assemblyPart in assemblyParts.Where(x => x.Member == MemberType.Facecover))
        {
            if (!TryGetJobPart(jobParts, assemblyPart.PartNumber, elevationMetadata.ElevationId, metaVertical.Assembly.Name, out var partInfo))
            {
                continue;
            }

            // Tackle counted-handling here b/c it is easier to generate it all at once rather than per run
            if (partInfo.Handling == PartHandling.Counted)
            {
                GenerateCountedPartsForVertical(metaVertical.BackMemberRuns.Count, metaVertical.FaceCoverFragments, miscParts, assemblyPart, partInfo);
            }
            else if (partInfo.Handling == PartHandling.Optimized)
            {
                string label = String.Format(VERTICAL_LABEL_FORMAT, verticalIndex);
                GenerateOptimizedPartsForVertical(label, metaVertical.FaceCoverFragments, metaVertical.BackMemberRuns, cuts, verticalIndex, assemblyPart, partInfo, elevationMetadata.ElevationId, assemblyGapPrecision, metaVertical);
            }
            else if (partInfo.Handling == PartHandling.Measured)
            {
                GenerateMeasuredPartsForVertical(metaVertical.BackMemberRuns.Count, metaVertical.FaceCoverFragments, miscParts, assemblyPart, partInfo);
            }
        }
    }

    /// <summary>
    /// Counted parts on a vertical. Spaced parts are counted separately for each fragment over the
    /// fragment's full height; unspaced parts are a fixed quantity per run.
    /// </summary>
    private void GenerateCountedPartsForVertical(int numberOfRuns, IEnumerable<MetaVerticalFragment> fragments, List<MiscPartListItem> miscParts, AssemblyPart assemblyPart, Part part)
    {
        // Generate counted parts here b/c I believe it is technically possible that someone could create a vertical
        // that runs from top of rough head to bottom of rough sill and have the fragment not span the entire thing,
        // meaning we could miss some press plate parts.
        if (assemblyPart.SpacingPartEveryDistance > 0d)
        {
            // If the assembly part should be spaced then we need to space it along the full rough opening
            foreach (var fragment in fragments)
            {
                // Fragments without top or bottom points have no measurable height and add
                // nothing.
                if (fragment.BottomPoints.Count == 0 || fragment.TopPoints.Count == 0)
                {
                    continue;
                }

                // Height runs from the lowest bottom point to the highest top point, so a sloped
                // end is measured at its extreme.
                var bottom = fragment.BottomPoints.Min(p => p.Y);
                var top = fragment.TopPoints.Max(p => p.Y);

                var quantityPerRun = GetQuantityForSpacedPart(assemblyPart, top - bottom);
                var item = new MiscPartListItem() { PartNumber = part.PartNumber, Quantity = quantityPerRun * assemblyPart.Quantity };
                miscParts.Add(item);
            }
        }
        else
        {
            // If we don't care about it being spaced, just ensure we get X for each run
            var item = new MiscPartListItem() { PartNumber = part.PartNumber, Quantity = assemblyPart.Quantity * numberOfRuns };
            miscParts.Add(item);
        }
    }

    /// <summary>
    /// Optimized parts are added directly to the cut list by iterate through the Vertical's back member runs, and creating
    /// a cut list item that fills each run from top to bottom. Top and bottom fragments should represent the top and bottom
    /// back members.
    /// </summary>
    private void GenerateOptimizedPartsForVertical(string baseLabel, IList<MetaVerticalFragment> fragments, IList<MullionRun> mullionRuns, List<CutListItem> cuts, int verticalIndex, AssemblyPart ap, Part part, string elevationId, int gapPrecision = 0, MetaVertical? metaVertical = null)
    {
        // Three cases: exact and spaced parts become one cut whose quantity covers all fragments;
        // exact unspaced parts get one cut per mullion run; all others get one cut per fragment at
        // its measured height.
        if (ap.ExactLength != null)
        {
            if (ap.SpacingPartEveryDistance > 0d)
            {
                int totalQty = 0;
                foreach (var fragment in fragments)
                {
                    if (fragment.BottomPoints.Count == 0 || fragment.TopPoints.Count == 0)
                    {
                        continue;
                    }
                    var bottom = fragment.BottomPoints.Min(p => p.Y);
                    // The span is rounded twice, first to 6 and then to 4, before counting, so a
                    // height such as 47.99999 counts as 48 and does not land on a spacing
                    // boundary.
                    var top = MathEx.RoundToPrecision(MathEx.RoundToPrecision(fragment.TopPoints.Max(p => p.Y) - bottom, 6), 4);
                    totalQty += GetQuantityForSpacedPart(ap, top);
                }

                // The single item uses baseLabel with no suffix, and its quantity is the summed
                // spacing count times the assembly part quantity.
                var item = CreateCutListItem(ap, part.PartNumber, ap.ExactLength.Value, baseLabel, elevationId, false, gapPrecision, part, metaVertical?.Assembly, metaVertical);
                item.Quantity = totalQty * ap.Quantity;
                cuts.Add(item);
            }
            else
            {
                // The part repeats for each mullion, such as a handle
                for (var i = 0; i < mullionRuns.Count; i++)
                {
                    // Labels follow the run index from 0: "v3_0", "v3_1", and so on.
                    var label = baseLabel + string.Format(EXACT_CUT_INDEX_FORMAT, i);
                    var item = CreateCutListItem(ap, part.PartNumber, ap.ExactLength.Value, label, elevationId, false, gapPrecision, part, metaVertical?.Assembly, metaVertical);
                    cuts.Add(item);
                }
            }
        }
        else
        {
            // Fragment numbering starts at 1 and advances only for fragments that emit a cut, so
            // skipped fragments leave no gap ("v3#1", "v3#2").
            var fragmentIndex = 1;
            foreach (var fragment in fragments)
            {
                if (fragment.BottomPoints.Count > 0 && fragment.TopPoints.Count > 0)
                {
                    var bottom = fragment.BottomPoints.Min(p => p.Y);
                    var top = fragment.TopPoints.Max(p => p.Y);
                    var length = top - bottom;
                    length += ap.LengthAdjustment.GetValueOrDefault();

                    // Verticals add only the raked allowance; there is no arched allowance on this
                    // path.
                    if (fragment.IsRaked)
                    {
                        length += _job.LengthAddForRakedCuts;
                    }

                    var label = baseLabel + String.Format(FRAGMENT_FORMAT, fragmentIndex);
                    var item = CreateCutListItem(ap, part.PartNumber, length, label, elevationId, fragment.IsRaked, gapPrecision, part, metaVertical?.Assembly, metaVertical);
                    // End 1 is the bottom miter and end 2 the top miter, matching the
                    // bottom-to-top measurement.
                    item.End1MiterAngleText = fragment.BottomMiterAngleText;
                    item.End2MiterAngleText = fragment.TopMiterAngleText;
                    RegisterHighlightRegion(item, fragment.Region);
                    cuts.Add(item);
                    fragmentIndex += 1;
                }
                else if (fragment.Path != null)
                {
                    // Fragments without points but with a path are measured along the path and get
                    // no rake allowance, miter text or highlight region.
                    var length = fragment.Path.Length();
                    length += ap.LengthAdjustment.GetValueOrDefault();
                    var label = baseLabel + String.Format(FRAGMENT_FORMAT, fragmentIndex);
                    var item = CreateCutListItem(ap, part.PartNumber, length, label, elevationId, false, gapPrecision, part, metaVertical?.Assembly, metaVertical);
                    cuts.Add(item);
                    fragmentIndex += 1;
                }
            }
        }
    }

    /// <summary>
    /// Measured (lineal misc) parts on a vertical. Exact-length parts are spaced per fragment or
    /// totalled per run; other parts take each fragment's measured height plus the adjustment.
    /// </summary>
    private void GenerateMeasuredPartsForVertical(int backMemberRunsCount, IList<MetaVerticalFragment> fragments, List<MiscPartListItem> miscParts, AssemblyPart ap, Part part)
    {
        // The way I understand it, you could have a tech dimension that is identical for filler profiles? Meaning you would want
        // to space them - e.g. filler profiles spaced 2" apart
        if (ap.ExactLength != null)
        {
            if (ap.SpacingPartEveryDistance > 0d)
            {
                // The part needs to be spaced across all back member rough opening,
                // so we need to know the spacing for the total opening for any given fragment
                foreach (var fragment in fragments)
                {
                    if (fragment.BottomPoints.Count == 0 || fragment.TopPoints.Count == 0)
                    {
                        continue;
                    }
                    var bottom = fragment.BottomPoints.Min(p => p.Y);
                    var top = fragment.TopPoints.Max(p => p.Y) - bottom;
                    var quantity = GetQuantityForSpacedPart(ap, top) * ap.Quantity;
                    miscParts.Add(CreateLinealMiscPart(part.PartNumber, ap.ExactLength.Value, quantity));
                }
            }
            else
            {
                // Unspaced exact parts are folded into one lineal length: 2.5" × 3 runs × quantity
                // 2 gives one 15" item of quantity 1.
                miscParts.Add(CreateLinealMiscPart(part.PartNumber, ap.ExactLength.Value * backMemberRunsCount * ap.Quantity));
            }
        }
        else
        {
            foreach (var fragment in fragments)
            {
                if (fragment.BottomPoints.Count == 0 || fragment.TopPoints.Count == 0)
                {
                    continue;
                }
                var bottom = fragment.BottomPoints.Min(p => p.Y);
                var top = fragment.TopPoints.Max(p => p.Y);
                var length = top - bottom;
                // Here the assembly quantity stays as the quantity and is not multiplied into the
                // length.
                miscParts.Add(CreateLinealMiscPart(part.PartNumber, length + ap.LengthAdjustment.GetValueOrDefault(), ap.Quantity));
            }
        }
    }

    private void CreateNewVerticalPart(List<CutListItem> cuts, List<MiscPartListItem> miscParts, int verticalIndex, AssemblyPart assemblyPart, Part partInfo, double length, int spliceCounter, string elevationId)
    {
        var lengthAdjustment = assemblyPart.LengthAdjustment.GetValueOrDefault();
        length += lengthAdjustment;
        if (partInfo.Handling == PartHandling.Optimized)
        {
            var item = CreateCutListItem(assemblyPart, partInfo.PartNumber, length, String.Format(VERTICAL_LABEL_FORMAT, verticalIndex, spliceCounter), elevationId);
            cuts.Add(item);
        }
        else
        {
            var miscPart = CreateCountedMiscPart(partInfo.PartNumber, length * assemblyPart.Quantity);
            miscParts.Add(miscPart);
        }
    }

    /// <summary>
    /// Back member parts for one horizontal group. Counted and measured parts are produced per back
    /// member fragment; optimized parts go to CreateCutsForHorizontalBackMembers with the group's
    /// label.
    /// </summary>
    private void GenerateBackMemberPartsForHorizontalRun(ElevationMetadata elevationMetadata, MetaHorizontal metaHorizontal, Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts, string label)
    {
        var assembly = metaHorizontal.Assembly;
        foreach (var assemblyPart in assembly.AssemblyParts.Where(ap => ap.Member == MemberType.Backmember))
        {
            if (assemblyPart is null)
            {
                continue;
            }
            if (!TryGetJobPart(jobParts, assemblyPart.PartNumber, elevationMetadata.ElevationId, assembly.Name, out var partInfo))
            {
                continue;
            }

            if (partInfo.Handling == PartHandling.Counted)
            {
                foreach (var fragment in metaHorizontal.BackMemberFragments)
                {
                    // Each fragment is counted on its own length, so spaced parts restart their
                    // end distances at every fragment.
                    CalculateQuantityForCountTypeAndCreatePart(fragment.Length, miscParts, assemblyPart, partInfo);
                }
            }
            else if (partInfo.Handling == PartHandling.Optimized)
            {
                CreateCutsForHorizontalBackMembers(elevationMetadata, metaHorizontal, cuts, label, assemblyPart, partInfo);
            }
            else
            {
                foreach (var fragment in metaHorizontal.BackMemberFragments)
                {
                    var length = fragment.Length;
                    if (assemblyPart.ExactLength.HasValue)
                    {
                        if (assemblyPart.SpacingPartEveryDistance > 0d)
                        {
                            var qty = GetQuantityForSpacedPart(assemblyPart, length) * assemblyPart.Quantity;
                            miscParts.Add(CreateLinealMiscPart(partInfo.PartNumber, assemblyPart.ExactLength.Value, qty));
                        }
                        else
                        {
                            // Unspaced exact parts fold the assembly quantity into the length,
                            // giving one item per fragment.
                            miscParts.Add(CreateLinealMiscPart(partInfo.PartNumber, assemblyPart.ExactLength.Value * assemblyPart.Quantity));
                        }
                    }
                    else
                    {
                        miscParts.Add(CreateLinealMiscPart(partInfo.PartNumber, length * assemblyPart.Quantity));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts parts spaced along a length, keeping EdgeMinDistance clear at both ends: ceil((length
    /// - 2 × edge) / spacing) + 1, never below 0. Example: 48" with 2" edges and 12" spacing gives
    /// ceil(44 / 12) + 1 = 5.
    /// </summary>
    private int GetQuantityForSpacedPart(AssemblyPart ap, double length)
    {
        var quantity = Math.Max((int)(Math.Ceiling((length - 2d * ap.EdgeMinDistance) / ap.SpacingPartEveryDistance) + 1d), 0);
        // Short spans still get one part near each end: 3" with 2" edges gives ceil(-1 / 12) + 1 =
        // 1, raised to 2 here; with an edge distance of 0 the count stays as computed.
        if (length > 0d && quantity < 2 && ap.EdgeMinDistance > 0d)
        {
            quantity = 2;
        }
        return quantity;
    }

    /// <summary>
    /// One optimized cut per back member fragment. The label gets "#n" only when the member has
    /// more than one fragment ("h-r2.p3#1"), so a single fragment keeps the bare label.
    /// </summary>
    private void CreateCutsForHorizontalBackMembers(ElevationMetadata elevationMetadata, MetaHorizontal metaHorizontal, List<CutListItem> cuts, string label, AssemblyPart ap, Part part)
    {
        for (int i = 0; i < metaHorizontal.BackMemberFragments.Count; i++)
        {
            var fragment = metaHorizontal.BackMemberFragments[i];
            var length = fragment.Length;
            length += ap.LengthAdjustment.GetValueOrDefault();
            var fragmentLabel = label;
            if (metaHorizontal.BackMemberFragments.Count > 1)
            {
                fragmentLabel += $"#{i + 1}";
            }

            if (ap.ExactLength.HasValue)
            {
                if (ap.SpacingPartEveryDistance > 0d)
                {
                    // The spacing count uses the adjusted fragment length, and the exact-length
                    // cut carries that count times the assembly quantity.
                    var qtyPerRun = GetQuantityForSpacedPart(ap, length);
                    var item = CreateCutListItem(ap, part.PartNumber, ap.ExactLength.Value, fragmentLabel, elevationMetadata.ElevationId, false, 0, part, metaHorizontal.Assembly, null, metaHorizontal, null, fragment);
                    item.Quantity = qtyPerRun * ap.Quantity;
                    RegisterHighlightRegion(item, fragment.Region);
                    cuts.Add(item);
                }
                else
                {
                    var item = CreateCutListItem(ap, part.PartNumber, ap.ExactLength.Value, fragmentLabel, elevationMetadata.ElevationId, false, 0, part, metaHorizontal.Assembly, null, metaHorizontal, null, fragment);
                    RegisterHighlightRegion(item, fragment.Region);
                    cuts.Add(item);
                }
            }
            else
            {
                // Arched takes precedence over raked, as with the cap fragments.
                if (fragment.IsArched)
                {
                    length += _job.LengthAddForArchedCuts;
                }
                else if (fragment.IsRaked)
                {
                    length += _job.LengthAddForRakedCuts;
                }
                var item = CreateCutListItem(ap, part.PartNumber, length, fragmentLabel, elevationMetadata.ElevationId, fragment.IsRaked, 0, part, metaHorizontal.Assembly, null, metaHorizontal, null, fragment);
                item.End1MiterAngleText = fragment.LeftMiterAngleText;
                item.End2MiterAngleText = fragment.RightMiterAngleText;
                RegisterHighlightRegion(item, fragment.Region);
                cuts.Add(item);
            }
        }
    }

    /// <summary>
    /// Adds a counted misc part: a fixed assembly quantity when there is no spacing, otherwise the
    /// spacing count times the quantity. A result of zero adds nothing.
    /// </summary>
    private void CalculateQuantityForCountTypeAndCreatePart(double length, List<MiscPartListItem> miscParts, AssemblyPart assemblyPart, Part partInfo)
    {
        int quantity;
        if (assemblyPart.SpacingPartEveryDistance <= 0d)
        {
            quantity = assemblyPart.Quantity;
        }
        else
        {
            quantity = GetQuantityForSpacedPart(assemblyPart, length) * assemblyPart.Quantity;
        }

        if (quantity > 0)
        {
            miscParts.Add(CreateCountedMiscPart(partInfo.PartNumber, quantity));
        }
    }

    /// <summary>
    /// Contains logic for generating the CutListItems and MiscPartListItems for a given *stop* assembly. It is
    /// responsible for generating the parts for each stop fragment of the lite.
    /// </summary>
    private void GenerateStopParts(MetaLite lite, Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts, string elevationId, string label = "")
    {
        // Bottom and top stops come from their fragment lists; left and right stops each have one
        // fragment measured from its first top and bottom points.
        var stops = lite.Stops;
        if (stops.BottomStop is not null && stops.BottomFragments is not null)
        {
            for (int i = 0; i < stops.BottomFragments.Count; i++)
            {
                var cutLength = stops.BottomFragments[i].Length;
                var assembly = stops.BottomStop!;
                // All bottom fragments share the label "{lite}-B", while several top fragments get
                // "-T-1", "-T-2", and so on; the label parameter is overwritten on each path.
                label = lite.LocationLabel + "-B";
                GeneratePartsForAssemblyCut(jobParts, cuts, miscParts, label, cutLength, assembly, elevationId);
            }
        }
        if (stops.HasTop && stops.TopFragments.Count > 0)
        {
            for (int i = 0; i < stops.TopFragments.Count; i++)
            {
                var cutLength = stops.TopFragments[i].Length;
                var assembly = stops.TopStop!;
                // since sides can be scheduled at different heights we need to pass the fab label
                label = lite.LocationLabel + "-T";
                if (stops.TopFragments.Count > 1)
                {
                    label += $"-{i + 1}";
                }

                GeneratePartsForAssemblyCut(jobParts, cuts, miscParts, label, cutLength, assembly, elevationId);
            }
        }
        if (stops.HasLeft && stops.LeftFragment != null)
        {
            // Calculate length via top/bottom points
            var cutLength = 0d;
            if (stops.LeftFragment.TopPoints.Count > 0)
            {
                // Requires at least one bottom point whenever top points exist; with no top points
                // the length stays 0.
                cutLength = stops.LeftFragment.TopPoints[0].Y - stops.LeftFragment.BottomPoints[0].Y;
            }
            var assembly = stops.LeftStop;
            label = lite.LocationLabel + "-L";

            GeneratePartsForAssemblyCut(jobParts, cuts, miscParts, label, cutLength, assembly!, elevationId);
        }
        if (stops.HasRight && stops.RightFragment != null)
        {
            var cutLength = 0d;
            if (stops.RightFragment.TopPoints.Count > 0)
            {
                cutLength = stops.RightFragment.TopPoints[0].Y - stops.RightFragment.BottomPoints[0].Y;
            }
            var assembly = stops.RightStop;
            label = lite.LocationLabel + "-R";

            GeneratePartsForAssemblyCut(jobParts, cuts, miscParts, label, cutLength, assembly!, elevationId);
        }
    }

    /// <summary>
    /// Sends every assembly part, whatever its member type, through CreateCutListItemOrPart at the
    /// same unadjusted length, skipping part numbers the job lacks.
    /// </summary>
    private void GeneratePartsForAssemblyCut(Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts, string label, double cutLength, AssemblyBaseWithProfile assembly, string elevationId)
    {
        var assemblyName = assembly.Name;


        foreach (var assemblyPart in assembly.AssemblyParts)
        {
            if (!TryGetJobPart(jobParts, assemblyPart.PartNumber, elevationId, assemblyName, out var partInfo))
            {
                continue;
            }

            CreateCutListItemOrPart(cuts, miscParts, label, assemblyPart, partInfo, cutLength, elevationId);
        }
    }

    private void GenerateAdapterParts(MetaGlazing adapter, Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts)
    {
    }

    /// <summary>
    /// This function is used by all parts that are a part of an assembly
    /// </summary>
    private void CreateCutListItemOrPart(List<CutListItem> cuts, List<MiscPartListItem> miscParts, string label, AssemblyPart assemblyPart, Part partInfo, double lengthUnadjusted, string elevationId, AssemblyBase? fabricationAssembly = null, FillerRunPlacement? fillerPlacement = null)
    {
        // The part's own length adjustment is applied once here, before any handling branch, so
        // callers pass the raw run length.
        var length = lengthUnadjusted + assemblyPart.LengthAdjustment.GetValueOrDefault();
        if (partInfo.Handling != PartHandling.Counted)
        {
            if (partInfo.Handling == PartHandling.Optimized)
            {
                var cut = CreateCutListItem(assemblyPart, partInfo.PartNumber, length, label, elevationId);
                cut.Label = label;
                AttachFramingSystemFiller(cut, partInfo, fabricationAssembly, fillerPlacement);
                cuts.Add(cut);
            }
            else if (partInfo.Handling == PartHandling.Measured)
            {
                var miscPart = CreateLinealMiscPart(partInfo.PartNumber, length, assemblyPart.Quantity);
                miscParts.Add(miscPart);
            }
            else
            {
                var miscPart = CreateCountedMiscPart(partInfo.PartNumber, assemblyPart.Quantity);
                miscParts.Add(miscPart);
            }
        }
        else
        {
            // Counted parts use the adjusted length for spacing, which can change the count near a
            // spacing boundary.
            CalculateQuantityForCountTypeAndCreatePart(length, miscParts, assemblyPart, partInfo);
        }
    }
    /// <summary>
    /// Emits every frame, filler, stop, threshold, removable mullion, leaf and accessory part of
    /// one entrance. Entrance parts are labelled with prefixes such as "dr-hd.p{startPanel}".
    /// </summary>
    private void GenerateEntranceParts(ElevationMetadata elevationMetadata, MetaEntrance panelEntrance, Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts, string elevationId)
    {
        // Tag every item emitted for the entrance as entrance related.
        _isGeneratingEntranceParts = true;
        try
        {

        var doorFrame = panelEntrance.DoorFrame;

        // The System Down Face adds the subframe as well as the door frame, but a Step Over adapter replaces the subframe
        // with a regular head so we are not supposed to add filler profiles for it.
        if (!panelEntrance.IsSubframe)
        {
            // Without a subframe, the door jambs are filled against the neighbouring panels; with
            // one, the header and jambs are cut from the door frame's own assemblies.
            CutFillersForDoorJambs(elevationMetadata, panelEntrance, jobParts, cuts, miscParts, elevationId);
        }
        else
        {
            // Door Header
            var headerAssembly = panelEntrance.DoorFrame.Assemblies.FirstOrDefault(a => a.Type == AssemblyType.DoorHeaderDownFace);
            // If no down-face header assembly exists, the frame's default profile is used for the
            // jamb length.
            var doorHeaderProfile = headerAssembly?.Profile ?? doorFrame.DefaultProfile;
            if (headerAssembly != null)
            {
                var assemblyLength = doorFrame.Width;
                AddCutsOrMiscPartsForRun(jobParts, cuts, miscParts, elevationId, assemblyLength, headerAssembly.AssemblyParts, "Door Header", $"dr-hd.p{panelEntrance.Command.StartPanel}");
            }
            // Right Door Jamb
            var rightJambAssembly = panelEntrance.DoorFrame.Assemblies.FirstOrDefault(a => a.Type == AssemblyType.DoorFrameRight);
            if (rightJambAssembly != null)
            {
                // Jambs run the door height plus the header profile: 84" with a 2" header gives
                // 86".
                var assemblyLength = doorFrame.Height + doorHeaderProfile;
                AddCutsOrMiscPartsForRun(jobParts, cuts, miscParts, elevationId, assemblyLength, rightJambAssembly.AssemblyParts, "Right Door Jamb", $"dr-rj.p{panelEntrance.Command.StartPanel}");
            }
            // Left Door Jamb
            var leftJambAssembly = panelEntrance.DoorFrame.Assemblies.FirstOrDefault(a => a.Type == AssemblyType.DoorFrameLeft);
            if (leftJambAssembly != null)
            {
                var assemblyLength = doorFrame.Height + doorHeaderProfile;
                AddCutsOrMiscPartsForRun(jobParts, cuts, miscParts, elevationId, assemblyLength, leftJambAssembly.AssemblyParts, "Left Door Jamb", $"dr-lj.p{panelEntrance.Command.StartPanel}");
            }
        }

        // Process Left Door Stop
        var leftDoorStopAssembly = panelEntrance.DoorFrame.Assemblies.FirstOrDefault(a => a.Type == AssemblyType.DoorFrameStopLeft);
        if (leftDoorStopAssembly != null)
        {
            // Side stops use the door height and the top stop uses the door width, without the
            // header profile.
            var assemblyLength = doorFrame.Height;
            AddCutsOrMiscPartsForRun(jobParts, cuts, miscParts, elevationId, assemblyLength, leftDoorStopAssembly.AssemblyParts, "Left Door Stop", $"dr-ls.p{panelEntrance.Command.StartPanel}");
        }
        // Process Right Door Stop
        var rightDoorStopAssembly = panelEntrance.DoorFrame.Assemblies.FirstOrDefault(a => a.Type == AssemblyType.DoorFrameStopRight);
        if (rightDoorStopAssembly != null)
        {
            var assemblyLength = doorFrame.Height;
            AddCutsOrMiscPartsForRun(jobParts, cuts, miscParts, elevationId, assemblyLength, rightDoorStopAssembly.AssemblyParts, "Right Door Stop", $"dr-rs.p{panelEntrance.Command.StartPanel}");
        }
        // Process Top Door Stop
        var topDoorStopAssembly = panelEntrance.DoorFrame.Assemblies.FirstOrDefault(a => a.Type == AssemblyType.DoorFrameStopTop);
        if (topDoorStopAssembly != null)
        {
            var assemblyLength = doorFrame.Width;
            AddCutsOrMiscPartsForRun(jobParts, cuts, miscParts, elevationId, assemblyLength, topDoorStopAssembly.AssemblyParts, "Top Door Stop", $"dr-ts.p{panelEntrance.Command.StartPanel}");
        }

        // Process Threshold
        // If there's no length, it will add a measured miscpart
        var thresholdAssembly = panelEntrance.DoorFrame.Assemblies.FirstOrDefault(a => a.Type == AssemblyType.DoorFrameThreshold);
        if (thresholdAssembly != null)
        {
            var assemblyLength = doorFrame.Width;
            AddCutsOrMiscPartsForRun(jobParts, cuts, miscParts, elevationId, assemblyLength, thresholdAssembly.AssemblyParts, "Threshold", $"dr-thr.p{panelEntrance.Command.StartPanel}");
        }


        // Only use jamb pocket for RMM
        if (doorFrame.Hand == Hand.RemovableMullion && doorFrame.HasRemovableMullion)
        {
            var removableMullion = doorFrame.Assemblies.FirstOrDefault(a => a.Type == AssemblyType.RemovableMullion);
            if (removableMullion != null)
            {
                var assemblyLength = doorFrame.Height;
                AddCutsOrMiscPartsForRun(jobParts, cuts, miscParts, elevationId, assemblyLength, removableMullion.AssemblyParts, "Removable Mullion", $"dr-rm.p{panelEntrance.Command.StartPanel}");
            }
        }

        // Process the Frame Accessory List
        foreach (var accList in panelEntrance.DoorFrame.AccessoryLists)
        {
            if (accList.Type == AccessoryType.DoorFrame)
            {
                foreach (var part in accList.AccessoryParts)
                {
                    if (!TryGetJobPart(jobParts, part.PartNumber, elevationId, AccessoryType.DoorFrame.ToString(), out var partInfo))
                    {
                        continue;
                    }

                    // Door frame accessories must be counted; any other handling is reported with
                    // the panel number in the key and skipped.
                    if (partInfo.Handling == PartHandling.Counted)
                    {
                        miscParts.Add(CreateCountedMiscPart(part.PartNumber, part.Quantity));
                    }
                    else
                    {
                        _errorList.TryAddDistinctError(elevationId, EntranceAlerts.DoorFrameWrongHandlingType, ErrorSeverity.Error, $"{part.PartNumber}|{AccessoryType.DoorFrame}|{panelEntrance.PanelNumber}", new object[] { part.PartNumber, AccessoryType.DoorFrame.ToString(), panelEntrance.PanelNumber, PartHandling.Counted.ToString(), partInfo.Handling.ToString() });
                        continue;
                    }
                }
            }
        }

        // Process the door leaves
        if (panelEntrance.DoorLeaf1 != null)
        {
            // Leaf numbers appear in labels only when some region wrapper belongs to leaf 2 or
            // higher, so a single door keeps "dr-..." and a pair gives "dr1-..." and "dr2-...".
            var hasSecondLeaf = panelEntrance.MetaDoorLeaf.RegionWrappers.Any(r => r.LeafIndex > 1);
            // Counts flat-bolt stile wrappers per leaf so that, when a leaf has more than one,
            // each gets its own piece number.
            var hasFlushBoltsByLeaf = panelEntrance.MetaDoorLeaf.RegionWrappers
                .Where(r => r.Assembly.Type == AssemblyType.DoorLeafStileFlatBolt)
                .GroupBy(r => r.LeafIndex)
                .ToDictionary(g => g.Key, g => g.Count());
            var componentWrappersVisited = new Dictionary<int, int>();
            // Generate cut and misc parts for each part in each door leaf component
            foreach (var wrapper in panelEntrance.MetaDoorLeaf.RegionWrappers)
            {
                double componentLength = 0;
                var componentAssembly = wrapper.Assembly;
                // Append leaf number to label since we could have pairs of doors
                var doorLeafLabel = "";
                var pieceIndex = "";
                if (componentAssembly.Type == AssemblyType.DoorLeafStileFlatBolt)
                {
                    // Running count of flat-bolt stiles seen so far for this leaf; the first gets
                    // 1 and the next 2.
                    componentWrappersVisited.TryGetValue(wrapper.LeafIndex, out int qty);

                    qty += 1;
                    componentWrappersVisited[wrapper.LeafIndex] = qty;

                    // sets the index for the given door leaf. If some parts are shorter when the door has sweeps, add the index to the part so it is differentiated. e.g. ".p1" vs ".p1.1"
                    if (hasFlushBoltsByLeaf.TryGetValue(wrapper.LeafIndex, out int leafCount) && leafCount > 1)
                    {
                        // A leaf with two flat-bolt stiles labels them "...1" and "...2"; a leaf
                        // with one adds no piece index.
                        pieceIndex = $"{qty}";
                    }
                }

                switch (componentAssembly.Type)
                {
                    // Handle horizontal vs vertical based solely on largest measurement
                    case AssemblyType.DoorLeafCutoutSweepVertical:
                        // A vertical sweep cutout is measured on its longer side: a 36 × 4 region
                        // gives 36 and the label prefix "h".
                        componentLength = Math.Max(wrapper.Region.GetMaxX() - wrapper.Region.GetMinX(), wrapper.Region.GetMaxY() - wrapper.Region.GetMinY());
                        if (wrapper.Region.GetMaxX() - wrapper.Region.GetMinX() > wrapper.Region.GetMaxY() - wrapper.Region.GetMinY())
                        {
                            doorLeafLabel = "h";
                        }
                        else
                        {
                            doorLeafLabel = "v";
                        }
                        break;
                    case AssemblyType.DoorLeafRailTop:
                    case AssemblyType.DoorLeafRailBottom:
                    case AssemblyType.DoorLeafStileFlatBolt:
                        // Rails and flat-bolt stiles are measured across X and the other stiles
                        // along Y. Any other assembly type throws, so a new leaf component type
                        // needs its own case here.
                        componentLength = wrapper.Region.GetMaxX() - wrapper.Region.GetMinX();
                        break;
                    case AssemblyType.DoorLeafStileLatch:
                    case AssemblyType.DoorLeafJambMilledRightHand:
                    case AssemblyType.DoorLeafMeetingStile:
                        componentLength = wrapper.Region.GetMaxY() - wrapper.Region.GetMinY();
                        break;
                    default:
                        throw new InvalidOperationException($"Door Leaf Component Assembly Type Not Handled. \"{componentAssembly.Type}\"");
                }

                foreach (var assemblyPart in componentAssembly.AssemblyParts)
                {
                    // Set the part label
                    var partLabel = "dr";
                    if (hasSecondLeaf)
                    {
                        partLabel += $"{wrapper.LeafIndex}";
                    }

                    // We can still key off "h" vs "v" here, since AssemblyType is intentionally named related to the values used in the enum
                    partLabel += $"-{doorLeafLabel}{assemblyPart.AssemblyType}{pieceIndex}.p{panelEntrance.Command.StartPanel}";

                    if (!TryGetJobPart(jobParts, assemblyPart.PartNumber, elevationId, componentAssembly.Type.ToString(), out var partInfo))
                    {
                        continue;
                    }

                    if (partInfo.Handling == PartHandling.Counted)
                    {
                        miscParts.Add(CreateCountedMiscPart(partInfo.PartNumber, assemblyPart.Quantity, componentAssembly.Type.ToString()));
                    }
                    else if (partInfo.Handling == PartHandling.Optimized)
                    {
                        // For exact length cuts we need to know exactly how many we need
                        if (assemblyPart.ExactLength.HasValue)
                        {
                            componentLength = assemblyPart.ExactLength.Value;
                            if (assemblyPart.SpacingPartEveryDistance > 0d)
                            {
                                // The spacing count multiplies the assembly quantity and replaces
                                // the item's default quantity.
                                var qtyPerRun = GetQuantityForSpacedPart(assemblyPart, componentLength) * assemblyPart.Quantity;
                                var item = CreateCutListItem(assemblyPart, partInfo.PartNumber, componentLength, partLabel, elevationId);
                                item.Quantity = qtyPerRun;
                                cuts.Add(item);
                            }
                            else
                            {
                                var item = CreateCutListItem(assemblyPart, partInfo.PartNumber, componentLength, partLabel, elevationId);
                                cuts.Add(item);
                            }
                        }
                        else
                        {
                            // Non-exact optimized leaf parts are split into stock lengths by
                            // CreateCutForDoorLeaves.
                            CreateCutForDoorLeaves(partInfo, assemblyPart, componentLength + assemblyPart.LengthAdjustment.GetValueOrDefault(), partLabel, cuts, miscParts, elevationId, componentAssembly.Type.ToString());
                        }
                    }
                    else if (partInfo.Handling == PartHandling.Measured)
                    {
                        miscParts.Add(CreateLinealMiscPart(partInfo.PartNumber, componentLength + assemblyPart.LengthAdjustment.GetValueOrDefault(), assemblyPart.Quantity, componentAssembly.Type.ToString()));
                    }
                }
            }

            // Process Door Leaf Accessory Lists
            foreach (var accList in panelEntrance.DoorLeaf1.AccessoryLists)
            {
                // Leaf accessory quantities scale with how many components of that accessory type
                // the leaf metadata reports, for example 2 hinges per component × 3 components
                // gives 6.
                var accessoryComponentCount = panelEntrance.MetaDoorLeaf.GetAccessoryComponentCount(accList.Type);
                foreach (var part in accList.AccessoryParts)
                {
                    if (!TryGetJobPart(jobParts, part.PartNumber, elevationId, accList.Type.ToString(), out var partInfo))
                    {
                        continue;
                    }

                    if (partInfo.Handling == PartHandling.Counted)
                    {
                        miscParts.Add(CreateCountedMiscPart(part.PartNumber, accessoryComponentCount * part.Quantity));
                    }
                    else
                    {
                        _errorList.TryAddDistinctError(elevationId, EntranceAlerts.DoorLeafWrongHandlingType, ErrorSeverity.Error, $"{part.PartNumber}|{accList.Type}|{panelEntrance.PanelNumber}", new object[] { part.PartNumber, accList.Type.ToString(), panelEntrance.PanelNumber, PartHandling.Counted.ToString(), partInfo.Handling.ToString() });
                        continue;
                    }
                }
            }

            // Process Door Leaf Lineal Components
            foreach (var linealComp in panelEntrance.DoorLeaf1.LinealComponents)
            {
                // Lineal components take the length the leaf metadata reports for their type plus
                // each part's adjustment; these parts are added without a jobParts lookup.
                var maxLength = panelEntrance.MetaDoorLeaf.GetLinealComponentLength(linealComp.Type);

                foreach (var part in linealComp.Parts)
                {
                    miscParts.Add(CreateLinealMiscPart(part.PartNumber, maxLength + part.LengthAdjustment.GetValueOrDefault(), part.Quantity));
                }
            }
        }
        }
        finally
        {
            _isGeneratingEntranceParts = false;
        }
    }

    /// <summary>
    /// Fills in the spaces between the door jamb and the framing system filler profile. On each side, there is a
    /// pocket area and a flat area on the outside of the pocket. Flat areas go from the bulkhead to the transom
    /// depending on the type of filler. Pocket areas go from the bulkhead (if higher than transom) to the
    /// transom/side-lite.
    ///
    /// There are three potential types of fillers:
    /// 1. Shallow &amp; Deep: requires shallow pocket, shallow flat, deep pocket deep flat assemblies
    /// 2. Deep Filler: requires deep pocket and deep flat assemblies
    /// 3. Shallow Filler: requires shallow pocket and shallow flat assemblies
    ///
    /// What to fill with is determined by two devDefaults:
    /// 1. Is filler required (Required, Optional, Not Used) at the bulkhead?
    /// 2. Is filler required (Required, Match Sidelite) at the bottom of the sidelite?
    /// </summary>
    private void CutFillersForDoorJambs(ElevationMetadata elevationMetadata, MetaEntrance panelEntrance, Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts, string elevationId)
    {
        // The filler work uses the system's door frame, not the entrance's DoorFrame, and returns
        // if the system has none.
        var doorFrame = panelEntrance.System.DoorFrame;

        if (doorFrame is null)
        {
            return;
        }

        // Four resolver calls choose pocket and flat fillers for the left and right sides; each
        // out flag tells whether a depth mismatch is why a filler is missing.
        var fillerAlternates = FillerAlternates(elevationId);
        // A punch opening passes no framing system, so fillers resolve from the door frame and the
        // alternates alone.
        var framingSystem = elevationMetadata.IsPunchOpening ? null : elevationMetadata.FramingSystem;
        var pocketFillerAssembly = FillerAssemblyResolver.Resolve(
            doorFrame, framingSystem, fillerAlternates, elevationMetadata.IsPunchOpening,
            panelEntrance.PanelNumber, isLeftSide: true, flat: false,
            out var pocketDepthMismatch);
        var flatFillerAssembly = FillerAssemblyResolver.Resolve(
            doorFrame, framingSystem, fillerAlternates, elevationMetadata.IsPunchOpening,
            panelEntrance.PanelNumber, isLeftSide: true, flat: true,
            out var flatDepthMismatch);
        // Prepare for right side
        var rightPocketFillerAssembly = FillerAssemblyResolver.Resolve(
            doorFrame, framingSystem, fillerAlternates, elevationMetadata.IsPunchOpening,
            panelEntrance.PanelNumber, isLeftSide: false, flat: false,
            out var rightPocketDepthMismatch);
        var rightFlatFillerAssembly = FillerAssemblyResolver.Resolve(
            doorFrame, framingSystem, fillerAlternates, elevationMetadata.IsPunchOpening,
            panelEntrance.PanelNumber, isLeftSide: false, flat: true,
            out var rightFlatDepthMismatch);
        // Transom heights are lowered by the head receptor's vertical trim so the fillers stop
        // below the head.
        var headBufferY = elevationMetadata.HeadReceptor?.Assembly?.VerticalTrim ?? 0d;

        // Begin with left side of door jamb as per previous implementations.
        var jambPanelStart = panelEntrance.Command.StartPanel - 1;
        // Panel numbers start at 1, so the panel left of panel n sits at index n - 2, and panel 1
        // has no left neighbour.
        var jambPanelLeft = panelEntrance.PanelNumber == 1 ? null : elevationMetadata.Panels[panelEntrance.PanelNumber - 2];
        double maxTransomHeight = 0.0;
        if (jambPanelLeft?.Region is not null)
        {
            // If in between panels, find the mullion top points to compute maximum transom height. Otherwise we want the panel's top point.
            var (topPointsLeft, _) = jambPanelLeft.Region.GetTopBottomPoints();
            if (topPointsLeft.Count > 0)
            {
                // The left side uses the last top point of the left panel's region and the right
                // side uses the first top point of the right panel's; with no top points, the
                // panel's TopY is used.
                maxTransomHeight = topPointsLeft.Last().Y - headBufferY;
            }
            else
            {
                maxTransomHeight = jambPanelLeft.TopY - headBufferY;
            }
        }
        CutFillersForDoorJamb(elevationMetadata, doorFrame, jobParts, cuts, miscParts, elevationId, pocketFillerAssembly, flatFillerAssembly, pocketDepthMismatch, flatDepthMismatch, true, jambPanelStart, jambPanelLeft, maxTransomHeight, panelEntrance.PanelNumber);

        // Right side of door jamb
        var jambPanelEnd = panelEntrance.Command.EndPanel;
        // An entrance ending at the last panel has no right neighbour, so that side fills only
        // with flat filler.
        var jambPanelRight = panelEntrance.Command.EndPanel == elevationMetadata.Panels.Count ? null : elevationMetadata.Panels[panelEntrance.Command.EndPanel];
        maxTransomHeight = 0.0;
        if (jambPanelRight?.Region is not null)
        {
            var (topPointsRight, _) = jambPanelRight.Region.GetTopBottomPoints();
            if (topPointsRight.Count > 0)
            {
                maxTransomHeight = topPointsRight.First().Y - headBufferY;
            }
            else
            {
                maxTransomHeight = jambPanelRight.TopY - headBufferY;
            }
        }
        CutFillersForDoorJamb(elevationMetadata, doorFrame, jobParts, cuts, miscParts, elevationId, rightPocketFillerAssembly, rightFlatFillerAssembly, rightPocketDepthMismatch, rightFlatDepthMismatch, false, jambPanelEnd, jambPanelRight, maxTransomHeight, panelEntrance.PanelNumber);
    }

    /// <summary>
    /// Fills one jamb side run by run. With no neighbouring panel every run gets flat filler; with
    /// a neighbour it may add flat filler below the bulkhead, pocket filler from the bulkhead to
    /// the transom, and flat filler above the transom. Labels count up as "v{jamb}-fill/1", "/2",
    /// and so on.
    /// </summary>
    private void CutFillersForDoorJamb(
        ElevationMetadata elevationMetadata,
        DoorFrame? doorFrame,
        Dictionary<string, Part> jobParts,
        List<CutListItem> cuts,
        List<MiscPartListItem> miscParts,
        string elevationId,
        AssemblyBase? pocketFillerAssembly,
        AssemblyBase? flatFillerAssembly,
        bool pocketDepthMismatch,
        bool flatDepthMismatch,
        bool isLeftSide,
        int doorJambVertIndex,
        MetaPanel? panelToTheSide,
        double maxSideLiteFillerHeight,
        int entrancePanelNumber)
    {
        var fillerLabelIndex = 1;
        var framingSystem = elevationMetadata.IsPunchOpening ? null : elevationMetadata.FramingSystem;
        // The bulkhead rule comes from the job's configured source; Remove, ExtendWithSill and
        // CloseBack each change the branches below.
        var bulkheadSettings = BulkheadFillerRule.Resolve(_job.BulkheadFillerRuleSource, framingSystem, doorFrame);
        var jamb = elevationMetadata.Verticals[doorJambVertIndex];
        var jambX = jamb.X;
        var jambProfile = jamb.Assembly is AssemblyBaseWithProfile a ? a.Profile : 0;
        // Pocket fillers sit at the jamb X unmirrored. Flat fillers on the right side shift by the
        // jamb profile and are mirrored, while on the left they match the pocket placement.
        FillerRunPlacement PocketPlacement(double y)
        {
            return new FillerRunPlacement(jamb, jambX, y, false);
        }
        FillerRunPlacement FlatPlacement(double y)
        {
            return !isLeftSide
                ? new FillerRunPlacement(jamb, jambX + jambProfile, y, true)
                : new FillerRunPlacement(jamb, jambX, y, false);
        }

        // Using the MetaVertical API to calculate the intervals for each jamb, but might be overkill since jamb will internally set the RefMullions to main stiles
        foreach (var backMemberRun in elevationMetadata.Verticals[doorJambVertIndex].BackMemberRuns)
        {
            if (panelToTheSide == null)
            {
                if (flatFillerAssembly == null)
                {
                    if (bulkheadSettings != FillerAlongBulkheadSettings.Remove)
                    {
                        ReportMissingFiller(elevationId, doorFrame, entrancePanelNumber, flatDepthMismatch, isLeftSide, true, EntranceAlerts.DoorJambHasNoFlatFillerAssembly, entrancePanelNumber);
                    }
                    // With no flat filler assembly and no neighbour, the method returns and the
                    // remaining runs get no filler; the missing filler is reported unless the rule
                    // is Remove.
                    return;
                }

                // Each flat filler item is its own cut
                var length = backMemberRun.Item2 - backMemberRun.Item1;
                AddCutsOrMiscPartsForRun(jobParts, cuts, miscParts, elevationId, length, flatFillerAssembly.AssemblyParts, flatFillerAssembly.Type.ToString(), $"v{doorJambVertIndex}-fill/{fillerLabelIndex}", flatFillerAssembly, FlatPlacement(backMemberRun.Item1));
                fillerLabelIndex += 1;
            }
            else
            {
                var yBottom = backMemberRun.Item1;
                var yTop = backMemberRun.Item2;

                if (bulkheadSettings != FillerAlongBulkheadSettings.ExtendWithSill)
                {
                    // When the bulkhead is above the start of the run, the pocket filler starts above the bulkhead.
                    if (panelToTheSide.BulkheadHeight > backMemberRun.Item1 &&
                        !MathEx.AreApproximatelySame(panelToTheSide.BulkheadHeight, backMemberRun.Item1))
                    {
                        // When the bulkhead is above the whole run, the run is all flat filler and
                        // the pocket steps are skipped by continue; if the flat assembly is
                        // missing, the report is made and the pocket steps still run from the run
                        // bottom.
                        if (panelToTheSide.BulkheadHeight > backMemberRun.Item2)
                        {
                            if (flatFillerAssembly == null)
                            {
                                ReportMissingFiller(elevationId, doorFrame, entrancePanelNumber, flatDepthMismatch, isLeftSide, true, EntranceAlerts.DoorJambHasNoFlatFillerAssembly, entrancePanelNumber);
                            }
                            else
                            {
                                var length = backMemberRun.Item2 - backMemberRun.Item1;
                                AddCutsOrMiscPartsForRun(jobParts, cuts, miscParts, elevationId, length, flatFillerAssembly.AssemblyParts, flatFillerAssembly.Type.ToString(), $"v{doorJambVertIndex}-fill/{fillerLabelIndex}", flatFillerAssembly, FlatPlacement(backMemberRun.Item1));
                                fillerLabelIndex += 1;
                                continue;
                            }
                        }
                        else
                        {
                            // Example: bulkhead 24 with a 0.25 caulk joint starts the pocket at
                            // 24.25, plus the sill receptor trim when the system has a continuous
                            // sill.
                            yBottom = panelToTheSide.BulkheadHeight + panelToTheSide.BottomCaulkJoint;
                            if (elevationMetadata.FramingSystem?.HasContinuousSill ?? false)
                            {
                                yBottom += elevationMetadata.SillReceptor?.Assembly?.VerticalTrim ?? 0d;
                            }

                            // CloseBack also closes the space under the bulkhead with a flat
                            // filler from the run bottom up to the pocket start.
                            if (bulkheadSettings == FillerAlongBulkheadSettings.CloseBack)
                            {
                                if (flatFillerAssembly == null)
                                {
                                    ReportMissingFiller(elevationId, doorFrame, entrancePanelNumber, flatDepthMismatch, isLeftSide, true, EntranceAlerts.DoorJambHasNoFlatFillerAssembly, entrancePanelNumber);
                                }
                                else
                                {
                                    var length = yBottom - backMemberRun.Item1;
                                    AddCutsOrMiscPartsForRun(jobParts, cuts, miscParts, elevationId, length, flatFillerAssembly.AssemblyParts, flatFillerAssembly.Type.ToString(), $"v{doorJambVertIndex}-fill/{fillerLabelIndex}", flatFillerAssembly, FlatPlacement(backMemberRun.Item1));
                                    fillerLabelIndex += 1;
                                }
                            }
                        }
                    }
                    else
                    {
                        yBottom = backMemberRun.Item1;
                    }
                }

                // Pocket filler always runs from the (possibly extended) bulkhead placement up to the transom line, even when the
                // setting replaces the bulkhead filler above with a sill extension
                if (maxSideLiteFillerHeight <= backMemberRun.Item2)
                {
                    yTop = maxSideLiteFillerHeight;
                }
                else
                {
                    yTop = backMemberRun.Item2;
                }

                // Example: a run from 0 to 120 with a pocket from 24.25 to 84 gives 59.75"; a
                // neighbour that is itself part of the entrance gets no pocket filler.
                var pocketFillerLength = yTop - yBottom;
                if (pocketFillerLength > 0 && !panelToTheSide.IsPartOfEntrance)
                {
                    if (pocketFillerAssembly == null)
                    {
                        ReportMissingFiller(elevationId, doorFrame, entrancePanelNumber, pocketDepthMismatch, isLeftSide, false, EntranceAlerts.DoorJambHasNoSideliteFiller, entrancePanelNumber);
                    }
                    else
                    {
                        AddCutsOrMiscPartsForRun(jobParts, cuts, miscParts, elevationId, pocketFillerLength, pocketFillerAssembly.AssemblyParts, pocketFillerAssembly.Type.ToString(), $"v{doorJambVertIndex}-fill/{fillerLabelIndex}", pocketFillerAssembly, PocketPlacement(yBottom));
                        fillerLabelIndex += 1;
                    }
                }

                // Fill in sidelite space between filler and mtr when the
                // sidelite height was scheduled
                var entrancePanelIsRaked = elevationMetadata.Panels.FirstOrDefault(e => entrancePanelNumber == e.Number)?.IsRaked == true;
                if (!(entrancePanelIsRaked && panelToTheSide.IsRaked) && panelToTheSide.PanelHasHeightCommand && maxSideLiteFillerHeight < backMemberRun.Item2 && maxSideLiteFillerHeight > backMemberRun.Item1)
                {
                    if (flatFillerAssembly == null)
                    {
                        ReportMissingFiller(elevationId, doorFrame, entrancePanelNumber, flatDepthMismatch, isLeftSide, true, FrameAlerts.FillerAlongBulkheadHasNoFlatFillerAssembly, doorFrame.Description, entrancePanelNumber);
                    }
                    else
                    {
                        AddCutsOrMiscPartsForRun(jobParts, cuts, miscParts, elevationId, backMemberRun.Item2 - yTop, flatFillerAssembly.AssemblyParts, flatFillerAssembly.Type.ToString(), $"v{doorJambVertIndex}-fill/{fillerLabelIndex}", flatFillerAssembly, FlatPlacement(yTop));
                        fillerLabelIndex += 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The bulkhead filler alternate list for the current parse: the
    /// elevation's currently-picked update commands, so at recompute
    /// time the tool-library selections stand in for the committed
    /// slots. Empty at the initial parse, where the framing system's
    /// committed slots pick the material itself. Each update command
    /// is one aggregated command (all panels), so the level applies
    /// uniformly for this elevation.
    /// </summary>
    private IEnumerable<UpdateAssemblyCommand> FillerAlternates(string elevationId)
    {
        // The alternates are a deferred query, re-filtered each time a resolver enumerates it; an
        // elevation id absent from the job yields an empty sequence.
        var elevation = _job.Elevations.FirstOrDefault(item => item.Id == elevationId);
        if (elevation is null)
        {
            return Enumerable.Empty<UpdateAssemblyCommand>();
        }
        return elevation.Commands.OfType<UpdateAssemblyCommand>()
            .Where(command => AssemblyBase.IsFramingSystemFiller(command.Type));
    }

    /// <summary>
    /// Report a missing filler, or a filler depth mismatch, unless the door jambs are closed back.
    /// </summary>
    private void ReportMissingFiller(string elevationId, DoorFrame? doorFrame, int entrancePanelNumber, bool depthMismatch, bool isLeftSide, bool flat, string missingCode, params object[] missingData)
    {
        // Closed-back jambs need no filler, so nothing is reported for them.
        if (doorFrame.JambsAreClosedBack)
        {
            return;
        }
        if (depthMismatch)
        {
            // A depth mismatch becomes a warning naming the preferred depth and the side, keyed
            // "panel:side" so the same side of the same panel is reported once.
            var preferred = FillerAssemblyResolver.PreferredDepth(doorFrame, isLeftSide) == FillerPocketDepth.Deep
                ? "deep"
                : "shallow";
            var side = flat ? "flat door jamb" : isLeftSide ? "left door jamb" : "right door jamb";
            _errorList.TryAddDistinctError(elevationId, FrameAlerts.FillerPocketDepthNotMatched, ErrorSeverity.Warning, $"{entrancePanelNumber}:{side}", new object[] { doorFrame.Description, entrancePanelNumber, preferred, side });
        }
        else
        {
            _errorList.TryAddDistinctError(elevationId, missingCode, ErrorSeverity.Warning, null, missingData);
        }
    }

    /// <summary>
    /// Applies one run length to every part of an assembly, skipping unknown parts. Exact-length
    /// parts are handled here; all others go to CreateCutListItemOrPart, which adds the length
    /// adjustment.
    /// </summary>
    private void AddCutsOrMiscPartsForRun(Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts, string elevationId, double length, IReadOnlyList<AssemblyPart> assemblyParts, string componentName, string label, AssemblyBase? fabricationAssembly = null, FillerRunPlacement? fillerPlacement = null)
    {
        foreach (var assemblyPart in assemblyParts)
        {
            if (!TryGetJobPart(jobParts, assemblyPart.PartNumber, elevationId, componentName, out var partInfo))
            {
                continue;
            }

            // Generate exact length parts
            if (assemblyPart.ExactLength.HasValue)
            {
                // An exact-length part ignores the run length except for spacing: a 36" run with
                // 2" edges and 12" spacing gives 4 pieces per assembly quantity.
                var partLength = assemblyPart.ExactLength.Value;
                if (partInfo.Handling == PartHandling.Optimized)
                {
                    if (assemblyPart.SpacingPartEveryDistance > 0d)
                    {
                        var qtyPerRun = GetQuantityForSpacedPart(assemblyPart, length);
                        var totalQuantity = qtyPerRun * assemblyPart.Quantity;
                        var item = CreateCutListItem(assemblyPart, partInfo.PartNumber, partLength, label, elevationId);
                        item.Quantity = totalQuantity;
                        AttachFramingSystemFiller(item, partInfo, fabricationAssembly, fillerPlacement);
                        cuts.Add(item);
                    }
                    else
                    {
                        var item = CreateCutListItem(assemblyPart, partInfo.PartNumber, partLength, label, elevationId);
                        AttachFramingSystemFiller(item, partInfo, fabricationAssembly, fillerPlacement);
                        cuts.Add(item);
                    }
                }
                else if (partInfo.Handling == PartHandling.Measured)
                {
                    miscParts.Add(CreateLinealMiscPart(partInfo.PartNumber, partLength, assemblyPart.Quantity));
                }
                // Exact-length parts never fall through, so a counted part with an exact length
                // adds nothing on this path.
                continue;
            }

            CreateCutListItemOrPart(cuts, miscParts, label, assemblyPart, partInfo, length, elevationId, fabricationAssembly, fillerPlacement);
        }
    }

    /// <summary>
    /// Stamp a cut list item with the shared framing-system fabrication
    /// assembly and the canvas placement rule, so its 3D model draws the
    /// filler in the same place as the schedule silhouette. The X/Y made
    /// by the emit path are superseded; placement happens at build time
    /// from the attached state.
    /// </summary>
    private static void AttachFramingSystemFiller(CutListItem item, Part part, AssemblyBase? assembly, FillerRunPlacement? placement)
    {
        // Only filler assemblies with a placement are stamped; for any other item the method
        // leaves it unchanged.
        if (assembly is not FillerAssembly || placement is not { } fillerRun)
        {
            return;
        }
        item.Part = part;
        item.Assembly = assembly;
        item.FillerRunX = fillerRun.X;
        item.FillerRunY = fillerRun.Y;
        item.FillerRunMirrored = fillerRun.Mirrored;
        item.FillerJamb = fillerRun.Jamb;
    }

    /// <summary>
    /// Optimized door leaf parts without an exact length are split into stock-length pieces
    /// labelled "label", "label/2", "label/3".
    /// </summary>
    private void CreateCutForDoorLeaves(Part partInfo, AssemblyPart assemblyPart, double length, string label, ICollection<CutListItem> cuts, ICollection<MiscPartListItem> miscParts, string elevationId, string? component = null)
    {
        List<double> parts = new List<double>();
        if (partInfo.Handling != PartHandling.Counted)
        {
            if (partInfo.Handling == PartHandling.Optimized)
            {
                if (assemblyPart.ExactLength.HasValue)
                {
                    if (assemblyPart.SpacingPartEveryDistance > 0d)
                    {
                        var qtyPerRun = GetQuantityForSpacedPart(assemblyPart, length);
                        var item = CreateCutListItem(assemblyPart, partInfo.PartNumber, assemblyPart.ExactLength.Value, label, elevationId);
                        item.Quantity = qtyPerRun * assemblyPart.Quantity;
                        cuts.Add(item);
                    }
                    else
                    {
                        var item = CreateCutListItem(assemblyPart, partInfo.PartNumber, assemblyPart.ExactLength.Value, label, elevationId);
                        cuts.Add(item);
                    }
                    return;
                }

                // A component shorter than the stock becomes one piece.
                if (partInfo.Length > length)
                {
                    parts.Add(length);
                }
                else
                {
                    // With a stock length of 0 or less, the loop below would never end.
                    if (partInfo.Length <= 0)
                    {
                        throw new InvalidOperationException($"Max cut length for part '{partInfo.PartNumber}' is less than or equal to 0.");
                    }

                    // Create a part for the max length part and additional parts based on how many
                    // stock sized parts are needed to make up the difference
                    parts.Add(partInfo.Length);
                    var x = (double)partInfo.Length;
                    while (x + partInfo.Length < length)
                    {
                        parts.Add(partInfo.Length);
                        x += partInfo.Length;
                    }
                    parts.Add(length - x);
                }
                var index = 1;
                foreach (var part in parts)
                {
                    // The first piece keeps the plain label and later pieces get "/index".
                    var updatedLabel = label + (index == 1 ? string.Empty : "/" + index);
                    var item = CreateCutListItem(assemblyPart, partInfo.PartNumber, part, updatedLabel, elevationId);
                    cuts.Add(item);
                    index += 1;
                }
            }
            else
            {
                miscParts.Add(CreateCountedMiscPart(partInfo.PartNumber, length * assemblyPart.Quantity));
            }
        }
        else
        {
            miscParts.Add(CreateCountedMiscPart(partInfo.PartNumber, assemblyPart.Quantity));
        }
    }

    // Define method to generate parts for a given receptor
    private void GenerateReceptorParts(ElevationMetadata elevationMetadata, MetaReceptor? metaReceptor, Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts, string labelFormat, string parentCommandId)
    {
        // A null receptor adds nothing. A receptor without an assembly throws, since its back
        // member parts cannot be known.
        if (metaReceptor != null)
        {
            var receptorAssembly = metaReceptor.Assembly;
            if (receptorAssembly == null)
            {
                throw new NullReferenceException("Receptor Assembly property is unexpectedly null");
            }
            string elevationId = elevationMetadata.ElevationId;

            // Iterate through the receptor's back member assembly parts
            foreach (var assemblyPart in receptorAssembly.AssemblyParts.Where(ap => ap.Member == MemberType.Backmember))
            {
                if (!TryGetJobPart(jobParts, assemblyPart.PartNumber, elevationMetadata.ElevationId, receptorAssembly.Name, out var partInfo))
                {
                    continue;
                }

                // Handle exact length parts, they are basically static and do not repeat
                if (assemblyPart.ExactLength != null && assemblyPart.SpacingPartEveryDistance <= 0d)
                {
                    var index = 0;
                    foreach (var receptorRun in metaReceptor.ReceptorRuns)
                    {
                        foreach (var fragment in receptorRun.ReceptorFragments)
                        {
                            if (partInfo.Handling == PartHandling.Optimized)
                            {
                                var item = CreateCutListItem(assemblyPart, partInfo.PartNumber, assemblyPart.ExactLength.Value, string.Format(labelFormat, index), elevationId, false, 0, partInfo, receptorAssembly, null, null, metaReceptor, fragment);
                                RegisterHighlightRegion(item, fragment.Region);
                                cuts.Add(item);
                            }
                            else
                            {
                                miscParts.Add(CreateLinealMiscPart(partInfo.PartNumber, assemblyPart.ExactLength.Value, assemblyPart.Quantity));
                            }
                            index += 1;
                        }
                    }
                }
                else
                {
                    // Non Exact Length Parts & Exact length parts that need to be spaced
                    if (partInfo.Handling != PartHandling.Counted)
                    {
                        // The index again runs across all runs, so labels stay unique for this
                        // receptor and part.
                        var index = 0;
                        foreach (var receptorRun in metaReceptor.ReceptorRuns)
                        {
                            foreach (var fragment in receptorRun.ReceptorFragments)
                            {
                                var length = fragment.Length;
                                length += assemblyPart.LengthAdjustment.GetValueOrDefault();

                                // Spaced exact length parts: one item of the exact length per fragment, with the
                                // quantity spaced along the fragment's length (see GetQuantityForSpacedPart).
                                if (assemblyPart.ExactLength.HasValue && assemblyPart.SpacingPartEveryDistance > 0d)
                                {
                                    var exactLength = assemblyPart.ExactLength.GetValueOrDefault();
                                    // Spaced exact parts are counted on the adjusted fragment
                                    // length and emitted at the exact length with that count.
                                    var qtyPerRun = GetQuantityForSpacedPart(assemblyPart, length) * assemblyPart.Quantity;
                                    if (partInfo.Handling == PartHandling.Optimized)
                                    {
                                        var item = CreateCutListItem(assemblyPart, partInfo.PartNumber, exactLength, string.Format(labelFormat, index), elevationId, false, 0, partInfo, receptorAssembly, null, null, metaReceptor, fragment);
                                        item.Quantity = qtyPerRun;
                                        RegisterHighlightRegion(item, fragment.Region);
                                        cuts.Add(item);
                                    }
                                    else
                                    {
                                        miscParts.Add(CreateLinealMiscPart(partInfo.PartNumber, exactLength, qtyPerRun));
                                    }
                                }
                                else if (partInfo.Handling == PartHandling.Optimized)
                                {
                                    // On receptors the raked allowance takes precedence over the
                                    // arched one.
                                    if (fragment.IsRaked)
                                    {
                                        length += _job.LengthAddForRakedCuts;
                                    }
                                    else if (fragment.IsArched)
                                    {
                                        length += _job.LengthAddForArchedCuts;
                                    }
                                    var item = CreateCutListItem(assemblyPart, partInfo.PartNumber, length, string.Format(labelFormat, index), elevationId, fragment.IsRaked, 0, partInfo, receptorAssembly, null, null, metaReceptor, fragment);
                                    item.End1MiterAngleText = fragment.LeftMiterAngleText;
                                    item.End2MiterAngleText = fragment.RightMiterAngleText;
                                    RegisterHighlightRegion(item, fragment.Region);
                                    cuts.Add(item);
                                }
                                else
                                {
                                    // Measured receptor parts keep the adjusted fragment length
                                    // with the assembly quantity.
                                    miscParts.Add(CreateLinealMiscPart(partInfo.PartNumber, length, assemblyPart.Quantity));
                                }
                                index += 1;
                            }
                        }
                    }
                    else
                    {
                        var qty = 0;
                        if (assemblyPart.SpacingPartEveryDistance <= 0d)
                        {
                            // e.g. exactly two of this part per run is what is needed
                            qty = assemblyPart.Quantity;
                        }
                        else
                        {
                            // We need to know how many of this part to distribute throughout the run
                            qty = 0;
                            // Counted spaced parts are counted per non-excluded run across its
                            // width (RightX - X), not per fragment.
                            foreach (var receptorRun in metaReceptor.ReceptorRuns.Where(hp => !hp.IsExcluded))
                            {
                                qty += GetQuantityForSpacedPart(assemblyPart, receptorRun.RightX - receptorRun.X) * assemblyPart.Quantity;
                            }
                        }

                        // A zero total, such as a quantity of 0, adds no item.
                        if (qty > 0)
                        {
                            miscParts.Add(CreateCountedMiscPart(partInfo.PartNumber, qty));
                        }
                    }
                }
            }

            string assemblyName = receptorAssembly.Name;
            var spliceParts = receptorAssembly.SpliceParts;
            // Splice joints are summed over all runs before the receptor's splice parts are
            // generated.
            int spliceCount = metaReceptor.ReceptorRuns.Sum(r => r.ReceptorFragments.SpliceCount);
            GenerateSpliceParts(elevationMetadata, jobParts, miscParts, cuts, spliceParts, spliceCount, assemblyName);
        }
    }

    /// <summary>
    /// Generates the stop, expansion, and other parts that are attached to the end of a head or sill receptor.
    /// These are typically generated per receptor run since in overhead vertical mulls we need a set of parts
    /// for each receptor.
    /// </summary>
    private void GenerateEndDamParts(ElevationMetadata elevationMetadata, MetaReceptor? metaReceptor, Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts, string parentCommandId)
    {
        var receptorAssembly = metaReceptor?.Assembly;
        if (receptorAssembly == null)
        {
            return;
        }

        var elevationId = elevationMetadata.ElevationId;
        var endDamParts = receptorAssembly.EndDamParts;
        if (endDamParts == null || endDamParts.Count == 0)
        {
            return;
        }

        // Dam/cap quantity is one set per run end that is not marked as needing no dam.
        int runEndCount = metaReceptor!.ReceptorRuns.Sum(r => (r.NeedsEndDamLeft != false ? 1 : 0) + (r.NeedsEndDamRight != false ? 1 : 0));

        foreach (var endDamPart in endDamParts)
        {
            if (!TryGetJobPart(jobParts, endDamPart.PartNumber, elevationId, receptorAssembly.Name + " End Dam/Cap Parts", out var partInfo))
            {
                continue;
            }

            int qty = runEndCount * endDamPart.Quantity;
            // End dam parts have no measured run, so their length is only their LengthAdjustment.
            double length = endDamPart.LengthAdjustment.GetValueOrDefault();
            if (partInfo.Handling == PartHandling.Optimized)
            {
                // Optimized end dam cuts are labelled "hr-end" for the head receptor and "sr-end"
                // for any other command id.
                string label = parentCommandId == "HeadReceptor" ? "hr-end" : "sr-end";
                var item = CreateCutListItem(endDamPart, partInfo.PartNumber, length, label, elevationId, false, 0, partInfo, receptorAssembly, null, null, metaReceptor);
                item.Quantity = qty;
                cuts.Add(item);
            }
            else if (partInfo.Handling == PartHandling.Measured)
            {
                miscParts.Add(CreateLinealMiscPart(partInfo.PartNumber, length, qty));
            }
            else if (partInfo.Handling == PartHandling.Counted)
            {
                miscParts.Add(CreateCountedMiscPart(partInfo.PartNumber, qty));
            }
        }
    }

    /// <summary>
    /// Quantity is a double because some callers pass lengths or products of lengths and counts.
    /// </summary>
    private MiscPartListItem CreateCountedMiscPart(string partNumber, double quantity, string? component = null)
    {
        return new MiscPartListItem() { PartNumber = partNumber, Quantity = quantity, Component = component, IsEntranceRelated = _isGeneratingEntranceParts };
    }

    /// <summary>
    /// A call with a string third argument binds to this overload instead of the quantity one, and
    /// the string becomes the component with quantity 1.
    /// </summary>
    private MiscPartListItem CreateLinealMiscPart(string partNumber, double length, string source)
    {
        return CreateLinealMiscPart(partNumber, length, component: source);
    }

    private MiscPartListItem CreateLinealMiscPart(string partNumber, double length, double quantity = 1, string? component = null)
    {
        return new MiscPartListItem() { PartNumber = partNumber, Length = length, Quantity = quantity, Component = component, IsEntranceRelated = _isGeneratingEntranceParts };
    }

    /// <summary>
    /// Cut factory for items without an AssemblyPart, such as adaptors and splices. Length is
    /// rounded to either the 32nd or the 16th precision code, and the same code is stored so later
    /// display matches the rounding.
    /// </summary>
    private CutListItem CreateCutListItem(
    AssemblyType assemblyType,
    string partNumber,
    double length,
    string label,
    string elevationId,
    int quantity = 1,
    bool use32ndPrecision = false,
    Part? part = null,
    AssemblyBase? assembly = null,
    MetaVertical? metaVertical = null,
    MetaHorizontal? metaHorizontal = null,
    MetaReceptor? metaReceptor = null,
    object? fragment = null)
    {
        var item = new CutListItem(partNumber, elevationId, label)
        {
            AssemblyType = assemblyType,
            Quantity = quantity,
            Length = MathEx.RoundToPrecision(length, use32ndPrecision ? PRECISION_THIRTYSECOND : PRECISION_SIXTEENTH),
            Precision = use32ndPrecision ? PRECISION_THIRTYSECOND : PRECISION_SIXTEENTH,
            Part = part,
            Assembly = assembly,
            MetaVertical = metaVertical,
            MetaHorizontal = metaHorizontal,
            IsEntranceRelated = _isGeneratingEntranceParts,
            MetaReceptor = metaReceptor
        };
        return item;
    }

    /// <summary>
    /// Precision order: a forced gap precision first, then the precision implied by the part's
    /// length adjustment or exact length, then sixteenths. The quantity starts at the assembly part
    /// quantity and many callers overwrite it.
    /// </summary>
    private CutListItem CreateCutListItem(AssemblyPart assemblyPart, string partNumber, double length, string label, string elevationId, bool isRaked = false, int forcePrecision = 0, Part? part = null, AssemblyBase? assembly = null, MetaVertical? metaVertical = null, MetaHorizontal? metaHorizontal = null, MetaReceptor? metaReceptor = null, object? fragment = null)
    {
        int precision = PRECISION_SIXTEENTH;
        if (forcePrecision > 0)
        {
            precision = forcePrecision;
        }
        else
        {
            var possiblePrecision = GetLengthOptionPrecision(assemblyPart);
            if (possiblePrecision > 0)
            {
                precision = possiblePrecision;
            }
        }
        var item = new CutListItem(partNumber, elevationId, label)
        {
            AssemblyType = assemblyPart.AssemblyType,
            Quantity = assemblyPart.Quantity,
            Length = MathEx.RoundToPrecision(length, precision),
            Precision = precision,
            IsRaked = isRaked,
            RakeDropAdded = isRaked ? _job.LengthAddForRakedCuts != 0 ? _job.LengthAddForRakedCuts : default(double?) : null,
            Part = part,
            Assembly = assembly,
            AssemblyPart = assemblyPart,
            MetaVertical = metaVertical,
            MetaHorizontal = metaHorizontal,
            MetaReceptor = metaReceptor,
            Fragment = fragment,
            IsEntranceRelated = _isGeneratingEntranceParts
        };
        return item;
    }

    private void RegisterHighlightRegion(CutListItem item, Region? region)
    {
        // Keyed by the item's Key, so a later item with the same key replaces the earlier region.
        if (region != null)
            _cutListRegionMap[item.Key] = region;
    }

    private static int GetLengthOptionPrecision(AssemblyPart assemblyPart)
    {
        // LengthAdjustment wins whenever it has a value, so an adjustment of 0 returns 0 without
        // looking at ExactLength.
        var lo = assemblyPart.LengthAdjustment ?? assemblyPart.ExactLength;
        if (lo == null || lo == 0)
        {
            return 0;
        }
        // Example: 0.046875 (3/64) is not a multiple of 1/32 but is of 1/64, giving 6; 0.09375
        // (3/32) gives 5; 0.125 is a whole eighth, gives 0, and the caller keeps sixteenths.
        if (lo % ONE_THIRTYSECOND != 0 && lo % ONE_SIXTYFOURTH == 0)
        {
            return PRECISION_SIXTYFOURTH;
        }
        if (lo % ONE_SIXTEENTH != 0 && lo % ONE_THIRTYSECOND == 0)
        {
            return PRECISION_THIRTYSECOND;
        }
        return 0;
    }

    private static int GetAssemblyGapPrecision(AssemblyBaseWithProfile assembly, MemberType memberType)
    {
        // Only framing system assemblies have a gap at the ends; any other assembly gives 0 and
        // lets the part's own precision decide.
        if (assembly is not FramingSystemAssembly fsa)
        {
            return 0;
        }
        var gap = memberType == MemberType.Pressureplate
            ? fsa.PressurePlateGapAtEnds
            : fsa.FaceCoverGapAtEnds;
        if (gap == 0)
        {
            return 0;
        }
        // The same fraction test as GetLengthOptionPrecision: a 1/32 gap gives 5 and a 3/64 gap
        // gives 6.
        if (gap % ONE_THIRTYSECOND != 0 && gap % ONE_SIXTYFOURTH == 0)
        {
            return PRECISION_SIXTYFOURTH;
        }
        if (gap % ONE_SIXTEENTH != 0 && gap % ONE_THIRTYSECOND == 0)
        {
            return PRECISION_THIRTYSECOND;
        }
        return 0;
    }

    /// <summary>
    /// Combines a generated cut list with stored user modifications. Zero-length cuts are dropped,
    /// each modification is classed as Modified or AddedByUser by whether its key exists among the
    /// generated cuts, and user items either replace the matching generated cut in place or are
    /// appended.
    /// </summary>
    public List<CutListItem> MergeGeneratedCutsWithUserChangesSync(List<CutListItem> generatedCutList, List<CutListModification> cutListModifications, Elevation elevation, Job job)
    {
        var parts = generatedCutList.Where(c => c.Length > 0).ToList();
        var finishesById = job.Finishes.ToDictionary(f => f.Id, f => f);

        // With no modifications the filtered list is returned as generated.
        if (cutListModifications.Count == 0)
        {
            return parts;
        }

        var cutsByKey = new Dictionary<string, CutListItem>();
        foreach (var cut in parts)
        {
            try
            {
                // The first cut of each key becomes the lookup target; a later cut with the same
                // key adds its quantity to it.
                cutsByKey.TryGetValue(cut.Key, out var existingCutSameKey);
                if (existingCutSameKey == null)
                {
                    cutsByKey.Add(cut.Key, cut);
                }
                else
                {
                    existingCutSameKey.Quantity += cut.Quantity;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Issue adding cut to cut list with key '" + cut.Key + "'", ex);
            }
        }

        foreach (var cutModification in cutListModifications)
        {
            // Each modification is deep-copied so setting its State does not change the caller's
            // stored modification.
            var clm = cutModification.DeepCopy();
            var key = clm.Key;


            // A Removed modification keeps its state and replaces the matching generated cut like
            // a modified one.
            if (clm.State != CutListItemState.Removed)
            {
                if (cutsByKey.ContainsKey(key)) clm.State = CutListItemState.Modified;
                else clm.State = CutListItemState.AddedByUser;
            }

            CutListItem cli = new CutListItem(clm);

            // Finish lookup tolerates a null Parts list or an unknown part number by passing null
            // to DetermineFinishToUse.
            var associatedPart = job.Parts?.FirstOrDefault(p => p.PartNumber == cli.PartNumber);
            cli.Finish = PartSelectionHelpers.DetermineFinishToUse(associatedPart, finishesById, elevation.FinishId ?? job.FinishId).Finish;
            cli.Elevation = elevation;

            if (clm.State == CutListItemState.AddedByUser)
            {
                parts.Add(cli);
            }
            else
            {
                // A modification whose key matches no generated cut and is not AddedByUser leaves
                // the list unchanged.
                if (cutsByKey.TryGetValue(key, out var cut))
                {
                    var index = parts.IndexOf(cut);
                    if (index >= 0)
                    {
                        parts[index] = cli;
                    }
                }
            }
        }

        return parts;
    }
}
