/// <summary>
/// Mutable bundle of an element handle, scale, offset and its own SampleBuffer built with 2.
/// </summary>
internal sealed class ProbeState
{
	public ElementHandle Element;
	public double Scale;
	public double Offset;
	public SampleBuffer Buffer = new SampleBuffer(2);
}
