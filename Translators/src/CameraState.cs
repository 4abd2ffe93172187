/// <summary>
/// Groups a camera's values as plain public fields: a 2D origin, near and far distances, view,
/// projection, world and Transform matrices, and background, light-direction and tint vectors. The
/// struct has no constructor or methods, so each field stays zero, the matrices included, until a
/// caller assigns it. Assigning the struct copies every field.
/// </summary>
internal struct CameraState
{
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector2 Origin;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float Near;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float Far;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Matrix ViewMatrix;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Matrix ProjectionMatrix;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Matrix WorldMatrix;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Matrix Transform;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector4 Background;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector4 LightDirection;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector4 Tint;
}
