/// <summary>
/// Transform with input and output block sizes whose Transform call also receives a random number
/// generator.
/// </summary>
internal interface IKeyedTransform
{
	int GetBlockSize();

	int GetOutputBlockSize();

	int Transform(byte[] input, int inputOffset, int length, byte[] output, int outputOffset, System.Security.Cryptography.RandomNumberGenerator random);
}
