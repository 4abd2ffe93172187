/*
 * Merges two panels of a MetaWindow along their head or sill edge, either merging them directly or
 * first rebuilding the shared horizontal. MergePanelHorizontalEdge checks that the two edge
 * horizontals line up. It then calls MergePanelHorizontal directly, or, for raked or FH-tagged
 * cases, removes the overlapping horizontal groups and calls GenerateHorizontal.
 * GenerateHorizontal extends one panel's edge when the other side sits on a jamb; otherwise it
 * builds joined foot ranges, rebuilds places and groups, removes the old groups and then calls
 * MergePanelHorizontal. MergePanelHorizontal moves jambs into the target panel, empties the source
 * panel and resets fixed units. Failures return false, most with a message posted to the
 * controller when one is given.
 */
using FendeVio.Core.Util;
using FendeVio.Models.Meta;
using FendeVio.Terminal.Commands;
using FendeVio.Terminal.Ui;

namespace FendeVio.Core.Metadata.Generators;

public partial class HorizontalMetalogic
{
    public bool MergePanelHorizontalEdge(AsyncTerminalController? ctx, MergePanelsCommand command, MetaWindow window, bool isMergeToHead)
    {
        // Panels are matched by comparing the string form of PanelPosition with the command's
        // strings; a null MetaPanel list yields null panels.
        var fromPanel = window.MetaPanel?.FirstOrDefault(p => p.PanelPosition.ToString() == command.FromPanel);
        var toPanel = window.MetaPanel?.FirstOrDefault(p => p.PanelPosition.ToString() == command.ToPanel);

        // isMergeToHead selects the first head horizontal, otherwise the first sill horizontal, on
        // each side.
        var fromMetaHorizontal = fromPanel?.MetaHorizontal?.FirstOrDefault(
            h => isMergeToHead ? h.IsHead : h.IsSill
        );

        var toMetaHorizontal = toPanel?.MetaHorizontal?.FirstOrDefault(
            h => isMergeToHead ? h.IsHead : h.IsSill
        );

        // The target edge must exist and, when merging to head, must not be raked; the message
        // reports the target side's values.
        if (toMetaHorizontal == null || !IsValidHorizontal(toMetaHorizontal, isMergeToHead))
        {
            ctx?.PostSystemMessage(MessageTier.Error,
                $"Merge P{command.FromPanel}-P{command.ToPanel}: INVALID top boundary " +
                $"fromY={toMetaHorizontal?.Y:F2} isMergeToHead={isMergeToHead} fromRaked={toMetaHorizontal?.IsRaked}");
            return false;
        }

        // The source edge must exist and the target panel must hold some horizontal at about the
        // same Y, so that the two edges line up.
        if (fromMetaHorizontal == null ||
            toPanel?.MetaHorizontal?.Any(h => MathEx.AreApproximatelySame(h.Y, fromMetaHorizontal.Y)) != true)
        {
            ctx?.PostSystemMessage(MessageTier.Error,
                $"Merge P{command.FromPanel}-P{command.ToPanel}: INVALID bottom boundary " +
                $"fromY={fromMetaHorizontal?.Y:F2} fromRaked={fromMetaHorizontal?.IsRaked}");
            return false;
        }

        // For a raked source head, the first target horizontal below the source Y is used. If one
        // is found, its group and the target head's group are dropped, the source dimensions are
        // cleared and the panels merge directly; otherwise control falls through to the checks
        // below.
        if ((isMergeToHead && fromMetaHorizontal.IsRaked))
        {
            MetaHorizontal? toPanelBottomHorizontal = toPanel?.MetaHorizontal?.FirstOrDefault(
                h => h.Y < fromMetaHorizontal.Y) ?? null;

            bool toPanelSillIsRaked = toPanelBottomHorizontal?.IsRaked ?? false;

            ctx?.PostSystemMessage(MessageTier.Notice,
                $"Merge P{command.FromPanel}-P{command.ToPanel}: raked sill fallback " +
                $"fromY={fromMetaHorizontal.Y:F2} fromRaked={fromMetaHorizontal.IsRaked} " +
                $"toPanelRaked={toPanelSillIsRaked} matched={toPanelBottomHorizontal != null}");

            if (toPanelBottomHorizontal != null)
            {
                RemoveGroup(window, toMetaHorizontal.HorizontalGroupId);
                RemoveGroup(window, toPanelBottomHorizontal.HorizontalGroupId);

                fromPanel.MetaDimension = [];

                return MergePanelHorizontal(ctx, command.FromPanel, command.ToPanel, window);
            }
        }

        // A sill merge whose source edge is raked, or whose source panel has an FH dimension,
        // takes the regenerate path.
        if ((isMergeToHead && toMetaHorizontal.IsRaked) || (!isMergeToHead && (fromMetaHorizontal.IsRaked ||
                fromPanel.MetaDimension.Any(d => d.Tag == "FH"))))
        {
            // Ids of source-panel horizontals between the two edge Ys are listed first; Distinct
            // below removes each group once.
            var existingHorizontalGroupIds = GetGroupInRange(fromPanel, fromMetaHorizontal.Y, toMetaHorizontal.Y)
                .Select(h => h.HorizontalGroupId).ToList();

            RemoveGroup(window, toMetaHorizontal.HorizontalGroupId);

            foreach (var id in existingHorizontalGroupIds.Distinct())
                RemoveGroup(window, id);

            return GenerateHorizontal(ctx, command, window, isMergeToHead);
        }

        // Edges that need no rebuilding are merged as they stand.
        return MergePanelHorizontal(ctx, command.FromPanel, command.ToPanel, window);
    }

