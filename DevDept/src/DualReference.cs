/*
 * Node that reads one reference id when built. ApplyState binds the found node as a
 * ReferenceTarget, a ReferenceLink or both, and forwards ApplyState to each match.
 */
using System.Collections.Generic;

internal sealed class DualReference : NodeBase
{
	internal ReferenceTarget primary;
	internal ReferenceLink secondary;
	private int referenceId = -1;

	internal DualReference(ReaderContext reader, Dictionary<int, NodeBase> nodes, ref int index, bool deferred) : base(reader.Id, reader.TypeName, string.Empty, nodes, ref index, deferred)
	{
		referenceId = reader.ReadReferenceId(0, 0);
	}

	internal override void ApplyState(Dictionary<int, NodeBase> nodes, bool deferred)
	{
		NodeBase node = NodeBase.Find(referenceId, nodes);
		// An unknown id leaves both fields as they were; a node of neither type sets both to null.
		if (node != null)
		{
			primary = node as ReferenceTarget;
			if (primary != null)
			{
				primary.ApplyState(nodes, deferred);
			}
			secondary = node as ReferenceLink;
			if (secondary != null)
			{
				secondary.ApplyState(nodes, deferred);
			}
		}
	}
}
