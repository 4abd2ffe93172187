/*
 * Transforms byte blocks between buffers, with stated input and output block sizes and a
 * caller-supplied random number generator.
 */
using System.Security.Cryptography;

internal interface IBlockTransform
{
  int GetInputBlockSize();

  int GetOutputBlockSize();

  int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, RandomNumberGenerator random);
}
