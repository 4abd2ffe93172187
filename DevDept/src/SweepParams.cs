/// <summary>
/// Holds sweep inputs: a radius, a segment count, a profile face and an X, Y, Z offset.
/// </summary>
internal struct SweepParams
{
    public double Radius;
    public int Segments;
    public Profile Face;
    public double OffsetX;
    public double OffsetY;
    public double OffsetZ;
}