    public bool GenerateHorizontal(AsyncTerminalController? ctx, MergePanelsCommand command, MetaWindow workingWindow, bool isMergeToHead)
    {
        var fromPanel = workingWindow.MetaPanel?.FirstOrDefault(p => p.PanelPosition.ToString() == command.FromPanel);
        var toPanel = workingWindow.MetaPanel?.FirstOrDefault(p => p.PanelPosition.ToString() == command.ToPanel);

        if (fromPanel == null || toPanel == null)
        {
            ctx?.PostSystemMessage(MessageTier.Error, $"Merge P{command.FromPanel}-P{command.ToPanel}: Panel not found");
            return false;
        }

        var fromMetaHorizontal = fromPanel.MetaHorizontal.FirstOrDefault(h => isMergeToHead ? h.IsHead : h.IsSill);

        // A missing source edge returns false without posting a message.
        if (fromMetaHorizontal is null)
            return false;

        var toMetaHorizontal = toPanel.MetaHorizontal?
            .FirstOrDefault(h => isMergeToHead ? h.IsHead : h.IsSill);

        if (toMetaHorizontal is null)
        {
            ctx?.PostSystemMessage(MessageTier.Notice, $"No edge horizontal for merging");
            return false;
        }

        double fromHorizontalY = fromMetaHorizontal.Y;
        double toHorizontalY = toMetaHorizontal.Y;

        // When both edges lie on jambs there is no horizontal to rebuild, so the panels merge
        // directly.
        if (fromMetaHorizontal.LocationType == "Jamb" && toMetaHorizontal.LocationType == "Jamb")
        {
            return MergePanelHorizontal(ctx, command.FromPanel, command.ToPanel, workingWindow);
        }

        // One-sided jamb cases only stretch the other panel's edge and report success, without
        // merging panels or removing groups.
        if (fromMetaHorizontal.LocationType == "Jamb" && toMetaHorizontal.LocationType != "Jamb")
        {
            ExtendPanelEdge(fromPanel, toMetaHorizontal.Y, toMetaHorizontal.MembranePart);
            return true;
        }

        if (fromMetaHorizontal.LocationType != "Jamb" && toMetaHorizontal.LocationType == "Jamb")
        {
            ExtendPanelEdge(toPanel, fromHorizontalY, fromMetaHorizontal.MembranePart);
            return true;
        }

        (double fromX, double toX) = CalculateDimensionFootRange(fromPanel, toPanel);
        // The range starts as one interval and is widened or split by the loop below.
        var range = new List<(double Start, double End)> { (fromX, toX) };

        var commonVertical = GetCommonVerticalGroup(fromPanel, toPanel);

        var removeGroupIds = new List<string> { fromMetaHorizontal.HorizontalGroupId, toMetaHorizontal.HorizontalGroupId };

        // Only non-raked horizontals at either edge Y are taken, sorted by foot start; a missing
        // foot dimension counts as 0.
        foreach (var horizontalsInGroup in GetGroupInRange([fromPanel, toPanel], fromHorizontalY, toHorizontalY)
            .Where(h => !h.IsRaked && (MathEx.AreApproximatelySame(h.Y, fromHorizontalY) || MathEx.AreApproximatelySame(h.Y, toHorizontalY)))
            .Select(h => new { FootStart = DimensionByFootAndPosition(h.MetaGroup)?.Value.Start ?? 0.0,
                               FootEnd = DimensionByFootAndPosition(h.MetaGroup)?.Value.End ?? 0.0,
                               MetaHorizontal = h
            })
            .OrderBy(x => x.FootStart))
        {
            // Intervals within 0.5 are joined. For example, a last range of (0, 10) and a foot of
            // (10.3, 20) give 10 >= 9.8, so the range becomes (0, 20); a later foot of (21, 30)
            // fails 20 >= 20.5 and is added as a new interval.
            if (range.Last().End >= horizontalsInGroup.FootStart - 0.5)
            {
                range[^1] = (range[^1].Start, Math.Max(range[^1].End, horizontalsInGroup.FootEnd));
            }
            else
                range.Add((horizontalsInGroup.FootStart, horizontalsInGroup.FootEnd));

            // Every horizontal visited here is marked for removal, whether it was joined or
            // appended.
            removeGroupIds.Add(horizontalsInGroup.MetaHorizontal.HorizontalGroupId);
        }

        bool doWork() => UnboxPlaceAndGroup(workingWindow, placeCodeGenerator, commonVertical, range);

        // If rebuilding fails, no groups are removed and no merge is attempted.
        if (!doWork())
        {
            return false;
        }


        // Distinct keeps ids shared by several horizontals from being removed twice.
        foreach (string id in removeGroupIds.Distinct())
        {
            RemoveGroup(workingWindow, id);
        }

        return MergePanelHorizontal(ctx, command.FromPanel, command.ToPanel, workingWindow);
    }

