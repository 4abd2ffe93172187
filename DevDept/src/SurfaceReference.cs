using System.Collections.Generic;

internal sealed class SurfaceReference : ReferenceBase
{
	internal string Label;
	private int targetId = -1;

	internal SurfaceReference(ReaderContext reader, Dictionary<int, NodeBase> nodes, ref int index, bool deferred) : base(reader, nodes, ref index, deferred)
	{
		pnp = reader.qlx(0, 0);
		Label = reader.ReadString(0);
		targetId = reader.ReadReferenceId(0, 0);
	}

	/// <summary>
	/// An unresolved id leaves Anchor unchanged; a target of another type sets it to null.
	/// </summary>
	internal override void ApplyState(Dictionary<int, NodeBase> nodes, bool deferred)
	{
		NodeBase target = NodeBase.Find(targetId, nodes);
		if (target != null)
		{
			Anchor = target as ReferenceAnchor;
		}
	}
}
