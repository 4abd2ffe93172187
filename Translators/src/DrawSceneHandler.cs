/// <summary>
/// Delegate type for callbacks that take an Eyeshot DrawSceneParams and return nothing.
/// </summary>
internal delegate void DrawSceneHandler(devDept.Eyeshot.DrawSceneParams data);
