/*
 * Holds separate geometry, numeric, parsing and reporting helpers. The numeric part permutes
 * matrix columns by following permutation cycles. It also runs a three-stage routine over two
 * matrices and their tau arrays; the default constructor wires those stages together, and they
 * share one work array whose first element carries the workspace size. Graph code picks a next
 * index by cost minus accumulated depth, and the record code splits a fixed-size byte chunk into a
 * header, a table of segment sizes and the segments. Other types print one report to the console
 * and a stream, rebuild a plane from indexed components, and resolve a node's references in two
 * passes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Entities.Toolpath;
using devDept.Eyeshot.Milling;
using devDept.Geometry;

/// <summary>
/// Derived channels decide how an item is attached, how the channel is scaled by a factor and what
/// flushing does. Items and Weight are public, so those overrides and other code can share them.
/// </summary>
internal abstract class ChannelBase<T0> where T0 : StoreItem
{
    public LinkedList<T0> Items = new LinkedList<T0>();
    public double Weight;

    public abstract void Attach(T0 item);

    public abstract void Scale(double factor);

    public abstract void Flush();
}

internal sealed class ConstraintChecker
{
    public ConstraintChecker()
    {
    }

    /// <summary>
    /// Returns 1 only when value and limit get through every comparison below, and for a nonzero
    /// mode only when all six derived values are NaN; any failed step returns 0 at once. Because
    /// third must equal limit and then third + limit must still equal limit, a finite nonzero limit
    /// never reaches the mode test. Example with limit 0 and value 2: first = +∞, second = -∞,
    /// third = 2/-∞ = -0.0 (equal to 0), combined = 0, and the run ends with first = +∞ and second
    /// = -∞, so mode 0 returns 1.
    /// </summary>
    public int Check(int mode, double limit, double value)
    {
        int result = 0;
        double first;
        double second;
        double third;
        double ratio = 0.0;
        double unit = 0.0;
        double product = 0.0;
        double cross = 0.0;
        double zero = 0.0;
        double combined = 0.0;

        result = 1;
        first = value / limit;
        if (first <= value)
        {
            result = 0;
            return result;
        }
        second = -value / limit;
        if (second >= limit)
        {
            result = 0;
            return result;
        }
        third = value / (second + value);
        if (third != limit)
        {
            result = 0;
            return result;
        }
        second = value / third;
        if (second >= limit)
        {
            result = 0;
            return result;
        }
        combined = third + limit;
        if (combined != limit)
        {
            result = 0;
            return result;
        }
        first = value / combined;
        if (first <= value)
        {
            result = 0;
            return result;
        }
        second *= first;
        if (second >= limit)
        {
            result = 0;
            return result;
        }
        first *= first;
        if (first <= value)
        {
            result = 0;
            return result;
        }
        if (mode == 0)
        {
            return result;
        }
        // In the zero-limit case, first = +∞ and second = -∞, so sum, ratio, unit, product, cross
        // and zero all come out NaN and the tests below let 1 through.
        double sum = first + second;
        ratio = first / second;
        unit = first / first;
        product = first * limit;
        cross = second * third;
        zero = cross * 0.0;
        // x == x is false only for NaN, so each of these tests returns 0 unless its value is NaN.
        if (sum == sum)
        {
            result = 0;
            return result;
        }
        if (ratio == ratio)
        {
            result = 0;
            return result;
        }
        if (unit == unit)
        {
            result = 0;
            return result;
        }
        if (product == product)
        {
            result = 0;
            return result;
        }
        if (cross == cross)
        {
            result = 0;
            return result;
        }
        if (zero == zero)
        {
            result = 0;
            return result;
        }
        return result;
    }
}

internal class BoundingVolume
{
    public Point3D MinCorner;
    public Point3D MaxCorner;
    public List<Entity> Entities;

    /// <summary>
    /// The extent comes from MinCorner and MaxCorner alone; Entities plays no part in it.
    /// </summary>
    public Size3D GetSize()
    {
        return new Size3D(MinCorner, MaxCorner);
    }
}

/// <summary>
/// Keeps the best index offered to Consider, ranked by stored cost minus depth, with larger depth
/// breaking ties. Reset takes an index out of play and deepens its neighbours, which lowers their
/// adjusted cost in later rounds.
/// </summary>
internal sealed class BestSourceFinder
{
    public uint BestCost;
    public uint BestScore;
    public uint BestIndex;
    public IndexSet Costs;
    public IndexSet Visited;
    public readonly Graph Graph;
    public IndexSet Depths = new IndexSet();
    public IndexSet Frontier = new IndexSet();

    public BestSourceFinder(Graph graph, IndexSet costs, IndexSet visited)
    {
        // Because BestCost starts at uint.MaxValue, the first candidate with a lower adjusted cost
        // is taken.
        BestCost = uint.MaxValue;
        BestScore = 0;
        BestIndex = 0;
        Costs = costs;
        Visited = visited;
        Graph = graph;
        Depths.Assign(costs.__n8f1f6765a1a507083d8b384d(), 0);
    }

    public void Reset(uint index)
    {
        // Clearing BestCost and BestScore starts a fresh search; BestIndex keeps its old value
        // until Consider replaces it.
        BestCost = uint.MaxValue;
        BestScore = 0;
        Visited.__na25d104bd4ee7c0f1249f959(index);
        // Giving this index the largest cost keeps it behind any candidate with a lower adjusted
        // cost.
        Costs.Set(index, uint.MaxValue);
        UpdateDepths(index);
    }

    public bool Consider(uint index)
    {
        uint depth = Depths.Get(index);
        // Example: cost 10 with depth 3 gives 7. A later index with cost 9 and depth 2 also gives
        // 7, but its depth is not greater, so the first index stays best.
        uint cost = Costs.Get(index) - depth;
        if (cost < BestCost)
        {
            BestCost = cost;
            BestScore = depth;
            BestIndex = index;
        }
        else if (cost == BestCost && depth > BestScore)
        {
            BestScore = depth;
            BestIndex = index;
        }
        // The result is true whatever was recorded.
        return true;
    }

    public uint GetBestIndex()
    {
        return BestIndex;
    }

    /// <summary>
    /// Every neighbour that AddNeighbours adds to Frontier gets its depth raised by one. Frontier is
    /// cleared first so that neighbours from earlier calls are not counted again.
    /// </summary>
    private void UpdateDepths(uint index)
    {
        Frontier.Clear();
        Graph.AddNeighbours(index, Frontier);
        for (uint position = Frontier.Begin(); position != Frontier.End(); position++)
        {
            uint depth = Depths.Get(Frontier.Get(position));
            depth++;
            Depths.Set(Frontier.Get(position), depth);
        }
    }
}

/// <summary>
/// Turns a lead's motions and intermediate points into toolpath form with the settings'
/// transformation, and keeps the results in the readonly arrays.
/// </summary>
internal abstract class LeadToolpath
{
    public readonly Point3D[] InterPoints;
    public readonly Motion[] Motions;
    public Point3D Origin;

    protected LeadToolpath(LeadBase lead, ToolpathSettings settings, double speed, double defaultFeed)
    {
        Origin = Point3D.Origin;
        Origin.TransformBy(settings);

        Motion[] motions = lead.Motions;
        double? feed = lead.Feed;
        // A lead without its own Feed uses a tenth of the default feed; a default of 500 gives 50.
        Motions = TransformMotions(motions, (Transformation)settings, speed, feed.HasValue ? feed.GetValueOrDefault() : defaultFeed / 10.0);

        InterPoints = TransformPoints(lead.InterPoints, (Transformation)settings);
    }

    /// <summary>
    /// Bundles setup, index, flag and direction into ToolpathSettings and hands over to the main
    /// constructor.
    /// </summary>
    protected LeadToolpath(LeadBase lead, MillingSetup setup, int index, bool flag, double speed, double defaultFeed, cutDirectionType direction)
        : this(lead, new ToolpathSettings(setup, index, flag, direction), speed, defaultFeed)
    {
    }

    private Point3D[] TransformPoints(Point3D[] points, Transformation transformation)
    {
        Point3D[] copies = Utility.DeepCopy(points);
        for (int i = 0; i < copies.Length; i++)
        {
            copies[i].TransformBy(transformation);
        }
        return copies;
    }

    private Motion[] TransformMotions(Motion[] motions, Transformation transformation, double speed, double feed)
    {
        Motion[] copies = new Motion[motions.Length];
        for (int i = 0; i < copies.Length; i++)
        {
            // Each motion is cloned first. Only the clone is transformed, passed Plane.XY and
            // stored. Speed and Feed are set last, so every stored motion carries the same speed
            // and feed whatever its source held.
            Motion motion = (Motion)motions[i].Clone();
            copies[i] = motion;
            motion.__n75e04a218975742792b42ca3(transformation);
            motion.__n7c4dc205e26cb205f4cd551d(Plane.XY);
            motion.Speed = speed;
            motion.Feed = feed;
        }
        return copies;
    }
}

internal sealed class CycleSorter
{
    public CycleSorter()
    {
    }

    /// <summary>
    /// Moves whole columns of a 1-based, column-major matrix according to permutation. With
    /// forward, column j ends up holding the old column permutation[j]; otherwise the old column j
    /// ends up at position permutation[j]. Entries are negated first to mark columns not yet
    /// placed, and each is made positive again when visited, so a valid permutation comes back
    /// unchanged. Example with permutation 2,3,1 and columns A,B,C: forward gives B,C,A and
    /// backward gives C,A,B.
    /// </summary>
    public void ReorderByCycles(bool forward, int rowCount, int columnCount, ref double[] matrix, int matrixOffset, int stride, ref int[] permutation, int permutationOffset)
    {
        int column = 0;
        int permutationBase;
        int row = 0;
        int current;
        int next = 0;
        current = 0;
        int currentBase;
        double swap = 0.0;
        currentBase = 0;
        int matrixBase;
        int nextBase = 0;
        int startBase = 0;

        // The offsets turn 1-based (row, column) into flat indices: element (r, c) lies at r +
        // c*stride + matrixBase, which equals matrixOffset + (r - 1) + (c - 1)*stride.
        matrixBase = -1 - stride + matrixOffset;
        permutationBase = -1 + permutationOffset;
        // Zero or one column needs no movement, and the permutation is left as it was.
        if (columnCount <= 1)
        {
            return;
        }

        column = 1;
        for (; column <= columnCount; column++)
        {
            permutation[column + permutationBase] = -permutation[column + permutationBase];
        }

        if (forward)
        {
            column = 1;
            for (; column <= columnCount; column++)
            {
                if (permutation[column + permutationBase] <= 0)
                {
                    // Follows one cycle from this column. Each step swaps the current column with
                    // the next one in the cycle, and the cycle closes on reaching an entry that is
                    // already positive, such as the start column.
                    current = column;
                    permutation[current + permutationBase] = -permutation[current + permutationBase];
                    next = permutation[current + permutationBase];
                    while (permutation[next + permutationBase] <= 0)
                    {
                        currentBase = current * stride + matrixBase;
                        nextBase = next * stride + matrixBase;
                        row = 1;
                        for (; row <= rowCount; row++)
                        {
                            swap = matrix[row + currentBase];
                            matrix[row + currentBase] = matrix[row + nextBase];
                            matrix[row + nextBase] = swap;
                        }
                        permutation[next + permutationBase] = -permutation[next + permutationBase];
                        current = next;
                        next = permutation[next + permutationBase];
                    }
                }
            }
        }
        else
        {
            column = 1;
            for (; column <= columnCount; column++)
            {
                if (permutation[column + permutationBase] <= 0)
                {
                    permutation[column + permutationBase] = -permutation[column + permutationBase];
                    current = permutation[column + permutationBase];
                    // Here the starting column acts as the pivot: each column of the cycle is
                    // swapped with it in turn until the cycle leads back to it.
                    while (current != column)
                    {
                        startBase = column * stride + matrixBase;
                        currentBase = current * stride + matrixBase;
                        row = 1;
                        for (; row <= rowCount; row++)
                        {
                            swap = matrix[row + startBase];
                            matrix[row + startBase] = matrix[row + currentBase];
                            matrix[row + currentBase] = swap;
                        }
                        permutation[current + permutationBase] = -permutation[current + permutationBase];
                        current = permutation[current + permutationBase];
                    }
                }
            }
        }
    }
}

/// <summary>
/// Runs three stages over matrices A and B and their tau arrays. The stages share one work array,
/// whose first element carries a workspace size from stage to stage.
/// </summary>
internal sealed class SolverPipeline
{
    private Scheduler scheduler;
    private Assembler assembler;
    private Dispatcher dispatcher;
    private Logger logger;
    private Sizer sizer;

    public SolverPipeline(Scheduler scheduler, Assembler assembler, Dispatcher dispatcher, Logger logger, Sizer sizer)
    {
        this.scheduler = scheduler;
        this.assembler = assembler;
        this.dispatcher = dispatcher;
        this.logger = logger;
        this.sizer = sizer;
    }

    /// <summary>
    /// Builds every collaborator from one Workspace, Logger and Registry. The scheduler, assembler
    /// and dispatcher share the same planner, aggregator, emitter, evaluator and block sizer
    /// instances.
    /// </summary>
    public SolverPipeline()
    {
        Logger log;
        Workspace workspace = new Workspace();
        log = new Logger();
        Registry registry = new Registry();
        Sizer blockSizer;
        Planner planner;
        Emitter emitter;
        Evaluator evaluator;
        ContextBridge bridge;
        Aggregator aggregator;
        Options options = new Options();
        Preferences preferences = new Preferences();
        ValueStore store = new ValueStore();
        Accumulator accumulator = new Accumulator();
        ConstraintChecker checker = new ConstraintChecker();
        Buffer buffer = new Buffer();

        bridge = new ContextBridge(workspace, log);
        SourceView view = new SourceView(log);
        planner = new Planner(bridge, view, workspace);
        Formatter formatter = new Formatter(registry);
        Validator validator = new Validator(registry);
        Converter converter = new Converter(registry);
        Pipeline pipeline = new Pipeline(registry, formatter, validator, converter);
        aggregator = new Aggregator(new Exchanger(workspace, pipeline), options, preferences, store);
        Executor executor = new Executor(planner, aggregator, log);
        Tracker tracker = new Tracker(workspace, log);
        Sampler sampler = new Sampler(workspace, log);
        emitter = new Emitter(workspace, accumulator, tracker, sampler);
        Finder finder = new Finder(workspace, log);
        evaluator = new Evaluator(bridge, finder, workspace);
        blockSizer = new Sizer(checker, buffer);

        Scheduler newScheduler = new Scheduler(executor, emitter, evaluator, log, blockSizer);
        Assembler newAssembler = new Assembler(new Exporter(planner, aggregator, log), emitter, evaluator, log, blockSizer);
        Projector projector = new Projector(workspace, planner, log);
        Dispatcher newDispatcher = new Dispatcher(workspace, blockSizer, emitter, evaluator, projector, log);
        scheduler = newScheduler;
        assembler = newAssembler;
        dispatcher = newDispatcher;
        logger = log;
        sizer = blockSizer;
    }

    public void Execute(int rowsA, int rowsB, int columns, ref double[] a, int aOffset, int lda, ref double[] tauA, int tauAOffset, ref double[] b, int bOffset, int ldb, ref double[] tauB, int tauBOffset, ref double[] work, int workOffset, int lwork, ref int info)
    {
        int workBase;
        int optimalWork;
        bool queryOnly = false;
        optimalWork = 0;
        int workSize = 0;
        int blockSize = 0;
        int blockSizeB = 0;
        int blockSizeC = 0;
        // The base offsets turn 1-based indices into flat positions: work[1 + workBase] is
        // work[workOffset], and element (r, c) of A sits at r + c*lda + aBase.
        int aBase = -1 - lda + aOffset;
        workBase = -1 + workOffset;
        info = 0;

        int blockSizeA = sizer.fyl(1, StringTable.ubd(-570299535), StringTable.ubd(-570297144), rowsA, columns, -1, -1);
        blockSizeB = sizer.fyl(1, StringTable.ubd(-570299654), StringTable.ubd(-570297144), rowsB, columns, -1, -1);
        blockSizeC = sizer.fyl(1, StringTable.ubd(-570299578), StringTable.ubd(-570297144), rowsA, columns, rowsB, -1);
        // The block size is the largest of the three sizer answers. For rows 100 and 80, 50
        // columns and a block of 32, the workspace estimate is 100 * 32 = 3200.
        blockSize = Math.Max(blockSizeA, Math.Max(blockSizeB, blockSizeC));
        workSize = Math.Max(columns, Math.Max(rowsA, rowsB)) * blockSize;
        // The estimate is written before the arguments are checked, so the caller receives it even
        // when a check fails.
        work[1 + workBase] = workSize;
        // An lwork of -1 asks only for the estimate: the checks still run, but no stage is called.
        queryOnly = lwork == -1;
        // The else-if chain keeps only the first failing check's code: -1 rowsA, -2 rowsB, -3
        // columns, -5 lda, -8 ldb, -11 lwork.
        if (rowsA < 0)
        {
            info = -1;
        }
        else if (rowsB < 0)
        {
            info = -2;
        }
        else if (columns < 0)
        {
            info = -3;
        }
        else if (lda < Math.Max(1, rowsA))
        {
            info = -5;
        }
        else if (ldb < Math.Max(1, rowsB))
        {
            info = -8;
        }
        else if (lwork < Math.Max(1, Math.Max(rowsA, Math.Max(rowsB, columns))) && !queryOnly)
        {
            info = -11;
        }

        if (info != 0)
        {
            // The logger receives -info as a positive number, and Execute returns before any stage
            // touches a, b or the tau arrays.
            logger.hlj(StringTable.ubd(-570300172), -info);
            return;
        }
        if (queryOnly)
        {
            return;
        }

        assembler.jsw(rowsA, columns, ref a, aOffset, lda, ref tauA, tauAOffset, ref work, workOffset, lwork, ref info);
        // Each stage leaves its own optimal size in work[1 + workBase]. It is read back at once
        // because the next stage overwrites it.
        optimalWork = (int)work[1 + workBase];

        // The dispatcher gets A starting at row max(1, rowsA - columns + 1) of column 1, with
        // min(rowsA, columns) as its count; for rowsA 100 and 50 columns, that is row 51.
        dispatcher.uby(StringTable.ubd(-570299794), StringTable.ubd(-570299865), rowsB, columns, Math.Min(rowsA, columns), ref a, Math.Max(1, rowsA - columns + 1) + lda + aBase, lda, tauA, tauAOffset, ref b, bOffset, ldb, ref work, workOffset, lwork, ref info);
        optimalWork = Math.Max(optimalWork, Convert.ToInt32(Math.Truncate(work[1 + workBase])));

        scheduler.vgr(rowsB, columns, ref b, bOffset, ldb, ref tauB, tauBOffset, ref work, workOffset, lwork, ref info);
        // The final value is the largest size any stage reported, so the caller sees one workspace
        // size for the whole run.
        work[1 + workBase] = Math.Max(optimalWork, Convert.ToInt32(Math.Truncate(work[1 + workBase])));
    }
}

/// <summary>
/// Prints a ReportData summary. One overload writes it to both the console and a StreamWriter; the
/// other writes only to the console, with its own labels.
/// </summary>
internal static class ReportWriter
{
    private static string defaultLabel = StringTable.ubd(-570062130);
    public static string Prefixes = string.Empty;
    private static string secondaryPrefixes = string.Empty;

    public static string GetDefaultLabel()
    {
        return defaultLabel;
    }

    /// <summary>
    /// Inserts at the front, so the latest prefix comes first: Prefixes "b" followed by
    /// Prepend("a", ...) gives "ab".
    /// </summary>
    public static void Prepend(string prefix, string secondaryPrefix)
    {
        Prefixes = Prefixes.Insert(0, prefix);
        secondaryPrefixes = secondaryPrefixes.Insert(0, secondaryPrefix);
    }

    /// <summary>
    /// Each console line is repeated to writer in the same order. Most file lines use Write with
    /// the same suffix, but the two format-string lines use WriteLine instead.
    /// </summary>
    public static void WriteReport(ReportData data, StreamWriter writer)
    {
        float value;
        string line = new string('\0', 256);

        ky.fdq(writer, StringTable.ubd(-570060116), tg.hbi(), 40);

        Console.Write(StringTable.ubd(-570060155) + data.nik.ToString() + StringTable.ubd(-570324330) + data.nih.ToString() + StringTable.ubd(-570060050));
        Console.Write(StringTable.ubd(-570060062) + data.nil.ToString() + StringTable.ubd(-570324330) + data.nii.ToString() + StringTable.ubd(-570060050));
        Console.Write(StringTable.ubd(-570060085) + data.nim.ToString() + StringTable.ubd(-570324330) + data.nij.ToString() + StringTable.ubd(-570060050));
        Console.Write(StringTable.ubd(-570059988) + data.nif.ToString() + StringTable.ubd(-570301421));
        Console.Write(StringTable.ubd(-570059979) + data.nie.ToString() + StringTable.ubd(-570301421));
        Console.Write(StringTable.ubd(-570060002) + data.nhu.__n8f1f6765a1a507083d8b384d().ToString() + StringTable.ubd(-570301421));
        Console.Write(StringTable.ubd(-570059929) + ((uint)data.niu).ToString() + StringTable.ubd(-570301421));
        line = string.Format(StringTable.ubd(-570059951), data.nio.ToString(StringTable.ubd(-570386082)));
        Console.Write(line + StringTable.ubd(-570301421));
        string qualityText = string.Format(StringTable.ubd(-570059900), data.niq.ToString(StringTable.ubd(-570386082)));
        string rangeText = string.Format(StringTable.ubd(-570385592) + data.nir.ToString(StringTable.ubd(-570386082)) + StringTable.ubd(-570296059), new object[0]);
        line = qualityText + rangeText;
        Console.Write(line + StringTable.ubd(-570301421));
        Console.Write(StringTable.ubd(-570059807) + data.nin.ToString() + StringTable.ubd(-570301421));
        string firstLabel = StringTable.ubd(-570062125);
        // niw, nix and niy are cast to float before printing, so the text shows the
        // float-converted value.
        value = (float)data.niw;
        Console.Write(firstLabel + value.ToString() + StringTable.ubd(-570060766));
        string secondLabel = StringTable.ubd(-570062028);
        value = (float)data.nix;
        Console.Write(secondLabel + value.ToString() + StringTable.ubd(-570060766));
        string thirdLabel = StringTable.ubd(-570062051);
        value = (float)data.niy;
        Console.Write(thirdLabel + value.ToString() + StringTable.ubd(-570060766));
        writer.Write(StringTable.ubd(-570060155) + data.nik.ToString() + StringTable.ubd(-570324330) + data.nih.ToString() + StringTable.ubd(-570060050));
        writer.Write(StringTable.ubd(-570060062) + data.nil.ToString() + StringTable.ubd(-570324330) + data.nii.ToString() + StringTable.ubd(-570060050));
        writer.Write(StringTable.ubd(-570060085) + data.nim.ToString() + StringTable.ubd(-570324330) + data.nij.ToString() + StringTable.ubd(-570060050));
        writer.Write(StringTable.ubd(-570059988) + data.nif.ToString() + StringTable.ubd(-570301421));
        writer.Write(StringTable.ubd(-570059979) + data.nie.ToString() + StringTable.ubd(-570301421));
        writer.Write(StringTable.ubd(-570060002) + data.nhu.__n8f1f6765a1a507083d8b384d().ToString() + StringTable.ubd(-570301421));
        writer.Write(StringTable.ubd(-570059929) + ((uint)data.niu).ToString() + StringTable.ubd(-570301421));
        line = string.Format(StringTable.ubd(-570059951), data.nio.ToString(StringTable.ubd(-570386082)));
        writer.WriteLine(line);
        qualityText = string.Format(StringTable.ubd(-570059900), data.niq.ToString(StringTable.ubd(-570386082)));
        rangeText = string.Format(StringTable.ubd(-570385592) + data.nir.ToString(StringTable.ubd(-570386082)) + StringTable.ubd(-570296059), new object[0]);
        line = qualityText + rangeText;
        writer.WriteLine(line);
        writer.Write(StringTable.ubd(-570059807) + data.nin.ToString() + StringTable.ubd(-570301421));
        StreamWriter firstWriter = writer;
        string firstFileLabel = StringTable.ubd(-570062125);
        value = (float)data.niw;
        firstWriter.Write(firstFileLabel + value.ToString() + StringTable.ubd(-570060766));
        StreamWriter secondWriter = writer;
        string secondFileLabel = StringTable.ubd(-570062028);
        value = (float)data.nix;
        secondWriter.Write(secondFileLabel + value.ToString() + StringTable.ubd(-570060766));
        StreamWriter thirdWriter = writer;
        string thirdFileLabel = StringTable.ubd(-570062051);
        value = (float)data.niy;
        thirdWriter.Write(thirdFileLabel + value.ToString() + StringTable.ubd(-570060766));
        // When nja is below float.MaxValue, both niz and nja are printed; otherwise only niz is
        // printed, with a different closing string.
        if (data.nja < float.MaxValue)
        {
            string[] consoleParts = new string[5];
            consoleParts[0] = StringTable.ubd(-570061978);
            int consoleIndex;
            value = (float)data.niz;
            consoleIndex = 1;
            consoleParts[consoleIndex] = value.ToString();
            consoleParts[2] = StringTable.ubd(-570385452);
            string[] consoleTarget = consoleParts;
            int consoleValueIndex = 3;
            value = (float)data.nja;
            consoleTarget[consoleValueIndex] = value.ToString();
            consoleParts[4] = StringTable.ubd(-570060714);
            Console.Write(string.Concat(consoleParts));
            StreamWriter partsWriter = writer;
            string[] fileParts = new string[5];
            fileParts[0] = StringTable.ubd(-570061978);
            int fileIndex;
            value = (float)data.niz;
            fileIndex = 1;
            fileParts[fileIndex] = value.ToString();
            fileParts[2] = StringTable.ubd(-570385452);
            string[] fileTarget = fileParts;
            int fileValueIndex = 3;
            value = (float)data.nja;
            fileTarget[fileValueIndex] = value.ToString();
            fileParts[4] = StringTable.ubd(-570060714);
            partsWriter.Write(string.Concat(fileParts));
        }
        else
        {
            string rangeLabel = StringTable.ubd(-570061978);
            value = (float)data.niz;
            Console.Write(rangeLabel + value.ToString() + StringTable.ubd(-570060635));
            StreamWriter rangeWriter = writer;
            string rangeFileLabel = StringTable.ubd(-570061978);
            value = (float)data.niz;
            rangeWriter.Write(rangeFileLabel + value.ToString() + StringTable.ubd(-570060635));
        }
        // njb takes precedence: njc is printed only when njb is zero, so at most one code is
        // written.
        if ((int)data.njb != 0)
        {
            int primaryCode = (int)data.njb;
            Console.Write(StringTable.ubd(-570386317) + primaryCode.ToString() + StringTable.ubd(-570324330) + data.njd + StringTable.ubd(-570060660));
            Console.Write(data.nje + StringTable.ubd(-570301421));
            writer.Write(StringTable.ubd(-570386317) + primaryCode.ToString() + StringTable.ubd(-570324330) + data.njd + StringTable.ubd(-570060660));
            writer.Write(data.nje + StringTable.ubd(-570301421));
        }
        else if ((int)data.njc != 0)
        {
            int secondaryCode = (int)data.njc;
            Console.Write(StringTable.ubd(-570386367) + secondaryCode.ToString() + StringTable.ubd(-570324330) + data.njd + StringTable.ubd(-570060660));
            Console.Write(data.nje + StringTable.ubd(-570301421));
            writer.Write(StringTable.ubd(-570386367) + secondaryCode.ToString() + StringTable.ubd(-570324330) + data.njd + StringTable.ubd(-570060660));
            writer.Write(data.nje + StringTable.ubd(-570301421));
        }
    }

    /// <summary>
    /// Console-only variant. Its labels come from other table entries, and nio, niq and nir are
    /// printed with plain ToString rather than through the format strings.
    /// </summary>
    public static void WriteReport(ReportData data)
    {
        ky.fdq(StringTable.ubd(-570060116), tg.hbi(), 40);

        Console.Write(StringTable.ubd(-570062001) + data.nik.ToString() + StringTable.ubd(-570324330) + data.nih.ToString() + StringTable.ubd(-570060050));
        Console.Write(StringTable.ubd(-570061908) + data.nil.ToString() + StringTable.ubd(-570324330) + data.nii.ToString() + StringTable.ubd(-570060050));
        Console.Write(StringTable.ubd(-570061903) + data.nim.ToString() + StringTable.ubd(-570324330) + data.nij.ToString() + StringTable.ubd(-570060050));
        Console.Write(StringTable.ubd(-570061930) + data.nif.ToString() + StringTable.ubd(-570301421));
        Console.Write(StringTable.ubd(-570061829) + data.nie.ToString() + StringTable.ubd(-570301421));
        Console.Write(StringTable.ubd(-570061864) + data.nhu.__n8f1f6765a1a507083d8b384d().ToString() + StringTable.ubd(-570301421));
        Console.Write(StringTable.ubd(-570062787) + ((uint)data.niu).ToString() + StringTable.ubd(-570301421));
        Console.Write(StringTable.ubd(-570062846) + data.nio.ToString() + StringTable.ubd(-570301421));
        Console.Write(StringTable.ubd(-570062745) + data.niq.ToString() + StringTable.ubd(-570062780) + data.nir.ToString() + StringTable.ubd(-570301421));
        Console.Write(StringTable.ubd(-570062768) + data.nin.ToString() + StringTable.ubd(-570301421));
        Console.Write(StringTable.ubd(-570062667) + ((float)data.niw).ToString() + StringTable.ubd(-570060766));
        Console.Write(StringTable.ubd(-570062694) + ((float)data.nix).ToString() + StringTable.ubd(-570060766));
        Console.Write(StringTable.ubd(-570062593) + ((float)data.niy).ToString() + StringTable.ubd(-570060766));
        if (data.nja < float.MaxValue)
        {
            Console.Write(StringTable.ubd(-570062653) + ((float)data.niz).ToString() + StringTable.ubd(-570385452) + ((float)data.nja).ToString() + StringTable.ubd(-570060714));
        }
        else
        {
            Console.Write(StringTable.ubd(-570062653) + ((float)data.niz).ToString() + StringTable.ubd(-570060635));
        }
        if ((int)data.njb != 0)
        {
            int primaryCode = (int)data.njb;
            Console.Write(StringTable.ubd(-570386317) + primaryCode.ToString() + StringTable.ubd(-570324330) + data.njd + StringTable.ubd(-570060660));
            Console.Write(data.nje + StringTable.ubd(-570301421));
        }
        else if ((int)data.njc != 0)
        {
            int secondaryCode = (int)data.njc;
            Console.Write(StringTable.ubd(-570386367) + secondaryCode.ToString() + StringTable.ubd(-570324330) + data.njd + StringTable.ubd(-570060660));
            Console.Write(data.nje + StringTable.ubd(-570301421));
        }
    }
}

internal sealed class LabeledPoint
{
    public string Label;
    public Point3D Location;

    public LabeledPoint(string label, Point3D location)
    {
        Label = label;
        Location = location;
    }
}

/// <summary>
/// Precomputes 257 cosine/sine pairs for a tilt angle and a spin angle, so ComputeRotation builds a
/// Rotation by table lookup alone.
/// </summary>
internal sealed class TrigTable
{
    private double[] cosTilt;
    private double[] sinTilt;
    private double[] cosSpin;
    private double[] sinSpin;

    public TrigTable()
    {
        int steps = 256;
        cosTilt = new double[steps + 1];
        sinTilt = new double[steps + 1];
        cosSpin = new double[steps + 1];
        sinSpin = new double[steps + 1];
        double maxAngle = 0.615479709;
        // Index i runs from 0 to 256. Spin rises linearly from 0 to maxAngle, while tilt is
        // asin(tan(maxAngle * (256 - i) / 256)), so tilt is largest at i = 0 and zero at i = 256.
        for (int i = 0; i <= steps; i++)
        {
            double tilt = Math.Asin(Math.Tan(maxAngle * (double)(steps - i) / (double)steps));
            double spin = maxAngle * ((double)i / (double)steps);
            cosTilt[i] = Math.Cos(tilt);
            sinTilt[i] = Math.Sin(tilt);
            cosSpin[i] = Math.Cos(spin);
            sinSpin[i] = Math.Sin(spin);
        }
    }

    public Rotation ComputeRotation(long tiltIndex, long spinIndex, long level)
    {
        // Indices are scaled to the 256-step table by shifting left by 8 - level; at level 3,
        // index 5 becomes 5 << 5 = 160. A scaled value above 256 falls outside the arrays.
        long shift = 8 - level;
        long tilt = ((int)tiltIndex << (int)shift) & uint.MaxValue;
        long spin = ((int)spinIndex << (int)shift) & uint.MaxValue;
        return new Rotation(cosTilt[(int)tilt], sinTilt[(int)tilt], cosSpin[(int)spin], sinSpin[(int)spin]);
    }
}

/// <summary>
/// Splits a fixed-size record into a small header and a payload. The payload starts with a table of
/// UInt16 segment sizes, followed by the segments.
/// </summary>
internal sealed class RecordReader
{
    public CommandHeader Header;
    public byte[] Payload = new byte[PayloadSize];
    /// <summary>
    /// The payload fills whatever is left of a Constants.ChunkSize-byte record after the marshalled
    /// header.
    /// </summary>
    public static int PayloadSize = Constants.ChunkSize - System.Runtime.InteropServices.Marshal.SizeOf(typeof(CommandHeader));

    public RecordReader()
    {
    }

    public RecordReader(byte[] data)
    {
        Header = new CommandHeader();
        System.IO.Stream stream = new System.IO.MemoryStream(data);
        try
        {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            try
            {
                // The header is read as two bytes and two little-endian UInt16 values, six bytes
                // in all, before the payload.
                Header.Version = reader.ReadByte();
                Header.Flags = reader.ReadByte();
                Header.Count = reader.ReadUInt16();
                Header.Extra = reader.ReadUInt16();
                // ReadBytes returns fewer than PayloadSize bytes when the data runs out, so
                // Payload can be shorter than a full record.
                Payload = reader.ReadBytes(PayloadSize);
            }
            finally
            {
                ((IDisposable)reader).Dispose();
            }
        }
        finally
        {
            ((IDisposable)stream).Dispose();
        }
    }

    /// <summary>
    /// Only the size of the segment at index is returned; the extracted bytes are dropped.
    /// </summary>
    public long ReadValue(int index)
    {
        long size;
        ExtractSegment(index, out size);
        return size;
    }

    /// <summary>
    /// Header.Extra gives the number of entries in the size table at the start of Payload. The
    /// segment's offset is the sum of the sizes before index, and size is sizes[index]. The
    /// returned array holds everything from that offset to the end of the body, not only size
    /// bytes. Example: Extra 3 with sizes 4, 6, 2 and index 2 gives a 6-byte table, offset 10 and
    /// size 2.
    /// </summary>
    public byte[] ExtractSegment(int index, out long size)
    {
        ushort[] sizes;
        int i;
        int tableLength;
        int offset;
        int j;

        System.IO.MemoryStream stream = new System.IO.MemoryStream(Payload);
        try
        {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            try
            {
                sizes = new ushort[(int)Header.Extra];
                for (i = 0; i < sizes.Length; i++)
                {
                    sizes[i] = reader.ReadUInt16();
                }
                tableLength = Header.Extra * 2;
                stream.Seek((long)tableLength, System.IO.SeekOrigin.Begin);
                byte[] segment;
                byte[] body = reader.ReadBytes(Payload.Length - tableLength);
                offset = 0;
                // An index above Header.Extra makes this loop run past the size table and throw
                // IndexOutOfRangeException; an index equal to Header.Extra throws on the next
                // line.
                for (j = 0; j < index; j++)
                {
                    offset += sizes[j];
                }
                size = sizes[index];
                segment = new byte[Payload.Length - tableLength + 1];
                Array.Copy(body, offset, segment, 0, Payload.Length - tableLength - offset);
                return segment;
            }
            finally
            {
                ((IDisposable)reader).Dispose();
            }
        }
        finally
        {
            ((IDisposable)stream).Dispose();
        }
    }
}

/// <summary>
/// Stores a plane as three child components (origin point, Z axis and X axis) and rebuilds the
/// plane from their recorded indices.
/// </summary>
internal sealed class PlaneWidget : ComponentBase
{
    private int originIndex;
    private int axisZIndex;
    private int axisXIndex;
    private Plane plane;

    public PlaneWidget(Plane plane, string name)
        : base(StringTable.ubd(-570376500), false, name, System.Drawing.Color.Black)
    {
        this.plane = plane;
        // hth == 1 is what makes ReadIndices read the X axis index and CreatePlane use it.
        htb = 190;
        htc = StringTable.ubd(-570379538);
        hth = 1;
    }

    public PlaneWidget(int id, int flags)
        : base(id, 0, 0, 0, true, false, flags)
    {
    }

    /// <summary>
    /// Each child takes the current index and advances it through TakeIndex. The recorded indices
    /// determine the order in which WriteIndices and ReadIndices handle origin, Z and X.
    /// </summary>
    public override void AddComponents(ref int index, string name)
    {
        ComponentBase origin = new PointComponent(plane.Origin, false, name, System.Drawing.Color.Black);
        originIndex = index;
        origin.TakeIndex(ref index);
        origin.htr(StringTable.ubd(-570364748));
        Children.Add(origin);
        ComponentBase axisZ = new AxisComponent(plane.AxisZ, name);
        axisZIndex = index;
        axisZ.TakeIndex(ref index);
        Children.Add(axisZ);
        ComponentBase axisX = new AxisComponent(plane.AxisX, name);
        axisXIndex = index;
        axisX.TakeIndex(ref index);
        Children.Add(axisX);
    }

    public override void WriteIndices(System.Collections.Generic.Dictionary<string, int> indices)
    {
        base.WriteIndices(indices);
        // The order matters: origin and Z end with ',' and X ends with ';', matching fields 1, 2
        // and 3 that ReadIndices reads back.
        WriteIndex(originIndex, ',');
        WriteIndex(axisZIndex, ',');
        WriteIndex(axisXIndex, ';');
    }

    public override void ReadIndices(string text, System.Collections.Generic.List<ComponentBase> components)
    {
        string[] fields = ComponentBase.SplitFields(text);
        // Field 0 is skipped. Each index field goes through ParseIndex, which drops trailing dots
        // and keeps only the part before a ';' when the text contains the table's marker.
        originIndex = StringCodec.ParseIndex(fields[1]);
        htt(originIndex, components);
        axisZIndex = StringCodec.ParseIndex(fields[2]);
        if (hth == 1)
        {
            axisXIndex = StringCodec.ParseIndex(fields[3]);
        }
    }

    public Plane CreatePlane(System.Collections.Generic.List<ComponentBase> components)
    {
        // Recorded indices are halved to get a list position; an origin index of 6 reads
        // components[3].
        PointComponent origin = (PointComponent)components[originIndex / 2];
        AxisComponent axisZ = (AxisComponent)components[axisZIndex / 2];
        AxisComponent axisX;
        Plane result;
        if (hth == 1)
        {
            axisX = (AxisComponent)components[axisXIndex / 2];
            // The plane is built from origin, X and Z × X, which is perpendicular to both stored
            // axes.
            result = new Plane(origin.knf(), axisX.gzw, Vector3D.Cross(axisZ.gzw, axisX.gzw));
        }
        else
        {
            // Without an X axis, the plane is built from origin and Z alone.
            result = new Plane(origin.knf(), axisZ.gzw);
        }
        return result;
    }
}

/// <summary>
/// Holds a fixed tolerance for intersection checks between two coordinate arrays and their bounds.
/// </summary>
internal sealed class ClearanceTest
{
    private double tolerance;

    public ClearanceTest(double tolerance)
    {
        this.tolerance = tolerance;
    }

    public double GetTolerance()
    {
        return tolerance;
    }

    public bool IsClear(Intersector intersector, double[] first, double[] second, Bounds firstBounds, Bounds secondBounds)
    {
        uint firstIndex;
        uint secondIndex = firstIndex = uint.MaxValue;
        // Clear means Intersects found no contact within tolerance; its result is negated.
        return !intersector.Intersects(first, firstIndex, firstBounds, second, secondIndex, secondBounds, tolerance);
    }
}

internal sealed class ReferenceNode : NodeBase
{
    private List<int> referenceIds;
    private List<NodeBase> references;

    /// <summary>
    /// ApplyState runs once here, so construction moves the node forward by a single stage. A later
    /// ApplyState call is needed to look up the references.
    /// </summary>
    public ReferenceNode(int id, string type, string text, Dictionary<int, NodeBase> nodes, ref int position, bool flag)
        : base(id, type, text, nodes, ref position, flag)
    {
        referenceIds = null;
        ApplyState(nodes, flag);
    }

    /// <summary>
    /// Each call moves the node forward by at most one stage: Initial to Parsed, then Parsed to
    /// Resolved. IsResolved ends up true only when the node is resolved.
    /// </summary>
    internal override void ApplyState(Dictionary<int, NodeBase> nodes, bool flag)
    {
        IsResolved = false;
        int i;
        int id;
        int open;
        int parsed;
        switch (State)
        {
            case NodeState.Initial:
            {
                string text = hor;
                // Only the text between the first '(' and the first ')' is read. Each item is
                // trimmed and its first character dropped before parsing, so " #4" yields 4, and
                // an item that does not parse is stored as -1.
                open = text.IndexOf('(');
                int close = text.IndexOf(')');
                referenceIds = new List<int>();
                string list = text.Substring(open + 1, close - open - 1);
                id = -1;
                foreach (string item in StringParsing.SplitItems(list))
                {
                    parsed = int.TryParse(item.Trim().Remove(0, 1), out id) ? id : -1;
                    referenceIds.Add(parsed);
                }

                IsResolved = false;
                State = NodeState.Parsed;
                return;
            }
            case NodeState.Parsed:
            {
                references = new List<NodeBase>();
                for (i = 0; i < referenceIds.Count; i++)
                {
                    id = referenceIds[i];
                    references.Add(NodeBase.Find(id, nodes));
                }
                // With no ids, the node stays Parsed and IsResolved stays false, so each later
                // call rebuilds an empty reference list.
                if (references.Count > 0)
                {
                    IsResolved = true;
                    State = NodeState.Resolved;
                }
                return;
            }
            case NodeState.Resolved:
                IsResolved = true;
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// references is filled only in the Parsed stage of ApplyState and is null before that. Entries
    /// that are not ChildNode become null through the as cast.
    /// </summary>
    internal void GetChildNodes(out ChildNode[] children)
    {
        int count = references.Count;
        children = new ChildNode[count];
        for (int i = 0; i < count; i++)
        {
            children[i] = references[i] as ChildNode;
        }
    }
}
