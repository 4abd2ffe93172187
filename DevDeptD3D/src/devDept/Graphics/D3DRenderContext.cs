using devDept.Geometry;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using Device = SharpDX.Direct3D11.Device;
using Color = System.Drawing.Color;
using RectangleF = System.Drawing.RectangleF;

namespace devDept.Graphics
{
    public abstract partial class D3DRenderContext : RenderContext
    {
        protected bool drawForBitmap;

        #region Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Dictionary<rasterizerStateType, RasterizerState> rasterizerStates = new Dictionary<rasterizerStateType, RasterizerState>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Dictionary<rasterizerStateType, RasterizerState> rasterizerStatesSecondary = new Dictionary<rasterizerStateType, RasterizerState>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Dictionary<depthStencilStateType, DepthStencilState> depthStencilStates = new Dictionary<depthStencilStateType, DepthStencilState>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Dictionary<blendStateType, BlendState> blendStates = new Dictionary<blendStateType, BlendState>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly Texture2D depthTexture;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Device device;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        D3DTexture2D[] textures;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private protected Factory factory;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private protected RenderTargetView renderTargetView;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private protected DepthStencilView depthStencilView;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private protected DepthStencilView secondaryDepthStencilView;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private protected SwapChainDescription swapChainDescription;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Texture2D colorTexture;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Texture2D resolveTexture;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Texture2D stencilTexture;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DeviceContext deviceContext;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        D3DTexture2D currentTexture;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Texture2D backBufferTexture;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        RenderTargetView backBufferView;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal RenderState currentRenderState;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SampleDescription sampleDescription;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FeatureLevel DeviceFeatureLevel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string adapterName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Texture2DDescription textureDescription;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool needsRefresh;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        PrimitiveBuffer TriangleBuffer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        PrimitiveBuffer LineBuffer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        PrimitiveBuffer ThickLineBuffer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        PrimitiveBuffer PointBuffer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        PrimitiveBuffer ThickPointBuffer;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        BufferGroup bufferGroup;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isDrawing;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isCompiling;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SizeSettingsStore SizeSettings = new SizeSettingsStore();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Stack<RenderState> renderStateStack = new Stack<RenderState>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal List<SamplerState> samplerStates = new List<SamplerState>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        static bool isEnabledByDefault = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        PrimitiveBuffer linesVertexBuffer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        PrimitiveBuffer pointsVertexBuffer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ShaderState currentShaderState;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the D3DRenderContext class.
        /// </summary>
        /// <param name="size">The client target area of the render control in pixels.</param>
        /// <param name="data">The user-control parameters.</param>
        public D3DRenderContext(Size size, ControlData data, devDept.Eyeshot.IWorkspace parentWorkspace)
            : base(size, data, parentWorkspace)
        { }

        #endregion

        #region Methods

        #region Initialization

        internal abstract Texture2DDescription TargetTextureDescGenerator(int width, int height);

        private protected abstract void ApplyTextureDescription(Texture2DDescription targetTextureDesc);

        #endregion

        void DrawFloatBuffer(float[] vertices, primitiveType prim, int count, bool incrementDrawCallsCounter)
        {
            // While an entity is being compiled, vertex data is recorded for reuse instead of
            // being sent to the graphics card, so nothing is drawn on this path.
            if (CompilingEntity != null)
            {
                AddCompiledData(vertices, prim, count, incrementDrawCallsCounter);
            }
            else
            {
                // Adds the vertices to the shared triangle buffer and draws them straight away, so
                // each call becomes its own draw.
                TriangleBuffer.AddData(vertices, prim, count);
                TriangleBuffer.DrawCurrentRenderBuffer(this);
            }
        }

        void DrawWithBufferTarget(BufferTarget target, float[] vertices, primitiveType prim, int count, bool useIndices, bool closeTextures, shaderType sType)
        {
            if (CompilingEntity != null)
            {
                // The fourth argument passed here is useIndices, while the other helpers pass the
                // draw-call counter flag in this slot.
                AddCompiledData(vertices, prim, count, useIndices);
            }
            else
            {
                // When the target cannot take another vertices.Length floats, the data already
                // queued is drawn first to free space, and only then is the new data appended.
                if (!target.ContainsData(vertices.Length))
                    DrawBufferWithShader(target, closeTextures, sType); // draws the buffer
                // Appends to the target without drawing; the queued data is drawn later, when the
                // buffer fills or the buffered lines are ended.
                target.DrawData(target.GetCapacity(), vertices, null, prim, count, 0, false);
            }
        }

        void DrawIndexedBuffer(float[] vertices, int[] indices, primitiveType prim, int count, int indicesCount)
        {
            if (CompilingEntity != null)
            {
                AddCompiledData(vertices, indices, prim, count, indicesCount, false);
            }
            else
            {
                // The whole vertex array and the first indicesCount indices are uploaded as one
                // indexed batch, then drawn at once.
                TriangleBuffer.AddData(vertices, 0, vertices.Length, count, indices, 0, indicesCount, prim);
                TriangleBuffer.DrawCurrentRenderBuffer(this);
            }
        }

