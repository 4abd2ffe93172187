/// <summary>
/// Forward cursor that advances with MoveNext, returns the current item as an object, and can
/// Reset.
/// </summary>
internal interface ICursor
{
  bool MoveNext();

  object Current();

  void Reset();
}
