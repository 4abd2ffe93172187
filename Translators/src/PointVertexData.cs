/// <summary>
/// Vertex record for a single point: a 2D position, a packed uint color, size, rotation and a uint
/// flags word. The data fields take 8 + 4×4 = 24 bytes, and two private floats round the size up to
/// 32, a multiple of 16. LoadFrom overwrites the whole struct from SceneData.
/// </summary>
internal struct PointVertexData : IMarshalable
{
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector2 Position;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public uint Color;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float Size;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float Rotation;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public uint Flags;
	/// <summary>
	/// Nothing assigns these two floats, so they stay zero.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private float Padding1;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private float Padding2;

	public int GetByteSize()
	{
		return System.Runtime.InteropServices.Marshal.SizeOf<PointVertexData>(this);
	}

	public void LoadFrom(SceneData scene)
	{
		this = scene.PointVertex;
	}
}
