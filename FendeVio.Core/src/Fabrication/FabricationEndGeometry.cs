using devDept.Geometry;

using System;

namespace FendeVio.Core.Fabrication
{
    /// <summary>
    /// Pure geometry behind <see cref="FabricationEndCut"/> — the unit normal of a
    /// raked end plane, and the helpers to build one.
    /// </summary>
    public static class FabricationEndGeometry
    {
        /// <summary>
        /// Unit outward normal of a raked end plane.
        /// <list type="bullet">
        /// <item><paramref name="atStart"/> — normal = (0, sin θ, −cos θ).</item>
        /// <item>otherwise — the negation, (0, −sin θ, cos θ).</item>
        /// </list>
        /// θ is <paramref name="angleDegrees"/> converted to radians.</summary>
        public static Vector3D OutwardNormal(bool atStart, double angleDegrees)
        {
            // Example: 45° gives a start normal of about (0, 0.707, −0.707).
            var theta = angleDegrees * Math.PI / 180.0;
            var sin   = Math.Sin(theta);
            var cos   = Math.Cos(theta);
            return atStart ? Unit(0.0, sin, -cos) : Unit(0.0, -sin, cos);
        }

        /// <summary>(x, y, z) as a unit vector; left unchanged when its length is
        /// effectively zero.</summary>
        public static Vector3D Unit(double x, double y, double z)
        {
            var v = new Vector3D(x, y, z);
            // A near-zero vector is returned as it is instead of being divided by its tiny length.
            if (v.Length > 1e-12) v.Normalize();
            return v;
        }
    }
}