        /// <summary>
        /// Draws a colored line.
        /// </summary>
        /// <param name="linePoints">An array of 6 floats that represents the spatial positions followed
        /// by the colors corresponding to the rgba values for each of the 2 vertices.</param>
        public override void DrawLine(float[] linePoints)
        {
            // Two vertices make a single line segment; the packing of the floats has to match the
            // layout the current shader expects.
            DrawFloatBuffer(linePoints, primitiveType.LineList, 2, false);
        }

        public override void DrawLine(float x0, float y0, float z0, float x1, float y1, float z1)
        {
            // Packs positions only, with no color, so the result is drawn with whatever color and
            // shader are already set.
            DrawLine(new float[] { x0, y0, z0, x1, y1, z1 });
        }

        public override void DrawLine(Point2D p0, Point2D p1)
        {
            // Two-dimensional points are drawn on the z = 0 plane.
            DrawLine((float)p0.X, (float)p0.Y, 0, (float)p1.X, (float)p1.Y, 0);
        }

        public override void DrawLine(Point3D p0, Point3D p1)
        {
            DrawLine((float)p0.X, (float)p0.Y, (float)p0.Z, (float)p1.X, (float)p1.Y, (float)p1.Z);
        }

        public override void DrawLine(PointRGB p0, PointRGB p1)
        {
            // The shader is saved before this call and restored after it, so drawing a colored
            // line leaves the caller's shader unchanged.
            base.PushShader();
            SetShader(shaderType.linesRender3DT, null);
            // Each vertex holds 7 floats: xyz, rgb, then alpha set to 1. Color bytes are divided
            // by 255, so 255 becomes exactly 1.
            float[] vertices = new float[]
            {
                (float)p0.X, (float)p0.Y, (float)p0.Z, p0.R / 255f, p0.G / 255f, p0.B / 255f, 1, // rgba [0]-[6]
                (float)p1.X, (float)p1.Y, (float)p1.Z, p1.R / 255f, p1.G / 255f, p1.B / 255f, 1
            };

            DrawFloatBuffer(vertices, primitiveType.LineList, 2, false);

            base.PopShader();
        }

        public override void DrawLine(Point3D p0, Point3D p1, Point2D texCoords)
        {
            // Each vertex holds 7 floats: xyz, three zeros, then one texture coordinate.
            // texCoords.X goes to the first endpoint and texCoords.Y to the second.
            float[] linePoints = new float[]
            {
                (float) p0.X, (float) p0.Y, (float) p0.Z, 0, 0, 0, (float) texCoords.X, // xyz-rgba-uv [0]-[6]
                (float) p1.X, (float) p1.Y, (float) p1.Z, 0, 0, 0, (float) texCoords.Y
            };

            DrawFloatBuffer(linePoints, primitiveType.LineList, 2, false);
        }

        /// <summary>
        /// Draws multiple lines without needing to specify each endpoint twice.
        /// E.g.,: the first line is defined by points indexed at 0 and 1, the second line by points indexed at 1 and 2 and so on...
        /// </summary>
        /// <param name="vertices">An array of floats that represents the 3d points to be
        /// rendered, each point data packed like the following: x, y, z.</param>
        /// <param name="first">The index of the first point of the array to draw.</param>
        /// <param name="count">The total number of points to draw.</param>
        public override void DrawLines(float[] vertices, int first, int count)
        {
            // Cuts the array down to the range starting at first before it is drawn; each point is
            // 3 floats.
            PackData(ref vertices, 3, first, count);

            DrawPackedLines(vertices, 3, count);
        }

        /// <summary>
        /// strideFloats is never read here; the number of floats per vertex comes only from the
        /// array length and count.
        /// </summary>
        void DrawPackedLines(float[] vertices, int strideFloats, int count)
        {
            if (CompilingEntity != null)
            {
                // Lists of lines are kept as LineList, so count must be even. For example, 6
                // points give 3 separate segments.
                AddCompiledData(vertices, primitiveType.LineList, count, false);
            }
            else
            {
                TriangleBuffer.AddData(vertices, 0, vertices.Length, primitiveType.LineList, count);
                TriangleBuffer.DrawCurrentRenderBuffer(this);
            }
        }

        /// <summary>
        /// Draws multiple lines without needing to specify each endpoint twice.
        /// E.g.,: the first line is defined by points indexed at 0 and 1, the second line by points indexed at 1 and 2 and so on...
        /// </summary>
        /// <param name="vertices">An array of <seealso cref="devDept.Geometry.Point3D"/> that represents the 3d points to be rendered.</param>
        /// <param name="first">The index of the first point of the array to draw.</param>
        /// <param name="count">The total number of points to draw.</param>
        public override void DrawLines(Point3D[] vertices, int first, int count)
        {
            // Packs the given range into xyz floats and sends it through the base float overload.
            base.DrawLines(GeometryHelper.GetInstance().GetPackedPoints(vertices, first, count, false));
        }

        public override void DrawLines(Point3D[] vertices, Color[] colors, int first, int count)
        {
            // Each vertex holds 7 floats: xyz followed by rgba, for the count vertices from first.
            float[] lines = new float[count * 7];
            int j = 0;
            for (int i = first; i < first + count; i++)
            {
                GeometryHelper.GetInstance().PackData(lines, vertices[i], ref j);
                GeometryHelper.GetInstance().PackData(lines, colors[i], ref j);
            }

            DrawPackedLines(lines, 7, count);
        }

