/// <summary>
/// Contract for a block transform that is set up with a direction and parameters, then processes
/// one block per call at the given offsets.
/// </summary>
internal interface IBlockTransform
{
	string GetAlgorithmName();

	void Initialize(bool forEncryption, ICipherParameters parameters);

	int GetBlockSize();

	bool IsReusable();

	int ProcessBlock(byte[] input, int inputOffset, byte[] output, int outputOffset);

	void Reset();
}
