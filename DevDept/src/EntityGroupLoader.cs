/*
 * Node that holds a group of referenced nodes and an owner. The constructor's ApplyState call
 * parses the id list and the owner id from hor. A later call looks up each id, files the node into
 * one typed list and looks up the owner as Target.
 */
using System.Collections.Generic;

internal sealed class EntityGroupLoader : NodeBase
{
	internal List<int> ReferenceIds;
	internal NodeBase Target;
	internal List<PolylineRef> Polylines;
	internal List<TextRef> Texts;
	internal List<BlockRef> Blocks;
	internal List<LayerRef> Layers;
	internal List<MeshRef> Meshes;
	internal List<DimensionRef> Dimensions;
	internal List<PointRef> Points;
	internal int OwnerId;

	internal EntityGroupLoader(int id, string type, string text, Dictionary<int, NodeBase> nodes, ref int index, bool deferred) : base(id, type, text, nodes, ref index, deferred)
	{
		Target = null;
		OwnerId = -1;
		Blocks = new List<BlockRef>();
		Texts = new List<TextRef>();
		Polylines = new List<PolylineRef>();
		Layers = new List<LayerRef>();
		Meshes = new List<MeshRef>();
		Dimensions = new List<DimensionRef>();
		Points = new List<PointRef>();
		ApplyState(nodes, deferred);
	}

	/// <summary>
	/// IsResolved is cleared on entry and set only once the group resolves, so a Parsed group stays
	/// pending for another call.
	/// </summary>
	internal override void ApplyState(Dictionary<int, NodeBase> nodes, bool deferred)
	{
		IsResolved = false;
		switch (State)
		{
			default:
				return;
			case NodeState.Initial:
			{
				string text = hor;
				int open = text.IndexOf('(');
				int close = text.IndexOf(')');
				ReferenceIds = new List<int>();
				// The text needs '(' before ')', otherwise Substring throws. Each item from
				// SplitItems is trimmed and loses its first character; a failed parse adds 0.
				string list = text.Substring(open + 1, close - open - 1);
				int id = -1;
				foreach (string item in StringParsing.SplitItems(list))
				{
					int.TryParse(item.Trim().Remove(0, 1), out id);
					ReferenceIds.Add(id);
				}
				// The text up to the first '#' after ')' is dropped, so "(#3,#8) #5" gives OwnerId
				// 5. An unparsable rest gives 0, replacing the constructor's -1.
				text = text.Remove(0, close + 1);
				int hash = text.IndexOf('#');
				text = text.Remove(0, hash + 1);
				text = text.Trim();
				int.TryParse(text, out OwnerId);
				IsResolved = false;
				State = NodeState.Parsed;
				return;
			}
			case NodeState.Parsed:
			{
				LayerRef layer = null;
				BlockRef block = null;
				for (int i = 0; i < ReferenceIds.Count; i++)
				{
					layer = NodeBase.Find(ReferenceIds[i], nodes) as LayerRef;
					block = NodeBase.Find(ReferenceIds[i], nodes) as BlockRef;
					TextRef textRef = NodeBase.Find(ReferenceIds[i], nodes) as TextRef;
					PolylineRef polyline = NodeBase.Find(ReferenceIds[i], nodes) as PolylineRef;
					MeshRef mesh = NodeBase.Find(ReferenceIds[i], nodes) as MeshRef;
					DimensionRef dimension = NodeBase.Find(ReferenceIds[i], nodes) as DimensionRef;
					PointRef point = NodeBase.Find(ReferenceIds[i], nodes) as PointRef;
					// A node goes into the first matching list in the order layer, block, mesh,
					// polyline, text, dimension, point; other types and unknown ids are skipped.
					if (layer != null)
						Layers.Add(layer);
					else if (block != null)
						Blocks.Add(block);
					else if (mesh != null)
						Meshes.Add(mesh);
					else if (polyline != null)
						Polylines.Add(polyline);
					else if (textRef != null)
						Texts.Add(textRef);
					else if (dimension != null)
						Dimensions.Add(dimension);
					else if (point != null)
						Points.Add(point);
				}
				// layer and block hold the lookups of the last id only, so the group resolves here
				// whenever the last referenced node is a layer or block, even if Target is
				// missing.
				if (block != null || layer != null)
				{
					IsResolved = true;
					State = NodeState.Resolved;
				}
				Target = NodeBase.Find(OwnerId, nodes);
				// Failing that, the group resolves only with at least one id and a found owner.
				if (ReferenceIds.Count > 0 && Target != null)
				{
					IsResolved = true;
					State = NodeState.Resolved;
					return;
				}
				break;
			}
			case NodeState.Resolved:
				IsResolved = true;
				break;
		}
	}
}