        public override void DrawLines(Point3D[] vertices, Color[] colors, float[] lineWidths, int first, int count)
        {
            // Each vertex holds 8 floats: xyz, rgba and a line width.
            float[] lines = new float[count * 8];
            int j = 0;
            for (int i = first; i < first + count; i++)
            {
                GeometryHelper.GetInstance().PackData(lines, vertices[i], ref j);
                GeometryHelper.GetInstance().PackData(lines, colors[i], ref j);

                // Both endpoints of a segment share one width entry, because point i reads
                // lineWidths[i / 2]. For example, points 4 and 5 both read lineWidths[2].
                lines[j++] = lineWidths[i / 2]; // wich is always as if every 2 points the index would be the same
            }

            // draw vertices
            DrawPackedLines(lines, 8, count);
        }

        /// <summary>
        /// Draw linestrip where vertices specifies the points of the linestrip.
        /// </summary>
        /// <param name="vertices">An array of floats that represents the spatial positions for each point,
        /// packed like the following: x, y, z.</param>
        /// <param name="first">The index of the first point of the array to draw.</param>
        /// <param name="count">The total number of points to draw.</param>
        public override void DrawLineStrip(float[] vertices, int first, int count)
        {
            // Reduces the array to the points from first onward, 3 floats each, before it is drawn
            // as a connected strip.
            PackData(ref vertices, 3, first, count);

            DrawFloatBuffer(vertices, primitiveType.LineStrip, count, false);
        }

        /// <summary>
        /// Draws a polyline.
        /// </summary>
        /// <param name="vertices">An array of floats that represents the spatial positions
        /// followed by the colors corresponding to the rgba values for each vertex.</param>
        /// <param name="first">The index of the first point of the array to draw.</param>
        /// <param name="count">The total number of points to draw.</param>
        public override void DrawLineStripRGBA(float[] vertices, int first, int count)
        {
            // Same cut as above, but with 7 floats per point: xyz followed by rgba.
            PackData(ref vertices, 7, first, count);

            DrawFloatBuffer(vertices, primitiveType.LineStrip, count, false);
        }

        /// <summary>
        /// Draw linestrip where vertices specifies the points of the linestrip.
        /// </summary>
        /// <param name="vertices">Array of points.</param>
        /// <param name="first">The index of the first point of the array to draw.</param>
        /// <param name="count">The total number of points to draw.</param>
        public override void DrawLineStrip(Point2D[] vertices, int first, int count)
        {
            // Two-dimensional points are packed as xyz floats, then cut by first and count in the
            // float overload.
            DrawLineStrip(GeometryHelper.GetInstance().GetPackedPoints2D(vertices), first, count);
        }

        /// <summary>
        /// Draw linestrip where vertices specifies the points of the linestrip.
        /// </summary>
        /// <param name="vertices">Array of points.</param>
        /// <param name="first">The index of the first point of the array to draw.</param>
        /// <param name="count">The total number of points to draw.</param>
        public override void DrawLineStrip(Point3D[] vertices, int first, int count)
        {
            DrawLineStrip(GeometryHelper.GetInstance().GetPackedPoints(vertices), first, count);
        }

        /// <summary>
        /// Draws a polyline.
        /// </summary>
        /// <param name="vertices">An array of <seealso cref="PointRGB"/> that represents the 3d points to be rendered
        /// with each point data packed like the following: x, y, z, r, g, b.</param>
        /// <param name="first">The index of the first point of the array to draw.</param>
        /// <param name="count">The total number of points to draw.</param>
        public override void DrawLineStrip(PointRGB[] vertices, int first, int count)
        {
            // The packed colored points are drawn through the RGBA strip path, so the packed
            // format has to be 7 floats per point.
            DrawLineStripRGBA(GeometryHelper.GetInstance().GetPackedColoredPoints(vertices), first, count);
        }

        /// <summary>
        /// A polyline where vertices array contains x, y and z coordinates, and texCoords for each point.
        /// </summary>
        /// <param name="vertices">  Array of points.</param>
        /// <param name="texCoords"> Array of values corresponding to texture coordinates</param>
        /// <param name="first">The index of the first point of the array to draw.</param>
        /// <param name="count">The total number of points to draw.</param>
        public override void DrawLineStrip(Point3D[] vertices, float[] texCoords, int first, int count)
        {
            // The array is sized for the count points from first. For example, first = 2 and
            // count = 5 gives points 2 to 6 and 35 floats.
            float[] pointsAndTexCoord = new float[count * 7];
            int j = 0;
            for (int i = first; i < first + count; i++)
            {
                Point3D pt = vertices[i];
                pointsAndTexCoord[j++] = (float)pt.X;
                pointsAndTexCoord[j++] = (float)pt.Y;
                pointsAndTexCoord[j++] = (float)pt.Z;

                // The color slots are left at zero; only the texture coordinate in the seventh
                // slot carries data.
                pointsAndTexCoord[j++] = 0f;
                pointsAndTexCoord[j++] = 0f;
                pointsAndTexCoord[j++] = 0f;
                pointsAndTexCoord[j++] = texCoords[i];
            }

            DrawFloatBuffer(pointsAndTexCoord, primitiveType.LineStrip, count, false);
        }

