/// <summary>
/// Names the three coordinate axes with byte-sized values: X is 0, Y is 1 and Z is 2.
/// </summary>
internal enum Axis : byte
{
    OX = 0,
    OY = 1,
    OZ = 2,
}
