using System;

using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
	public class BoundingCone
	{
		public BoundingCone()
		{
		}

		public bool IsSubsetOf(BoundingCone other)
		{
			// Angles are in radians; the second test measures against the reversed axis (PI minus
			// the angle), so a cone pointing the opposite way also counts.
			double angleToOtherAxis = Vector3D.AngleBetween(Axis, other.Axis);
			if (angleToOtherAxis + HalfAngle < other.HalfAngle || System.Math.PI - angleToOtherAxis + HalfAngle < other.HalfAngle)
				return true;
			return false;
		}

		public bool Contains(Vector3D v, double tol = 1e-2)
		{
			Vector3D axis = (Vector3D)Axis.Clone();
			axis.Normalize();
			// v must be unit length, since the dot product is taken as a cosine; a tolerance of
			// 1e-2 admits directions about 0.57 degrees outside.
			// Clamped: rounding can put the dot of two unit vectors just past 1, where Acos is NaN.
			double angleToAxis = Math.Acos(Math.Clamp(Vector3D.Dot(v, axis), -1.0, 1.0));
			if (angleToAxis <= HalfAngle || Math.Abs(angleToAxis - HalfAngle) <= tol)
				return true;
			return false;
		}

		public Vector3D Axis;
		public double HalfAngle;
	}
}
