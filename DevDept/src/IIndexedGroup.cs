/// <summary>
/// Adds access by index to an element and to a scaled collection on top of the three indices.
/// </summary>
internal interface IIndexedGroup : IIndexed
{
    Element GetEntity(int index);
    IScaledCollection GetCollection(int index);
}
