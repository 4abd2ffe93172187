/*
 * Groups size and metadata fields, a double array of Samples and a DetailInfo, all hidden from
 * debugger views, plus a private DocumentState reference reached only through GetAnchor and
 * SetAnchor.
 */
using System.Diagnostics;

internal struct RasterHandle : Handle {
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private DocumentState anchor;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public uint Width;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public uint Height;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public uint Stride;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public uint Flags;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public uint Checksum;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public double[] Samples;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public DetailInfo Detail;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public char Marker;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public uint Revision;

	/// <summary>
	/// Marked readonly, so it can be called through readonly references without a defensive copy.
	/// </summary>
	public readonly DocumentState GetAnchor() {
		return anchor;
	}

	/// <summary>
	/// Mutates this struct instance, so calling it on a copy, such as a local taken from
	/// Header.Section29, leaves the stored handle's anchor unchanged.
	/// </summary>
	public void SetAnchor(DocumentState value) {
		anchor = value;
	}
}
