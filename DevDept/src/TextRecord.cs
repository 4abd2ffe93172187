/*
 * Holds one indexed text entry with title, description, flags and several single-character fields.
 */
#pragma warning disable 1591

using devDept.Geometry;
using System;

#region TextRecord

internal struct TextRecord
{
	public uint Index;
	public string Text;
	public char Prefix;
	public char Suffix;
	public char Marker;
	public char Terminator;
	public string Title;
	public string Description;
	public uint Flags;
	public char Kind;
}
#endregion
