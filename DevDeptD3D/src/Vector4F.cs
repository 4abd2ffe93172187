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

    public int __n4af358f0119a460435d9f20e()
    {
        // Marshal.SizeOf reports the unmanaged size, which covers the nested _XYZ as well as the
        // four floats, so native buffers must be sized from this value.
        return Marshal.SizeOf(this);
    }

    public void __nd57a620aeec570aef7696576(mu source)
    {
        // The nested three-part value is loaded from the same source first.
        this._XYZ.__nd57a620aeec570aef7696576(source);
        this.X = source.dpm;
        this.Y = source.Y;
        this.Z = source.Z;
        this.W = source.W;
    }
}