    public bool MergePanelHorizontal(AsyncTerminalController? ctx, string fromPanelPosition, string toPanelPosition, MetaWindow window)
    {
        // Unlike the callers, this assumes MetaPanel is not null.
        var fromPanel = window.MetaPanel.FirstOrDefault(p => p.PanelPosition.ToString() == fromPanelPosition);
        var toPanel = window.MetaPanel.FirstOrDefault(p => p.PanelPosition.ToString() == toPanelPosition);

        if (fromPanel == null || toPanel == null)
        {
            ctx?.PostSystemMessage(MessageTier.Error, $"Merge P{fromPanelPosition}-P{toPanelPosition}: Panel not found");
            return false;
        }

        // Ids are gathered from both panels before the callback empties the source panel's
        // components, so the source's groups are still removed.
        var usedGroupId =
            fromPanel.MetaComponent.Select(c => c.HorizontalGroupId)
                .Concat(toPanel.MetaComponent.Select(c => c.HorizontalGroupId))
                .ToHashSet();

        // The target panel must have a sill; its openings feed the ordering of fixed units below.
        var toPanelBottomHorizontal = toPanel.MetaHorizontal?.FirstOrDefault(h => h.IsSill);

        if (toPanelBottomHorizontal == null)
        {
            ctx?.PostSystemMessage(MessageTier.Error, $"Merge P{fromPanelPosition}-P{toPanelPosition}: to panel dimension not found");
            return false;
        }

        InterpretPanelMerge(window, fromPanelPosition, toPanelPosition, () =>
        {
            foreach (var place in toPanel.MetaPlace)
            {
                // Target places lose their FH, RH and EW dimensions, and CM becomes EM in their
                // location codes.
                place.RemoveAllMetaDimension(place => place.Tag is "FH" or "RH" or "EW");
                place.LocationCode = LocationCodeLookup.Replace(place.LocationCode, "CM", "EM");
            }

            // The frame type comes from the first vertical mullion group on the target's wall,
            // with FM12 when there is no wall or no match.
            string swapMullionToVertical = toPanel.MetaWall?.MetaMullionGroup
                .FirstOrDefault(m => m.MetaUnitOrientation?.Orientation == "Vertical")?.MullionType ?? "FM12";

            toPanel.FrameType = swapMullionToVertical;
            toPanel.MetaJambH = [];
            // AddRange copies the source jambs into the target list, so replacing the source list
            // afterwards leaves them in the target.
            toPanel.MetaJamb.AddRange(fromPanel.MetaJamb);

            fromPanel.MetaPlace = [];
            fromPanel.MetaComponent = [];
            fromPanel.MetaJamb = [];

            foreach (string id in usedGroupId)
            {
                RemoveGroup(window, id);
            }
        }, isMergeToHead: false);

        // The merged panel is looked up again by the target position once InterpretPanelMerge has
        // run.
        var mergedPanel = window.MetaPanel.FirstOrDefault(p => p.PanelPosition == toPanel.PanelPosition);

        if (mergedPanel == null)
        {
            ctx?.PostSystemMessage(MessageTier.Error, $"Merge P{fromPanelPosition}-P{toPanelPosition}: Failed to merge panel");
            return false;
        }


        // Each fixed unit of the merged panel loses its orientation, override type and number.
        foreach (var unit in mergedPanel.MetaUnit.Where(u => u.MetaOpening.Opening.IsFixed)
            .OrderBy(m => toPanelBottomHorizontal.MetaOpening.Min(o => o.MetaDimension.FootDimensionValue())))
        {
            unit.Orientation = null;
            unit.MetaOpening.OverrideOpeningType = null;
            unit.MetaOpening.Number = 0;
        }

        return true;
    }

