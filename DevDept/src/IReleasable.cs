/// <summary>
/// Frees whatever the object holds through a Release call.
/// </summary>
internal interface IReleasable
{
    void Release();
}
