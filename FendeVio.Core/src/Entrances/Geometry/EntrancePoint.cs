namespace FendeVio.Core.Entrances.Geometry;

/// <summary>A point of an entrance plan drawing.</summary>
public readonly struct EntrancePoint
{
    public EntrancePoint(double x, double y)
    {
        X = x;
        Y = y;
    }

    public double X { get; }
    public double Y { get; }
}
