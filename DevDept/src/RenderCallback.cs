/// <summary>
/// Signature for a render hook that takes a render context and the VBO parameters.
/// </summary>
internal delegate void RenderCallback(devDept.Graphics.RenderContextBase renderContext, devDept.Graphics.VBOParams vboParams);
