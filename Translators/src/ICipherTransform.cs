/// <summary>
/// Contract for a cipher-style transform. Initialize sets the direction and the parameters. The
/// Process methods transform data and the Finish methods take the last part. GetOutputSize and
/// GetInputSize let callers size buffers before calling the Into variants, which write at an output
/// offset and return an int.
/// </summary>
internal interface ICipherTransform
{
	string GetAlgorithmName();

	void Initialize(bool forEncryption, ICipherParameters parameters);

	int GetBlockSize();

	int GetOutputSize(int length);

	int GetInputSize(int length);

	byte[] ProcessBytes(byte[] input);

	byte[] ProcessRange(byte[] input, int offset, int length);

	int ProcessInto(byte[] input, byte[] output, int outputOffset);

	int ProcessIntoRange(byte[] input, int inputOffset, int length, byte[] output, int outputOffset);

	byte[] GetIV();

	byte[] FinishBytes(byte[] input);

	byte[] FinishRange(byte[] input, int offset, int length);

	int Checksum(byte[] output, int outputOffset);

	int Decrypt(byte[] input, byte[] output, int outputOffset);

	int Encrypt(byte[] input, int inputOffset, int length, byte[] output, int outputOffset);

	void Clear();
}
