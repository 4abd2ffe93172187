// One elevation from its metadata to the Emmegi USTD file, as a host program would run it: the
// job and the elevation's metadata are built here, the caller hands in an error list.
using devDept.Geometry;
using FendeVio.Core;
using FendeVio.Core.Fabrication;
using FendeVio.Core.Metadata;
using FendeVio.Core.Processing;
using FendeVio.Models;
using FendeVio.Models.Assemblies;

// A job with one 48 x 96 elevation, made twice, whose right jamb the user shortened.
var job = new Job
{
    Id = "demo",
    FinishId = "clear",
    Finishes = { new Finish { Id = "clear", Name = "Clear" } },
    FramingSystems = { new FramingSystem { Id = "fs", Profile = 4.5 } },
    Parts =
    {
        new Part { PartNumber = "J-100", Length = 288, Handling = PartHandling.Optimized },
        new Part { PartNumber = "HR-200", Length = 288, Handling = PartHandling.Optimized },
        new Part { PartNumber = "SR-300", Length = 288, Handling = PartHandling.Optimized },
        new Part { PartNumber = "ST-400", Length = 288, Handling = PartHandling.Optimized },
        new Part { PartNumber = "ED-500", Handling = PartHandling.Counted },
    },
};
// Elevation "E1" ties the whole run together: the modification, the cache entry and the metadata
// all use this Id, and FrameId "fs" matches the framing system's Id. Quantity 2 means the
// elevation is made twice, and the opening is 48 wide by 96 high.
var elevation = new Elevation { Id = "E1", Code = "A", FrameId = "fs", Quantity = 2, NumberOfPanels = 1, OriginalWidth = 48, OriginalHeight = 96 };
job.Elevations.Add(elevation);
// This targets J-100, the jamb part, on E1. Its 95.5 length, against the 0 to 96 back-member run
// the metadata gives each jamb, is the shortening that the merge step later folds into the
// generated cuts.
job.CutListModifications.Add(new CutListModification { ElevationId = "E1", PartNumber = "J-100", Label = "v1#1", Length = 95.5, Quantity = 2 });

var cache = new JobDataCache(job);
// The chained assignment stores the metadata in E1's cache entry and also keeps it in a local for
// the generator call below.
var metadata = cache.Elevations["E1"].Metadata = ElevationOf(elevation.Id, job.FramingSystems[0]);

var errors = new ErrorList();
var generator = new CutListGenerator(errors);
// The third item of the returned tuple is not needed here and is discarded. The parts snapshot is
// what the generator resolves part numbers against.
var (cuts, miscParts, _) = generator.CreateElevationPartListsFromMetadata(job, job.GetPartsByPartNumberSnapshot(), metadata, elevation);
// Only E1's modifications are passed in, so the ElevationId filter matters once a job holds more
// than one elevation.
var cutList = generator.MergeGeneratedCutsWithUserChangesSync(cuts, job.CutListModifications.Where(m => m.ElevationId == elevation.Id).ToList(), elevation, job);

// A first command-line argument chooses the output file; without one the file goes to a folder
// under the temp path.
var path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "fendevio-example", "E1.ustd");
// The job Id becomes the project name and the elevation Code becomes the description. The returned
// result reports how many pieces were written.
var written = EmmegiStraightCutListWriter.Write(path, cutList, new EmmegiStraightCutListWriter.Options { ProjectName = job.Id, Description = elevation.Code });
Console.WriteLine("Cut list:");
// Ordinal sorting keeps the listing the same under any culture. Each line has the label
// left-aligned in 10 columns, the part number in 8, and the length right-aligned in 8 with up to
// four decimals. A cut with no finish prints an empty name.
foreach (var cut in cutList.OrderBy(c => c.Label, StringComparer.Ordinal))
    Console.WriteLine($"  {cut.Label,-10} {cut.PartNumber,-8} {cut.Length,8:0.####} x {cut.Quantity}  {cut.Finish?.Name} {cut.State}");
Console.WriteLine("Parts:");
foreach (var part in miscParts)
    Console.WriteLine($"  {part.PartNumber,-8} x {part.Quantity}");
Console.WriteLine("Alerts:");
// These alerts are whatever the generator added through the ErrorList it was built with.
foreach (var error in errors.JobErrors)
    Console.WriteLine($"  {error.Code}: {error.Error} {error.Resolution}");
Console.WriteLine($"Wrote {written.PiecesWritten} pieces to {path}");

