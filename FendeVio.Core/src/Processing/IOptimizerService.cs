/*
 * Declares stock optimization: OptimizeAll turns a cut list and inventory stocks into a stock list
 * using job parts keyed by part number, and OptimizeForLabor does the same for a single part and
 * finish, taking a list of cut-length errors.
 */
using System.Collections.Generic;
using System.Threading;
using FendeVio.Models;

namespace FendeVio.Core.Processing;

/// <summary>Instance API consumed by <see cref="JobProcessingEngine"/>.</summary>
public interface IOptimizerService
{
    /// <summary>
    /// Blade thickness is settable state on the instance, not a parameter, so it stays set across
    /// calls.
    /// </summary>
    double SawBladeThickness { get; set; }

    List<StockListItem> OptimizeAll(
        IEnumerable<CutListItem> cutList,
        IEnumerable<StockListItem> allStocksInInventory,
        Dictionary<string, Part> jobPartsByPartNumber,
        JobDataCache jobDataCache,
        CancellationToken cancellationToken = default,
        bool recordAlerts = true);

    List<StockListItem> OptimizeForLabor(
        List<CutListItem> cutList,
        Part part,
        IEnumerable<StockListItem> stocksInInventory,
        List<CutLengthError> cutLengthErrors,
        JobDataCache jobDataCache,
        Finish finishToUse,
        CancellationToken cancellationToken = default);
}
