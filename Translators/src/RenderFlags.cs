/// <summary>
/// Each member other than None is a single bit, so values combine with bitwise OR, e.g. Flag2 |
/// Flag8 = 10, and a bit is tested with &amp;. Without a Flags attribute, ToString on a combination
/// like 10 prints the number, not the member names.
/// </summary>
internal enum RenderFlags : int
{
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	None = 0,
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	Flag1 = 1,
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	Flag2 = 2,
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	Flag4 = 4,
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	Flag8 = 8,
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	Flag16 = 16,
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	Flag32 = 32,
}
