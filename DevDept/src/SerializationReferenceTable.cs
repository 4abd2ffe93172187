/*
 * Links objects and surrogates during serialization in three stores: weak tables for object to
 * surrogate and for object to object, and a dictionary for surrogate to object. Registering a
 * surrogate whose ReferenceId is -1 gives it the next number from a counter that starts at 1.
 * Lookups return null when nothing is stored, and Reset empties every store and restarts the
 * count.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using devDept.Serialization;

internal sealed class SerializationReferenceTable
{
	/// <summary>
	/// ConditionalWeakTable keys do not keep objects alive, so an entry disappears once its key is
	/// collected.
	/// </summary>
	private ConditionalWeakTable<object, ISurrogateWithReferenceId> objects = new ConditionalWeakTable<object, ISurrogateWithReferenceId>();

	private readonly Dictionary<ISurrogateWithReferenceId, object> surrogates = new Dictionary<ISurrogateWithReferenceId, object>();

	private ConditionalWeakTable<object, object> map = new ConditionalWeakTable<object, object>();

	private int numReferences = 1;

	#region Private Methods

	private bool TryGetValue(object key, out ISurrogateWithReferenceId value)
	{
		return objects.TryGetValue(key, out value);
	}

	private bool TryGetValue(ISurrogateWithReferenceId key, out object value)
	{
		return surrogates.TryGetValue(key, out value);
	}

	private bool TryGetValue(object key, out object value)
	{
		return map.TryGetValue(key, out value);
	}
	#endregion

	#region Public methods

	public void Reset()
	{
		numReferences = 1;
		surrogates.Clear();
		map = new ConditionalWeakTable<object, object>();
		objects = new ConditionalWeakTable<object, ISurrogateWithReferenceId>();
	}

	public void Register(object obj, ISurrogateWithReferenceId surrogateWithReferenceId)
	{
		// Two fresh surrogates get 1 and 2, while one that already has 5 keeps it and leaves the
		// counter alone. Add throws if obj is already registered.
		if (surrogateWithReferenceId.ReferenceId == -1)
			surrogateWithReferenceId.ReferenceId = numReferences++;
		objects.Add(obj, surrogateWithReferenceId);
	}

	public void Register(ISurrogateWithReferenceId surrogateWithReferenceId, object obj)
	{
		if (surrogateWithReferenceId.ReferenceId == -1)
			surrogateWithReferenceId.ReferenceId = numReferences++;
		surrogates.Add(surrogateWithReferenceId, obj);
	}

	public void AddProperty(object key, object value)
	{
		map.Add(key, value);
	}

	public ISurrogateWithReferenceId FindSurrogate(object obj)
	{
		ISurrogateWithReferenceId surrogateWithReferenceId;
		if (TryGetValue(obj, out surrogateWithReferenceId))
			return surrogateWithReferenceId;
		return null;
	}

	public object Lookup(ISurrogateWithReferenceId surrogateWithReferenceId)
	{
		object o;
		if (TryGetValue(surrogateWithReferenceId, out o))
			return o;
		return null;
	}

	public object Lookup(object key)
	{
		object value;
		if (TryGetValue(key, out value))
			return value;
		return null;
	}
	#endregion
}
