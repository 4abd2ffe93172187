/*
 * Alignment entity that can put every vertex at one screen depth by writing that depth into column
 * 2 of each ScreenVertices row.
 */
using System.Collections.Generic;
using devDept.Eyeshot.Entities;

internal sealed class DepthAdjustedEntity : Alignment
{
	public DepthAdjustedEntity() { }

	public DepthAdjustedEntity(Entity owner, Stack<BlockReference> insertsStack) : base(owner, insertsStack) { }

	internal void SetScreenDepth(double depth)
	{
		int rows = this.ScreenVertices.GetLength(0);
		for (int i = 0; i < rows; i++)
		{
			this.ScreenVertices[i, 2] = depth;
		}
	}
}
