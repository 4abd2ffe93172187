/// <summary>
/// Holds a pair of integer positions, Start and End, as one value.
/// </summary>
internal struct Bounds2
{
    public int Start;
    public int End;
}
