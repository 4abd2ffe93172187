/// <summary>
/// Read-only view of a version number, a payload byte array and a long length.
/// </summary>
internal interface IStreamHeader
{
	int GetVersion();

	byte[] GetPayload();

	long GetLength();
}
