using FendeVio.Core.Processing;

namespace FendeVio.Models;

/// <summary>A part of the job's catalogue.</summary>
public class Part
{
    public string Id { get; set; } = string.Empty;

    public string PartNumber { get; set; } = string.Empty;

    /// <summary>The part number shown to the user.</summary>
    public string DisplayPartNumber { get; set; } = string.Empty;

    public PartHandling Handling { get; set; }

    /// <summary>Stock length of an optimized or measured part.</summary>
    public float Length { get; set; }

    /// <summary>True when a cut longer than the stock may be split anywhere.</summary>
    public bool AllowBreaksAnywhere { get; set; }

    /// <summary>How many units one package holds.</summary>
    public int PackageQuantity { get; set; } = 1;

    /// <summary>The price of one unit when a package costs <paramref name="packagePrice"/>.</summary>
    public decimal GetUnitPrice(decimal packagePrice)
        => PackageQuantity > 0 ? packagePrice / PackageQuantity : packagePrice;
}

public enum PartHandling
{
    /// <summary>Cut from stock lengths by the optimizer.</summary>
    Optimized,
    /// <summary>Ordered by length.</summary>
    Measured,
    /// <summary>Ordered by count.</summary>
    Counted
}

public class Finish
{
    public string Id { get; set; } = string.Empty;

    public string Name { get; set; } = string.Empty;
}

/// <summary>Stock on hand that the optimizer may use.</summary>
public class InventoryItem
{
    public string PartNumber { get; set; } = string.Empty;

    public double Length { get; set; }

    /// <summary>How many pieces of this length are on hand.</summary>
    public int Units { get; set; }
}

/// <summary>One stock length and the cuts the optimizer placed on it.</summary>
public class StockListItem
{
    public List<CutListItem> Pieces { get; set; } = [];
}
