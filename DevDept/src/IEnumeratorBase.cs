/// <summary>
/// Defines an untyped cursor that advances with MoveNext, returns the item as object and restarts
/// through Reset.
/// </summary>
internal interface IEnumeratorBase
{
    bool MoveNext();
    object GetCurrent();
    void Reset();
}
