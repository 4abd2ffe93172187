/// <summary>
/// Describes a set of records by their count, their raw byte data and a total size held as a long.
/// </summary>
internal interface IRecordSource
{
  int GetCount();

  byte[] GetData();

  long GetTotalSize();
}