        public override void DrawLines(Point3D[] vertices, float[] texCoords, int first, int count)
        {
            float[] lines = new float[count * 7];
            int j = 0;
            // A zero vector fills the three color slots, which keeps the 7-float layout of xyz,
            // three zeros and the texture coordinate.
            Vector3D normal = new Vector3D();
            for (int i = first; i < first + count; i++)
            {
                GeometryHelper.GetInstance().PackData(lines, vertices[i], ref j);
                GeometryHelper.GetInstance().PackData(lines, normal, ref j);
                lines[j++] = texCoords[i];
            }

            DrawPackedLines(lines, 7, count);
        }

        public override void DrawPointsIndeterminate(float[] points, int first, int count)
        {
            DrawPoints(points, first, count);
        }

        public override void DrawPointsWithNormalsIndeterminate(float[] points, float[] normals, int first, int count)
        {
            // last is measured in floats from the start of the array: the end of the count points
            // from first.
            int last = (first + count) * 3;
            // Each of the count vertices holds 6 floats: the position, then its normal.
            float[] vert = new float[count * 6];
            int i = first * 3;
            int j = 0;
            while (i < last)
            {
                vert[j++] = points[i];
                vert[j++] = points[i + 1];
                vert[j++] = points[i + 2];
                vert[j++] = normals[i++];
                vert[j++] = normals[i++];
                vert[j++] = normals[i++];
            }

            DrawFloatBuffer(vert, primitiveType.PointList, count, false);
        }

        public override void DrawPoints(float[] points, int first, int count)
        {
            PackData(ref points, 3, first, count);

            DrawFloatBuffer(points, primitiveType.PointList, count, false);
        }

        public override void DrawPointsIndeterminate(Point3D[] points, int first, int count)
        {
            DrawPoints(points, first, count);
        }

        public override void DrawPointsWithColorsRGBIndeterminate(float[] points, byte[] colors, int first, int count)
        {
            // Each point becomes 7 floats: xyz, rgb scaled from 0–255 down to 0–1, and alpha set
            // to 1. Colors are read as 3 bytes per point.
            float[] vertices = new float[count * 7];
            int i = first * 3;
            int j = first * 3;
            int s = 0;
            for (int vi = 0; vi < count; vi++)
            {
                // write the data on the vertex buffer
                vertices[s++] = points[i++];
                vertices[s++] = points[i++];
                vertices[s++] = points[i++];
                vertices[s++] = (float)colors[j++] / 255;
                vertices[s++] = (float)colors[j++] / 255;
                vertices[s++] = (float)colors[j++] / 255;
                vertices[s++] = 1; /* alpha */
            }

            DrawFloatBuffer(vertices, primitiveType.PointList, count, false);
        }

        public override void DrawPointsWithColorsRGBAIndeterminate(float[] points, byte[] colors, int first, int count)
        {
            float[] vertices = new float[count * 7];
            int i = first * 3;
            // RGBA colors take 4 bytes per point, so the color read position starts at first * 4.
            // For example, first = 2 starts at byte 8.
            int j = first * 4;
            int s = 0;
            for (int vi = 0; vi < count; vi++)
            {
                // write the data on the vertex buffer
                vertices[s++] = points[i++];
                vertices[s++] = points[i++];
                vertices[s++] = points[i++];
                vertices[s++] = (float)colors[j++] / 255;
                vertices[s++] = (float)colors[j++] / 255;
                vertices[s++] = (float)colors[j++] / 255;
                vertices[s++] = (float)colors[j++] / 255;
            }

            DrawFloatBuffer(vertices, primitiveType.PointList, count, false);
        }
        public override void DrawPointsWithColorIntensitiesIndeterminate(float[] points, byte[] colors, int first, int count)
        {
            float[] vertices = new float[count * 7];
            int i = first * 3;
            // One intensity byte per point is copied into r, g and b, giving a gray value. The
            // index only moves on after the third channel.
            int j = first;
            int s = 0;
            for (int vi = 0; vi < count; vi++)
            {
                // write the data on the vertex buffer
                vertices[s++] = points[i++];
                vertices[s++] = points[i++];
                vertices[s++] = points[i++];
                vertices[s++] = (float)colors[j] / 255;
                vertices[s++] = (float)colors[j] / 255;
                vertices[s++] = (float)colors[j++] / 255;
                vertices[s++] = 1; /* alpha */
            }

            DrawFloatBuffer(vertices, primitiveType.PointList, count, false);
        }

        public override void DrawPointsRGB(Point3D[] points, int first, int count)
        {
            // The packed array is built for the first..count range, but the vertex count sent to
            // the draw is still count.
            DrawFloatBuffer(GeometryHelper.GetInstance().GetPackedPointsRGB(points, first, count), primitiveType.PointList, count, false);
        }

        public override void DrawPointsRGBIndeterminate(Point3D[] points, int first, int count)
        {
            DrawPointsRGB(points, first, count);
        }

        public override void DrawPoints(Point3D[] points, int first, int count)
        {
            // Packs points 0..count first, then lets the float overload cut from first onward.
            DrawPoints(GeometryHelper.GetInstance().GetPackedPoints(points, 0, count, false), first, count);
        }

