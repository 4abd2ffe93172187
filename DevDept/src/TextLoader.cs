using System.Collections.Generic;

internal sealed class TextLoader : NodeBase
{
	internal string Text = string.Empty;

	internal TextLoader(int id, string type, string text, Dictionary<int, NodeBase> nodes, ref int index, bool deferred) : base(id, type, text, nodes, ref index, deferred)
	{
		ApplyState(nodes, deferred);
	}

	/// <summary>
	/// Text is copied only on the first call; every call sets IsResolved to true and needs no other
	/// nodes.
	/// </summary>
	internal override void ApplyState(Dictionary<int, NodeBase> nodes, bool deferred)
	{
		if (State == NodeState.Initial)
		{
			Text = hoq;
			State = NodeState.Parsed;
		}
		IsResolved = true;
	}
}
