/*
 * Implements the Direct3D render context's drawing overloads for triangles, fans, quads, lines and
 * single points, and the shader selection for points and lines. Most draw methods flatten their
 * input (2D pairs, fans, quads, indexed or displaced triangles) into one interleaved float array,
 * usually through the GeometryHelper singleton. They pass it with a topology and a vertex count to
 * DrawFloatBuffer, DrawIndexedBuffer or DrawWithBufferTarget. Draw renders a compiled entity
 * buffer by buffer, optionally overriding its topology, and picks a thick or thin point or line
 * shader from SizeSettings first. SetPointsShader and SetLinesShader share prevPolygonOffset: the
 * thick path saves the polygon offset into it and removes it, and the thin path restores it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SharpDX;
using SharpDX.Direct3D;
using devDept.Geometry;

using SharpDX.DXGI;
using SharpDX.Direct3D11;

using Color = System.Drawing.Color;

namespace devDept.Graphics
{
	public abstract partial class D3DRenderContext : RenderContext
	{
		#region DrawNormalsPerVertex
		/// <summary>
		/// Draws a scaled normal line at each corner of every triangle. Each IndexTriangle is cast
		/// to SmoothTriangle, so any other triangle type throws InvalidCastException. Positions
		/// come from V1..V3 and normals from the separate N1..N3 indices, each normal multiplied by
		/// length.
		/// </summary>
		public override void DrawNormalsPerVertex(Point3D[] vertices, IndexTriangle[] triangles, Vector3D[] normals, double length)
		{
			// Both 3-element buffers are allocated once and overwritten for each triangle, so
			// DrawNormalLines receives the same two arrays on every call with new contents.
			Point3D[] verts = new Point3D[3];
			Vector3D[] norms = new Vector3D[3];

			foreach (IndexTriangle indexTriangle in triangles)
			{
				var smoothTriangle = (SmoothTriangle)indexTriangle;

				verts[0] = vertices[smoothTriangle.V1];
				verts[1] = vertices[smoothTriangle.V2];
				verts[2] = vertices[smoothTriangle.V3];

				norms[0] = normals[smoothTriangle.N1] * length;
				norms[1] = normals[smoothTriangle.N2] * length;
				norms[2] = normals[smoothTriangle.N3] * length;

				DrawNormalLines(verts, norms);
			}
		}
		#endregion

		#region DrawTriangles1
		/// <summary>Draws a list of triangles.</summary>
		/// <param name="vertices">Array of Vector2 vertices.</param>
		public override void DrawTriangles2D(Point2D[] vertices)
		{
			// ToFloatVertices3D turns the 2D points into a flat float array that DrawTriangleList
			// reads as three floats per vertex.
			DrawTriangleList(GeometryHelper.GetInstance().ToFloatVertices3D(vertices));
		}

		public override void DrawTriangles2D(float[] vertices)
		{
			// Expands x,y pairs into x,y,0 triples so the 3-float position layout applies.
			// Example: 6 floats (three points) become 9 floats, which DrawTriangleList draws as 3
			// vertices, one triangle. An odd length reads past the end on the second
			// vertices[i++].
			float[] newVertices = new float[3 * vertices.Length / 2];
			int newIndex = 0;

			for (int i = 0; i < vertices.Length; )
			{
				newVertices[newIndex++] = vertices[i++];
				newVertices[newIndex++] = vertices[i++];
				newVertices[newIndex++] = 0.0f;
			}

			DrawTriangleList(newVertices);
		}

		private void DrawTriangleList(float[] vertices)
		{
			// DrawFloatBuffer takes a vertex count, not a float or triangle count: 9 floats give 3
			// vertices.
			int count = vertices.Length / 3;
			DrawFloatBuffer(vertices, primitiveType.TriangleList, count, false);
		}
		#endregion

		#region DrawTrianglesFan2D
		/// <summary>
		/// Builds a fan around the first 2D point as separate triangles. triCount is really a
		/// vertex count, 3 for each of the n-2 triangles. Example: 5 points (10 floats) give
		/// triCount 9 and a 27-float array. The loop runs for i = 2, 4 and 6, emitting (v0,v1,v2),
		/// (v0,v2,v3) and (v0,v3,v4), and stops at i = 8 because 8 &lt; 8 fails.
		/// </summary>
		public override void DrawTrianglesFan2D(float[] vertices)
		{
			var triCount = 3 * (vertices.Length / 2 - 2);
			float[] newVertices = new float[3 * triCount];

			int newIndex = 0;

			// i points at the x of the current outer point. The two i++ move it to the next point,
			// which is also this triangle's last corner, so neighbouring triangles share an edge.
			for (int i = 2; i < vertices.Length - 2; )
			{
				newVertices[newIndex++] = vertices[0];
				newVertices[newIndex++] = vertices[1];
				newVertices[newIndex++] = 0.0f;

				newVertices[newIndex++] = vertices[i++];
				newVertices[newIndex++] = vertices[i++];
				newVertices[newIndex++] = 0.0f;

				newVertices[newIndex++] = vertices[i];
				newVertices[newIndex++] = vertices[i + 1];
				newVertices[newIndex++] = 0.0f;
			}

			DrawFloatBuffer(newVertices, primitiveType.TriangleList, triCount, false);
		}

		/// <summary>
		/// Builds a 3D fan around vertices[0] as separate triangles in the position-only layout of
		/// 3 floats per vertex. Example: 4 vertices give triCount 6 vertices (two triangles) and an
		/// 18-float array.
		/// </summary>
		public override void DrawTrianglesFan(Point3D[] vertices, Vector3D normal)
		{
			var triCount = 3 * (vertices.Length - 2);
			float[] newVertices = new float[3 * triCount];

			int newIndex = 0;

			for (int i = 1; i < vertices.Length - 1;)
			{
				newVertices[newIndex++] = (float)vertices[0].X;
				newVertices[newIndex++] = (float)vertices[0].Y;
				newVertices[newIndex++] = (float)vertices[0].Z;

				newVertices[newIndex++] = (float)vertices[i].X;
				newVertices[newIndex++] = (float)vertices[i].Y;
				newVertices[newIndex++] = (float)vertices[i].Z;

				// The pre-increment both selects the third corner and advances the loop, so the
				// next triangle starts from this corner. The loop ends once i reaches Length - 1.
				newVertices[newIndex++] = (float)vertices[++i].X;
				newVertices[newIndex++] = (float)vertices[i].Y;
				newVertices[newIndex++] = (float)vertices[i].Z;
			}

			DrawFloatBuffer(newVertices, primitiveType.TriangleList, triCount, false);
		}
		#endregion

		#region DrawTriangles2
		/// <summary>
		/// Position-only layout; every three consecutive points form one triangle, and Write
		/// advances index past each point it stores.
		/// </summary>
		public override void DrawTriangles(Point3D[] vertices)
		{
			int count = vertices.Length;
			float[] array = new float[count * 3];  // Vector3

			int index = 0;

			for (int i = 0; i < vertices.Length; i++)
				GeometryHelper.GetInstance().Write(array, vertices[i], ref index);

			DrawFloatBuffer(array, primitiveType.TriangleList, count, false);
		}
		#endregion

		#region DrawTriangles3
		/// <summary>
		/// The single normal is written after every position, giving 6 floats per vertex, so the
		/// whole list is lit as one flat facet.
		/// </summary>
		public override void DrawTriangles(Point3D[] vertices, Vector3D normal)
		{
			int count = vertices.Length;
			float[] array = new float[count * 6];  // Vector3 + Normal

			int index = 0;

			for (int i = 0; i < vertices.Length; i++)
			{
				GeometryHelper.GetInstance().Write(array, vertices[i], ref index);
				GeometryHelper.GetInstance().Write(array, normal, ref index);
			}

			DrawFloatBuffer(array, primitiveType.TriangleList, count, false);
		}
		#endregion

		#region DrawTriangles4
		/// <summary>
		/// Uses 7 floats per vertex: position, normal and one float texture coordinate. The loop
		/// steps by three and reads i + 1 and i + 2, so Length must be a multiple of three, and
		/// normals and texCoords must run parallel to vertices.
		/// </summary>
		public override void DrawTriangles(Point3D[] vertices, Vector3D[] normals, float[] texCoords, bool addToCurrentBufferPart = false)
		{
			int count = vertices.Length;
			float[] array = new float[count * 7];  // Vector3 + Normal + TextureCoord

			int index = 0;

			for (int i = 0; i < vertices.Length; i += 3)
				GeometryHelper.GetInstance().WriteTriangle(array, vertices[i], vertices[i + 1], vertices[i + 2], normals[i], normals[i + 1], normals[i + 2], texCoords[i], texCoords[i + 1], texCoords[i + 2], ref index);

			DrawFloatBuffer(array, primitiveType.TriangleList, count, addToCurrentBufferPart);
		}
		#endregion

		#region DrawTriangles5
		/// <summary>
		/// Uses 10 floats per vertex: position, normal and four color components, with colors
		/// indexed parallel to vertices.
		/// </summary>
		public override void DrawTriangles(Point3D[] vertices, Vector3D[] normals, Color[] colors, bool addToCurrentBufferPart = false)
		{
			int count = vertices.Length;
			float[] array = new float[count * 10];  // Vector3 + Normal + Color

			int index = 0;

			for (int i = 0; i < vertices.Length; i += 3)
				GeometryHelper.GetInstance().WriteTriangle(array, vertices[i], vertices[i + 1], vertices[i + 2], normals[i], normals[i + 1], normals[i + 2], colors[i], colors[i + 1], colors[i + 2], ref index);

			DrawFloatBuffer(array, primitiveType.TriangleList, count, addToCurrentBufferPart);
		}
		#endregion

		#region DrawTriangles6
		public override void DrawTriangles(Point3D[] vertices, Vector3D[] normals, PointF[] texCoords = null, bool addToCurrentBufferPart = false)
		{
			int count = vertices.Length;

			int index = 0;

			float[] array;
			// A null texCoords selects the 6-float layout with position and normal only. Otherwise
			// 8 floats per vertex are reserved.
			if (texCoords == null)
			{
				// Vector3 + Normal
				array = new float[count * 6];

				for (int i = 0; i < vertices.Length; i += 3)
					GeometryHelper.GetInstance().WriteTriangle(array, vertices[i], vertices[i + 1], vertices[i + 2], normals[i], normals[i + 1], normals[i + 2], ref index);
			}
			else
			{
				// Vector3 + Normal + TextureCoord
				array = new float[count * 8];

				for (int i = 0; i < vertices.Length; i += 3)
					GeometryHelper.GetInstance().WriteTriangle(array, vertices[i], vertices[i + 1], vertices[i + 2], normals[i], normals[i + 1], normals[i + 2], texCoords[i], texCoords[i + 1], texCoords[i + 2], ref index);
			}

			DrawFloatBuffer(array, primitiveType.TriangleList, count, addToCurrentBufferPart);
		}
		#endregion

		#region DrawTrianglesPartialWithMaterialColor
		/// <summary>
		/// Every vertex takes CurrentMaterial.Diffuse as its color, read at call time. The array
		/// goes to TriangleBuffer with the flatTris shader through DrawWithBufferTarget instead of
		/// DrawFloatBuffer.
		/// </summary>
		public override void DrawTrianglesPartialWithMaterialColor(Point3D[] vertices, Vector3D[] normals, bool addToCurrentBufferPart = false)
		{
			int count = vertices.Length;

			int index = 0;

			// Vector3 + Normal + Color
			float[] array = new float[count * 10];

			for (int i = 0; i < vertices.Length; i += 3)
				GeometryHelper.GetInstance().WriteTriangle(array, vertices[i], vertices[i + 1], vertices[i + 2], normals[i], normals[i + 1], normals[i + 2], CurrentMaterial.Diffuse, CurrentMaterial.Diffuse, CurrentMaterial.Diffuse, ref index);

			DrawWithBufferTarget(TriangleBuffer, array, primitiveType.TriangleList, count, addToCurrentBufferPart, false, shaderType.flatTris);
		}
		#endregion

		#region DrawTrianglesPartialWithTexture
		/// <summary>
		/// Uses the same 8-float layout as the textured branch of the overload above, but routes it
		/// to TriangleBuffer with the flatTris shader. texCoords is indexed directly here, so it
		/// cannot be null.
		/// </summary>
		public override void DrawTrianglesPartialWithTexture(Point3D[] vertices, Vector3D[] normals, PointF[] texCoords, bool addToCurrentBufferPart = false)
		{
			int count = vertices.Length;

			int index = 0;

			// Vector3 + Normal + TextureCoord
			float[] array = new float[count * 8];

			for (int i = 0; i < vertices.Length; i += 3)
				GeometryHelper.GetInstance().WriteTriangle(array, vertices[i], vertices[i + 1], vertices[i + 2], normals[i], normals[i + 1], normals[i + 2], texCoords[i], texCoords[i + 1], texCoords[i + 2], ref index);

			DrawWithBufferTarget(TriangleBuffer, array, primitiveType.TriangleList, count, addToCurrentBufferPart, false, shaderType.flatTris);
		}
		#endregion

		#region DrawTriangles7
		/// <summary>
		/// Expands indexed triangles into separate vertices; each element must be a SmoothTriangle.
		/// Normals use N1..N3, but texture coordinates are looked up by the vertex indices V1..V3,
		/// so texCoords must run parallel to vertices.
		/// </summary>
		public override void DrawTriangles(Point3D[] vertices, Vector3D[] normals, IndexTriangle[] triangles, PointF[] texCoords)
		{
			SmoothTriangle smoothTriangle;

			// count is the number of vertices after expansion, three per triangle.
			int count = triangles.Length * 3;

			if (texCoords != null)
			{
				// Vector3 + Normal + TextureCoord
				float[] array = new float[count * 8];

				int index = 0;

				for (int i = 0; i < triangles.Length; i++)
				{
					smoothTriangle = (SmoothTriangle)triangles[i];

					GeometryHelper.GetInstance().WriteTriangle(array, vertices[smoothTriangle.V1], vertices[smoothTriangle.V2], vertices[smoothTriangle.V3], normals[smoothTriangle.N1], normals[smoothTriangle.N2], normals[smoothTriangle.N3], texCoords[smoothTriangle.V1], texCoords[smoothTriangle.V2], texCoords[smoothTriangle.V3], ref index);
				}

				DrawFloatBuffer(array, primitiveType.TriangleList, count, false);
			}
			else
			{
				// Vector3 + Normal 
				float[] array = new float[triangles.Length * 18];

				int index = 0;

				for (int i = 0; i < triangles.Length; i++)
				{
					smoothTriangle = (SmoothTriangle)triangles[i];

					GeometryHelper.GetInstance().WriteTriangle(array, vertices[smoothTriangle.V1], vertices[smoothTriangle.V2], vertices[smoothTriangle.V3], normals[smoothTriangle.N1], normals[smoothTriangle.N2], normals[smoothTriangle.N3], ref index);
				}

				DrawFloatBuffer(array, primitiveType.TriangleList, count, false);
			}
		}
		#endregion

		#region DrawTrianglesPlanar
		public override void DrawTrianglesPlanar(Point3D[] vertices, IndexTriangle[] triangles, Vector3D normal)
		{
			// Flattens the triangles into an index array with GetIndicesFromTriangles and defers
			// to the indexed overload.
			DrawTrianglesPlanar(vertices, GetIndicesFromTriangles(triangles), normal);
		}

		/// <summary>
		/// Unlike the expanding overloads, each vertex is written once with the shared normal and
		/// reused through the index buffer. The vertex count is vertices.Length, and the index
		/// count is the index array's length, or 0 when it is null.
		/// </summary>
		public override void DrawTrianglesPlanar(Point3D[] vertices, int[] trianglesIndices, Vector3D normal)
		{
			float[] array = new float[vertices.Length * (3 + 3)];  // Vector3 + Normal without TextureCoord

			int index = 0;

			for (int i = 0; i < vertices.Length;)
			{
				GeometryHelper.GetInstance().Write(array, vertices[i++], ref index);
				array[index++] = (float)normal.X;
				array[index++] = (float)normal.Y;
				array[index++] = (float)normal.Z;
			}

			DrawIndexedBuffer(array, trianglesIndices, primitiveType.TriangleList, vertices.Length, trianglesIndices != null ? trianglesIndices.Length : 0);
		}
		#endregion

		#region DrawQuads2D
		/// <summary>
		/// Treats each four consecutive 2D points as a quad and splits it into (i, i+1, i+3) and
		/// (i+1, i+2, i+3), which share the i+1 to i+3 diagonal. Example: 8 floats give count 4 and
		/// indices {0,1,3,1,2,3}.
		/// </summary>
		public override void DrawQuads2D(float[] vertices)
		{
			int count = vertices.Length / 2;

			// Vector3
			float[] newVertices = new float[count * 3];

			// Integer division gives 1 to 3 leftover points after the last full quad no index
			// slots, and the i + 3 < count guard skips them too.
			int[] indices = new int[count / 4 * 6];

			int index = 0;
			for (int i = 0; i < vertices.Length; )
			{
				newVertices[index++] = vertices[i++];
				newVertices[index++] = vertices[i++];
				newVertices[index++] = 0.0f;
			}

			// triangulating quads
			for (int i = 0, t = 0; i + 3 < count; i += 4)
			{
				indices[t++] = i;
				indices[t++] = i + 1;
				indices[t++] = i + 3;

				indices[t++] = i + 1;
				indices[t++] = i + 2;
				indices[t++] = i + 3;
			}

			DrawIndexedBuffer(newVertices, indices, primitiveType.TriangleList, count, indices.Length);
		}
		#endregion

		#region DrawLines2D
		/// <summary>
		/// Each consecutive pair of 2D points becomes one segment, with x,y expanded to x,y,0.
		/// </summary>
		public override void DrawLines2D(float[] vertices)
		{
			int count = vertices.Length / 2;

			// Vector3
			float[] newVertices = new float[count * 3];

			int index = 0;
			for (int i = 0; i < vertices.Length; )
			{
				newVertices[index++] = vertices[i++];
				newVertices[index++] = vertices[i++];
				newVertices[index++] = 0.0f;
			}

			DrawFloatBuffer(newVertices, primitiveType.LineList, count, false);
		}
		#endregion

		#region DrawLineLoop

		public override void DrawLineLoop(Point2D[] vertices, int first, int count)
		{
			float[] array = GeometryHelper.GetInstance().ToFloatVertices3D(vertices, first, count, true);

			// uses 1 more vertex to close the loop
			DrawFloatBuffer(array, primitiveType.LineStrip, count + 1, false);
		}

		public override void DrawLineLoop(Point3D[] vertices, int first, int count)
		{
			float[] array = GeometryHelper.GetInstance().ToFloatVertices(vertices, first, count, true);

			// uses 1 more vertex to close the loop
			DrawFloatBuffer(array, primitiveType.LineStrip, count + 1, false);
		}

		#endregion

		#region DrawIndexLines

		public override void DrawIndexLines(IList<IndexLine> lines, Point3D[] vertices)
		{
			// BuildLineArray expands each IndexLine into its endpoint coordinates and reports how
			// many vertices it wrote. That number is the vertex count for the line list.
			float[] array = GeometryHelper.GetInstance().BuildLineArray(lines, vertices, out int numIndices);

			DrawFloatBuffer(array, primitiveType.LineList, numIndices, false);
		}

		/// <summary>
		/// Same as the overload above, but reads endpoint coordinates from a flat float array
		/// instead of Point3D values.
		/// </summary>
		public override void DrawIndexLines(IList<IndexLine> lines, float[] vertices)
		{
			float[] array = GeometryHelper.GetInstance().BuildLineArray(lines, vertices, out int numIndices);

			DrawFloatBuffer(array, primitiveType.LineList, numIndices, false);
		}

		#endregion

		#region DrawIndexLinesWithDisplacement

		public override void DrawIndexLinesWithDisplacement(IList<IndexLine> lines, Point3D[] vertices, double ampFactor, int mode, bool addToCurrentBufferPart = false)
		{
			// ampFactor and mode are passed through to the builder, and the returned count is the
			// vertex count drawn.
			float[] array = GeometryHelper.GetInstance().BuildLineArrayWithDisplacement(lines, vertices, ampFactor, mode, out int numIndices);

			DrawFloatBuffer(array, primitiveType.LineList, numIndices, addToCurrentBufferPart);
		}

		#endregion

		#region DrawLinesWithDisplacement

		public override void DrawLinesWithDisplacement(Point3D[] vertices, double ampFactor, int mode, bool addToCurrentBufferPart = false)
		{
			// Non-indexed variant: the builder turns the displaced points into line-list vertices
			// and reports their count.
			float[] array = GeometryHelper.GetInstance().BuildArrayWithDisplacement(vertices, ampFactor, mode, out int numVertices);
			
			DrawFloatBuffer(array, primitiveType.LineList, numVertices, addToCurrentBufferPart);
		}

		#endregion

		#region DrawBufferedLine

		/// <summary>
		/// Appends one segment to LineBuffer or ThickLineBuffer, with both endpoints colored by
		/// CurrentWireColor converted to a Vector4.
		/// </summary>
		public override void DrawBufferedLine(Point3D v0, Point3D v1)
		{
			Vector4 wc = ColorConverter.ToSharpDXVector4(CurrentWireColor);
	
			// Widths above 1 use 8 floats per vertex, the last being the width, for the thickLines
			// shader. Otherwise 7 floats go to LineBuffer for rawColor. Each layout must match its
			// buffer and shader pairing.
			if (CurrentLineWidth > 1)
			{
				float[] array =
				{
					(float)v0.X, (float)v0.Y, (float)v0.Z, wc.X, wc.Y, wc.Z, wc.W, CurrentLineWidth,
					(float)v1.X, (float)v1.Y, (float)v1.Z, wc.X, wc.Y, wc.Z, wc.W, CurrentLineWidth
				};

				// Passes true where the partial triangle methods pass addToCurrentBufferPart, so
				// every call adds to the current buffer part.
				DrawWithBufferTarget(ThickLineBuffer, array, primitiveType.LineList, 2, true, true, shaderType.thickLines);
			}
			else
			{
				float[] array =
				{
					(float)v0.X, (float)v0.Y, (float)v0.Z, wc.X, wc.Y, wc.Z, wc.W,
					(float)v1.X, (float)v1.Y, (float)v1.Z, wc.X, wc.Y, wc.Z, wc.W
				};

				DrawWithBufferTarget(LineBuffer, array, primitiveType.LineList, 2, true, true, shaderType.rawColor);
			}
		}

		/// <summary>
		/// Point version of DrawBufferedLine: sizes above 1 add an eighth float holding
		/// CurrentPointSize for the thickPoints shader, and smaller sizes use 7 floats with
		/// rawColor.
		/// </summary>
		public override void DrawBufferedPoint(Point3D v0)
		{
			if (CurrentPointSize > 1)
			{
				Vector4 wc = ColorConverter.ToSharpDXVector4(CurrentWireColor);

				float[] array =
				{
					(float)v0.X, (float)v0.Y, (float)v0.Z, wc.X, wc.Y, wc.Z, wc.W,
					CurrentPointSize
				};

				DrawWithBufferTarget(ThickPointBuffer, array, primitiveType.PointList, 1, true, true, shaderType.thickPoints);
			}
			else
			{
				Vector4 wc = ColorConverter.ToSharpDXVector4(CurrentWireColor);

				float[] array =
				{
					(float)v0.X, (float)v0.Y, (float)v0.Z, wc.X, wc.Y, wc.Z, wc.W
				};

				DrawWithBufferTarget(PointBuffer, array, primitiveType.PointList, 1, true, true, shaderType.rawColor);
			}
		}
		#endregion

		#region DrawTrianglesWithDisplacement
		/// <summary>
		/// Draw triangles in displaced position with single color.
		/// </summary>
		/// <param name="vertices">Vertices in local position.</param>
		/// <param name="normals">vertices normal.</param>
		/// <param name="singleColor">Single color to use.</param>
		/// <param name="ampFactor">Amplification factor to scale the displacement.</param>
		public override void DrawTrianglesWithDisplacement(PointWithDisplacement[] vertices, Vector3D[] normals, Color singleColor, double ampFactor, int mode, bool addToCurrentBufferPart = false)
		{
			// The builder writes every vertex in singleColor and reports the vertex count to draw.
			var array = GeometryHelper.GetInstance().BuildTriangleArrayWithDisplacement(vertices, normals, singleColor, ampFactor, mode, out int numVertices);

			DrawFloatBuffer(array, primitiveType.TriangleList, numVertices, addToCurrentBufferPart);
		}
		#endregion

		#region DrawTrianglesWithDisplacement_2

		/// <summary>
		/// Draw triangles in displaced position with different color per vertex.
		/// </summary>
		/// <param name="vertices">Vertices in local position.</param>
		/// <param name="normals">vertices normal.</param>
		/// <param name="colors">Colors to use.</param>
		/// <param name="ampFactor">Amplification factor to scale the displacement.</param>
		/// <param name="addToCurrentBufferPart">Add to current buffer part or start again to record new vertices in current buffer.</param>
		public override void DrawTrianglesWithDisplacement(PointWithDisplacement[] vertices, Vector3D[] normals, Color[] colors, double ampFactor, int mode, bool addToCurrentBufferPart = false)
		{
			// colors supplies one color per vertex; the builder returns the array and its vertex
			// count.
			var array = GeometryHelper.GetInstance().BuildTriangleArrayWithDisplacement(vertices, normals, colors, ampFactor, mode, out int numVertices);

			DrawFloatBuffer(array, primitiveType.TriangleList, numVertices, addToCurrentBufferPart);
		}

		#endregion

		#region DrawTrianglesWithDisplacement_3

		/// <summary>
		/// Draws triangles displaced without setting color to each verices.
		/// </summary>
		/// <param name="vertices">Vertices in local position.</param>
		/// <param name="normals">vertices normal.</param>
		/// <param name="ampFactor">Amplification factor to scale the displacement.</param>
		/// <param name="addToCurrentBufferPart">Add to current buffer part or start again to record new vertices in current buffer.</param>
		public override void DrawTrianglesWithDisplacement(PointWithDisplacement[] vertices, Vector3D[] normals, double ampFactor, int mode, bool addToCurrentBufferPart = false)
		{
			// No color is written into the array; the builder reports the vertex count to draw.
			var array = GeometryHelper.GetInstance().BuildTriangleArrayWithDisplacement(vertices, normals, ampFactor, mode, out int numVertices);

			DrawFloatBuffer(array, primitiveType.TriangleList, numVertices, addToCurrentBufferPart);
		}

		#endregion

		#region DrawTrianglesWithDisplacement_4

		/// <summary>
		/// Draws triangle and sets all vertices to the same displacement color.
		/// </summary>
		/// <param name="vertices">Vertices in local position.</param>
		/// <param name="normals">vertices normal.</param>
		/// <param name="tex1DCoords">Coordinates of the 1d texture to sample image the color to generate displacements.</param>
		/// <param name="ampFactor">Amplification factor to scale the displacement.</param>
		/// <param name="addToCurrentBufferPart">Add to current buffer part or start again to record new vertices in current buffer.</param>
		public override void DrawTrianglesWithDisplacement(PointWithDisplacement[] vertices, Vector3D[] normals, float[] tex1DCoords, double ampFactor, int mode, bool addToCurrentBufferPart = false)
		{
			// tex1DCoords supplies one texture coordinate per vertex instead of a color.
			var array = GeometryHelper.GetInstance().BuildTriangleArrayWithDisplacement(vertices, normals, tex1DCoords, ampFactor, mode, out int numVertices);

			DrawFloatBuffer(array, primitiveType.TriangleList, numVertices, addToCurrentBufferPart);
		}

		#endregion

		#region Draw

		/// <summary>
		/// Renders an entity's compiled buffers one vertex buffer at a time. data must be a
		/// D3DEntityGraphicsData, or the cast throws.
		/// </summary>
		public override void Draw(EntityGraphicsData data, primitiveType primitiveType = primitiveType.Undefined, uint? indexOffset = null, uint? indexCount = null)
		{
			var vbuffers = ((D3DEntityGraphicsData)data).CompiledBuffer;

			// An entity that has not been compiled has no CompiledBuffer and is reported through
			// ThrowEntityNotCompiledError.
			if (vbuffers == null)
				ThrowEntityNotCompiledError(data);

			for (var i = 0; i < vbuffers.VertexBuffers.Count; ++i)
			{
				vertexBufferData vbData = vbuffers.VertexBuffers[i];

				// An explicit primitiveType overrides the topology of each vertex buffer before
				// drawing. Undefined keeps the compiled topology, and any value not listed here
				// throws GraphicsException.
				switch (primitiveType)
				{
					case primitiveType.PointList:
						vbData.SetTopology(TopologyConverter.FromPrimitiveTopology(PrimitiveTopology.PointList));
						break;
					case primitiveType.LineStrip:
						vbData.SetTopology(TopologyConverter.FromPrimitiveTopology(PrimitiveTopology.LineStrip));
						break;
					case primitiveType.LineList:
						vbData.SetTopology(TopologyConverter.FromPrimitiveTopology(PrimitiveTopology.LineList));
						break;
					case primitiveType.TriangleList:
						vbData.SetTopology(TopologyConverter.FromPrimitiveTopology(PrimitiveTopology.TriangleList));
						break;
					case primitiveType.TriangleStrip:
						vbData.SetTopology(TopologyConverter.FromPrimitiveTopology(PrimitiveTopology.TriangleStrip));
						break;
					case primitiveType.Undefined:
						break;
					default:
						throw new GraphicsException(MessageResources.GetString(1561478897));
				}

				// Points and lines get a thick shader when SizeSettings exceeds 1 and a thin one
				// otherwise. Other primitive types keep the current shader.
				switch (vbData.GetPrimitiveType())
				{
					case primitiveType.PointList:
						SetPointsShader(SizeSettings.PointSize > 1, CurrentShader);
						break;
					case primitiveType.LineList:
						SetLinesShader(SizeSettings.LineWidth > 1, CurrentShader);
						break;
				}

				// Passing i lets the compiled buffer draw only this vertex buffer, limited to
				// indexOffset and indexCount when they are given.
				vbuffers.Draw(this, i, indexOffset, indexCount);
			}
		}

		#endregion

		#region SetPointsShader
		/// <summary>
		/// Maps the requested shader to its thick or thin point counterpart and returns the result
		/// of SetShader, or true when nothing needs to change.
		/// </summary>
		protected override bool SetPointsShader(bool thick, shaderType shader, ShaderParameters shaderParams = null)
		{
			bool flag;

			if (thick)
			{
				switch (shader)
				{
					// Plain colored points become the thick point shader variant.
					case shaderType.rawColor:
						{
							flag = SetShader(shaderType.thickPointsShader, shaderParams, false);
							break;
						}

					case shaderType.thickPointsShader:
						{
							flag = SetShader(shader, shaderParams, false);
							break;
						}

					// thickPoints is already set up for thick points, so no shader switch is made.
					case shaderType.thickPoints:
						{
							flag = true;
							break;
						}

					// Background shaders stay in the background family when thickened.
					case shaderType.thinLinesBackground:
					case shaderType.thickPointsBackground:
						{
							flag = SetShader(shaderType.thickPointsBackground, shaderParams, false);
							break;
						}

					// Sprite and grid shaders all map to pointsSprite, which is set without
					// shaderParams.
					case shaderType.pointsSprite:
					case shaderType.grid1_xy:
					case shaderType.pointsSpriteSimple:
						{
							flag = SetShader(shaderType.pointsSprite, null, false);
							break;
						}

					default:
						{
							// Any other shader falls back to the point shader with a per-vertex
							// size.
							flag = SetShader(shaderType.stdPointVA_perVertexSize, shaderParams, false);
							break;
						}
				}

				// Thick points are rasterized filled with no polygon offset. RemovePolygonOffset
				// saves the current offset in prevPolygonOffset for the thin branch to restore.
				RemovePolygonOffset(ref prevPolygonOffset);
				SetPolygonDrawingMode(rasterizerPolygonDrawingType.Fill);
			}
			else
			{
				switch (shader)
				{
					// The thin branch maps the thick point shader back to rawColor.
					case shaderType.thickPointsShader:
						{
							flag = SetShader(shaderType.rawColor, shaderParams, false);
							break;
						}

					case shaderType.thickPoints:
						{
							flag = true;
							break;
						}

					case shaderType.rawColor:
						{
							flag = SetShader(shader, shaderParams, false);
							break;
						}

					case shaderType.thinLinesBackground:
					case shaderType.thickPointsBackground:
						{
							flag = SetShader(shaderType.thinLinesBackground, shaderParams, false);
							break;
						}
					default:
						{
							flag = SetShader(shaderType.stdColor, shaderParams, false);
							break;
						}
				}

				// Restores the offset saved by the thick branch, so switching from thick back to
				// thin returns to the earlier offset.
				RestorePolygonOffset(ref prevPolygonOffset);
			}
			return flag;
		}
		#endregion

		#region SetLinesShader
		/// <summary>
		/// Line version of SetPointsShader. When lineStipple is set it takes precedence over the
		/// requested shader in both the thick and the thin branch.
		/// </summary>
		protected internal override bool SetLinesShader(bool thick, shaderType shader, ShaderParameters shaderParams = null)
		{
			bool flag;

			if (thick)
			{
				if (lineStipple)
				{
					// Thick stipple passes shaderParams, while the thin stipple shader below is
					// set with null.
					flag = SetShader(shaderType.thickLineStipple, shaderParams, false);
				}
				else
				{
					switch (shader)
					{
						// The xy grid has its own thick-line shader, set without shaderParams.
						case shaderType.grid1_xy:
							flag = SetShader(shaderType.grid1_xyThickLines, null, false);
							break;
						case shaderType.rawColor:
						case shaderType.simpleTris:
							flag = SetShader(shaderType.thickLinesShader, shaderParams, false);
							break;
						case shaderType.thickLinesShader:
							flag = SetShader(shader, shaderParams, false);
							break;
						case shaderType.thickLines:
							flag = true;
							break;
						// Turning off the depth test survives the switch to thick lines.
						case shaderType.thinLinesWithNoDepthTest:
							flag = SetShader(shaderType.thickLinesWithNoDepthTest, shaderParams, false);
							break;
						case shaderType.thinLinesBackground:
						case shaderType.thickLinesBackground:
							flag = SetShader(shaderType.thickLinesBackground, shaderParams, false);
							break;
						default:
							// Any other shader falls back to the line shader with a per-vertex
							// width.
							flag = SetShader(shaderType.stdLineVA_perVertexWidth, shaderParams, false);
							break;
					}
				}

				// Same polygon-offset handling as thick points; the thin branch below restores the
				// saved offset.
				RemovePolygonOffset(ref prevPolygonOffset);
				SetPolygonDrawingMode(rasterizerPolygonDrawingType.Fill);
			}
			else
			{
				if (lineStipple)
				{
					flag = SetShader(shaderType.thinLineStipple, null, false);
				}
				else
				{
					switch (shader)
					{
						case shaderType.thickLines:
							flag = true;
							break;
						case shaderType.thickLinesShader:
							// Thick line and thick point shaders both fall back to rawColor when
							// lines are thin.
							flag = SetShader(shaderType.rawColor, shaderParams, false);
							break;
						case shaderType.rawColor:
							flag = SetShader(shader, shaderParams, false);
							break;
						case shaderType.thickLinesWithNoDepthTest:
							flag = SetShader(shaderType.thinLinesWithNoDepthTest, shaderParams, false);
							break;
						case shaderType.thickPointsShader:
							flag = SetShader(shaderType.rawColor, shaderParams, false);
							break;
						case shaderType.thinLinesBackground:
						case shaderType.thickLinesBackground:
							flag = SetShader(shaderType.thinLinesBackground, shaderParams, false);
							break;
						default:
							flag = SetShader(shaderType.stdColor, shaderParams, false);
							break;
					}
				}

				RestorePolygonOffset(ref prevPolygonOffset);
			}
			return flag;
		}
		#endregion

		#region DrawRichPlainQuads
		/// <summary>
		/// Splits every four consecutive vertices into two RichTriangles. quadsCount truncates, so
		/// up to three trailing vertices are ignored.
		/// </summary>
		public override void DrawRichPlainQuads(Point3D[] vertices, Vector3D[] normals, PointF[] texCoords)
		{
			int quadsCount = vertices.Length / 4;
			var tris = new IndexTriangle[quadsCount * 2];

			int triIndex = 0;
			int j = 0;

			for (int i = 0; i < quadsCount; i++)
			{
				// Both triangles take their six indices only from the quad's four vertices j..j+3,
				// and j then moves to the next quad.
				tris[triIndex++] = new RichTriangle(j, j + 1, j + 2, j + 3, j + 2, j + 1);
				tris[triIndex++] = new RichTriangle(j, j + 2, j + 3, j + 3, j + 1, j);

				j += 4;
			}

			// Vector3 + Normal + TextureCoord
			float[] array = GeometryHelper.GetInstance().BuildArrayRich(vertices, normals, texCoords, tris);

			// BuildArrayRich expands every triangle into three vertices, so the count is triangles
			// times three.
			int numVertices = tris.Length * 3;
			DrawFloatBuffer(array, primitiveType.TriangleList, numVertices, false);
		}
		#endregion

		#region DrawQuadStrip
		/// <summary>
		/// Draws a strip of quads from count vertices starting at first, stored once in 6-float
		/// position and normal layout and reused by index. Example: count 6 gives numTris 4 and 12
		/// indices. The loop writes (0,1,2), (2,1,3) at i = 0 and (2,3,4), (4,3,5) at i = 2.
		/// </summary>
		public override void DrawQuadStrip(Point3D[] vertices, Vector3D[] normals, int first, int count)
		{
			var numTris = count - 2;

			// Vector3 + Normal
			float[] array = new float[count * 6];

			var idx = 0;

			var j = first;
			for (int i = 0; i < count; ++i)
			{
				GeometryHelper.GetInstance().Write(array, vertices[j], ref idx);
				GeometryHelper.GetInstance().Write(array, normals[j], ref idx);
				++j;
			}

			// triangulating quads
			var indices = new int[numTris * 3];
			// end is the first index of the last vertex pair that still has a following pair. With
			// an even count every index slot is filled.
			var end = count - 4;
			idx = 0;
			for (int i = 0; i <= end; i += 2)
			{
				indices[idx++] = i;
				indices[idx++] = i + 1;
				indices[idx++] = i + 2;

				indices[idx++] = i + 2;
				indices[idx++] = i + 1;
				indices[idx++] = i + 3;
			}

			DrawIndexedBuffer(array, indices, primitiveType.TriangleList, count, numTris * 3);
		}
		#endregion
		/// <summary>
		/// The point size is stored unchanged, while the line width is clamped to at least 1, so
		/// 0.5 becomes 1.
		/// </summary>
		protected override void SetPointSizeInternal(float thickness)
		{
			SizeSettings.PointSize = thickness;
		}

		protected override void SetLineSizeInternal(float thickness)
		{
			SizeSettings.LineWidth = Math.Max(1, thickness);
		}

		/// <summary>
		/// Thick lines are used only above feature level 9_3 and with a width above 1. Otherwise
		/// the thin mapping of SetLinesShader applies.
		/// </summary>
		public override void EnableThickLines()
		{
			// to work on shaders paths when thin and thick lines are on.
			SetLinesShader(DeviceFeatureLevel > FeatureLevel.Level_9_3 && CurrentLineWidth > 1, CurrentShader);
		}

		/// <summary>
		/// Also switches the rasterizer state: Wireframe when thick lines apply, Solid otherwise.
		/// </summary>
		public override void EnableThickLinesInPolygonLineMode()
		{
			// to work on shaders paths when thin and thick lines are on.
			bool condition = this.DeviceFeatureLevel > FeatureLevel.Level_9_3 && this.CurrentLineWidth > 1;

			this.SetLinesShader(condition, this.CurrentShader);

			this.SetState(condition ? rasterizerStateType.Wireframe : rasterizerStateType.Solid, false);
		}

		public override void EnableThickPoints()
		{
			// to work on shaders paths when thin and thick points are on.
			SetPointsShader(DeviceFeatureLevel > FeatureLevel.Level_9_3 && CurrentPointSize > 1, CurrentShader);
		}

		/// <summary>
		/// Point version of the method above, using CurrentPointSize instead of the line width.
		/// </summary>
		public override void EnableThickPointsInPolygonLineMode()
		{
			bool condition = this.DeviceFeatureLevel > FeatureLevel.Level_9_3 && this.CurrentPointSize > 1;

			this.SetPointsShader(condition, this.CurrentShader);

			this.SetState(condition ? rasterizerStateType.Wireframe : rasterizerStateType.Solid, false);
		}

		#region DrawPlainTriangles
		/// <summary>
		/// Like the methods below, expands the indexed triangles through a GeometryHelper builder
		/// into three vertices each, so the count drawn is triangles.Count * 3.
		/// </summary>
		public override void DrawPlainTriangles(IList<IndexTriangle> triangles, IList<Point3D> vertices, IList<Vector3D> normals)
		{
			float[] array = GeometryHelper.GetInstance().BuildArray(vertices, normals, triangles);
			DrawFloatBuffer(array, primitiveType.TriangleList, triangles.Count * 3, false);
		}

		public override void DrawPlainTriangles(IList<IndexTriangle> triangles, IList<Point3D> vertices)
		{
			// Position-only variant; no normals are written.
			float[] array = GeometryHelper.GetInstance().BuildArray(vertices, triangles);
			DrawFloatBuffer(array, primitiveType.TriangleList, triangles.Count * 3, false);
		}
		#endregion

		#region DrawSmoothTriangles
		public override void DrawSmoothTriangles(IList<IndexTriangle> triangles, IList<Point3D> vertices, IList<Vector3D> normals)
		{
			// Smooth variant of the plain builder; the result is still three separate vertices per
			// triangle.
			float[] array = GeometryHelper.GetInstance().BuildArraySmooth(vertices, normals, triangles);
			DrawFloatBuffer(array, primitiveType.TriangleList, triangles.Count * 3, false);
		}
		#endregion

		#region DrawColorPlainTriangles
		public override void DrawColorPlainTriangles(IList<IndexTriangle> triangles, IList<Point3D> vertices, IList<Vector3D> normals)
		{
			float[] array = GeometryHelper.GetInstance().BuildArrayColor(vertices, normals, triangles);
			DrawFloatBuffer(array, primitiveType.TriangleList, triangles.Count * 3, false);
		}
		#endregion

		#region DrawColorSmoothTriangles
		public override void DrawColorSmoothTriangles(IList<IndexTriangle> triangles, IList<Point3D> vertices, IList<Vector3D> normals)
		{
			float[] array = GeometryHelper.GetInstance().BuildArrayColorSmooth(vertices, normals, triangles);
			DrawFloatBuffer(array, primitiveType.TriangleList, triangles.Count * 3, false);
		}
		#endregion

		#region DrawMulticolorPlainTriangles
		public override void DrawMulticolorPlainTriangles(IList<IndexTriangle> triangles, IList<Point3D> vertices, IList<Vector3D> normals, byte alpha = 255)
		{
			float[] array = GeometryHelper.GetInstance().BuildArrayMulticolor(vertices, normals, triangles, alpha);
			DrawFloatBuffer(array, primitiveType.TriangleList, triangles.Count * 3, false);
		}
		#endregion

		#region DrawMulticolorSmoothTriangles
		public override void DrawMulticolorSmoothTriangles(IList<IndexTriangle> triangles, IList<Point3D> vertices, IList<Vector3D> normals, byte alpha = 255)
		{
			float[] array = GeometryHelper.GetInstance().BuildArrayMulticolorSmooth(vertices, normals, triangles, alpha);
			DrawFloatBuffer(array, primitiveType.TriangleList, triangles.Count * 3, false);
		}
		#endregion

		#region DrawCurvatureMapTriangles
		/// <summary>
		/// colorMap is passed to the builder to color the triangles.
		/// </summary>
		public override void DrawCurvatureMapTriangles(IList<IndexTriangle> triangles, IList<Point3D> vertices, Color[] colorMap)
		{
			float[] array = GeometryHelper.GetInstance().BuildArrayCurvatureMap(vertices, triangles, colorMap);
			DrawFloatBuffer(array, primitiveType.TriangleList, triangles.Count * 3, false);
		}
		#endregion

		#region DrawCurvatureMapInvTriangles
		public override void DrawCurvatureMapInvTriangles(IList<IndexTriangle> triangles, IList<Point3D> vertices, Color[] colorMap)
		{
			float[] array = GeometryHelper.GetInstance().BuildArrayCurvatureMapInv(vertices, triangles, colorMap);
			DrawFloatBuffer(array, primitiveType.TriangleList, triangles.Count * 3, false);
		}
		#endregion

		#region DrawRichPlainTriangles
		public override void DrawRichPlainTriangles(IList<IndexTriangle> triangles, IList<Point3D> vertices, IList<Vector3D> normals, IList<PointF> texCoords)
		{
			float[] array = GeometryHelper.GetInstance().BuildArrayRich(vertices, normals, texCoords, triangles);
			DrawFloatBuffer(array, primitiveType.TriangleList, triangles.Count * 3, false);
		}
		#endregion

		#region DrawRichSmoothTriangles
		public override void DrawRichSmoothTriangles(IList<IndexTriangle> triangles, IList<Point3D> vertices, IList<Vector3D> normals, IList<PointF> texCoords)
		{
			float[] array = GeometryHelper.GetInstance().BuildArrayRichSmooth(vertices, normals, texCoords, triangles);
			DrawFloatBuffer(array, primitiveType.TriangleList, triangles.Count * 3, false);
		}

		/// <summary>
		/// The texture scale, offset and rotation values go to the builder instead of stored
		/// texture coordinates.
		/// </summary>
		public override void DrawRichSmoothTriangles(IList<IndexTriangle> triangles, IList<Point3D> vertices, float scaleU, float scaleV, float offsetU, float offsetV, float rotateUV)
		{
			float[] array = GeometryHelper.GetInstance().BuildArrayRichSmooth(vertices, triangles, scaleU, scaleV, offsetU, offsetV, rotateUV);
			DrawFloatBuffer(array, primitiveType.TriangleList, triangles.Count * 3, false);
		}
		#endregion
	}
}
