// Stand-in for obfuscated types that DevDeptD3D's Vector4F names (their sources are not in these
// files): only the members the kept file uses.

/// <summary>Marker interface that Vector4F implements.</summary>
internal interface mn
{
}

/// <summary>The source that Vector4F loads its components from.</summary>
internal class mu
{
    internal float X;
    internal float Y;
    internal float Z;
    internal float W;
}

/// <summary>The three-part value nested in Vector4F.</summary>
internal struct Vector3F
{
    public void LoadFrom(mu source)
    {
    }
}
