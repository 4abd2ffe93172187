/// <summary>
/// Hands out a non-generic cursor for walking its items.
/// </summary>
internal interface ICursorSource
{
  ICursor GetCursor();
}
