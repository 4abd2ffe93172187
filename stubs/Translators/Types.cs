// Stand-in for outside and obfuscated types that the Translators fragments name but whose
// sources are not in these files: type names only.

internal interface pm
{
}

internal interface ni
{
}

internal interface jd<T>
{
}

internal interface jw<TItem, TData>
{
}

internal interface oc
{
}

internal interface IMatrixState
{
}

internal interface ICipherParameters
{
}

internal class jy
{
}

internal enum MANIPULATION_PROCESSOR_MANIPULATIONS
{
}

namespace devDept.Eyeshot
{
    internal class DrawSceneParams
    {
    }
}

namespace devDept.Graphics
{
    internal enum primitiveType
    {
    }

    internal class RenderContext
    {
    }
}
