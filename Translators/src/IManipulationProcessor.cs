/// <summary>
/// Binds to the Windows manipulation processor through COM, so pointer contacts can be turned into
/// translation, scale and rotation data. ComImport with an IUnknown-based layout makes the runtime
/// dispatch each member, in declaration order, to a slot of the native vtable. Members must
/// therefore not be reordered, added or removed, and each property's get must stay before its set.
/// Callers feed contacts through the Process methods, read velocities afterwards, and reach the
/// processor's events through the connection-point base interface.
/// </summary>
[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.Guid("A22AC519-8300-48a0-BEF4-F1BE8737DBA4")]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
internal interface IManipulationProcessor : System.Runtime.InteropServices.ComTypes.IConnectionPointContainer
{
	/// <summary>
	/// Selects which manipulation kinds are reported, as a MANIPULATION_PROCESSOR_MANIPULATIONS
	/// value; the get and the set each take their own vtable slot.
	/// </summary>
	MANIPULATION_PROCESSOR_MANIPULATIONS SupportedManipulations
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		get;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		set;
	}

	/// <summary>
	/// X and Y of the pivot, in the same coordinate space as the x and y passed to the Process
	/// methods.
	/// </summary>
	float PivotPointX
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		get;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		set;
	}

	float PivotPointY
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		get;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		set;
	}

	float PivotRadius
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		get;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		set;
	}

	/// <summary>
	/// Ends the current manipulation at once, without waiting for every contact to lift.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	void CompleteManipulation();

	/// <summary>
	/// The id tells simultaneous contacts apart: each contact goes through Down, then any number of
	/// Moves, then Up, all with the same id.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	void ProcessDown([System.Runtime.InteropServices.In] uint id, [System.Runtime.InteropServices.In] float x, [System.Runtime.InteropServices.In] float y);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	void ProcessMove([System.Runtime.InteropServices.In] uint id, [System.Runtime.InteropServices.In] float x, [System.Runtime.InteropServices.In] float y);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	void ProcessUp([System.Runtime.InteropServices.In] uint id, [System.Runtime.InteropServices.In] float x, [System.Runtime.InteropServices.In] float y);

	/// <summary>
	/// Same contact events as above, each carrying a caller-supplied int timestamp.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	void ProcessDownWithTime([System.Runtime.InteropServices.In] uint id, [System.Runtime.InteropServices.In] float x, [System.Runtime.InteropServices.In] float y, [System.Runtime.InteropServices.In] int timestamp);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	void ProcessMoveWithTime([System.Runtime.InteropServices.In] uint id, [System.Runtime.InteropServices.In] float x, [System.Runtime.InteropServices.In] float y, [System.Runtime.InteropServices.In] int timestamp);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	void ProcessUpWithTime([System.Runtime.InteropServices.In] uint id, [System.Runtime.InteropServices.In] float x, [System.Runtime.InteropServices.In] float y, [System.Runtime.InteropServices.In] int timestamp);

	/// <summary>
	/// Velocity readouts for the current manipulation: X and Y translation, expansion and angular
	/// velocity, each returned as a float.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	float GetVelocityX();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	float GetVelocityY();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	float GetExpansionVelocity();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	float GetAngularVelocity();

	/// <summary>
	/// Declared after the velocity getters so that its accessors keep their vtable positions.
	/// </summary>
	float MinimumScaleRotateRadius
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		get;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		set;
	}
}
