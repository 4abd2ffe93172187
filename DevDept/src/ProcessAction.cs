/// <summary>
/// Stores action codes as a byte: deactivation is 0, activation is 1 and check is 2.
/// </summary>
internal enum ProcessAction : byte
{
    Deactivation = 0,
    Activation = 1,
    Check = 2,
}
