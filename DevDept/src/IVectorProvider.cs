/// <summary>
/// Supplies an origin and X, Y and Z axis vectors, as a coordinate frame needs.
/// </summary>
internal interface IVectorProvider
{
    devDept.Geometry.Vector3D GetOrigin();
    devDept.Geometry.Vector3D GetXAxis();
    devDept.Geometry.Vector3D GetYAxis();
    devDept.Geometry.Vector3D GetZAxis();
}
