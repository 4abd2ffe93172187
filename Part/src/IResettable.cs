/// <summary>
/// Single-method contract for going back to a starting point.
/// </summary>
internal interface IResettable
{
  void Rewind();
}
