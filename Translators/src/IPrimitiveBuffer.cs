/// <summary>
/// Contract for a buffer that takes points or float vertex arrays with a primitive type, optionally
/// through indices. Internal members switch an index range on or off, commit the data and test
/// whether a primitive exists at an index.
/// </summary>
internal interface IPrimitiveBuffer
{
	internal void SetRange(int start, int count, bool enabled);

	void Clear();

	void DrawPoints(System.Collections.Generic.IList<devDept.Geometry.Point3D> points, devDept.Graphics.primitiveType type, int count);

	void DrawVertices(float[] vertices, devDept.Graphics.primitiveType type, int count);

	void DrawVertexRange(float[] vertices, int offset, int length, devDept.Graphics.primitiveType type, int count);

	void DrawIndexedVertices(float[] vertices, int offset, int length, int stride, int[] indices, int indexOffset, int indexCount, devDept.Graphics.primitiveType type);

	internal void Commit();

	internal bool HasPrimitive(int index);
}
