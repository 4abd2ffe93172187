/// <summary>
/// Groups five integer indices, First through Fifth, into one value.
/// </summary>
internal struct FiveIndices
{
    public int First;
    public int Second;
    public int Third;
    public int Fourth;
    public int Fifth;
}