// The metadata a generator would work out for the elevation: two jambs, a head and a sill
// receptor, and one lite with stops on all sides and a setting block that is not in the job.
static ElevationMetadata ElevationOf(string elevationId, FramingSystem framingSystem)
{
    // Every assembly carries its own part plus one ED-500 end dam, which the job lists as a
    // counted part rather than an optimised one.
    static FramingSystemAssembly Assembly(string name, string partNumber) => new()
    {
        Name = name,
        VerticalTrim = 1,
        AssemblyParts = [new AssemblyPart { PartNumber = partNumber, Quantity = 1 }],
        EndDamParts = [new AssemblyPart { PartNumber = "ED-500", Quantity = 1 }],
    };
    // An upright is a fragment 2 units wide, running from x to x + 2 and from bottom to top.
    static MetaVerticalFragment Upright(double x, double bottom, double top) => new()
    {
        BottomPoints = [new Point3D(x, bottom, 0), new Point3D(x + 2, bottom, 0)],
        TopPoints = [new Point3D(x, top, 0), new Point3D(x + 2, top, 0)],
    };
    // Each jamb has one back-member run over the full height, 0 to 96, and one matching upright.
    static MetaVertical Jamb(int number, double x) => new()
    {
        VerticalNumber = number,
        X = x,
        Assembly = Assembly("Jamb", "J-100"),
        BackMemberRuns = [new MullionRun(0, 96)],
        BackMemberFragments = [Upright(x, 0, 96)],
    };
    // A receptor runs across the full width, 0 to 48, as a single 48-long fragment.
    static MetaReceptor Receptor(string name, string partNumber) => new()
    {
        Assembly = Assembly(name, partNumber),
        ReceptorRuns = [new MetaReceptorRun { X = 0, RightX = 48, ReceptorFragments = [new MetaHorizontalFragment { Length = 48 }] }],
    };

    // One stop assembly object is shared by all four sides of the lite.
    var stop = Assembly("Stop", "ST-400");
    // The stops sit inside the frame. The jambs occupy 0 to 2 and 46 to 48, so the top and bottom
    // stops are 48 − 2 − 2 = 44 long, and the side stops run from 2 to 94, 2 clear of head and
    // sill.
    var lite = new MetaLite
    {
        LocationLabel = "L1",
        Stops = new MetaStops
        {
            TopStop = stop, BottomStop = stop, LeftStop = stop, RightStop = stop,
            TopFragments = [new MetaHorizontalFragment { Length = 44 }],
            BottomFragments = [new MetaHorizontalFragment { Length = 44 }],
            LeftFragment = Upright(2, 2, 94),
            RightFragment = Upright(44, 2, 94),
        },
    };
    return new ElevationMetadata
    {
        ElevationId = elevationId,
        FramingSystem = framingSystem,
        HeadReceptor = Receptor("Head", "HR-200"),
        SillReceptor = Receptor("Sill", "SR-300"),
        Verticals = [Jamb(0, 0), Jamb(1, 46)],
        Lites = [lite],
        Adaptors =
        [
            new MetaGlazing
            {
                // The daylight opening edge runs from (46, 2) to (2, 2), right to left along the
                // bottom, which matches the direction (−1, 0, 0).
                Lite = lite, LabelDirection = "B", DloP1 = new Point3D(46, 2, 0), DloP2 = new Point3D(2, 2, 0), Direction = new Vector3D(-1, 0, 0),
                GlazingOption = new GlazingOption { SettingBlock = "SB-600" },
            },
        ],
    };
}

/// <summary>The host's error list: keeps each error with its texts, and a distinct one once.</summary>
sealed class ErrorList : IErrorListService
{
    /// <summary>
    /// Errors are kept in the order they were added.
    /// </summary>
    private readonly List<JobError> _errors = [];

    /// <summary>
    /// This exposes the live list itself, so it reflects later additions and removals.
    /// </summary>
    public IReadOnlyList<JobError> JobErrors => _errors;

    public void ClearAllErrors() => _errors.Clear();
    /// <summary>
    /// Every error of that elevation is removed, whatever its code.
    /// </summary>
    public void ClearErrorsForElevation(string elevationId) => _errors.RemoveAll(e => e.ElevationId == elevationId);
    /// <summary>
    /// Only job-level errors (those with a null ElevationId) with this code are removed; elevation
    /// errors with the same code stay.
    /// </summary>
    public void ClearJobError(string code) => _errors.RemoveAll(e => e.Code == code && e.ElevationId == null);
    /// <summary>
    /// Errors with this code are removed at any scope.
    /// </summary>
    public void RemoveErrorsByCode(string code) => _errors.RemoveAll(e => e.Code == code);
    public void AddJobError(JobError error) => _errors.Add(error);
    public void AddJobError(string code, ErrorSeverity severity, params object[] data) => Add(null, code, severity, null, data);
    public void AddElevationError(string elevationId, string code, ErrorSeverity severity, params object[] data) => Add(elevationId, code, severity, null, data);
    public void AddElevationErrorWithExtraDistinction(string elevationId, string code, ErrorSeverity severity, string distinction, params object[] data)
        => Add(elevationId, code, severity, distinction, data);
    /// <summary>
    /// This only reports whether any error exists; nothing is shown.
    /// </summary>
    public bool JobHasErrorsPrompt() => _errors.Count > 0;
    /// <summary>
    /// The raw response goes to standard error.
    /// </summary>
    public void ShowPermissionDeniedDialog(string rawApiResponse) => Console.Error.WriteLine(rawApiResponse);

    public void EnsureJobError(string code, ErrorSeverity severity, params object[] data)
    {
        // The check is by code alone across all scopes, so an elevation error with the same code
        // also stops the job error being added.
        if (!_errors.Any(e => e.Code == code)) AddJobError(code, severity, data);
    }

    public bool TryAddDistinctError(string elevationId, string code, ErrorSeverity severity, string? distinction = null, params object[] data)
    {
        // A duplicate must match elevation, code and distinction, and a null distinction matches
        // only another null. On a duplicate nothing is added and the method returns false.
        if (ElevationAlreadyContainsThisError(elevationId, code, distinction)) return false;
        Add(elevationId, code, severity, distinction, data);
        return true;
    }

    public bool ElevationAlreadyContainsThisError(string elevationId, string code, string? distinction = null)
        => _errors.Any(e => e.ElevationId == elevationId && e.Code == code && e.Distinction == distinction);

    /// <summary>
    /// The message and the resolution are both formatted with the same data. string.Format throws a
    /// FormatException if either text refers to more arguments than the data holds.
    /// </summary>
    private void Add(string? elevationId, string code, ErrorSeverity severity, string? distinction, object[] data) => _errors.Add(new JobError
    {
        ElevationId = elevationId,
        Code = code,
        Severity = severity,
        Distinction = distinction,
        Error = string.Format(JobAlertText.Message(code), data),
        Resolution = string.Format(JobAlertText.Resolution(code), data),
    });
}
