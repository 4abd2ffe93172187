/// <summary>
/// Vertex record for a line segment: two 2D end points, a start and end color, clip and bounds
/// rectangles, two int codes and a texture coordinate pair. Every field is 4-byte aligned with no
/// gaps: 16 + 64 + 16 = 96 bytes, a multiple of 16.
/// </summary>
internal struct LineVertexData : IMarshalable
{
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector2 StartPoint;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector2 EndPoint;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector4 StartColor;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector4 EndColor;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector4 ClipRect;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector4 Bounds;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public int Style;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public int Layer;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float TextureU;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float TextureV;

	/// <summary>
	/// Marshal.SizeOf measures the unmanaged layout, which is 96 bytes for the current field list;
	/// adding a field changes the result.
	/// </summary>
	public int GetByteSize()
	{
		return System.Runtime.InteropServices.Marshal.SizeOf<LineVertexData>(this);
	}

	/// <summary>
	/// Replaces the whole struct with the scene's copy. Through an IMarshalable reference this
	/// changes the boxed value, not the caller's original variable.
	/// </summary>
	public void LoadFrom(SceneData scene)
	{
		this = scene.LineVertex;
	}
}
