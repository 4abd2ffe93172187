using FendeVio.Core.Util;
using FendeVio.Models.Meta;

namespace FendeVio.Core.Metadata.Generators;

/// <summary>
/// The window edits that panel merging rests on. A horizontal of a panel is an edge or a
/// transom; the member built along it belongs to a horizontal group (its id and
/// <see cref="MetaGroup"/>), held at a place and made of components.
/// </summary>
public partial class HorizontalMetalogic
{
    /// <summary>Names the place of each new horizontal group by its foot range, from 1: "H1", "H2", ...</summary>
    private readonly Func<int, string> placeCodeGenerator = n => $"H{n}";

    /// <summary>
    /// Removes a horizontal group from the window: its components and the places holding it go,
    /// and its horizontals stay as panel edges in no group. An empty id names no group.
    /// </summary>
    public void RemoveGroup(MetaWindow window, string horizontalGroupId)
    {
        if (string.IsNullOrEmpty(horizontalGroupId))
            return;

        foreach (var panel in window.MetaPanel)
        {
            panel.MetaComponent.RemoveAll(c => c.HorizontalGroupId == horizontalGroupId);
            panel.MetaPlace.RemoveAll(p => p.MetaGroup?.HorizontalGroupId == horizontalGroupId);

            foreach (var horizontal in panel.MetaHorizontal.Where(h => h.HorizontalGroupId == horizontalGroupId))
            {
                horizontal.HorizontalGroupId = string.Empty;
                horizontal.MetaGroup = null;
            }
        }
    }

    /// <summary>
    /// The panel's horizontals that are in a group and lie between the two heights (in either
    /// order), both ends included within <see cref="MathEx.Tolerance"/>. The list is taken at
    /// the call, so later removals do not change it.
    /// </summary>
    public List<MetaHorizontal> GetGroupInRange(MetaPanel panel, double fromY, double toY)
    {
        double low = Math.Min(fromY, toY), high = Math.Max(fromY, toY);

        return panel.MetaHorizontal
            .Where(h => !string.IsNullOrEmpty(h.HorizontalGroupId) &&
                        (h.Y > low && h.Y < high || MathEx.AreApproximatelySame(h.Y, low) || MathEx.AreApproximatelySame(h.Y, high)))
            .ToList();
    }

    /// <summary>The grouped horizontals between the two heights of each panel in turn.</summary>
    public List<MetaHorizontal> GetGroupInRange(IEnumerable<MetaPanel> panels, double fromY, double toY)
        => panels.SelectMany(p => GetGroupInRange(p, fromY, toY)).ToList();

    /// <summary>
    /// Moves the panel's edge that stands on a jamb (the head or sill with location type "Jamb"
    /// nearest <paramref name="y"/>) to height <paramref name="y"/>, with the given membrane. A
    /// panel without such an edge is left as it is.
    /// </summary>
    public void ExtendPanelEdge(MetaPanel panel, double y, string? membranePart)
    {
        var edge = panel.MetaHorizontal
            .Where(h => (h.IsHead || h.IsSill) && h.LocationType == "Jamb")
            .MinBy(h => Math.Abs(h.Y - y));

        if (edge is null)
            return;

        edge.Y = y;
        edge.MembranePart = membranePart;
    }

    /// <summary>The width both panels' dimensions cover together; (0, 0) when they have none.</summary>
    public (double FromX, double ToX) CalculateDimensionFootRange(MetaPanel from, MetaPanel to)
        => Span(from.MetaDimension.Concat(to.MetaDimension))?.Value ?? (0, 0);

    /// <summary>The width the group's dimensions cover; null for no group or no dimensions.</summary>
    public DimensionRange? DimensionByFootAndPosition(MetaGroup? metaGroup)
        => metaGroup is null ? null : Span(metaGroup.MetaDimension);

    /// <summary>
    /// Sets a new horizontal group over each foot range, each at a new place (named by
    /// <paramref name="placeCode"/>) in the panel that holds <paramref name="commonVertical"/>.
    /// Returns false and changes nothing when there is no common vertical, no panel holds it,
    /// or a range is empty.
    /// </summary>
    public bool UnboxPlaceAndGroup(MetaWindow window, Func<int, string> placeCode, MetaVertical? commonVertical,
        List<(double Start, double End)> range)
    {
        var panel = commonVertical is null ? null : window.MetaPanel.FirstOrDefault(p => p.MetaVertical.Contains(commonVertical));

        if (panel is null || range.Count == 0 || range.Any(r => r.End <= r.Start))
            return false;

        for (int i = 0; i < range.Count; i++)
        {
            var group = new MetaGroup
            {
                HorizontalGroupId = Guid.NewGuid().ToString("N"),
                MetaDimension = [new MetaDimension { Foot = range[i].Start, Position = range[i].End }],
            };
            panel.MetaPlace.Add(new MetaPlace { LocationCode = placeCode(i + 1), MetaGroup = group });
        }

        return true;
    }

    /// <summary>
    /// Merges one panel into another: the "from" panel's places and units move to the "to"
    /// panel, and the openings on its merged edge (the head when <paramref name="isMergeToHead"/>,
    /// else the sill) move onto the "to" panel's same edge; then <paramref name="merge"/> finishes
    /// the merge. Nothing happens when a panel is not in the window or both are one panel.
    /// </summary>
    public void InterpretPanelMerge(MetaWindow window, string fromPanelPosition, string toPanelPosition, Action merge,
        bool isMergeToHead)
    {
        var fromPanel = window.MetaPanel.FirstOrDefault(p => p.PanelPosition.ToString() == fromPanelPosition);
        var toPanel = window.MetaPanel.FirstOrDefault(p => p.PanelPosition.ToString() == toPanelPosition);

        if (fromPanel is null || toPanel is null || fromPanel == toPanel)
            return;

        toPanel.MetaPlace.AddRange(fromPanel.MetaPlace);
        fromPanel.MetaPlace = [];
        toPanel.MetaUnit.AddRange(fromPanel.MetaUnit);
        fromPanel.MetaUnit = [];

        var fromEdge = fromPanel.MetaHorizontal.FirstOrDefault(h => isMergeToHead ? h.IsHead : h.IsSill);
        var toEdge = toPanel.MetaHorizontal.FirstOrDefault(h => isMergeToHead ? h.IsHead : h.IsSill);

        if (fromEdge is not null && toEdge is not null)
        {
            toEdge.MetaOpening.AddRange(fromEdge.MetaOpening);
            fromEdge.MetaOpening = [];
        }

        merge();
    }

    private static DimensionRange? Span(IEnumerable<MetaDimension> dimensions)
    {
        var list = dimensions.ToList();
        return list.Count == 0 ? null : new DimensionRange((list.Min(d => d.Foot), list.Max(d => d.Position)));
    }
}
