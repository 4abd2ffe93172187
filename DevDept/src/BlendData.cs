/// <summary>
/// Carries the inputs of a blend between two surfaces: the two surfaces, sampled points with
/// tangents, a start and end parameter, left and right surfaces, a spine curve and the contact
/// type.
/// </summary>
internal struct BlendData
{
    public devDept.Eyeshot.Entities.Surface FirstSurface;
    public devDept.Eyeshot.Entities.Surface SecondSurface;
    public devDept.Geometry.PointTangent[] Points;
    public double StartParam;
    public double EndParam;
    public devDept.Eyeshot.Entities.Surface LeftSurface;
    public devDept.Eyeshot.Entities.Surface RightSurface;
    public devDept.Eyeshot.Entities.Curve Spine;
    public devDept.Eyeshot.Entities.Surface.ContactType ContactType;
}
