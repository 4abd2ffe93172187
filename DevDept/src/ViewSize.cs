/// <summary>
/// Gives a grid's size in columns and rows.
/// </summary>
internal struct ViewSize
{
    public int Columns;
    public int Rows;
}