        public override void DrawPointsWithNormals(Point3D[] points, Vector3D[] normals, int first, int count)
        {
            DrawFloatBuffer(GeometryHelper.GetInstance().GetPackedPointsWithNormals(points, normals, first, count), primitiveType.PointList, count, false);
        }

        public override void DrawPointsWithNormalsIndeterminate(Point3D[] points, Vector3D[] normals, int first, int count)
        {
            DrawPointsWithNormals(points, normals, first, count);
        }

        public override void DrawIndeterminateAsPoints(EntityGraphicsData data)
        {
            BufferGroup rb = ((D3DEntityGraphicsData)data).CompiledBuffer;
            // The call throws when the entity has no compiled buffer, so no draw is attempted on
            // uncompiled data.
            if (rb == null) ThrowEntityNotCompiledError(data);

            // Only the first render data of the compiled group is drawn again, using the primitive
            // type asked for here.
            rb.RenderData[0].Draw(primitiveType.PointList);
            rb.DrawCurrentRenderBuffer(this);
        }

        public override void DrawIndeterminateAsLineStrip(EntityGraphicsData data)
        {
            BufferGroup rb = ((D3DEntityGraphicsData)data).CompiledBuffer;
            if (rb == null) ThrowEntityNotCompiledError(data);

            rb.RenderData[0].Draw(primitiveType.LineStrip);
            rb.DrawCurrentRenderBuffer(this);
        }

        public override void DrawIndeterminateAsLineList(EntityGraphicsData data)
        {
            BufferGroup rb = ((D3DEntityGraphicsData)data).CompiledBuffer;
            if (rb == null) ThrowEntityNotCompiledError(data);

            rb.RenderData[0].Draw(primitiveType.LineList);
            rb.DrawCurrentRenderBuffer(this);
        }

        public override void DrawQuadsOutlines(Point3D[] vertices)
        {
            // Vertices are taken 4 per quad, which is 12 floats. Leftover vertices past a multiple
            // of 4 are ignored.
            List<float> li = new List<float>(GeometryHelper.GetInstance().GetPackedPoints(vertices));
            int fi = 0;
            for (int i = 0; i + 3 < vertices.Length; i += 4)
            {
                List<float> range = li.GetRange(fi, 12);
                // The first corner is added again at the end, so the 5-point strip closes the
                // outline.
                range.Add(range[0]);
                range.Add(range[1]);
                range.Add(range[2]);

                DrawFloatBuffer(range.ToArray(), primitiveType.LineStrip, 5, false);

                fi += 12;
            }
        }

        public override void DrawQuad(RectangleF rect, float zCoord)
        {
            // The corners are ordered bottom-left, top-left, bottom-right, top-right so that a
            // 4-vertex triangle strip fills the rectangle.
            float[] vertices = new float[]
            {
                rect.Left,  rect.Bottom,    zCoord, // xyz [0]-[2]
                rect.Left,  rect.Top,       zCoord,
                rect.Right, rect.Bottom,    zCoord,
                rect.Right, rect.Top,       zCoord
            };

            DrawFloatBuffer(vertices, primitiveType.TriangleStrip, 4, false);
        }

        protected override void DrawQuadWithColorRange(RectangleF rect, Color color1, Color color2)
        {
            Vector4 col1 = ColorConverter.ToVector4(color1);
            Vector4 col2 = ColorConverter.ToVector4(color2);

            // The bottom edge uses color2 and the top edge uses color1, so the color blends
            // vertically.
            float[] vertices = new float[]
            {
                rect.Left,  rect.Bottom,    0, col2[0], col2[1], col2[2], col2[3], // xyz-rgba [0]-[6]
                rect.Left,  rect.Top,       0, col1[0], col1[1], col1[2], col1[3],
                rect.Right, rect.Bottom,    0, col2[0], col2[1], col2[2], col2[3],
                rect.Right, rect.Top,       0, col1[0], col1[1], col1[2], col1[3]
            };

            DrawFloatBuffer(vertices, primitiveType.TriangleStrip, 4, false);
        }

