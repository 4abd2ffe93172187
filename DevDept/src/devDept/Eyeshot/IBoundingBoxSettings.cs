/*
 * Exposes the minimum and maximum corners of a box.
 */
namespace devDept.Eyeshot
{
    public interface IBoundingBoxSettings
    {
        devDept.Geometry.Point3D Min { get; }
        devDept.Geometry.Point3D Max { get; }
    }
}
