/// <summary>
/// Disposable renderable that exposes a primitive buffer, takes vertex and index uploads by id, and
/// renders into a RenderContext.
/// </summary>
internal interface IRenderable : pm, System.IDisposable
{
	IPrimitiveBuffer GetBuffer();

	void Upload(int id, float[] vertices, int[] indices, devDept.Graphics.primitiveType type, int vertexCount, int indexCount, bool dynamic);

	void Render(devDept.Graphics.RenderContext context);
}
