/// <summary>
/// Marks a rectangular block of grid cells by its minimum and maximum row and column.
/// </summary>
internal struct GridRange
{
    public int MinRow;
    public int MinColumn;
    public int MaxRow;
    public int MaxColumn;
}
