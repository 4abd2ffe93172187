/// <summary>
/// Describes a block cipher engine that Initialize sets up with a direction and parameters, that
/// the Process overloads feed with input, and that a Finish overload closes. Each operation comes
/// as a form that returns a new array or as a form that writes into the caller's array at an
/// offset. GetOutputSize and GetFinalSize size those arrays, and Reset makes the engine reusable.
/// </summary>
internal interface ICipherEngine
{
    string GetAlgorithmName();
    void Initialize(bool forEncryption, CipherParams parameters);
    int GetBlockSize();
    int GetOutputSize(int inputLength);
    int GetFinalSize(int inputLength);
    byte[] ProcessWhole(byte[] input);
    byte[] ProcessSegment(byte[] input, int offset, int length);
    int ProcessInto(byte[] input, byte[] output, int outputOffset);
    int ProcessSegmentInto(byte[] input, int offset, int length, byte[] output, int outputOffset);
    byte[] Finish();
    byte[] FinishWhole(byte[] input);
    byte[] FinishSegment(byte[] input, int offset, int length);
    int FinishPadded(byte[] output, int outputOffset);
    int FinishInto(byte[] input, byte[] output, int outputOffset);
    int FinishSegmentInto(byte[] input, int offset, int length, byte[] output, int outputOffset);
    void Reset();
}
