/// <summary>
/// Integer Start and End fields marking a span of indices; nothing here checks that Start is at
/// most End.
/// </summary>
internal struct IndexRange
{
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public int Start;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public int End;
}
