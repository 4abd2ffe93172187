/// <summary>
/// COM interface. Its methods must stay in this order because COM calls them by vtable slot.
/// </summary>
[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.Guid("4f62c8da-9c53-4b22-93df-927a862bbb03")]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
internal interface IMatrixSetter : System.IDisposable
{
	/// <summary>
	/// Sets a 2D offset.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	void SetOffset([System.Runtime.InteropServices.In] float x, [System.Runtime.InteropServices.In] float y);

	/// <summary>
	/// Twelve floats, the first three columns of a 4x4 matrix given row by row. The fourth column
	/// is not passed. The argument order must match the native signature.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	void SetMatrix([System.Runtime.InteropServices.In] float m11, [System.Runtime.InteropServices.In] float m12, [System.Runtime.InteropServices.In] float m13, [System.Runtime.InteropServices.In] float m21, [System.Runtime.InteropServices.In] float m22, [System.Runtime.InteropServices.In] float m23, [System.Runtime.InteropServices.In] float m31, [System.Runtime.InteropServices.In] float m32, [System.Runtime.InteropServices.In] float m33, [System.Runtime.InteropServices.In] float m41, [System.Runtime.InteropServices.In] float m42, [System.Runtime.InteropServices.In] float m43);

	/// <summary>
	/// Seven floats passed positionally. Their order must match the native method exactly.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	void SetPose([System.Runtime.InteropServices.In] float value0, [System.Runtime.InteropServices.In] float value1, [System.Runtime.InteropServices.In] float value2, [System.Runtime.InteropServices.In] float value3, [System.Runtime.InteropServices.In] float value4, [System.Runtime.InteropServices.In] float value5, [System.Runtime.InteropServices.In] float value6);
}
