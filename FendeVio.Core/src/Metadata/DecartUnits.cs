using System.ComponentModel.DataAnnotations;

namespace FendeVio.Core.Metadata;

/// <summary>
/// Measurement units for decart dimensions (drilling auto-compute).
/// </summary>
public enum DecartUnits
{
    /// <summary>
    /// The Display names are the short unit labels shown to users.
    /// </summary>
    [Display(Name = "in")]
    Inch,
    [Display(Name = "mm")]
    Mm,
    [Display(Name = "ft")]
    Feet
}
