using System;
using System.Collections.Generic;
using System.Linq;
using FendeVio.Core.Processing;
using FendeVio.Models;
using FendeVio.Models.Assemblies;
using FendeVio.Models.Commands;

namespace FendeVio.Core.Resolvers;

/// <summary>
/// Resolves the subframe filler assembly for one side of a door frame.
/// </summary>
public static class FillerAssemblyResolver
{
	/// <summary>
	/// Resolve the subframe filler assembly (if any) attached along a vertical's pocket.
	/// </summary>
	/// <param name="doorFrame">The door frame whose filler is resolved.</param>
	/// <param name="framingSystem">The framing system used to look for fallback filler assemblies.</param>
	/// <param name="alternates">Enumeration of individual filler assemblies chosen by an administrator. Only used to resolve fillers whose framing assembly is specified for the associated entrance.</param>
	/// <param name="isPunchOpening">True if this door's frame is a punch opening (for which we don't have a framing system, so "alternates" must be provided for specific panels).</param>
	/// <param name="entrancePanelNumber">The entrance's panel number, matched against the alternates.</param>
	/// <param name="isLeftSide">True if this is a left sidelite, false if right; false if flat. (Don't specify both.)</param>
	/// <param name="flat">True if the sidearm is flat, false if not. (Use exactly one.)</param>
	/// <param name="depthMismatch">True when the framing system had a filler for this side but none of the depth matches the door, so no sidelite filler could be resolved at the door's preferred depth. Always false when <paramref name="isPunchOpening"/> is true or <paramref name="framingSystem"/> is null.</param>
	/// <returns>Resolved filler assembly, or null.</returns>
	public static AssemblyBase Resolve(DoorFrame doorFrame, FramingSystem framingSystem, IEnumerable<UpdateAssemblyCommand> alternates, bool isPunchOpening, int entrancePanelNumber, bool isLeftSide, bool flat, out bool depthMismatch)
	{
		// Lookup order: first an admin alternate found in the framing system, then the door
		// frame's own subframe assembly, then the framing-system filler that matches the preferred
		// depth.
		depthMismatch = false;
		var framingType = FramingType(isLeftSide, flat);
		var doorType = DoorType(isLeftSide, flat);
		// An alternate applies only when its type and panel number both match this side and
		// entrance. Only the first match is used.
		var alternate = alternates.FirstOrDefault(command => command.Type == framingType &&
		                                                     command.MetaColumnNumber == entrancePanelNumber);

		// An alternate whose assembly id is not found in the framing system is ignored, and lookup
		// falls through to the door frame. With no framing system, alternates are never used.
		if (alternate is not null && framingSystem is not null && framingSystem.Assemblies.FirstOrDefault(assembly => assembly.Id == alternate.AssemblyId) is { } alternateFraming)
			return alternateFraming;
		var doorAssembly = doorFrame.Assemblies
			.FirstOrDefault(assembly => assembly.Type == doorType);

		if (doorAssembly is not null)
			return doorAssembly;
		// With a punch opening or no framing system there is nothing to fall back to.
		// depthMismatch stays false in this case, as the parameter docs state.
		if (isPunchOpening || framingSystem is null) // No framing system for this elevation and no override at this panel number
			return null;
		
		// Assume there are different filler assemblies for the same side of shallow and deep pockets,
		// and use the one whose IsDeep matches this side's preferred depth (left vs. right).
		var preferredDeep = PreferredDepth(doorFrame, isLeftSide) == FillerPocketDepth.Deep;
		// Candidates are sorted by Order. The original index breaks ties, so among equal Orders
		// the earlier assembly wins.
		var depthMatches = framingSystem.Assemblies
			.Select((assembly, index) => (assembly, index))
			.Where(item => item.assembly.Type == framingType)
			.OrderBy(item => item.assembly.Order)
			.ThenBy(item => item.index)
			.Select(item => item.assembly)
			.ToList();

		if (depthMatches.Count == 0)
			return null;

		// Only FillerAssembly candidates can match. Other assemblies of the right type count as
		// candidates, but they can only lead to a depth mismatch.
		var preferredMatch = depthMatches
			.FirstOrDefault(assembly => assembly is FillerAssembly filler && filler.IsDeep == preferredDeep);

		if (preferredMatch is not null)
			return preferredMatch;

		// Framing system has filler of this side, but none of the depth matches the door.
		depthMismatch = true;

		return null;
	}
	
	/// <summary>
	/// A non-flat left side maps to SubframeJambRight and a right side to SubframeJambLeft.
	/// DoorType below pairs its types the same way, so the two methods must change together.
	/// </summary>
	public static AssemblyType FramingType(bool isLeftSide, bool flat)
	{
		if (flat)
		{
			return AssemblyType.SubframeJambFlat;
		}
		
		if (!isLeftSide)
		{
			return AssemblyType.SubframeJambLeft;
		}

		return AssemblyType.SubframeJambRight;
	}
	
	/// <summary>
	/// Mirrors FramingType: left gives SubframeRight and right gives SubframeLeft, and flat takes
	/// priority over the side.
	/// </summary>
	public static AssemblyType DoorType(bool isLeftSide, bool flat)
	{
		if (flat)
		{
			return AssemblyType.SubframeFlat;
		}

		if (!isLeftSide)
		{
			return AssemblyType.SubframeLeft;
		}

		return AssemblyType.SubframeRight;
	}

	/// <summary>
	/// Returns the preferred filler pocket depth for the given subframe jamb side.
	/// </summary>
	/// <param name="doorFrame">The door frame whose subframe is being filled out.</param>
	/// <param name="isLeftSide">True for the left subframe jamb, false for the right.</param>
	public static FillerPocketDepth PreferredDepth(DoorFrame doorFrame, bool isLeftSide)
	{
		return isLeftSide ? doorFrame.LeftJambPocketDepth : doorFrame.RightJambPocketDepth;
	}

	/// <summary>
	/// Returns the sidelite glass bite on the chosen side of the given <see cref="FramingSystemAssembly"/>. This
	/// value is specified as part of the framing system's definition, not as part of the door part's definition,
	/// so we need to pass the filler in when we resolve it.
	/// </summary>
	/// <param name="filler">The <see cref="AssemblyBase"/> instance to resolve the bite for.</param>
	/// <param name="isLeftSide">True if left sidelite, false if right sidelite.</param>
	public static double? SideliteGlassBite(AssemblyBase filler, bool isLeftSide)
	{
		// Only framing-system assemblies carry a daylight bite, so door-frame subframe assemblies
		// return null.
		if (filler is not FramingSystemAssembly framingSystemAssembly)
		{
			return null;
		}

		return isLeftSide ? framingSystemAssembly.DaylightLeft : framingSystemAssembly.DaylightRight;
	}
}
