/// <summary>
/// Exposes an integer identifier.
/// </summary>
internal interface IIdentified
{
    int GetId();
}
