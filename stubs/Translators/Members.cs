// Stand-in for obfuscated render types that Translators fragments read from (their sources
// are not in these files): only the members the kept files use.

/// <summary>The scene's vertex data, copied whole into the vertex structs.</summary>
internal class SceneData
{
    internal LineVertexData LineVertex;

    internal PointVertexData PointVertex;
}

/// <summary>The render state that MatrixState loads its matrices and depth values from.</summary>
internal interface IRenderState
{
    float DepthBias { get; }

    float DepthSlope { get; }

    float DepthClamp { get; }

    SharpDX.Matrix GetViewMatrix();

    SharpDX.Matrix GetProjectionMatrix();
}
