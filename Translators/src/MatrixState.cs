/// <summary>
/// Packs view and projection matrices with four depth and opacity floats. LoadFrom copies the
/// matrices and three depth values from an IRenderState. Two 64-byte matrices plus four 4-byte
/// floats give 144 bytes, a multiple of 16. This struct is also the first block inside StyleState.
/// </summary>
internal struct MatrixState : IMatrixState
{
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Matrix ViewMatrix;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Matrix ProjectionMatrix;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float DepthBias;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float DepthSlope;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float DepthClamp;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float Opacity;

	/// <summary>
	/// Returns 144 for the current fields; adding or reordering fields changes both this size and
	/// StyleState's offsets.
	/// </summary>
	public int GetByteSize()
	{
		return System.Runtime.InteropServices.Marshal.SizeOf<MatrixState>(this);
	}

	public void LoadFrom(IRenderState state)
	{
		ViewMatrix = state.GetViewMatrix();
		ProjectionMatrix = state.GetProjectionMatrix();
		DepthBias = state.DepthBias;
		DepthSlope = state.DepthSlope;
		DepthClamp = state.DepthClamp;
	}
}
