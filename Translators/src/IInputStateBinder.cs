/// <summary>
/// Contract for applying render state and scene data to a Direct3D 11 device context. It also gets
/// and sets the input layout, and switches depth state and blending on a context.
/// </summary>
internal interface IInputStateBinder
{
	void BindState(SharpDX.Direct3D11.DeviceContext context, IRenderState state);

	void BindData(SharpDX.Direct3D11.DeviceContext context, SceneData data);

	SharpDX.Direct3D11.InputLayout GetLayout();

	void SetLayout(SharpDX.Direct3D11.InputLayout layout);

	void SetDepthState(SharpDX.Direct3D11.DeviceContext context, bool enabled);

	void SetBlending(SharpDX.Direct3D11.DeviceContext context, bool enabled);
}
