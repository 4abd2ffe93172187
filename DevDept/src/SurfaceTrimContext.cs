/*
 * Bundles four surfaces, a point-and-tangent array, a start and end parameter, a boundary curve
 * and a contact value into one struct.
 */
#pragma warning disable 1591

using devDept.Eyeshot.Entities;
using devDept.Geometry;

internal struct SurfaceTrimContext
{
    public Surface FirstSurface;

    public Surface SecondSurface;

    public devDept.Geometry.PointTangent[] Points;

    public double StartParam, EndParam;

    public Surface ThirdSurface;

    public Surface FourthSurface;

    public Curve Boundary;

    public Surface.cjm Contact;
}

#pragma warning restore 1591
