/// <summary>
/// Numbers shader data types from 0 to 18: scalars, then 4-, 3- and 2-component vectors, then
/// matrices.
/// </summary>
internal enum ShaderDataType : int
{
	Float = 0,
	Int = 1,
	UInt = 2,
	Double = 3,
	Vec4 = 4,
	Vec3 = 5,
	Vec2 = 6,
	IVec4 = 7,
	IVec3 = 8,
	IVec2 = 9,
	UVec4 = 10,
	UVec3 = 11,
	UVec2 = 12,
	DVec4 = 13,
	DVec3 = 14,
	DVec2 = 15,
	Mat4 = 16,
	Mat3 = 17,
	Mat2 = 18,
}
