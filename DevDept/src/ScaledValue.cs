/// <summary>
/// Pairs an amount with an integer index.
/// </summary>
internal struct ScaledValue
{
    internal double Amount;
    internal int Index;
}
