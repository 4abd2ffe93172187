/// <summary>
/// Places an item at a row and column of a grid and carries its weight, scale and order.
/// </summary>
internal struct CellSpec
{
    public int RowIndex;
    public int ColumnIndex;
    public double Weight;
    public double Scale;
    public int Order;
}
