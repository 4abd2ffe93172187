/// <summary>
/// Disposable, cloneable cursor over bytes with a length, indexed reads, in-place swaps and a
/// rewind.
/// </summary>
internal interface IByteCursor : System.IDisposable
{
	int GetLength();

	void ReadByte(int index, out byte value);

	void SwapByte(int index, ref byte value);

	void Rewind();

	IByteCursor Clone();
}