    /// <summary>
    /// Returns null when the panels share no vertical group that holds units; otherwise picks the
    /// end vertical when moving right, or the head vertical when moving left, and failing that the
    /// target panel's vertical facing it.
    /// </summary>
    private MetaVertical? GetCommonVerticalGroup(MetaPanel from, MetaPanel to)
    {
        // Null vertical lists are treated as empty.
        var fromMetaVertical = from.MetaVertical ?? [];
        var toMetaVertical = to.MetaVertical ?? [];

        // Only groups whose verticals hold units on both panels count as shared.
        var commonGroups = fromMetaVertical
            .Where(v => v.MetaUnit.Count > 0)
            .Select(v => v.VerticalGroupId).Distinct()
            .Intersect(
                toMetaVertical
                .Where(v => v.MetaUnit.Count > 0)
                .Select(v => v.VerticalGroupId).Distinct())
            .ToList();

        if (commonGroups.Count == 0)
            return null;

        // Equal positions count as moving left.
        bool isGoRight = to.PanelPosition > from.PanelPosition;

        // The shared groups only decide whether a vertical is returned; the returned vertical
        // itself is picked by its end or head flag.
        return isGoRight
            ? (fromMetaVertical.FirstOrDefault(v => v.IsEnd)
               ?? toMetaVertical.FirstOrDefault(v => v.IsHead))
            : (fromMetaVertical.FirstOrDefault(v => v.IsHead)
               ?? toMetaVertical.FirstOrDefault(v => v.IsEnd));
    }

    /// <summary>
    /// A raked horizontal is rejected only when merging to head; sill merges accept raked edges.
    /// </summary>
    private bool IsValidHorizontal(MetaHorizontal h, bool isMergeToHead)
    {
        return !h.IsRaked || !isMergeToHead;
    }
}
