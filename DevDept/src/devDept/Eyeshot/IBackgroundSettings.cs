/*
 * Describes cloneable viewport background settings. They expose a style and a contrast color,
 * compute an image scale for a camera size while returning the bitmap width and height, and bind a
 * texture to a unit of the render context.
 */
using System;
using System.Drawing;

namespace devDept.Eyeshot
{
    public interface IBackgroundSettings : ICloneable
    {
        devDept.Graphics.backgroundStyleType StyleMode { get; }

        Color GetContrastColor();
        float GetImageScale(int cameraWidth, int cameraHeight, out float bmpWidth, out float bmpHeight);
        void SetTexture(devDept.Graphics.RenderContextBase renderContext, devDept.Graphics.TextureBase.textureUnitType textureUnit);
    }
}
