/// <summary>
/// COM interface. Its methods must stay in this order because COM calls them by vtable slot.
/// </summary>
[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.Guid("4f62c8da-9c53-4b22-93df-927a862bbb03")]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
internal interface _IManipulationEvents : System.IDisposable
{
	/// <summary>
	/// A manipulation has started at the given point.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	void ManipulationStarted([System.Runtime.InteropServices.In] float x, [System.Runtime.InteropServices.In] float y);

	/// <summary>
	/// Twelve floats: the point, the change since the last event and the totals since the start.
	/// The argument order must match the native signature.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	void ManipulationDelta([System.Runtime.InteropServices.In] float x, [System.Runtime.InteropServices.In] float y, [System.Runtime.InteropServices.In] float translationDeltaX, [System.Runtime.InteropServices.In] float translationDeltaY, [System.Runtime.InteropServices.In] float scaleDelta, [System.Runtime.InteropServices.In] float expansionDelta, [System.Runtime.InteropServices.In] float rotationDelta, [System.Runtime.InteropServices.In] float cumulativeTranslationX, [System.Runtime.InteropServices.In] float cumulativeTranslationY, [System.Runtime.InteropServices.In] float cumulativeScale, [System.Runtime.InteropServices.In] float cumulativeExpansion, [System.Runtime.InteropServices.In] float cumulativeRotation);

	/// <summary>
	/// The manipulation has ended: the point and the totals since the start. The order must
	/// match the native method exactly.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	void ManipulationCompleted([System.Runtime.InteropServices.In] float x, [System.Runtime.InteropServices.In] float y, [System.Runtime.InteropServices.In] float cumulativeTranslationX, [System.Runtime.InteropServices.In] float cumulativeTranslationY, [System.Runtime.InteropServices.In] float cumulativeScale, [System.Runtime.InteropServices.In] float cumulativeExpansion, [System.Runtime.InteropServices.In] float cumulativeRotation);
}
