/*
 * Immutable value types that describe the parts of a door plan drawing: rectangles, panel outlines
 * with a dashed flag, swing arcs, mullions and the horizontal bounds of a leaf. Only DoorPlanSwing
 * computes anything, by sampling its arc into a polyline. The rest only store values or derive
 * sizes by subtraction.
 */
namespace FendeVio.Core.Entrances.Geometry;

public readonly struct DoorPlanRect
{
    public DoorPlanRect(double left, double bottom, double right, double top)
    {
        Left = left;
        Bottom = bottom;
        Right = right;
        Top = top;
    }

    public double Left { get; }
    public double Bottom { get; }
    public double Right { get; }
    public double Top { get; }
    /// <summary>
    /// Width and Height are plain differences, so they come out negative when Right lies left of
    /// Left or Top lies below Bottom.
    /// </summary>
    public double Width => Right - Left;
    public double Height => Top - Bottom;
}

public readonly struct DoorPlanPanel
{
    public DoorPlanPanel(IReadOnlyList<EntrancePoint> outline, bool isDashed)
    {
        Outline = outline;
        IsDashed = isDashed;
    }

    public IReadOnlyList<EntrancePoint> Outline { get; }
    public bool IsDashed { get; }
}

public readonly struct DoorPlanSwing
{
    public DoorPlanSwing(EntrancePoint center, EntrancePoint start, EntrancePoint end, double radius)
    {
        Center = center;
        Start = start;
        End = end;
        Radius = radius;
    }

    public EntrancePoint Center { get; }
    public EntrancePoint Start { get; }
    public EntrancePoint End { get; }
    public double Radius { get; }

    public IReadOnlyList<EntrancePoint> GetPolyline(int segments = 24)
    {
        // Clamping to at least one segment keeps the step finite and the result at least two
        // points long.
        if (segments < 1)
        {
            segments = 1;
        }

        // Atan2 gives each angle in radians in the range -π to π, measured from Center.
        var startAngle = Math.Atan2(Start.Y - Center.Y, Start.X - Center.X);
        var endAngle = Math.Atan2(End.Y - Center.Y, End.X - Center.X);
        // Raising the end angle by whole turns until it exceeds the start makes the arc run
        // counter-clockwise from Start to End. For example, a start at π/2 and an end at 0 become
        // an end at 2π, a sweep of 3π/2. When Start and End share a direction, the result is a
        // full circle.
        while (endAngle <= startAngle)
        {
            endAngle += 2 * Math.PI;
        }

        var step = (endAngle - startAngle) / segments;
        var points = new List<EntrancePoint>(segments + 1);
        // The loop runs to segments inclusive, giving segments + 1 points. Every point lies at
        // Radius from Center, so the ends meet Start and End only when those lie at that distance.
        for (var i = 0; i <= segments; i++)
        {
            var angle = startAngle + (step * i);
            points.Add(new EntrancePoint(Center.X + (Math.Cos(angle) * Radius), Center.Y + (Math.Sin(angle) * Radius)));
        }

        return points;
    }
}

public readonly struct DoorPlanMullion
{
    public DoorPlanMullion(double left, double right, double profile, bool isHinge)
    {
        Left = left;
        Right = right;
        Profile = profile;
        IsHinge = isHinge;
    }

    public double Left { get; }
    public double Right { get; }
    public double Profile { get; }
    public bool IsHinge { get; }
}

public readonly struct DoorPlanLeafBound
{
    public DoorPlanLeafBound(double minX, double maxX)
    {
        MinX = minX;
        MaxX = maxX;
    }

    public double MinX { get; }
    public double MaxX { get; }
    /// <summary>
    /// Width is negative when MaxX is below MinX.
    /// </summary>
    public double Width => MaxX - MinX;
}
