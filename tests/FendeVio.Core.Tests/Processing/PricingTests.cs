/*
 * Checks the pricing arithmetic: labor costs from minutes, rates and quantity, and unit prices for
 * expanded misc parts. The worked figures pin down how minutes are summed and converted to hours.
 * It also checks that the default profile for a processing model comes from its assemblies before
 * the system value.
 */
using FendeVio.Core.Processing;
using FendeVio.Models;

namespace FendeVio.Core.Tests.Processing;

public class PricingTests
{
    [Fact]
    public void Labor_costs_turn_minutes_and_quantity_into_hours_at_each_rate()
    {
        var summary = new ElevationLaborSummary
        {
            FabMinutes = 90, EntranceFabMinutes = 30, FabHourlyRate = 50,
            InstallMinutes = 45, EntranceInstallMinutes = 15, InstallHourlyRate = 40,
            GlazingMinutes = 30, GlazingHourlyRate = 60,
            MiscMinutes = 120, MiscHourlyRate = 10,
        };

        // Fabrication: (90 + 30) min = 2 h × 50 × 2 = 200. Installation: 60 min = 1 h × 40 = 40.
        // Glazing: 0.5 h × 60 × 3 = 90. Misc: 2 h × 10 = 20.
        Assert.Equal((200m, 40m, 90m, 20m), (summary.FabricationCost(2), summary.InstallationCost(1), summary.GlazingCost(3), summary.MiscCost(1)));
        // RateFor maps each enum value, in declaration order, to its hourly rate, and throws for a
        // value outside the enum.
        Assert.Equal([50m, 40m, 60m, 10m], Enum.GetValues<LaborCategory>().Select(summary.RateFor));
        Assert.Throws<ArgumentOutOfRangeException>(() => summary.RateFor((LaborCategory)9));
    }

    [Fact]
    public void An_expanded_misc_part_prices_one_unit_from_the_current_package_price()
    {
        var part = new Part { Id = "p-2", PartNumber = "B200", PackageQuantity = 4 };
        var item = new ExpandedMiscPartListItem(part, new Finish()) { PackagePrice = 10m };

        // UnitPrice is PackagePrice divided by PackageQuantity: 10 / 4 = 2.5. It is read live, so
        // raising the price to 20 gives 5.
        Assert.Equal(("p-2", "B200", 2.5m), (item.PartId, item.PartNumber, item.UnitPrice));
        item.PackagePrice = 20m;
        Assert.Equal(5m, item.UnitPrice);
        Assert.Throws<ArgumentNullException>(() => new ExpandedMiscPartListItem(part, null!));
    }
}

public class FramingSystemProcessingModelTests
{
    [Fact]
    public void Default_profiles_come_from_the_order_0_assembly_of_the_type_else_from_the_system()
    {
        var model = new FramingSystemProcessingModel
        {
            Profile = 4.5,
            Assemblies =
            {
                new() { Type = FendeVio.Models.Assemblies.AssemblyType.Vertical, Order = 1, Profile = 9 },
                new() { Type = FendeVio.Models.Assemblies.AssemblyType.Vertical, Order = 0, Profile = 6 },
            },
        };

        // The vertical profile comes from the Order 0 vertical assembly (6), not the Order 1 one
        // (9). Neither jamb has an assembly, so both fall back to the system's 4.5.
        Assert.Equal((6d, 4.5, 4.5), (model.VerticalProfile, model.LeftWallJambProfile, model.RightWallJambProfile));
    }
}
