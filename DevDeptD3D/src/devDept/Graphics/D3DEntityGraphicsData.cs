/*
 * Wraps an entity's compiled Direct3D buffer group and passes drawing, validity checks and
 * disposal to it. A null buffer means the entity is not compiled, so both draw overloads first
 * call the context's not-compiled error, and IsValid returns false.
 */
using System.Diagnostics;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using devDept.Eyeshot.Entities;

namespace devDept.Graphics
{
    public class D3DEntityGraphicsData : EntityGraphicsData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal global::BufferGroup CompiledBuffer;
        public D3DEntityGraphicsData()
        {
        }

        public D3DEntityGraphicsData(object parent)
            : base(parent)
        {
        }

        public override void Dispose()
        {
            if (CompiledBuffer != null)
            {
                CompiledBuffer.Dispose();
                // Clearing the field makes a second Dispose do nothing and makes IsValid report
                // false.
                CompiledBuffer = null;
            }
        }

        public override void DrawBuffer(RenderContextBase context, int part)
        {
            if (CompiledBuffer == null)
                ((RenderContext)context).ThrowEntityNotCompiledError(this);

            CompiledBuffer.Draw(context, part);
        }

        public override void DrawBuffer(RenderContextBase context, bool nextPart)
        {
            if (CompiledBuffer == null)
                ((RenderContext)context).ThrowEntityNotCompiledError(this);

            CompiledBuffer.Draw(context, nextPart);
        }

        public override bool IsValid()
        {
            return CompiledBuffer != null;
        }

        public override bool IsVbo()
        {
            // Reports a VBO exactly when a compiled buffer exists.
            return IsValid();
        }
    }
}
