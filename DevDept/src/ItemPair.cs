/// <summary>
/// Pairs a Header with a Body.
/// </summary>
internal struct ItemPair
{
    public Header First;
    public Body Second;
}
