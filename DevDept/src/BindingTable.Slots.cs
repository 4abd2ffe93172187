/*
 * Declares nested helpers of BindingTable: an immutable Slot pairing a read flag with Metadata, a
 * mutable name-and-Type holder, and a stateless marker class.
 */
using System;
using System.Diagnostics;

internal sealed partial class BindingTable
{
	private struct Slot
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public readonly byte Flag;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public readonly BindingTable.Metadata Source;

		/// <summary>
		/// Flag comes from reader.dgt() at construction, so the reader's state at that moment
		/// decides it; neither field changes afterwards.
		/// </summary>
		public Slot(ByteSource reader, BindingTable.Metadata metadata)
		{
			this.Flag = reader.dgt();
			this.Source = metadata;
		}
	}

	/// <summary>
	/// The setters do no validation, and both fields stay null until set.
	/// </summary>
	private sealed class TypeBinding
	{
		private string bindingName;

		private Type targetType;

		public string GetBindingName()
		{
			return this.bindingName;
		}

		public void SetBindingName(string value)
		{
			this.bindingName = value;
		}

		public Type GetTargetType()
		{
			return this.targetType;
		}

		public void SetTargetType(Type value)
		{
			this.targetType = value;
		}
	}

	/// <summary>
	/// With no fields, instances can be told apart only by reference identity.
	/// </summary>
	private sealed class Sentinel
	{
		public Sentinel()
		{
		}
	}
}
