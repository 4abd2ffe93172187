/// <summary>
/// Extends MatrixState with drawing style: a color, line and point widths, a shade mode and
/// transparency. The embedded MatrixState comes first, so its 144 bytes start at offset 0. Adding
/// 16 for the color and 4×4 for the scalars gives 176 bytes, a multiple of 16.
/// </summary>
internal struct StyleState : IMatrixState
{
	/// <summary>
	/// A private field, so it is reached only through LoadFrom and the marshaled bytes; because it
	/// is a field, not a property, LoadFrom updates it in place.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private MatrixState Matrices;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector4 Color;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float LineWidth;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float PointWidth;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public uint ShadeMode;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float Transparency;

	public int GetByteSize()
	{
		return System.Runtime.InteropServices.Marshal.SizeOf<StyleState>(this);
	}

	public void LoadFrom(IRenderState state)
	{
		Matrices.LoadFrom(state);
		// The state's color goes through an array into the Vector4 constructor, so GetColor must
		// yield four values.
		Color = new SharpDX.Vector4(state.GetColor().ToArray());
		LineWidth = state.LineWidth;
		PointWidth = state.PointWidth;
		ShadeMode = state.ShadeMode;
		Transparency = state.Transparency;
	}
}
