using System.Runtime.InteropServices;

internal struct Vector4F : mn
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Vector3F _XYZ;

    /// <summary>
    /// X component of the vector.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public float X;

    /// <summary>
    /// Y component of the vector.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public float Y;

    /// <summary>
    /// Z component of the vector.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public float Z;

    /// <summary>
    /// W component of the vector.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public float W;

    public int GetByteSize()
    {
        // Marshal.SizeOf reports the unmanaged size, which covers the nested _XYZ as well as the
        // four floats, so native buffers must be sized from this value.
        return Marshal.SizeOf(this);
    }

    public void LoadFrom(mu source)
    {
        // The nested three-part value is loaded from the same source first.
        this._XYZ.LoadFrom(source);
        this.X = source.X;
        this.Y = source.Y;
        this.Z = source.Z;
        this.W = source.W;
    }
}
