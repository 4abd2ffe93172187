/// <summary>
/// Holds an integer X, Y, Z triple.
/// </summary>
internal struct IntVector
{
    public int X;
    public int Y;
    public int Z;
}
