using System;
using FendeVio.Core.Metadata;
using FendeVio.Models;

namespace FendeVio.Core.Processing;

/// <summary>
/// An expanded version of a <see cref="MiscPartListItem"/>, which is used for export.
/// <para>Adds the properties <see cref="Part"/>, <see cref="Source"/> and <see cref="PackagePrice"/>.</para>
/// </summary>
public class ExpandedMiscPartListItem : MiscPartListItem
{
	public ExpandedMiscPartListItem(Part part, Finish finish)
	{
		// Part is required, because UnitPrice calls into it. Finish is also required for an export
		// line.
		Part = part ?? throw new ArgumentNullException(nameof(part));
		Finish = finish ?? throw new ArgumentNullException(nameof(finish));
		PartId = part.Id;
		PartNumber = part.PartNumber;
	}

	public Part Part { get; set; }

	public MiscPartSource Source { get; set; }

	public decimal PackagePrice { get; set; }

	public string AlternatePartNumber { get; set; }

	/// <summary>
	/// Computed on every read from Part and the current PackagePrice, so it follows any later price
	/// change.
	/// </summary>
	public decimal UnitPrice => Part.GetUnitPrice(PackagePrice);

	public double StockQuantity { get; set; }
}
