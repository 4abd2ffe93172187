/// <summary>
/// Pairs an Origin in Primary with a Block in Secondary, both public and mutable.
/// </summary>
internal sealed class ChannelPair {
	public Origin Primary;
	public Block Secondary;
}