        /// <summary>
        /// Draws a colored texture with color components replaced with color in parameter.
        /// </summary>
        /// <param name="texture">The texture.</param>
        /// <param name="texCoords"> Array of values corresponding to texture coordinates</param>
        /// <param name="alpha">Transparency</param>
        /// <param name="rect">A RectangleF structure that represents the bounds of the area where the texture will be drawn.</param>
        /// <param name="zCoord">Depth to write into the depth buffer.</param>
        /// <param name="buffered">When true the quad is appended to the current buffer instead of being drawn immediately.</param>
        public override void DrawQuadWithTextures(TextureBase texture, float[] texCoords, byte alpha, RectangleF rect, float zCoord, bool buffered)
        {
            base.SetTexture(texture);

            float[] vertices;

            // D3D textures use 8 floats per vertex with a u,v pair; other textures use 7 floats
            // with one coordinate. The corners read texCoords in the order 6/7, 0/1, 4/5, 2/3.
            if (texture is D3DTexture2D || texture is D3DTextureDepth)
            {
                vertices = new float[]
                {
                    rect.Left,  rect.Bottom,    zCoord, 0, 0, 0, texCoords[6], texCoords[7], // xyz-rgba-uv-alfa [0]-[8]
                    rect.Left,  rect.Top,       zCoord, 0, 0, 0, texCoords[0], texCoords[1],
                    rect.Right, rect.Bottom,    zCoord, 0, 0, 0, texCoords[4], texCoords[5],
                    rect.Right, rect.Top,       zCoord, 0, 0, 0, texCoords[2], texCoords[3]
                };
            }
            else
            {
                vertices = new float[]
                {
                    rect.Left,  rect.Bottom,    zCoord, 0, 0, 0, texCoords[4], // xyz-rgba-uv-alfa [0]-[6]
                    rect.Left,  rect.Top,       zCoord, 0, 0, 0, texCoords[0],
                    rect.Right, rect.Bottom,    zCoord, 0, 0, 0, texCoords[6],
                    rect.Right, rect.Top,       zCoord, 0, 0, 0, texCoords[2]
                };
            }

            if (buffered)
            {
                // When the buffer is full, what is already queued is drawn first, so that the
                // indices below are made from CurrentStart of the emptied buffer.
                if (!TriangleBuffer.ContainsData(vertices.Length))
                    DrawCurrentBuffer();

                // Indices are made relative to the buffer's current start, so that several
                // buffered quads can share one buffer. Each quad is two triangles: 0-1-2 and
                // 1-3-2.
                int[] indices = new int[] { TriangleBuffer.CurrentStart, TriangleBuffer.CurrentStart + 1, TriangleBuffer.CurrentStart + 2,
                    TriangleBuffer.CurrentStart + 1, TriangleBuffer.CurrentStart + 3, TriangleBuffer.CurrentStart + 2 };

                TriangleBuffer.DrawData(TriangleBuffer.GetCapacity(), vertices, indices, primitiveType.TriangleList, 4, 6, false);
            }
            else
            {
                DrawFloatBuffer(vertices, primitiveType.TriangleStrip, 4, false);
            }
        }

        /// <summary>
        /// Draws a colored texture with color components replaced with color in parameter.
        /// </summary>
        /// <param name="textures">The texture.</param>
        /// <param name="texCoords"> Array of values corresponding to texture coordinates</param>
        /// <param name="alpha">Transparency</param>
        /// <param name="rect">A RectangleF structure that represents the bounds of the area where the texture will be drawn.</param>
        /// <param name="zCoord">Depth to write into the depth buffer.</param>
        /// <param name="buffered">When true the quad is appended to the current buffer instead of being drawn immediately.</param>
        protected internal override void DrawQuadWithTextures(TextureBase[] textures, float[] texCoords, byte alpha, RectangleF rect, float zCoord, bool buffered)
        {
            for (int i = 0; i < textures.Length; i++)
            {
                // The texture unit used is the position in the array, so textures[0] goes into the
                // first unit.
                SetTexture(textures[i], (TextureBase.textureUnitType)(i));
            }

            float[] vertices;

            // Only the first texture decides the vertex layout for the whole quad.
            if (textures[0] is D3DTexture2D || textures[0] is D3DTextureDepth)
            {
                vertices = new float[]
                {
                    rect.Left,  rect.Bottom,    zCoord, 0, 0, 0, texCoords[6], texCoords[7], // xyz-rgba-uv-alfa [0]-[8]
                    rect.Left,  rect.Top,       zCoord, 0, 0, 0, texCoords[0], texCoords[1],
                    rect.Right, rect.Bottom,    zCoord, 0, 0, 0, texCoords[4], texCoords[5],
                    rect.Right, rect.Top,       zCoord, 0, 0, 0, texCoords[2], texCoords[3]
                };
            }
            else
            {
                vertices = new float[]
                {
                    rect.Left,  rect.Bottom,    zCoord, 0, 0, 0, texCoords[4], // xyz-rgba-uv-alfa [0]-[6]
                    rect.Left,  rect.Top,       zCoord, 0, 0, 0, texCoords[0],
                    rect.Right, rect.Bottom,    zCoord, 0, 0, 0, texCoords[6],
                    rect.Right, rect.Top,       zCoord, 0, 0, 0, texCoords[2]
                };
            }

            if (buffered)
            {
                if (!TriangleBuffer.ContainsData(vertices.Length))
                    DrawCurrentBuffer();

                int[] indices = new int[] { TriangleBuffer.CurrentStart, TriangleBuffer.CurrentStart + 1, TriangleBuffer.CurrentStart + 2,
                    TriangleBuffer.CurrentStart + 1, TriangleBuffer.CurrentStart + 3, TriangleBuffer.CurrentStart + 2 };

                TriangleBuffer.DrawData(TriangleBuffer.GetCapacity(), vertices, indices, primitiveType.TriangleList, 4, 6, false);
            }
            else
            {
                DrawFloatBuffer(vertices, primitiveType.TriangleStrip, 4, false);
            }

            // Every texture unit opened above is closed again after drawing, so later draws do not
            // see these textures.
            for (int i = 0; i < textures.Length; i++)
            {
                CloseTexture((TextureBase.textureUnitType)i, false);
            }
        }

