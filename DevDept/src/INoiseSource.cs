/*
 * Reports a minimum and a maximum and fills an output range from an input range using the given
 * random number generator.
 */
using System.Security.Cryptography;

internal interface INoiseSource
{
    int GetMinimum();
    int GetMaximum();
    int Fill(byte[] input, int inputOffset, int length, byte[] output, int outputOffset, RandomNumberGenerator random);
}
