/// <summary>
/// Defines a transform that is started for encryption or decryption with cipher parameters, reports
/// its block size and readiness, transforms input to output at offsets and is then closed.
/// </summary>
internal interface IStreamTransform
{
    string GetName();
    void Start(bool forEncryption, CipherParams parameters);
    int GetBlockSize();
    bool IsReady();
    int Transform(byte[] input, int inputOffset, byte[] output, int outputOffset);
    void Close();
}
