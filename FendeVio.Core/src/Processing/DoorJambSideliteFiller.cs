using System.Collections.Generic;
using FendeVio.Core.Metadata;
using FendeVio.Core.Resolvers;
using FendeVio.Models;
using FendeVio.Models.Assemblies;
using FendeVio.Models.Commands;

namespace FendeVio.Core.Processing;

/// <summary>
/// Determines whether a door jamb has a sidelite filler to its left or right and resolves that filler's assembly.
/// Thin wrapper over <see cref="FillerAssemblyResolver"/>.
/// </summary>
public static class DoorJambSideliteFiller
{
	/// <summary>
	/// Resolve the sidelite filler assembly (if any) attached to the given door jamb.
	/// Returns false and outs null when the jamb doesn't have a sidelite filler on either side.
	/// </summary>
	/// <param name="doorJamb">The jamb to resolve a filler for.</param>
	/// <param name="framingSystem">The framing system used to look for fallback filler assemblies.</param>
	/// <param name="alternates">
	/// Enumeration of individual filler assemblies chosen by an administrator. Only used to resolve fillers whose framing assembly is specified for the jamb's entrance.
	/// </param>
	/// <param name="isPunchOpening">
	/// True if this door's frame is a punch opening (for which we don't have a framing system, so "alternates" must be provided for specific panels).
	/// </param>
	/// <param name="filler">Resolved filler assembly, or null.</param>
	/// <param name="isLeftSide">True if the filler is to the jamb's left; false if to the right.</param>
	/// <returns>True if a filler was resolved; false otherwise.</returns>
	public static bool TryResolve(MetaVertical doorJamb,
		FramingSystem framingSystem,
		IEnumerable<UpdateAssemblyCommand> alternates,
		bool isPunchOpening,
		out AssemblyBase filler,
		out bool isLeftSide)
	{
		filler = null;
		isLeftSide = false;

		if (doorJamb.Assembly is not DoorFrameAssembly)
			return false;

		var entrance = doorJamb.Entrance;

		if (entrance is null || !TryGetSide(doorJamb, entrance, out isLeftSide))
			return false;

		// Only sidelite (non-flat) fillers are looked up here. The depth-mismatch flag is
		// discarded, so a mismatch looks the same to callers as having no filler.
		filler = FillerAssemblyResolver.Resolve(entrance.DoorFrame,
			framingSystem,
			alternates,
			isPunchOpening,
			entrance.PanelNumber,
			isLeftSide,
			flat: false,
			out _);

		// A jamb can be on one side of an entrance and still have no filler. In that case this
		// returns false while isLeftSide keeps the side found.
		return filler is not null;
	}

	/// <summary>
	/// Figures out which side of the entrance the given door jamb is on: left ( = true) or right (= false).
	/// </summary>
	/// <remarks>
	/// If the jamb's number is one less than the entrance's starting panel (or it is the entrance's left subframe jamb),
	/// then it's on the entrance's left, and if its number is the entrance's ending panel (or it is the entrance's
	/// right subframe jamb), then it's on the entrance's right.
	/// </remarks>
	public static bool TryGetSide(MetaVertical doorJamb, MetaEntrance entrance, out bool isLeftSide)
	{
		// Left is checked first. A jamb that matches both the left and the right rule is reported
		// as left.
		if (doorJamb.VerticalNumber == entrance.Command.StartPanel - 1 || doorJamb == entrance.SubframeJambLeft)
		{
			isLeftSide = true;

			return true;
		}

		if (doorJamb.VerticalNumber == entrance.Command.EndPanel || doorJamb == entrance.SubframeJambRight)
		{
			isLeftSide = false;

			return true;
		}

		// Jamb isn't immediately left or right of the entrance.
		isLeftSide = false;

		return false;
	}
}
