/*
 * Sets up a grid: the plane it lies on, the X and Y axis colors and whether lighting applies.
 */
using System.Drawing;

namespace devDept.Eyeshot
{
    internal struct GridSettings
    {
        public devDept.Geometry.Plane Plane;
        public Color ColorAxisX;
        public Color ColorAxisY;
        public bool Lighting;
    }
}