        public override void DrawCurrentBuffer()
        {
            DrawBufferWithShader(TriangleBuffer, false, 0);
        }

        void DrawBufferWithShader(BufferTarget target, bool closeTextures, shaderType sType)
        {
            // Empty buffers are skipped, so calling this with nothing queued is a no-op.
            if (target.RenderData.Count > 0 && target.RenderData[0].Count > 0)
            {
                // The rasterizer state and shader are pushed before being changed and popped after
                // drawing, so the caller's state comes back the same.
                if (closeTextures)
                {
                    base.PushRasterizerState();
                    base.PushShader();
                    SetState(rasterizerStateType.TransparentBackFaces);

                    SetShader(sType, null);
                }

                target.AddData();
                target.DrawCurrentRenderBuffer(this);

                if (closeTextures)
                {
                    base.PopRasterizerState();
                    base.PopShader();
                }
            }
        }

        public override void EndDrawBufferedLines()
        {
            // Line buffers only get their own shader and state when stippling is off; points
            // always get them. Lines go first, then thick lines, points and thick points.
            DrawBufferWithShader(LineBuffer, !lineStipple, shaderType.linesRender3DT);
            DrawBufferWithShader(ThickLineBuffer, !lineStipple, shaderType.thickLinesRender3DT);
            DrawBufferWithShader(PointBuffer, true, shaderType.linesRender3DT);
            DrawBufferWithShader(ThickPointBuffer, true, shaderType.thickPointsRender3DT);
        }

        /// <summary>
        /// Draws quads.
        /// </summary>
        /// <param name="vertices">An array of <seealso cref="devDept.Geometry.Point3D"/> that represents the 3d points to be rendered.</param>
        /// <param name="normals">The normals to apply to each point.</param>
        /// <param name="first">The index of the first point of the array to draw.</param>
        /// <param name="count">The total number of points to draw.</param>
        public override void DrawQuads(Point3D[] vertices, Vector3D[] normals, int first, int count)
        {
            float[] vert = GeometryHelper.GetInstance().GetPackedQuadsWithNormals(vertices, normals, first, count);
            // Each quad of 4 vertices becomes 6 indices. For example, count = 8 gives 12 indices;
            // any leftover vertices past a multiple of 4 are ignored.
            int[] indices = new int[((count / 4) * 6)];
            int j = 0;
            for (int i = 0; i + 3 < count; i += 4)
            {
                // Each quad is split along the diagonal from corner 1 to corner 3, giving
                // triangles 0-1-3 and 1-2-3.
                indices[j++] = i;
                indices[j++] = i + 1;
                indices[j++] = i + 3;
                indices[j++] = i + 1;
                indices[j++] = i + 2;
                indices[j++] = i + 3;
            }

            DrawIndexedBuffer(vert, indices, primitiveType.TriangleList, count, indices.Length);
        }

        /// <summary>
        /// Draws object silouette
        /// </summary>
        /// <param name="silho">Silouette Data</param>
        public override void DrawSilhouettes(GfxSilhoData silho)
        {
            // The method returns when there are no silhouette edges; with zero edges the product
            // is zero.
            if (silho.VertexArrayData.indicesCount * 2 == 0)
                return;

            int indicesCount = silho.VertexArrayData.indicesCount;
            // Each edge writes two endpoints of xyz, which is 6 floats, looked up from the vertex
            // table through the index pairs.
            float[] vert = new float[indicesCount * 6];
            int count = 0;
            for (int i = 0; i < indicesCount; i++)
            {
                int index = silho.VertexArrayData.indices[i, 0];
                int indexNext = silho.VertexArrayData.indices[i, 1];

                vert[count++] = silho.Vertices[index, 0];
                vert[count++] = silho.Vertices[index, 1];
                vert[count++] = silho.Vertices[index, 2];

                vert[count++] = silho.Vertices[indexNext, 0];
                vert[count++] = silho.Vertices[indexNext, 1];
                vert[count++] = silho.Vertices[indexNext, 2];
            }

            // This path always draws at once, even while an entity is being compiled.
            TriangleBuffer.AddData(vert, primitiveType.LineList, indicesCount * 2);
            TriangleBuffer.DrawCurrentRenderBuffer(this);
        }

        public override void DrawLinesAndPointsOnTheFly(Point3D[] linesVertices, Point3D[] pointsVertices)
        {
            if (linesVertices.Length > 0)
            {
                int verticesCountFloats = linesVertices.Length * 3;

                // The buffer is created on first use and only rebuilt when it grows, so a later
                // smaller call reuses the larger buffer.
                if (linesVertexBuffer == null)
                {
                    linesVertexBuffer = new PrimitiveBuffer(device, verticesCountFloats, 0);
                }
                else if (verticesCountFloats > linesVertexBuffer.GetCapacity())
                {
                    linesVertexBuffer.Dispose();
                    linesVertexBuffer = new PrimitiveBuffer(device, verticesCountFloats, 0);
                }

                // Line widths above 1 choose the ordered shader; otherwise the unordered line
                // shader is used.
                SetShader(CurrentLineWidth > 1f ? shaderType.linesRenderOrderedUnsorted : shaderType.linesRenderUnorderedUnsorted, null, false);

                linesVertexBuffer.AddPoints(linesVertices, primitiveType.LineList, linesVertices.Length);
                linesVertexBuffer.DrawCurrentRenderBuffer(this);
            }

            DrawPointsOnTheFly(pointsVertices);
        }

