/// <summary>
/// Supplies a byte array together with its length and a long position.
/// </summary>
internal interface IDataSource
{
    int GetLength();
    byte[] GetBytes();
    long GetPosition();
}
