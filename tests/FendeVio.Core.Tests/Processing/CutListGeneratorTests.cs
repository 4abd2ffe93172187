/*
 * Drives CutListGenerator through the SmallElevation fixture to check the cut list and misc parts
 * for each kind of member. These cover receptors, verticals with splices, spaced and glazing
 * parts, stops, adaptors, gaskets, perimeter accessories, horizontals, face covers, bulkhead
 * fillers and door leaves. Each test edits a built or empty elevation and then calls Generate. The
 * expected lengths, quantities, labels, precisions and job errors are traced from those edits,
 * with quantities doubled because the fixture elevation has two copies. One test calls
 * MergeGeneratedCutsWithUserChangesSync directly to check how saved user changes are applied.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using FendeVio.Core.Metadata;
using FendeVio.Core.Processing;
using FendeVio.Models;
using FendeVio.Models.Assemblies;
using static FendeVio.Core.Tests.SmallElevation;

namespace FendeVio.Core.Tests.Processing;

public class CutListGeneratorTests
{
    [Fact]
    public void Small_elevation_gives_its_cuts_and_parts_for_each_copy_with_the_job_finish()
    {
        var elevation = Build();

        var (cuts, misc) = elevation.Generate();

        // Every cut quantity is 2, one piece per copy. Labels are sorted ordinally so the order
        // does not depend on culture.
        Assert.Equal(
            [("L1-B", 44d, 2), ("L1-L", 92, 2), ("L1-R", 92, 2), ("L1-T", 44, 2), ("L1.adpt-ext2-B", 44, 2), ("L1.adpt-int1-B", 44, 2),
             ("dr-thr.p2", 36, 2), ("h-r0.p1", 44, 2), ("hr-0(1)", 60, 2), ("hr-0(2)", 26, 2), ("sr-0", 24, 2), ("sr-1", 24, 2),
             ("v0#1", 96, 2), ("v1#1", 96, 2), ("v1-fill/1", 95, 2), ("v2#1", 96, 2), ("v2-fill/1", 96, 2)],
            cuts.Select(c => (c.Label, c.Length, c.Quantity)).OrderBy(c => c.Label, StringComparer.Ordinal));
        // Each cut carries precision 4 and the job finish F1.
        Assert.All(cuts, c => Assert.Equal((4, "F1"), (c.Precision, c.Finish.Id)));
        Assert.Equal(
            [("ED-1", 0d, 4d), ("ED-1", 0, 4), ("G-1", 44.25, 2), ("SB-1", 0, 4), ("SP-1", 0, 2)],
            misc.Select(p => (p.PartNumber, p.Length, p.Quantity)).Order());
        Assert.All(misc, p => Assert.Equal("F1", p.Finish!.Id));
        Assert.Empty(elevation.Errors.JobErrors);
    }

    [Fact]
    public void Merge_replaces_modified_and_removed_cuts_in_place_adds_the_users_and_drops_zero_lengths()
    {
        var elevation = Build();
        // Generated cuts all use part M-1 in elevation E1 with quantity 2; a change matches a cut
        // by elevation, part and label.
        CutListItem Generated(string label, double length) => new("M-1", "E1", label) { Length = length, Quantity = 2 };
        CutListModification Change(string label, double length, CutListItemState state = CutListItemState.Generated)
            => new() { ElevationId = "E1", PartNumber = "M-1", Label = label, Length = length, Quantity = 1, State = state };
        var modification = Change("v0", 95);
        var generator = new CutListGenerator(elevation.Errors);

        // v0 is shortened to 95 and v1 is removed. The zero-length cut is dropped, and "extra"
        // matches no generated cut, so it is added as the user's.
        var merged = generator.MergeGeneratedCutsWithUserChangesSync(
            [Generated("v0", 96), Generated("v1", 96), Generated("zero", 0), Generated("v2", 96)],
            [modification, Change("v1", 96, CutListItemState.Removed), Change("extra", 12)],
            elevation.Elevation,
            elevation.Job);
        // With no changes, only the zero-length cut is dropped.
        var unchanged = generator.MergeGeneratedCutsWithUserChangesSync([Generated("v0", 96), Generated("zero", 0)], [], elevation.Elevation, elevation.Job);

        Assert.Equal(
            [("v0", 95d, CutListItemState.Modified), ("v1", 96, CutListItemState.Removed), ("v2", 96, CutListItemState.Generated), ("extra", 12, CutListItemState.AddedByUser)],
            merged.Select(c => (c.Label, c.Length, c.State)));
        // A removed cut stays in its place in the list but is marked as excluded.
        Assert.True(merged[1].IsExcluded);
        Assert.True(merged[3].IsAddedByUser);
        // The user's added cut takes the job finish and the elevation object itself.
        Assert.Equal("F1", merged[3].Finish.Id);
        Assert.Same(elevation.Elevation, merged[3].Elevation);
        // The Modified state lives on the merged cut; the modification object passed in stays
        // Generated.
        Assert.Equal(CutListItemState.Generated, modification.State);
        Assert.Equal(["v0"], unchanged.Select(c => c.Label));
    }

    [Fact]
    public void Part_with_no_number_or_not_in_the_job_is_reported_once_and_left_out()
    {
        var elevation = Build();
        // The stop gets a part with an empty number and a part X-9 that is not in the job.
        elevation.Metadata.Lites[0].Stops.TopStop!.AssemblyParts.AddRange([Member(""), Member("X-9")]);

        var (cuts, _) = elevation.Generate();

        // The empty number gives JOB_002 keyed by the assembly name. The unknown part gives
        // JOB_001 keyed "part|assembly". Each is reported once, even though there are two copies.
        Assert.Equal([("JOB_002", "Stop"), ("JOB_001", "X-9|Stop")], elevation.Errors.JobErrors.Select(e => (e.Code, e.Distinction)));
        Assert.Equal("Part X-9 used by Stop is not in the job.", elevation.Errors.JobErrors[1].Error);
        // The four stop cuts are still made; only the bad parts are left out.
        Assert.Equal(4, cuts.Count(c => c.Label.StartsWith("L1-")));
    }

    [Fact]
    public void Cut_longer_than_its_stock_is_split_into_stock_lengths_only_where_the_part_allows_breaks()
    {
        var elevation = Empty();
        elevation.AddParts(Optimized("B-1", 144, breaks: true), Optimized("N-1", 144), Counted("ED-1"));
        // The 300 head receptor cut is longer than B-1's 144 stock, and B-1 allows breaks, so it
        // is split 144 + 144 + 12.
        elevation.Metadata.HeadReceptor = Receptor("B-1", 0, 300, Piece(300));
        // N-1 has the same stock but no breaks, so its 300 cut stays in one piece.
        elevation.Metadata.SillReceptor = Receptor("N-1", 0, 300, Piece(300));

        var (cuts, _) = elevation.Generate();

        Assert.Equal([("hr-0(1)", 144d, 2), ("hr-0(2)", 144, 2), ("hr-0(3)", 12, 2), ("sr-0", 300, 2)],
            cuts.Select(c => (c.Label, c.Length, c.Quantity)).OrderBy(c => c.Label, StringComparer.Ordinal));
    }

    [Fact]
    public void Splice_parts_follow_the_splices_counted_as_parts_or_cut_at_their_exact_length()
    {
        var elevation = Empty();
        elevation.AddParts(Optimized("M-1"), Counted("SP-1"), Optimized("SPX-1"), Optimized("SPN-1"), Measured("SPM-1"));
        var mullion = new FramingSystemAssembly { Name = "Mullion", AssemblyParts = [Member("M-1")] };
        // Three pieces make two splices. SP-1 is counted, so it becomes 4 misc parts. SPX-1 has an
        // exact length, so it becomes a cut of 6. SPN-1 is optimized with no exact length and is
        // reported. SPM-1 is measured, quantity 2, so it becomes 8 misc parts of length 4.
        mullion.SpliceParts = [Member("SP-1"), new AssemblyPart { PartNumber = "SPX-1", Quantity = 1, ExactLength = 6 }, Member("SPN-1"),
            new AssemblyPart { PartNumber = "SPM-1", Quantity = 2, ExactLength = 4 }];
        elevation.Metadata.Verticals = [Vertical(0, 0, mullion, Upright(0, 0, 40, true), Upright(0, 40, 80, true), Upright(0, 80, 96, true))];

        var (cuts, misc) = elevation.Generate();

        Assert.Equal([("v0#1", 40d, 2), ("v0#2", 40, 2), ("v0#3", 16, 2), ("splice", 6, 4)], cuts.Select(c => (c.Label, c.Length, c.Quantity)));
        Assert.Equal([("SP-1", 0d, 4d), ("SPM-1", 4, 8)], misc.Select(p => (p.PartNumber, p.Length, p.Quantity)));
        // CUT-03 names the splice part and its source, "Mullion.SpliceParts".
        Assert.Equal(("CUT-03", "SPN-1|Mullion.SpliceParts"), (Assert.Single(elevation.Errors.JobErrors).Code, elevation.Errors.JobErrors[0].Distinction));
    }

    [Fact]
    public void Vertical_glazing_parts_not_in_the_job_are_reported_and_spaced_exact_parts_skip_pieces_without_ends()
    {
        var elevation = Empty();
        elevation.AddParts(Optimized("M-1"), Optimized("CL-1"), Measured("SM-1"));
        elevation.Metadata.FramingSystem = new FramingSystem();
        // Parts spaced every 24 with an exact length of 3 are counted along the fragment rather
        // than cut to its length.
        AssemblyPart Spaced(string number) => new() { PartNumber = number, Quantity = 1, ExactLength = 3, SpacingPartEveryDistance = 24, Member = MemberType.Backmember };
        var mullion = new FramingSystemAssembly { Name = "Mullion", AssemblyParts = [Member("M-1"), Spaced("CL-1"), Spaced("SM-1")] };
        // The second, empty fragment has no ends, so it adds no spaced parts.
        var vertical = Vertical(0, 0, mullion, Upright(0, 0, 96), new MetaVerticalFragment());
        // The adaptor, fastener and gasket named by the glazing option are not in the job, so each
        // is reported with its role.
        vertical.GlazingOption = new GlazingOption { InteriorAdaptor = "AD-X", Fastener = "FS-X", FastenerSpacing = 12, InteriorGasket = "G-X" };
        vertical.AdaptorRuns = [new MullionRun(0, 96)];
        elevation.Metadata.Verticals = [vertical];

        var (cuts, misc) = elevation.Generate();

        Assert.Equal(["AD-X|Interior Adapter", "FS-X|Fastener", "G-X|Interior Gasket"], elevation.Errors.JobErrors.Select(e => e.Distinction));
        // Both the v0 cut and the single measured part come to 10: five per copy for the one
        // fragment with ends.
        Assert.Equal(10, Cut(cuts, "v0").Quantity);
        Assert.Equal(10, Assert.Single(misc).Quantity);
    }

    [Fact]
    public void Precision_follows_the_finest_fraction_of_the_length_adjustment()
    {
        var elevation = Empty();
        elevation.AddParts(Optimized("P6"), Optimized("P5"), Optimized("P4"), Counted("ED-1"));
        elevation.Metadata.HeadReceptor = Receptor("P6", 0, 10, Piece(10));
        // Each member's length adjustment sets its precision from its finest fraction: 3/64 gives
        // 6, 3/32 gives 5, and 1/8 gives 4. Each length is 10 plus the adjustment.
        elevation.Metadata.HeadReceptor.Assembly!.AssemblyParts = [Member("P6", adjustment: 3 / 64d), Member("P5", adjustment: 3 / 32d), Member("P4", adjustment: 0.125)];

        var (cuts, _) = elevation.Generate();

        Assert.Equal([("P6", 10.046875, 6), ("P5", 10.09375, 5), ("P4", 10.125, 4)], cuts.Select(c => (c.PartNumber, c.Length, c.Precision)));
    }

    [Fact]
    public void End_dams_are_taken_once_for_each_run_end_not_marked_as_needing_none()
    {
        var elevation = Empty();
        elevation.AddParts(Optimized("HR-1"), Counted("ED-1"), Optimized("EC-1"));
        var receptor = Receptor("HR-1", 0, 40, Piece(40));
        // EC-1 is an end dam part cut to length 3.
        receptor.Assembly!.EndDamParts.Add(Member("EC-1", adjustment: 3));
        // The first run keeps only its left end, and the second run added below keeps only its
        // right end: 2 ends × 2 copies = 4 cuts, and the same count of ED-1.
        receptor.ReceptorRuns[0].NeedsEndDamRight = false;
        receptor.ReceptorRuns.Add(new MetaReceptorRun { X = 40, RightX = 80, NeedsEndDamLeft = false, NeedsEndDamRight = true, ReceptorFragments = [Piece(40)] });
        elevation.Metadata.HeadReceptor = receptor;

        var (cuts, misc) = elevation.Generate();

        Assert.Equal((3d, 4), (Cut(cuts, "hr-end").Length, Cut(cuts, "hr-end").Quantity));
        Assert.Equal(("ED-1", 4d), (Assert.Single(misc).PartNumber, misc[0].Quantity));
    }

    [Fact]
    public void Stops_share_the_bottom_label_number_several_top_pieces_and_measure_the_sides_between_their_ends()
    {
        var elevation = Build();
        var stops = elevation.Metadata.Lites[0].Stops;
        // The two equal 22 bottom pieces share the label L1-B, giving quantity 4. The two top
        // pieces are numbered -1 and -2, and with the right stop removed there is no L1-R cut.
        stops.BottomFragments = [Piece(22), Piece(22)];
        stops.TopFragments = [Piece(20), Piece(24)];
        stops.RightStop = null;

        var (cuts, _) = elevation.Generate();

        Assert.Equal([("L1-B", 22d, 4), ("L1-L", 92, 2), ("L1-T-1", 20, 2), ("L1-T-2", 24, 2)],
            cuts.Where(c => c.PartNumber == "ST-1").Select(c => (c.Label, c.Length, c.Quantity)).OrderBy(c => c.Label, StringComparer.Ordinal));
    }

    [Fact]
    public void Glazing_edges_take_gaskets_with_allowances_adaptors_numbered_round_the_lite_and_setting_blocks_at_the_bottom()
    {
        var elevation = Build();
        var framing = elevation.Metadata.FramingSystem!;
        (framing.HorizontalGasketATD, framing.VerticalGasketATD, framing.GasketAllowance, framing.HorizontalAdaptorATD) = (0.25, 0.5, 0.25, 3 / 32d);
        // The bottom adaptor is made to start at 49.75. A left adaptor running from Y = 2 to 97.5
        // is then added, so its length is 95.5.
        var bottom = elevation.Metadata.Adaptors[0];
        (bottom.DloP1, bottom.AdapterP1) = (new Point3D(49.75, 2, 0), new Point3D(49.75, 2, 0));
        elevation.Metadata.Adaptors.Add(new MetaGlazing
        {
            Lite = bottom.Lite, LabelDirection = "L", GlazingOption = bottom.GlazingOption, Direction = new Vector3D(0, 1, 0),
            DloP1 = new Point3D(2, 2, 0), DloP2 = new Point3D(2, 97.5, 0), AdapterP1 = new Point3D(2, 2, 0), AdapterP2 = new Point3D(2, 97.5, 0),
        });

        var (cuts, misc) = elevation.Generate();

        // Interior and exterior adaptors are numbered in turn round the lite: int1 and ext2 on the
        // bottom, int3 and ext4 on the left.
        Assert.Equal(
            [("L1.adpt-ext2-B", 47.75, 5, AssemblyType.ExteriorAdaptor), ("L1.adpt-ext4-L", 95.5, 4, AssemblyType.ExteriorAdaptor),
             ("L1.adpt-int1-B", 47.75, 5, AssemblyType.InteriorAdaptor), ("L1.adpt-int3-L", 95.5, 4, AssemblyType.InteriorAdaptor)],
            cuts.Where(c => c.Label.Contains("adpt")).Select(c => (c.Label, c.Length, c.Precision, c.AssemblyType)).OrderBy(c => c.Label, StringComparer.Ordinal));
        Assert.Equal([49d, 98], misc.Where(p => p.PartNumber == "G-1").Select(p => p.Length));
        // Setting blocks come only from the bottom edge: 4 SB-1 in total.
        Assert.Equal(4, Assert.Single(misc, p => p.PartNumber == "SB-1").Quantity);
    }

    [Fact]
    public void Frame_perimeter_part_is_measured_round_the_elevation_and_a_counted_one_is_reported()
    {
        var elevation = Build();
        elevation.AddParts(Measured("PM-1"), Counted("PC-1"));
        // The perimeter of the 86 × 96 region is 2 × (86 + 96) = 364, taken once per copy.
        elevation.Metadata.ElevationRegion = Rectangle(0, 0, 86, 96);
        elevation.Metadata.FramingSystem!.LinealComponents =
            [new LinealComponent { Type = LinealComponentType.AccessoryList, Parts = [Member("PM-1"), Member("PC-1")] }];

        var (_, misc) = elevation.Generate();

        Assert.Equal((364d, 2d), (Assert.Single(misc, p => p.PartNumber == "PM-1").Length, misc.Single(p => p.PartNumber == "PM-1").Quantity));
        // The counted PC-1 cannot be measured, so it is left out and reported as FRAME-08.
        Assert.DoesNotContain(misc, p => p.PartNumber == "PC-1");
        var error = Assert.Single(elevation.Errors.JobErrors);
        Assert.Equal("FRAME-08", error.Code);
        Assert.Contains("expected to have handling type 'Measured' but instead has a handling type of 'Counted'", error.Error);
    }

    [Fact]
    public void Horizontal_group_is_cut_once_from_its_first_member_with_arched_and_raked_allowances()
    {
        var elevation = Build();
        (elevation.Job.LengthAddForArchedCuts, elevation.Job.LengthAddForRakedCuts) = (1, 0.5);
        var first = elevation.Metadata.Panels[0].Horizontals[0];
        first.RowNumber = 1;
        // The first fragment is both arched and raked, and 40 + 1 = 41 shows that only the arched
        // allowance is added. The raked fragment gives 30 + 0.5 = 30.5 and keeps its miter angle
        // text "30".
        first.BackMemberFragments = [new() { Length = 40, IsArched = true, IsRaked = true }, new() { Length = 30, IsRaked = true, LeftMiterAngleText = "30" }];
        MetaHorizontal Other(string group) => new() { HorizontalGroupId = group, Assembly = first.Assembly, BackMemberFragments = [Piece(10)] };
        var header = Other("DH");
        header.ParentCommandId = "DoorHeaderHorizontal";
        var excluded = Other("X");
        excluded.IsExcluded = true;
        // The door header member (ParentCommandId DoorHeaderHorizontal) and the excluded member
        // give no H-1 cut.
        elevation.Metadata.Panels[1].Horizontals = [Other("H1"), header, excluded];

        var (cuts, _) = elevation.Generate();

        Assert.Equal([("h-r0.p1", 10d, false, ""), ("h-r1.p1#1", 41, true, ""), ("h-r1.p1#2", 30.5, true, "30")],
            cuts.Where(c => c.PartNumber == "H-1").Select(c => (c.Label, c.Length, c.IsRaked, c.End1MiterAngleText)).OrderBy(c => c.Label, StringComparer.Ordinal));
    }

    [Fact]
    public void Vertical_pieces_are_numbered_past_excluded_verticals_raked_ones_lengthened_and_endless_ones_measured_along_their_path()
    {
        var elevation = Empty();
        elevation.Job.LengthAddForRakedCuts = 0.5;
        elevation.AddParts(Optimized("M-1"));
        var mullion = new FramingSystemAssembly { Name = "Mullion", AssemblyParts = [Member("M-1")] };
        var raked = Upright(10, 0, 40);
        (raked.IsRaked, raked.BottomMiterAngleText, raked.TopMiterAngleText) = (true, "45", "15");
        // The bent path measures 5 (a 3-4 step) plus 6 = 11, the length of the second cut.
        var bent = new MetaVerticalFragment { Path = new LinearPath([new Point3D(10, 40, 0), new Point3D(13, 44, 0), new Point3D(13, 50, 0)]) };
        var excluded = Vertical(0, 0, mullion);
        excluded.IsExcluded = true;
        // The excluded vertical gives no cut, the empty fragment is skipped, and the remaining
        // vertical's pieces are labelled v0#1 and v0#2.
        elevation.Metadata.Verticals = [excluded, Vertical(1, 10, mullion, raked, new MetaVerticalFragment(), bent)];

        var (cuts, _) = elevation.Generate();

        Assert.Equal([("v0#1", 40.5, true, "45", "15"), ("v0#2", 11, false, null, null)],
            cuts.Select(c => (c.Label, c.Length, c.IsRaked, (string?)c.End1MiterAngleText, (string?)c.End2MiterAngleText)));
    }

    [Fact]
    public void Face_cover_runs_are_cut_by_row_and_piece_and_spliced_between_their_pieces()
    {
        var elevation = Empty();
        elevation.AddParts(Optimized("FC-1"), Counted("SP-1"));
        elevation.Metadata.FramingSystem = new FramingSystem { HasFaceCovers = true };
        var cover = new FramingSystemAssembly { Name = "Cover", SpliceParts = [Member("SP-1")] };
        cover.AssemblyParts = [new AssemblyPart { PartNumber = "FC-1", Quantity = 1, Member = MemberType.Facecover }];
        // The run sits in the second row, so its cuts are labelled r1. Two pieces need one splice,
        // giving 2 SP-1 over two copies.
        var run = new MetaHorizontalRun { Assembly = cover, Fragments = [new() { FragmentIndex = 1, Length = 50 }, new() { FragmentIndex = 2, Length = 30 }] };
        elevation.Metadata.HorizontalRows = [new MetaHorizontalRow(), new MetaHorizontalRow { FaceCoverRuns = [run] }];

        var (cuts, misc) = elevation.Generate();

        Assert.Equal([("h.fc-r1#1", 50d), ("h.fc-r1#2", 30)], cuts.Select(c => (c.Label, c.Length)));
        Assert.Equal(("SP-1", 2d), (Assert.Single(misc).PartNumber, misc[0].Quantity));
    }

    [Fact]
    public void Closed_back_bulkhead_fills_flat_below_it_and_pocket_above_it_up_to_the_transom_each_placed_at_its_jamb()
    {
        var elevation = Build();
        elevation.Metadata.FramingSystem!.FillerAlongBulkhead = FillerAlongBulkheadSettings.CloseBack;
        (elevation.Metadata.Panels[0].BulkheadHeight, elevation.Metadata.Panels[0].BottomCaulkJoint) = (20, 0.5);
        ((FramingSystemAssembly)elevation.Metadata.Verticals[2].Assembly!).Profile = 2;

        var (cuts, _) = elevation.Generate();

        // Each filler records its run position. The v1 pieces sit at X = 46; the v2 piece sits at
        // 86 and is mirrored.
        Assert.Equal(
            [("v1-fill/1", "FF-1", 20.5, 46d, 0d, false), ("v1-fill/2", "FP-1", 74.5, 46, 20.5, false), ("v2-fill/1", "FF-1", 96, 86, 0, true)],
            cuts.Where(c => c.Label.Contains("fill")).Select(c => (c.Label, c.PartNumber, c.Length, c.FillerRunX!.Value, c.FillerRunY!.Value, c.FillerRunMirrored))
                .OrderBy(c => c.Label, StringComparer.Ordinal));
    }

    [Fact]
    public void Side_with_no_neighbour_and_no_flat_filler_is_reported_unless_the_bulkhead_filler_is_removed()
    {
        var kept = Build();
        var removed = Build();
        // Removing this assembly leaves the v2 side with no flat filler, so only v1-fill/1 is cut.
        kept.Metadata.FramingSystem!.Assemblies.RemoveAt(1);
        removed.Metadata.FramingSystem!.Assemblies.RemoveAt(1);
        removed.Metadata.FramingSystem.FillerAlongBulkhead = FillerAlongBulkheadSettings.Remove;

        var (cuts, _) = kept.Generate();
        removed.Generate();

        Assert.Equal(["v1-fill/1"], cuts.Where(c => c.Label.Contains("fill")).Select(c => c.Label));
        // The missing filler is reported as the warning ENTRANCE-07 while the setting is kept, and
        // the error list stays empty when the setting is Remove.
        Assert.Equal(("ENTRANCE-07", ErrorSeverity.Warning), (Assert.Single(kept.Errors.JobErrors).Code, kept.Errors.JobErrors[0].Severity));
        Assert.Empty(removed.Errors.JobErrors);
    }

    [Fact]
    public async Task Door_leaf_members_are_cut_to_their_region_extents_and_leaf_accessories_taken_for_each_leaf_and_stock_of_no_length_is_refused()
    {
        var elevation = Build();
        elevation.AddDoorLeaves();
        elevation.AddParts(Optimized("LC-1"));
        // LC-1 has an exact length of 3 and quantity 2, which gives 4 cuts of 3 beside the rail's
        // own 32 cut.
        elevation.Metadata.Panels[1].Entrance!.MetaDoorLeaf.RegionWrappers[0].Assembly.AssemblyParts
            .Add(new AssemblyPart { PartNumber = "LC-1", Quantity = 2, ExactLength = 3, AssemblyType = AssemblyType.DoorLeafRailTop });

        var (cuts, misc) = elevation.Generate();

        Assert.Equal(
            [("dr1-DoorLeafRailTop.p2", 3d, 4), ("dr1-DoorLeafRailTop.p2", 32, 2), ("dr1-hDoorLeafCutoutSweepVertical.p2", 32, 2), ("dr2-DoorLeafStileLatch.p2", 84, 2)],
            cuts.Where(c => c.Label.StartsWith("dr") && c.Label != "dr-thr.p2").Select(c => (c.Label, c.Length, c.Quantity)).OrderBy(c => c.Label, StringComparer.Ordinal).ThenBy(c => c.Length));
        Assert.All(cuts.Where(c => c.Label.StartsWith("dr")), c => Assert.True(c.IsEntranceRelated));
        Assert.Equal(12, Assert.Single(misc, p => p.PartNumber == "HW-1").Quantity);
        Assert.Equal((231d, 2d), (misc.Single(p => p.PartNumber == "WS-1").Length, misc.Single(p => p.PartNumber == "WS-1").Quantity));
        // With LS-1 given no stock length, Generate must throw InvalidOperationException.
        // WaitAsync limits the wait to 5 seconds; if it runs longer, a TimeoutException fails the
        // test.
        elevation.Job.Parts.Single(p => p.PartNumber == "LS-1").Length = 0;
        await Assert.ThrowsAsync<InvalidOperationException>(() => Task.Run(() => elevation.Generate()).WaitAsync(TimeSpan.FromSeconds(5)));
    }
}
