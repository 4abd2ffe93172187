/// <summary>
/// Signature for a draw hook that takes the draw parameters, the entity, a flag and its wire
/// graphics attributes.
/// </summary>
internal delegate void DrawCallback(devDept.Eyeshot.DrawParams drawParams, devDept.Eyeshot.Entities.Entity entity, bool flag, devDept.Eyeshot.GfxAttributesWire attributes);
