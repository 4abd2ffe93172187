// Stand-in for the model types that the DevDept loader and document interfaces name (their
// sources are not in these files): type names only, and Element's two sort keys.

/// <summary>A model element; PointSorter orders elements by X, then Y.</summary>
internal class Element
{
    internal double X;

    internal double Y;
}

internal class MeshElement
{
}

internal class Layer
{
}

internal class Sheet
{
}

internal class Note
{
}

internal class Material
{
}

internal class Component
{
}

internal class DisplaySettings
{
}

internal class LoadOptions
{
}

internal class LoadFilter
{
}

internal class Vertex
{
}

internal class Connection
{
}

internal class Patch
{
}
