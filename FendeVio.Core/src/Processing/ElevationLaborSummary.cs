using System;
using FendeVio.Models;
using Assembly = FendeVio.Models.Assemblies.Assembly;

namespace FendeVio.Core.Processing;

/// <summary>
/// Elevation-level labor roll-up — aggregated minutes per category plus the hourly rates resolved for
/// the elevation.
/// </summary>
public class ElevationLaborSummary
{
    /// <summary>Total install minutes for the elevation (before quantity multiplication).</summary>
    public double InstallMinutes { get; set; } 

    /// <summary>Total fabrication minutes for the elevation.</summary>
    public double FabMinutes { get; set; }

    /// <summary>Total misc minutes for the elevation.</summary>
    public double MiscMinutes { get; set; }

    /// <summary>Total glazing minutes for the elevation.</summary>
    public double GlazingMinutes { get; set; }

    /// <summary>
    /// Install minutes attributable to entrance assemblies.
    /// </summary>
    public double EntranceInstallMinutes { get; set; }

    /// <summary>
    /// Fabrication minutes attributable to entrance assemblies.
    /// </summary>
    public double EntranceFabMinutes { get; set; }

    /// <summary>
    /// The labor rate category applied to the elevation, or null when none was applied.
    /// </summary>
    public LaborRateCategory? AppliedLaborRateCategory { get; set; }

    /// <summary>
    /// True once the elevation's hourly rates have been resolved.
    /// </summary>
    public bool HourlyRatesResolved { get; set; }

    /// <summary>
    /// Resolved fabrication hourly rate.
    /// </summary>
    public decimal FabHourlyRate { get; set; }

    /// <summary>
    /// Resolved install hourly rate.
    /// </summary>
    public decimal InstallHourlyRate { get; set; }

    /// <summary>
    /// Resolved glazing hourly rate.
    /// </summary>
    public decimal GlazingHourlyRate { get; set; }
    
	/// <summary>
	/// Resolved misc hourly rate.
	/// </summary>
	public decimal MiscHourlyRate { get; set; }

    /// <summary>The resolved hourly rate for the given category.</summary>
    public decimal RateFor(LaborCategory category) => category switch
    {
        LaborCategory.Fabrication => FabHourlyRate,
        LaborCategory.Installation => InstallHourlyRate,
        LaborCategory.Glazing => GlazingHourlyRate,
        LaborCategory.Miscellaneous => MiscHourlyRate,
        _ => throw new ArgumentOutOfRangeException(nameof(category), category, "Unknown labor category")
    };

    /// <summary>
    /// Convenience: fabrication-line cost for a quantity, factoring entrance fab minutes inline.
    /// </summary>
    public decimal FabricationCost(int quantity)
    {
        // Minutes are converted to hours and then multiplied by the rate. Example: 90 + 30 minutes
        // with quantity 2 is 240 minutes, or 4 hours; at a rate of 50 this costs 200. The
        // double-to-decimal cast throws on NaN or values out of range.
        return ((decimal) (FabMinutes + EntranceFabMinutes) * quantity / 60m) * FabHourlyRate;
    }

    /// <summary>
    /// Convenience: install-line cost for a quantity, factoring entrance install minutes inline.
    /// </summary>
    public decimal InstallationCost(int quantity)
    {
        // Same formula as fabrication. Example: 45 + 15 minutes with quantity 1 is 1 hour, times
        // InstallHourlyRate.
        return ((decimal) (InstallMinutes + EntranceInstallMinutes) * quantity / 60m) * InstallHourlyRate;
    }

    /// <summary>Convenience: glazing-line cost for a quantity.</summary>
    public decimal GlazingCost(int quantity) => ((decimal) GlazingMinutes * quantity / 60m) * GlazingHourlyRate;

    /// <summary>Convenience: misc-line cost for a quantity.</summary>
    public decimal MiscCost(int quantity) => ((decimal) MiscMinutes * quantity / 60m) * MiscHourlyRate;
}
