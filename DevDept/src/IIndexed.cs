/// <summary>
/// Exposes three integer indices, first to third.
/// </summary>
internal interface IIndexed
{
    int GetFirstIndex();
    int GetSecondIndex();
    int GetThirdIndex();
}
