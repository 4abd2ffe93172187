/*
 * Loads an array of SegmentRef links in two ApplyState calls: the constructor's call stores
 * reference text that TextUtil.fps reads from hor, and a later call resolves that text through
 * NodeBase.Find. Once the node is Resolved, further calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal class ArrayReferenceLoader : NodeBase
{
	private SegmentRef[] segments;
	private string references;

	internal ArrayReferenceLoader(int id, string type, string text, Dictionary<int, NodeBase> nodes, ref int index, bool deferred) : base(id, type, text, nodes, ref index, deferred)
	{
		ApplyState(nodes, deferred);
	}

	public SegmentRef[] GetSegments()
	{
		return segments;
	}

	public void SetSegments(SegmentRef[] value)
	{
		segments = value;
	}

	internal override void ApplyState(Dictionary<int, NodeBase> nodes, bool deferred)
	{
		switch (State)
		{
			case NodeState.Initial:
				references = TextUtil.fps(ref hor);
				State = NodeState.Parsed;
				return;
			case NodeState.Parsed:
				SetSegments(ResolveSegments(nodes));
				IsResolved = true;
				State = NodeState.Resolved;
				return;
		}
	}

	public SegmentRef[] ResolveSegments(Dictionary<int, NodeBase> nodes)
	{
		// Entries are split on commas and stripped of '#', so "#12,#7" gives ids 12 and 7; an
		// entry that does not parse throws.
		string[] ids = references.Split(',', StringSplitOptions.None);
		SegmentRef[] result = new SegmentRef[ids.Length];
		for (int i = 0; i < ids.Length; i++)
		{
			string id = ids[i];
			result[i] = (SegmentRef)NodeBase.Find(int.Parse(id.Trim('#'), CultureInfo.InvariantCulture), nodes);
		}
		return result;
	}
}
