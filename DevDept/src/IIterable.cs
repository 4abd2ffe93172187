/// <summary>
/// Hands out an untyped iterator over its contents.
/// </summary>
internal interface IIterable
{
    IEnumeratorBase GetIterator();
}
