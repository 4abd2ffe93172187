/*
 * Builds a small elevation with metadata for cut list tests and runs CutListGenerator on it. Build
 * first registers every part number the metadata uses, then fills the metadata with pieces whose
 * lengths lead to known cuts. Generate passes the job, a snapshot of its parts keyed by number,
 * the metadata and the elevation to the generator, discards its third result, and leaves any
 * reported errors in Errors. The static helpers build parts by handling kind, backmember assembly
 * parts, fragments, rectangles, receptors and verticals, so tests can extend a built elevation, as
 * AddDoorLeaves does.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using FendeVio.Core.Metadata;
using FendeVio.Core.Processing;
using FendeVio.Models;
using FendeVio.Models.Assemblies;
using FendeVio.Models.Commands;

namespace FendeVio.Core.Tests;

/// <summary>
/// A job with one elevation (id "E1", quantity 2, finish "F1" from the job) and its metadata.
/// <see cref="Build"/> fills it as two panels 96 high between verticals at X 0, 46 and 84: a lite
/// L1 with stops and a glazed bottom edge in panel 1, an entrance in panel 2, a head receptor over
/// both panels and a sill receptor under panel 1. <see cref="Empty"/> leaves the metadata empty.
/// </summary>
public sealed class SmallElevation
{
    public Job Job { get; } = new() { FinishId = "F1", Finishes = [new Finish { Id = "F1", Name = "Clear" }] };

    public Elevation Elevation { get; } = new() { Id = "E1", Quantity = 2 };

    public ElevationMetadata Metadata { get; } = new() { ElevationId = "E1" };

    public RecordingErrorListService Errors { get; } = new();

    public static SmallElevation Empty() => new();

    public static SmallElevation Build()
    {
        var e = new SmallElevation();
        // HR-1 is 60 long with breaks allowed anywhere; every other optimized part keeps the
        // default 144.
        e.AddParts(Optimized("HR-1", 60, breaks: true), Optimized("SR-1"), Counted("ED-1"), Counted("SP-1"), Optimized("H-1"),
            Optimized("M-1"), Optimized("ST-1"), Measured("G-1"), Counted("SB-1"), Optimized("AD-I"), Optimized("AD-E"),
            Optimized("FP-1"), Optimized("FF-1"), Optimized("TH-1"));
        var m = e.Metadata;
        m.FramingSystem = new FramingSystem
        {
            HorizontalGasketATD = 0.25,
            Assemblies =
            [
                new FillerAssembly { Type = AssemblyType.SubframeJambRight, Name = "Pocket", AssemblyParts = [Member("FP-1")] },
                new FillerAssembly { Type = AssemblyType.SubframeJambFlat, Name = "Flat", AssemblyParts = [Member("FF-1")] },
            ],
        };
        // The head receptor runs from X 0 to 86 as one 86 piece over both panels; the sill
        // receptor runs from X 0 to 46 as two spliced 24 pieces under panel 1 only.
        m.HeadReceptor = Receptor("HR-1", 0, 86, Piece(86));
        m.SillReceptor = Receptor("SR-1", 0, 46, Piece(24, spliced: true), Piece(24, spliced: true));
        // Receptor takes no splice parts, so the sill's splice member SP-1 is set afterwards.
        m.SillReceptor.Assembly!.SpliceParts = [Member("SP-1")];
        var mullion = new FramingSystemAssembly { Name = "Mullion", AssemblyParts = [Member("M-1")] };
        // Verticals 0, 1 and 2 sit at X 0, 46 and 84, share one mullion assembly and each get the
        // default upright from 0 to 96.
        m.Verticals = [.. new[] { 0d, 46, 84 }.Select((x, i) => Vertical(i, x, mullion))];
        var lite = new MetaLite { LocationLabel = "L1" };
        var stop = new FramingSystemAssembly { Name = "Stop", AssemblyParts = [Member("ST-1")] };
        // One stop assembly serves all four sides. The top and bottom pieces are 44 long, spanning
        // X 2 to 46, and the uprights run from 2 to 94 at X 2 and X 44.
        lite.Stops = new MetaStops
        {
            BottomStop = stop, TopStop = stop, LeftStop = stop, RightStop = stop,
            BottomFragments = [Piece(44)], TopFragments = [Piece(44)],
            LeftFragment = Upright(2, 2, 94), RightFragment = Upright(44, 2, 94),
        };
        m.Lites = [lite];
        m.Adaptors =
        [
            new MetaGlazing
            {
                // The glazing runs from X 46 back to X 2 at height 2, along -X, with matching DLO
                // and adapter points, so both spans are 44 long.
                Lite = lite, LabelDirection = "B", DloP1 = new Point3D(46, 2, 0), DloP2 = new Point3D(2, 2, 0), Direction = new Vector3D(-1, 0, 0),
                AdapterP1 = new Point3D(46, 2, 0), AdapterP2 = new Point3D(2, 2, 0),
                GlazingOption = new GlazingOption { InteriorGasket = "G-1", SettingBlock = "SB-1", InteriorAdaptor = "AD-I", ExteriorAdaptor = "AD-E" },
            },
        ];
        // Panel 1's region spans X 2 to 46 and Y 0 to 96; panel 2 gets no region.
        var panel1 = new MetaPanel { Number = 1, TopY = 96, Region = Rectangle(2, 0, 46, 96) };
        panel1.Horizontals = [new MetaHorizontal
        {
            HorizontalGroupId = "H1", StartPanel = panel1, BackMemberFragments = [Piece(44)],
            Assembly = new FramingSystemAssembly { Name = "Sill", AssemblyParts = [Member("H-1")] },
        }];
        var entrance = new MetaEntrance
        {
            PanelNumber = 2,
            Command = new EntranceCommand { StartPanel = 2, EndPanel = 2 },
            System = new Entrance { DoorFrame = new DoorFrame
            {
                Width = 36, Height = 84,
                Assemblies = [new DoorFrameAssembly { Type = AssemblyType.DoorFrameThreshold, AssemblyParts = [Member("TH-1")] }],
            } },
        };
        // Panel 2 holds only the entrance; AddDoorLeaves reaches it as Panels[1].
        m.Panels = [panel1, new MetaPanel { Number = 2, TopY = 96, Entrance = entrance }];
        return e;
    }

    public void AddParts(params Part[] parts) => Job.Parts.AddRange(parts);

    /// <summary>
    /// Gives the entrance of <see cref="Build"/> a pair of leaves: leaf 1 with a top rail (32
    /// wide) and a bottom sweep, leaf 2 with a latch stile (84 high); a per-leaf accessory HW-1 (3
    /// a leaf) and a gasket WS-1 round the larger leaf (232), shortened by 1.
    /// </summary>
    public void AddDoorLeaves()
    {
        // The leaf part numbers are added to the job before any wrapper uses them.
        AddParts(Optimized("LR-1"), Optimized("LW-1"), Optimized("LS-1"), Counted("HW-1"), Measured("WS-1"));
        // Each wrapper holds a single member of quantity 1 whose AssemblyType repeats the
        // wrapper's type.
        static RegionWrapper Leaf(int leaf, AssemblyType type, string part, Region region) => new()
        {
            LeafIndex = leaf,
            Region = region,
            Assembly = new DoorFrameAssembly { Type = type, AssemblyParts = [new AssemblyPart { PartNumber = part, Quantity = 1, AssemblyType = type }] },
        };
        // Requires Build to have run first; on Empty there is no second panel, so the index fails.
        var entrance = Metadata.Panels[1].Entrance!;
        entrance.System.DoorLeaf1 = new DoorLeaf
        {
            AccessoryLists = [new AccessoryList { Type = AccessoryType.PerLeaf, AccessoryParts = [new AccessoryPart { PartNumber = "HW-1", Quantity = 3 }] }],
            LinealComponents = [new LinealComponent { Type = LinealComponentType.Gasket, Parts = [Member("WS-1", adjustment: -1)] }],
        };
        // Leaf 1's wrappers together cover X 2 to 34 and Y 0 to 84, a 32 by 84 leaf whose
        // perimeter 2 × (32 + 84) gives the 232. Leaf 2 is only 2 wide, and only DoorLeaf1 is
        // given accessories and a gasket.
        entrance.MetaDoorLeaf.RegionWrappers =
        [
            Leaf(1, AssemblyType.DoorLeafRailTop, "LR-1", Rectangle(2, 80, 34, 84)),
            Leaf(1, AssemblyType.DoorLeafCutoutSweepVertical, "LW-1", Rectangle(2, 0, 34, 2)),
            Leaf(2, AssemblyType.DoorLeafStileLatch, "LS-1", Rectangle(34, 0, 36, 84)),
        ];
    }

    public (List<CutListItem> Cuts, List<MiscPartListItem> Misc) Generate(ElevationMetadata? metadata = null)
    {
        // A test may pass altered metadata; otherwise the metadata built here is used.
        var (cuts, misc, _) = new CutListGenerator(Errors).CreateElevationPartListsFromMetadata(Job, Job.GetPartsByPartNumberSnapshot(), metadata ?? Metadata, Elevation);
        return (cuts, misc);
    }

    /// <summary>The cut of that label.</summary>
    public static CutListItem Cut(List<CutListItem> cuts, string label) => Assert.Single(cuts, c => c.Label == label);

    /// <summary>
    /// Optimized parts default to a length of 144 with no breaks allowed.
    /// </summary>
    public static Part Optimized(string number, float length = 144, bool breaks = false)
        => new() { PartNumber = number, Handling = PartHandling.Optimized, Length = length, AllowBreaksAnywhere = breaks };

    public static Part Counted(string number) => new() { PartNumber = number, Handling = PartHandling.Counted };

    public static Part Measured(string number) => new() { PartNumber = number, Handling = PartHandling.Measured };

    /// <summary>
    /// Every member is a backmember; a null adjustment leaves LengthAdjustment unset.
    /// </summary>
    public static AssemblyPart Member(string number, int quantity = 1, double? adjustment = null)
        => new() { PartNumber = number, Quantity = quantity, Member = MemberType.Backmember, LengthAdjustment = adjustment };

    public static MetaHorizontalFragment Piece(double length, bool spliced = false)
        => new() { Length = length, IsSplicedFragment = spliced };

    /// <summary>A 2 wide upright piece from <paramref name="bottom"/> to <paramref name="top"/>.</summary>
    public static MetaVerticalFragment Upright(double x, double bottom, double top, bool spliced = false) => new()
    {
        BottomPoints = [new Point3D(x, bottom, 0), new Point3D(x + 2, bottom, 0)],
        TopPoints = [new Point3D(x, top, 0), new Point3D(x + 2, top, 0)],
        IsSplicedFragment = spliced,
    };

    /// <summary>
    /// Corners run counter-clockwise from (x0, y0), all at Z 0.
    /// </summary>
    public static Region Rectangle(double x0, double y0, double x1, double y1)
        => new([new Point3D(x0, y0, 0), new Point3D(x1, y0, 0), new Point3D(x1, y1, 0), new Point3D(x0, y1, 0)]);

    /// <summary>
    /// Every receptor has a VerticalTrim of 1, an end dam ED-1 and a single run from x to rightX.
    /// </summary>
    public static MetaReceptor Receptor(string part, double x, double rightX, params MetaHorizontalFragment[] pieces) => new()
    {
        Assembly = new FramingSystemAssembly { Name = part, VerticalTrim = 1, AssemblyParts = [Member(part)], EndDamParts = [Member("ED-1")] },
        ReceptorRuns = [new MetaReceptorRun { X = x, RightX = rightX, ReceptorFragments = new(pieces) }],
    };

    /// <summary>
    /// Every vertical gets a back member run from 0 to 96; with no pieces given it gets one upright
    /// at its own X.
    /// </summary>
    public static MetaVertical Vertical(int number, double x, AssemblyBase assembly, params MetaVerticalFragment[] pieces) => new()
    {
        VerticalNumber = number,
        X = x,
        Assembly = assembly,
        BackMemberRuns = [new MullionRun(0, 96)],
        BackMemberFragments = pieces.Length > 0 ? new(pieces) : [Upright(x, 0, 96)],
    };
}