        public override void DrawPointsOnTheFly(Point3D[] pointsVertices)
        {
            if (pointsVertices.Length > 0)
            {
                int verticesCountFloats = pointsVertices.Length * 3;

                if (pointsVertexBuffer == null)
                {
                    pointsVertexBuffer = new PrimitiveBuffer(device, verticesCountFloats, 0);
                }
                else if (verticesCountFloats > pointsVertexBuffer.GetCapacity())
                {
                    pointsVertexBuffer.Dispose();
                    pointsVertexBuffer = new PrimitiveBuffer(device, verticesCountFloats, 0);
                }

                // Points thinner than 2 pixels fall back to the unordered line shader, not to a
                // point shader.
                SetShader(CurrentLineWidth > 1f ? shaderType.pointsRenderOrderedUnsorted : shaderType.linesRenderUnorderedUnsorted, null, false);

                pointsVertexBuffer.AddPoints(pointsVertices, primitiveType.PointList, pointsVertices.Length);
                pointsVertexBuffer.DrawCurrentRenderBuffer(this);
            }
        }

        /// <summary>
        /// Draws normals.
        /// </summary>
        /// <param name="vertices">The points from which the normals start.</param>
        /// <param name="diffVector">The vector by which we translate the first point of each normal vector pair.</param>
        public override void DrawNormals(Point3D[] vertices, Vector3D diffVector)
        {
            int j;
            Point3D[] lineVertex = new Point3D[12];
            // (x,y,z), (x+nx,y+ny,nz) - thus it's 2 points for the 6 vertices 
            int lineCount = vertices.Length / 6;
            int rest = vertices.Length % 6;
            j = 0;
            for (int i = 0; i < lineCount; i++)
            {
                int aux = 0;
                for (int k = 0; k < 6; k++)
                {
                    lineVertex[aux++] = vertices[j];
                    // All normals are drawn with the same offset vector.
                    lineVertex[aux++] = vertices[j] + diffVector;
                    ++j;
                }

                base.DrawLines(lineVertex);
            }

            if (rest > 0)
            {
                lineVertex = new Point3D[rest * 2];
                int aux = 0;
                for (int k = 0; k < rest; k++)
                {
                    lineVertex[aux++] = vertices[j];
                    lineVertex[aux++] = vertices[j] + diffVector;
                    ++j;
                }

                base.DrawLines(lineVertex);
            }
        }
        /// <summary>
        /// Loops through the vertices and draws a normal line from each of them.
        /// </summary>
        /// <param name="vertices">Triangle vertices contiguously packed - groups of 3 vertices are coming together</param>
        /// <param name="diffVector">The vectors to use for drawing normals</param>
        void DrawNormalLines(Point3D[] vertices, Vector3D[] diffVector)
        {
            int j;
            Point3D[] lineVertex = new Point3D[12];
            // (x,y,z), (x+nx,y+ny,nz) - thus it's 2 points for the 6 vertices 
            int lineCount = vertices.Length / 6;
            int rest = vertices.Length % 6;
            j = 0;
            for (int i = 0; i < lineCount; i++)
            {
                int aux = 0;
                for (int k = 0; k < 6; k++)
                {
                    lineVertex[aux++] = vertices[j];
                    // Each vertex uses its own offset, so diffVector needs at least as many
                    // entries as vertices.
                    lineVertex[aux++] = vertices[j] + diffVector[j];
                    ++j;
                }

                base.DrawLines(lineVertex);
            }

            if (rest > 0)
            {
                lineVertex = new Point3D[rest * 2];
                int aux = 0;
                for (int k = 0; k < rest; k++)
                {
                    lineVertex[aux++] = vertices[j];
                    lineVertex[aux++] = vertices[j] + diffVector[j];
                    ++j;
                }

                base.DrawLines(lineVertex);
            }
        }

        /// <summary>
        /// Draws normals at the midpoint of each triangle with a specified length
        /// </summary>
        /// <param name="vertices">All unique vertices for the mesh</param>
        /// <param name="triangles">Triangle index structures</param>
        /// <param name="normals">Normals by triangle vertex</param>
        /// <param name="length">Length of each normal drawn</param>
        public override void DrawNormals(Point3D[] vertices, IndexTriangle[] triangles, Vector3D[] normals, double length)
        {
            for (int i=0; i<triangles.Length; i++)
            {
                var tri = triangles[i];
                var triangleVs = new Point3D[] { vertices[tri.V1], vertices[tri.V2], vertices[tri.V3] };
                // normals is indexed by triangle, and all three vertices of a triangle share one
                // scaled normal.
                var normalVector = normals[i]*length;
                DrawNormals(triangleVs, normalVector);
            }
        }

        public override void DrawSurfaceNormals(Point3D[] vertices, double length)
        {
            // Every element must really be a PointNormalUv, or the cast in the foreach throws
            // InvalidCastException.
            foreach (PointNormalUv v in vertices)
            {
                DrawLine(v, v + v.Normal * length);
            }

        }
        #endregion
    }
}
