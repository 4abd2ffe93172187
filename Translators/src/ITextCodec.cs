/// <summary>
/// Named codec with a Reset and two read calls that fill a byte buffer and return an int.
/// </summary>
internal interface ITextCodec
{
	void Reset();

	string GetName();

	int Read(byte[] buffer, int offset);

	int ReadAll(byte[] buffer);
}
