/*
 * Checks how HorizontalMetalogic merges and extends the horizontal edges where two panels meet.
 * Every test builds a fresh two-panel window with TwoPanels, which meets at x = 40. It then nudges
 * one edge (raked, on a jamb, moved, removed) and calls GenerateHorizontal or
 * MergePanelHorizontalEdge with a MergePanelsCommand naming source and target panel numbers. The
 * tests assert the returned flag and the messages left on the shared controller. After a merge,
 * the source panel's places, components, jambs and units should have moved onto the target; after
 * a refusal, both panels should be left as they were.
 */
using FendeVio.Core.Metadata;
using FendeVio.Core.Metadata.Generators;
using FendeVio.Models.Meta;
using FendeVio.Terminal.Commands;
using FendeVio.Terminal.Ui;

namespace FendeVio.Core.Tests.Metadata;

public class HorizontalMetalogicTests
{
    /// <summary>
    /// xUnit builds a new class instance for every test, so each test starts with a fresh metalogic
    /// and a controller whose SystemMessages list is empty.
    /// </summary>
    private readonly HorizontalMetalogic metalogic = new();
    private readonly AsyncTerminalController ctx = new();

    [Fact]
    public void MergePanelHorizontalEdge_merges_panels_with_level_sills()
    {
        var window = TwoPanels();
        var (from, to) = (window.MetaPanel[0], window.MetaPanel[1]);
        // This extra unit on the target makes three units in all, so the assertion below can show
        // how the merged list is ordered and which unit values are kept.
        to.MetaUnit.Add(new MetaUnit { Orientation = "Vertical", MetaOpening = new MetaUnitOpening { Number = 7 } });

        Assert.True(metalogic.MergePanelHorizontalEdge(ctx, Command("1", "2"), window, isMergeToHead: false));

        Assert.Empty(ctx.SystemMessages);
        // The fixture places CM-1 and CM-2 come back renamed EM-n, with the target's place first.
        Assert.Equal(["EM-2", "EM-1"], to.MetaPlace.Select(p => p.LocationCode));
        // Each place keeps only its W dimension; the FH dimension from the fixture is gone.
        Assert.All(to.MetaPlace, p => Assert.Equal(["W"], p.MetaDimension.Select(d => d.Tag)));
        Assert.Equal(["J2", "J1"], to.MetaJamb.Select(j => j.LocationCode));
        Assert.Empty(to.MetaJambH);
        // FM45 is the mullion type that panel 2's wall gives the Vertical orientation.
        Assert.Equal("FM45", to.FrameType);
        // One opening from each panel's sill ends up on the target sill.
        Assert.Equal(2, Edge(to, sill: true).MetaOpening.Count);
        Assert.Empty(to.MetaComponent);
        // Merging clears the group id on every horizontal of both panels.
        Assert.All(window.MetaPanel.SelectMany(p => p.MetaHorizontal), h => Assert.Empty(h.HorizontalGroupId));
        Assert.Empty(from.MetaPlace);
        Assert.Empty(from.MetaComponent);
        Assert.Empty(from.MetaJamb);
        Assert.Empty(from.MetaUnit);
        // The two fixture units come back with no orientation, no override and number 0, while the
        // unit added above keeps Vertical and 7.
        Assert.Equal([(null, null, 0), ("Vertical", null, 7), (null, null, 0)],
            to.MetaUnit.Select(u => (u.Orientation, u.MetaOpening.OverrideOpeningType, u.MetaOpening.Number)));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void GenerateHorizontal_with_one_edge_on_a_jamb_extends_that_edge_and_does_not_merge(bool fromOnJamb)
    {
        var window = TwoPanels();
        // The theory runs once with the source sill on the jamb and once with the target sill on
        // it.
        var (jambPanel, otherPanel) = fromOnJamb ? (window.MetaPanel[0], window.MetaPanel[1]) : (window.MetaPanel[1], window.MetaPanel[0]);
        var jambSill = Edge(jambPanel, sill: true);
        (jambSill.LocationType, jambSill.Y) = ("Jamb", 6);
        Edge(otherPanel, sill: true).MembranePart = "MB";

        Assert.True(metalogic.GenerateHorizontal(ctx, Command("1", "2"), window, isMergeToHead: false));

        // The jamb sill is moved to Y = 0 and takes the other sill's membrane part.
        Assert.Equal((0d, "MB"), (jambSill.Y, jambSill.MembranePart));
        // Each panel still has its single place, which shows that no merge took place.
        Assert.All(window.MetaPanel, p => Assert.Single(p.MetaPlace));
    }

    [Fact]
    public void GenerateHorizontal_merges_directly_when_both_edges_stand_on_jambs()
    {
        var window = TwoPanels();
        // With both sills on jambs, neither edge needs extending, so the call merges at once.
        window.MetaPanel.ForEach(p => Edge(p, sill: true).LocationType = "Jamb");

        Assert.True(metalogic.GenerateHorizontal(ctx, Command("1", "2"), window, isMergeToHead: false));

        Assert.Empty(window.MetaPanel[0].MetaPlace);
        Assert.Equal(["EM-2", "EM-1"], window.MetaPanel[1].MetaPlace.Select(p => p.LocationCode));
    }

    [Fact]
    public void MergePanelHorizontalEdge_with_a_raked_source_head_drops_the_target_groups_down_to_a_lower_horizontal_and_merges()
    {
        var window = TwoPanels();
        var (from, to) = (window.MetaPanel[0], window.MetaPanel[1]);
        // Only the source head is raked, and isMergeToHead is passed below, so the raked fallback
        // path is taken.
        Edge(from, sill: false).IsRaked = true;
        // The transom T2 at Y = 50 covers 40..80 on the target; it is the lower horizontal the
        // fallback should find.
        var transom = Horizontal("T2", 50, 40, 80);
        to.MetaHorizontal.Insert(0, transom);

        Assert.True(metalogic.MergePanelHorizontalEdge(ctx, Command("1", "2"), window, isMergeToHead: true));

        // The notice records fromY = 100 (the head height), which side is raked and matched=True.
        Assert.Equal((MessageTier.Notice, $"Merge P1-P2: raked sill fallback fromY={100d:F2} fromRaked=True toPanelRaked=False matched=True"),
            Assert.Single(ctx.SystemMessages));
        // The target's groups are dropped from the transom, so its group id comes back empty.
        Assert.Empty(transom.HorizontalGroupId);
        Assert.Empty(from.MetaDimension);
        Assert.Empty(from.MetaPlace);
    }

    [Fact]
    public void MergePanelHorizontalEdge_with_a_raked_source_head_and_nothing_below_on_the_target_refuses_for_want_of_a_sill()
    {
        var window = TwoPanels();
        Edge(window.MetaPanel[0], sill: false).IsRaked = true;
        // With the target sill removed, the target has nothing below its raked-source head.
        window.MetaPanel[1].MetaHorizontal.Remove(Edge(window.MetaPanel[1], sill: true));

        Assert.False(metalogic.MergePanelHorizontalEdge(ctx, Command("1", "2"), window, isMergeToHead: true));

        // The fallback reports matched=False, an error follows, and the source keeps its place.
        Assert.Equal([
            (MessageTier.Notice, $"Merge P1-P2: raked sill fallback fromY={100d:F2} fromRaked=True toPanelRaked=False matched=False"),
            (MessageTier.Error, "Merge P1-P2: to panel dimension not found"),
        ], ctx.SystemMessages);
        Assert.Single(window.MetaPanel[0].MetaPlace);
    }

    [Fact]
    public void MergePanelHorizontalEdge_refuses_a_missing_panel_a_raked_target_head_and_a_source_edge_the_target_does_not_meet()
    {
        var window = TwoPanels();
        Edge(window.MetaPanel[1], sill: false).IsRaked = true;
        // The source sill is moved to Y = 5, where the target has no edge.
        Edge(window.MetaPanel[0], sill: true).Y = 5;

        // Panel 9 is absent, so the message shows empty fromY and fromRaked values.
        Assert.False(metalogic.MergePanelHorizontalEdge(ctx, Command("1", "9"), window, isMergeToHead: false));
        // This refusal comes from the target head being raked while merging to the head.
        Assert.False(metalogic.MergePanelHorizontalEdge(ctx, Command("1", "2"), window, isMergeToHead: true));
        // This refusal comes from the bottom boundary, with the source sill still at Y = 5.
        Assert.False(metalogic.MergePanelHorizontalEdge(ctx, Command("1", "2"), window, isMergeToHead: false));

        Assert.Equal([
            (MessageTier.Error, "Merge P1-P9: INVALID top boundary fromY= isMergeToHead=False fromRaked="),
            (MessageTier.Error, $"Merge P1-P2: INVALID top boundary fromY={100d:F2} isMergeToHead=True fromRaked=True"),
            (MessageTier.Error, $"Merge P1-P2: INVALID bottom boundary fromY={5d:F2} fromRaked=False"),
        ], ctx.SystemMessages);
        // None of the three refused calls moved a place.
        Assert.All(window.MetaPanel, p => Assert.Single(p.MetaPlace));
    }

    [Fact]
    public void GenerateHorizontal_and_MergePanelHorizontal_refuse_a_missing_panel_or_edge()
    {
        var window = TwoPanels();

        // A missing source panel and a missing target panel each give a "Panel not found" error.
        Assert.False(metalogic.GenerateHorizontal(ctx, Command("9", "2"), window, isMergeToHead: false));
        Assert.False(metalogic.MergePanelHorizontal(ctx, "1", "9", window));
        // Removing the target sill and then clearing every source horizontal makes both later
        // calls return false, but together they add only one notice.
        window.MetaPanel[1].MetaHorizontal.Remove(Edge(window.MetaPanel[1], sill: true));
        Assert.False(metalogic.GenerateHorizontal(ctx, Command("1", "2"), window, isMergeToHead: false));
        window.MetaPanel[0].MetaHorizontal.Clear();
        Assert.False(metalogic.GenerateHorizontal(ctx, Command("1", "2"), window, isMergeToHead: false));

        Assert.Equal([
            (MessageTier.Error, "Merge P9-P2: Panel not found"),
            (MessageTier.Error, "Merge P1-P9: Panel not found"),
            (MessageTier.Notice, "No edge horizontal for merging"),
        ], ctx.SystemMessages);
    }

    [Fact]
    public void MergePanelHorizontalEdge_on_a_sill_with_an_FH_dimension_sets_one_new_group_across_both_panels_and_merges()
    {
        var window = TwoPanels();
        var (from, to) = (window.MetaPanel[0], window.MetaPanel[1]);
        // An FH dimension over 0..40 on the source gives the sill a range from which to build a
        // new group.
        from.MetaDimension.Add(new MetaDimension { Tag = "FH", Foot = 0, Position = 40 });
        // With no wall on the target, the asserted frame type is FM12 instead of FM45.
        to.MetaWall = null;

        Assert.True(metalogic.MergePanelHorizontalEdge(ctx, Command("1", "2"), window, isMergeToHead: false));

        var placed = Assert.Single(to.MetaPlace, p => p.MetaGroup != null);
        // The single new group H1 spans both panels, 0..80.
        Assert.Equal(("H1", 0d, 80d), (placed.LocationCode, placed.MetaGroup!.MetaDimension[0].Foot, placed.MetaGroup.MetaDimension[0].Position));
        Assert.Equal("FM12", to.FrameType);
        Assert.Empty(from.MetaPlace);
    }

    [Fact]
    public void GenerateHorizontal_joins_feet_less_than_half_apart_and_opens_a_new_range_beyond()
    {
        var window = TwoPanels();
        var (from, to) = (window.MetaPanel[0], window.MetaPanel[1]);
        // The raked horizontal R is expected to keep its group id; see the last assertion.
        var raked = Horizontal("R", 0, 200, 220);
        raked.IsRaked = true;
        // A starts 80.4 on the target, 0.4 past the 80 where the sills end, so it joins the first
        // range, which then reaches 100.
        to.MetaHorizontal.AddRange([Horizontal("A", 0, 80.4, 100), raked]);
        // B starts at 100.6, 0.6 past A's end at 100, so it opens a second range, H2 over
        // 100.6..120.
        from.MetaHorizontal.Add(Horizontal("B", 0, 100.6, 120));

        Assert.True(metalogic.GenerateHorizontal(ctx, Command("1", "2"), window, isMergeToHead: false));

        Assert.Equal([("H1", 0d, 100d), ("H2", 100.6, 120d)], to.MetaPlace.Where(p => p.MetaGroup != null)
            .Select(p => (p.LocationCode, p.MetaGroup!.MetaDimension[0].Foot, p.MetaGroup.MetaDimension[0].Position)));
        // The target's sill, head and A lose their group ids; only the raked R keeps its id.
        Assert.Equal(["", "", "", "R"], to.MetaHorizontal.Select(h => h.HorizontalGroupId));
    }

    [Fact]
    public void GenerateHorizontal_leaves_the_old_groups_when_there_is_no_common_vertical_or_no_width_to_place_on()
    {
        var noCommonVertical = TwoPanels();
        // Emptying the target's vertical units removes the unit-holding vertical the two panels
        // share.
        noCommonVertical.MetaPanel[1].MetaVertical.ForEach(v => v.MetaUnit.Clear());
        var noWidth = TwoPanels();
        // With no panel dimensions and no sill groups, there is no width on which to place a
        // group.
        noWidth.MetaPanel.ForEach(p => { p.MetaDimension.Clear(); Edge(p, sill: true).MetaGroup = null; });

        foreach (var window in new[] { noCommonVertical, noWidth })
        {
            Assert.False(metalogic.GenerateHorizontal(ctx, Command("1", "2"), window, isMergeToHead: false));
            // A refusal leaves the sill group ids S1 and S2 as they were.
            Assert.Equal(["S1", "S2"], window.MetaPanel.Select(p => Edge(p, sill: true).HorizontalGroupId));
            Assert.All(window.MetaPanel, p => Assert.Single(p.MetaPlace));
        }
    }

    private static MergePanelsCommand Command(string from, string to) => new() { FromPanel = from, ToPanel = to };

    /// <summary>
    /// Uses First, which throws when the panel has no sill or head, so every call needs one to be
    /// present.
    /// </summary>
    private static MetaHorizontal Edge(MetaPanel panel, bool sill) => panel.MetaHorizontal.First(h => sill ? h.IsSill : h.IsHead);

    /// <summary>A horizontal at height <paramref name="y"/> in group <paramref name="id"/>, which covers foot to position.</summary>
    private static MetaHorizontal Horizontal(string id, double y, double foot, double position) => new()
    {
        HorizontalGroupId = id,
        Y = y,
        MetaGroup = new MetaGroup { HorizontalGroupId = id, MetaDimension = [new MetaDimension { Foot = foot, Position = position }] },
    };

    /// <summary>
    /// Panel 1 spans 0 to 40 and panel 2 spans 40 to 80, each with a sill at 0 (group S1/S2, one
    /// opening) and a head at 100 (H1/H2) built of components, a place "CM-n" with an "FH" and a
    /// "W" dimension, a jamb Jn, a head jamb JHn and one fixed unit numbered n. They share the
    /// vertical group V1, which holds units; panel 2's wall sets FM45 for vertical units.
    /// </summary>
    private static MetaWindow TwoPanels()
    {
        // Panel n spans left..right with a sill at Y = 0 and a head at Y = 100. Its head vertical
        // is in group V(n-1) and its end vertical in V(n), so panel 1 (V0, V1) and panel 2 (V1,
        // V2) share V1.
        static MetaPanel Panel(int n, double left, double right)
        {
            var sill = Horizontal($"S{n}", 0, left, right);
            sill.IsSill = true;
            // The sill's single opening is inset by 1 on each side, so panel 1's opening runs
            // 1..39.
            sill.MetaOpening = [new MetaOpeningRef { MetaDimension = [new MetaDimension { Foot = left + 1, Position = right - 1 }] }];
            var head = Horizontal($"H{n}", 100, left, right);
            head.IsHead = true;

            return new MetaPanel
            {
                Number = n,
                MetaDimension = [new MetaDimension { Tag = "W", Foot = left, Position = right }],
                MetaHorizontal = [sill, head],
                MetaVertical =
                [
                    new MetaVertical { IsHead = true, VerticalGroupId = $"V{n - 1}", MetaUnit = [new MetaUnit()] },
                    new MetaVertical { IsEnd = true, VerticalGroupId = $"V{n}", MetaUnit = [new MetaUnit()] },
                ],
                MetaComponent = [new MetaComponent { HorizontalGroupId = $"S{n}" }, new MetaComponent { HorizontalGroupId = $"H{n}" }],
                MetaPlace = [new MetaPlace { LocationCode = $"CM-{n}", MetaDimension = [new MetaDimension { Tag = "FH" }, new MetaDimension { Tag = "W" }] }],
                MetaJamb = [new MetaJamb { LocationCode = $"J{n}" }],
                MetaJambH = [new MetaJamb { LocationCode = $"JH{n}" }],
                MetaUnit =
                [
                    new MetaUnit
                    {
                        // Each panel's own unit is a fixed Awning unit numbered n; these are the
                        // values the first test sees cleared after the merge.
                        Orientation = "Vertical",
                        MetaOpening = new MetaUnitOpening { Number = n, OverrideOpeningType = "Awning", Opening = new MetaOpeningInfo { IsFixed = true } },
                    },
                ],
            };
        }

        // The panels meet at x = 40 and together cover 0..80.
        var window = new MetaWindow { MetaPanel = [Panel(1, 0, 40), Panel(2, 40, 80)] };
        // Only panel 2 gets a wall. It maps the Horizontal orientation to FM10 and Vertical to
        // FM45.
        window.MetaPanel[1].MetaWall = new MetaWall
        {
            MetaMullionGroup =
            [
                new MetaMullionGroup { MullionType = "FM10", MetaUnitOrientation = new MetaUnitOrientation { Orientation = "Horizontal" } },
                new MetaMullionGroup { MullionType = "FM45", MetaUnitOrientation = new MetaUnitOrientation { Orientation = "Vertical" } },
            ],
        };
        return window;
    }
}
