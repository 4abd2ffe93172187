/*
 * VBOParams holds a vertex count and first-vertex and first-index positions. The delegates type
 * callbacks that draw an entity or take a render context with VBOParams.
 */
#pragma warning disable 1591

using System.Runtime.InteropServices;

namespace devDept.Graphics
{
    [StructLayout(LayoutKind.Auto)] internal struct VBOParams { public int nVertices, firstVertex, firstIndex; }
}

internal delegate void DrawEntityHandler(devDept.Eyeshot.DrawParams drawParams, devDept.Eyeshot.Entities.Entity entity, bool selected, devDept.Eyeshot.GfxAttributesWire attributes);

internal delegate void VboHandler(devDept.Graphics.RenderContextBase renderContext, devDept.Graphics.VBOParams vboParams);
