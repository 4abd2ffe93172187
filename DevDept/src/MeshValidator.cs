/*
 * Checks a model for defects; each method logs what it finds through LogFactory.snk() and returns
 * a flag. ValidateMesh counts null or non-finite entities and groups from
 * __nda5663dec038c62c1bfe1b3d whose first two entities share a position, then checks man ids for
 * range or repeats. HasDuplicateVertices sorts a copy so matching entities sit together.
 * HasDegenerateFaces tests where consecutive chained groups fold back at their shared point.
 */
using System;
using System.Collections.Generic;

internal static class MeshValidator
{
	public static bool ValidateMesh(IModelContainer model)
	{
		IRecordCollection<LogMessage> log = LogFactory.snk();
		List<Element> entities = model.GetEntities();
		int errors = 0;
		int index = 0;
		int count = entities.Count;

		// With too few entities, validation ends at once with one message and no further checks.
		if (count < 3)
		{
			log.Move(StringTable.ubd(-570331016), StringTable.ubd(-570330963));
			return false;
		}

		// The else-if chain counts each entity at most once, and index advances for every entry,
		// so messages name list positions.
		foreach (Element entity in entities)
		{
			if ((Layer)entity == null)
			{
				errors++;
				log.Move(string.Format(StringTable.ubd(-570330997), index), StringTable.ubd(-570330963));
			}
			else if (double.IsNaN(entity.X) || double.IsNaN(entity.Y))
			{
				errors++;
				log.Move(string.Format(StringTable.ubd(-570330900), index), StringTable.ubd(-570330963));
			}
			else if (double.IsInfinity(entity.X) || double.IsInfinity(entity.Y))
			{
				errors++;
				log.Move(string.Format(StringTable.ubd(-570330900), index), StringTable.ubd(-570330963));
			}
			index++;
		}

		index = 0;
		foreach (IIndexedGroup group in model.__nda5663dec038c62c1bfe1b3d())
		{
			// A null group returns false at once, skipping the remaining checks.
			if (group == null)
			{
				log.Move(string.Format(StringTable.ubd(-570330939), index), StringTable.ubd(-570330963));
				return false;
			}
			Element first = group.GetEntity(0);
			Element second = group.GetEntity(1);
			// Exact double equality is used: a group whose two ends share both coordinates counts
			// one error.
			if (first.X == second.X && first.Y == second.Y)
			{
				errors++;
				log.Move(string.Format(StringTable.ubd(-570330840), index, first.man, second.man), StringTable.ubd(-570330963));
			}
			index++;
		}

		// Indexing 1 is in range here, since count is at least three. Equal ids of the first two
		// entities select the range check, otherwise (also when either is null, already counted
		// above) the duplicate check runs.
		if ((Layer)entities[0] != null && (Layer)entities[1] != null && entities[0].man == entities[1].man)
			errors += CountIndicesOutOfRange(model, count);
		else
			errors += CountDuplicateIds(model);

		return errors == 0;
	}

	public static bool HasDuplicateVertices(IModelContainer model)
	{
		IRecordCollection<LogMessage> log = LogFactory.snk();
		int duplicates = 0;
		// ToArray copies the list, so the model's own order is left untouched.
		Element[] sorted = model.GetEntities().ToArray();
		PointSorter.Sort(sorted, 57113);
		// Each neighbour pair that tests equal counts once, so a run of three equal entries counts
		// two.
		for (int i = 1; i < sorted.Length; i++)
		{
			if ((Layer)sorted[i - 1] == sorted[i])
			{
				duplicates++;
				log.Move(string.Format(StringTable.ubd(-570330769), sorted[i]), StringTable.ubd(-570330808));
			}
		}
		return duplicates > 0;
	}

	public static bool HasDegenerateFaces(IModelContainer model, double angleTolerance)
	{
		IRecordCollection<LogMessage> log = LogFactory.snk();
		int degenerate = 0;
		int index = 0;
		Layer start = null;
		Layer end = null;

		foreach (IIndexedGroup group in model.__nda5663dec038c62c1bfe1b3d())
		{
			Layer previousStart = start;
			Layer previousEnd = end;
			start = group.GetEntity(0);
			end = group.GetEntity(1);
			// A group is examined only when its own ends and the previous group's ends differ, and
			// index counts just those groups.
			if (!(start == end) && !(previousStart == previousEnd))
			{
				// Chained groups share a point. For (0,0),(1,0),(0,0.01) the vectors from (1,0)
				// are (-1,0) and (-1,0.01), giving dot 1, cross -0.01 and an angle near 0.01,
				// which is within a tolerance of 0.02.
				if (previousStart != null && previousEnd != null && start == previousEnd && end != null && IsAngleWithin(previousStart, start, end, angleTolerance))
				{
					degenerate++;
					log.Move(string.Format(StringTable.ubd(-570330690), index), StringTable.ubd(-570330734));
				}
				index++;
			}
		}
		return degenerate > 0;
	}

	private static bool IsAngleWithin(Layer a, Layer b, Layer c, double tolerance)
	{
		double dot = DotProduct(a, b, c);
		// Atan2 gives the signed angle in radians between the vectors from b to a and from b to c.
		// Its absolute value lies between 0 and pi, so tolerance is in radians, and a small angle
		// means the path doubles back.
		return Math.Abs(Math.Atan2(CrossProduct(a, b, c), dot)) <= tolerance;
	}

	private static double DotProduct(Layer a, Layer b, Layer c)
	{
		return (a.X - b.X) * (c.X - b.X) + (a.Y - b.Y) * (c.Y - b.Y);
	}

	private static double CrossProduct(Layer a, Layer b, Layer c)
	{
		return (a.X - b.X) * (c.Y - b.Y) - (a.Y - b.Y) * (c.X - b.X);
	}

	private static int CountIndicesOutOfRange(IModelContainer model, int count)
	{
		IRecordCollection<LogMessage> log = LogFactory.snk();
		int errors = 0;
		int index = 0;
		foreach (IIndexedGroup group in model.__nda5663dec038c62c1bfe1b3d())
		{
			Element first = group.GetEntity(0);
			Element second = group.GetEntity(1);
			// Each end is checked against 0 to count - 1 separately, so one group can add two
			// errors.
			if (first.man < 0 || first.man >= count)
			{
				errors++;
				log.Move(string.Format(StringTable.ubd(-570330680), index), StringTable.ubd(-570330963));
			}
			if (second.man < 0 || second.man >= count)
			{
				errors++;
				log.Move(string.Format(StringTable.ubd(-570329566), index), StringTable.ubd(-570330963));
			}
			index++;
		}
		return errors;
	}

	private static int CountDuplicateIds(IModelContainer model)
	{
		HashSet<int> ids = new HashSet<int>();
		foreach (Element entity in model.GetEntities())
		{
			// Stops at the first repeated id and counts it as one error. Null entities are passed
			// over; ValidateMesh counts them.
			if ((Layer)entity != null && !ids.Add(entity.man))
			{
				LogFactory.snk().Move(StringTable.ubd(-570329574), StringTable.ubd(-570330963));
				return 1;
			}
		}
		return 0;
	}
}
