/// <summary>
/// Defines a transform that is started, fed buffers from an offset and finished into an output
/// array, with Update and Finish each returning an int.
/// </summary>
internal interface IBufferTransform
{
    void Start();
    string GetLabel();
    int Update(byte[] buffer, int offset);
    int Finish(byte[] output);
}
