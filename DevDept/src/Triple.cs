/*
 * Immutable three-value tuple with value equality. Components are compared and hashed with
 * EqualityComparer<T>.Default, and ToString fills a format string from StringTable.ubd with the
 * three values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class Triple<T0, T1, T2>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly T0 first;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly T1 second;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly T2 third;

	[DebuggerHidden]
	public Triple(T0 first, T1 second, T2 third)
	{
		this.first = first;
		this.second = second;
		this.third = third;
	}

	public T0 GetFirst()
	{
		return first;
	}

	public T1 GetSecond()
	{
		return second;
	}

	public T2 GetThird()
	{
		return third;
	}

	[DebuggerHidden]
	public override bool Equals(object obj)
	{
		Triple<T0, T1, T2> other = obj as Triple<T0, T1, T2>;
		// The same reference is equal, while null or a different instantiation is not. Null
		// components are equal to each other.
		return ReferenceEquals(this, other) || other != null
			&& EqualityComparer<T0>.Default.Equals(first, other.first)
			&& EqualityComparer<T1>.Default.Equals(second, other.second)
			&& EqualityComparer<T2>.Default.Equals(third, other.third);
	}

	[DebuggerHidden]
	public override int GetHashCode()
	{
		// Components are combined by multiply-add with wrapping int arithmetic, and a null
		// component hashes as 0.
		return ((1018323404 + EqualityComparer<T0>.Default.GetHashCode(first)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(second)) * -1521134295 + EqualityComparer<T2>.Default.GetHashCode(third);
	}

	[DebuggerHidden]
	public override string ToString()
	{
		// Null components become empty text in the result.
		return string.Format((IFormatProvider)null, StringTable.ubd(-570295768), first?.ToString(), second?.ToString(), third?.ToString());
	}
}
