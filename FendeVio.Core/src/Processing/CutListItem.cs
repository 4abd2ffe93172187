/*
 * Represents one entry of an elevation's cut list, which is a part with its quantity, length,
 * label and edit state. Newtonsoft JSON writes the identifying and edited fields. Links to the
 * model (part, assembly, meta objects, fabrication placement) are marked to be skipped, some by
 * Newtonsoft only and some also by System.Text.Json. An item is built either by Newtonsoft through
 * the marked constructor or from a CutListModification. CutListItemMapping.FromModification then
 * attaches Finish and Elevation. State drives the IsAddedByUser, IsModified and IsExcluded flags,
 * and fabrication records accumulate through AddFabrication.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using FendeVio.Core.Fabrication;
using FendeVio.Core.Metadata;
using FendeVio.Models;
using FendeVio.Models.Assemblies;
using Assembly = FendeVio.Models.Assemblies.Assembly;

namespace FendeVio.Core.Processing;

public class CutListItem
{
	public string Id { get; set; }

	public string PartNumber { get; set; }

	/// <summary>
	/// Only Newtonsoft skips Finish, so after a round trip it must be attached again, as
	/// FromModification does.
	/// </summary>
	[JsonIgnore]
	public Finish Finish { get; set; }

	public string ElevationId { get; set; }

	public int Quantity { get; set; }

	public double Length { get; set; }

	public string Label { get; set; }

	public string ShowLabel { get; set; }

	public int CutNumber { get; set; }

	public AssemblyType AssemblyType { get; set; }

	/// <summary>
	/// Newtonsoft writes State as the enum member name rather than its number.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	public CutListItemState State { get; set; }

	/// <summary>
	/// The default of 4 pairs with ShouldSerializePrecision, so Newtonsoft writes Precision only
	/// when it differs from 4.
	/// </summary>
	public int Precision { get; set; } = 4;

	[JsonIgnore]
	public Elevation Elevation { get; set; }

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public Part Part { get; set; }

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public AssemblyBase Assembly { get; set; }

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public AssemblyPart AssemblyPart { get; set; }

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public MetaVertical MetaVertical { get; set; }

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public MetaHorizontal MetaHorizontal { get; set; }

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public MetaReceptor MetaReceptor { get; set; }

	[JsonIgnore]
	public bool IsAddedByUser => State == CutListItemState.AddedByUser;

	[JsonIgnore]
	public bool IsModified => State == CutListItemState.Modified;

	[JsonIgnore]
	public bool IsExcluded => State == CutListItemState.Removed;

	/// <summary>
	/// Newtonsoft matches these parameters to JSON properties by name, then fills the remaining
	/// settable properties through their setters.
	/// </summary>
	[JsonConstructor]
	public CutListItem(string partNumber, string elevationId, string label)
	{
		PartNumber = partNumber;
		ElevationId = elevationId;
		Label = label;
	}

	/// <summary>
	/// Only the persisted fields of the modification are copied; CutNumber, Precision (left at 4)
	/// and every model link keep their defaults.
	/// </summary>
	public CutListItem(CutListModification mod)
	{
		Id = mod.Id;
		PartNumber = mod.PartNumber;
		ElevationId = mod.ElevationId;
		Quantity = mod.Quantity;
		Length = mod.Length;
		Label = mod.Label;
		ShowLabel = mod.ShowLabel;
		State = mod.State;
		AssemblyType = mod.AssemblyType;
	}

	/// <summary>
	/// MemberwiseClone copies fields one level deep, so the copy shares reference members such as
	/// the Fabrications list. AddFabrication on either item then appends to that one shared list.
	/// </summary>
	public CutListItem DeepCopy() => (CutListItem)MemberwiseClone();
	
	/// <summary>
	/// With ElevationId "E1", PartNumber "P100" and Label "A", Key is "E1:P100:A".
	/// </summary>
	public string Key => $"{ElevationId}:{PartNumber}:{Label}";

	[JsonIgnore]
	public string FabKey => $"{ElevationId}:{Label}:{AssemblyPart?.Id ?? PartNumber}";

	public bool IsRaked { get; set; }

	public double? RakeDropAdded { get; set; }

	[System.Text.Json.Serialization.JsonIgnore(Condition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull)]
	public string End1MiterAngleTextForTest => string.IsNullOrWhiteSpace(End1MiterAngleText) ? null : End1MiterAngleText;

	[JsonIgnore]
	public string End1MiterAngleText { get; set; }

	[System.Text.Json.Serialization.JsonIgnore(Condition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull)]
	public string End2MiterAngleTextForTest => string.IsNullOrWhiteSpace(End2MiterAngleText) ? null : End2MiterAngleText;

	[JsonIgnore]
	public string End2MiterAngleText { get; set; }

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public string FabricationGroupLabel { get; set; }

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public double? FabricationX { get; set; }

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public double? FabricationY { get; set; }

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public double? FillerRunX { get; set; }

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public double? FillerRunY { get; set; }

	/// <summary>
	/// True when the filler run of this item is mirrored.
	/// </summary>
	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public bool FillerRunMirrored { get; set; }

	/// <summary>
	/// The door jamb (<see cref="MetaVertical"/> with an attached <see cref="DoorFrameAssembly"/>)
	/// this cut list item fabricates as a subframe filler.
	/// </summary>
	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public MetaVertical FillerJamb { get; set; }

	public Point3D BoxMax { get; set; }
	public Point3D BoxMin { get; set; }

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public CutListFabricationOrientation? FabricationOrientation { get; set; }

	public string FabricationBlockName { get; set; }

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public List<FabricationData> Fabrications { get; set; }

	[JsonIgnore]
	public object Fragment { get; set; }

	[JsonIgnore]
	public bool HasFabricationData =>
		!string.IsNullOrWhiteSpace(this.FabricationGroupLabel)
		&& this.FabricationOrientation != null
		&& this.FabricationX != null
		&& this.FabricationY != null;

	public Transformation Transformation { get; set; }

	/// <summary>
	/// Add a fabrication data to the list.
	/// </summary>
	public void AddFabrication(FabricationData fabrication)
	{
		// The list is created on first use, so an item that never receives a fabrication keeps
		// Fabrications null.
		Fabrications ??= new List<FabricationData>();
		
		Fabrications.Add(fabrication);
	}

	/// <summary>
	/// Only serialize this for a non-default value
	/// </summary>
	public bool ShouldSerializePrecision()
	{
		// Newtonsoft finds this method by its ShouldSerialize name pattern. When Precision is left
		// out, reading the JSON back gives 4 from the initializer.
		return Precision != 4;
	}

	[JsonIgnore]
	public bool IsEntranceRelated { get; set; }
}

/// <summary>
/// Mapping utilities between CutListItem and CutListModification.
/// </summary>
public static class CutListItemMapping
{
	/// <summary>
	/// Create a CutListItem from a CutListModification, hydrating metadata from Finish and Elevation.
	/// </summary>
	public static CutListItem FromModification(CutListModification mod, Finish finish, Elevation elevation)
	{
		// The object initializer runs after the copying constructor, adding Finish and Elevation
		// to the fields copied from the modification.
		return new CutListItem(mod)
		{
			Finish = finish,
			Elevation = elevation
		};
	}
}
