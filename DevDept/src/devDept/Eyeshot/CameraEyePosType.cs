/*
 * Selects the eye position as left, right or center.
 */
namespace devDept.Eyeshot
{
    public enum CameraEyePosType
    {
        Left = 0,
        Right = 1,
        Center = 2,
    }
}
