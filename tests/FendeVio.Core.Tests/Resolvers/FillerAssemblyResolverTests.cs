/*
 * Tests for choosing the filler assembly beside a door jamb. The order tried is an alternate
 * command picked for the panel's column, then a door frame assembly, then a system filler whose
 * depth matches the jamb pocket; a mismatch flag is set when only a filler of the other depth
 * exists. The tests also check which side of an entrance a vertical lies on, and that TryResolve
 * answers only for verticals that carry a door frame assembly. The shared fixtures Shallow, Deep
 * and Alternate are static and compared by reference with Assert.Same, so no test may change them.
 */
using FendeVio.Core.Metadata;
using FendeVio.Core.Processing;
using FendeVio.Core.Resolvers;
using FendeVio.Models;
using FendeVio.Models.Assemblies;
using FendeVio.Models.Commands;

namespace FendeVio.Core.Tests.Resolvers;

public class FillerAssemblyResolverTests
{
    private static readonly FillerAssembly Shallow = new() { Id = "shallow", Type = AssemblyType.SubframeJambRight, Order = 0 };
    /// <summary>
    /// Deep is the only fixture marked IsDeep and the only one with a DaylightLeft, 0.5, which the
    /// glass bite assertion reads back for the left side.
    /// </summary>
    private static readonly FillerAssembly Deep = new() { Id = "deep", Type = AssemblyType.SubframeJambRight, Order = 1, IsDeep = true, DaylightLeft = 0.5 };
    private static readonly FramingSystemAssembly Alternate = new() { Id = "alt", Type = AssemblyType.SubframeJambRight };

    private static FramingSystem System(params FramingSystemAssembly[] assemblies) => new() { Assemblies = [.. assemblies] };

    /// <summary>
    /// Fixes the arguments no test varies: false, column 2, left side and not flat. Because the
    /// column is 2, only a pick with MetaColumnNumber 2 can apply. The null-forgiving system lets a
    /// test pass null.
    /// </summary>
    private static AssemblyBase? Resolve(DoorFrame frame, FramingSystem? system, out bool mismatch, params UpdateAssemblyCommand[] alternates)
        => FillerAssemblyResolver.Resolve(frame, system!, alternates, false, 2, isLeftSide: true, flat: false, out mismatch);

    [Fact]
    public void An_alternate_picked_for_the_panel_wins_over_the_door_frame_and_the_system()
    {
        var frame = new DoorFrame { Assemblies = { new DoorFrameAssembly { Type = AssemblyType.SubframeRight } } };
        var picks = new[]
        {
            new UpdateAssemblyCommand { Type = AssemblyType.SubframeJambRight, MetaColumnNumber = 3, AssemblyId = "deep" },
            new UpdateAssemblyCommand { Type = AssemblyType.SubframeJambRight, MetaColumnNumber = 2, AssemblyId = "alt" },
        };

        // The column 2 pick "alt" is expected to win over the frame's SubframeRight assembly. When
        // "alt" is not in the system, the frame assembly is expected and the system's Shallow is
        // not used, so an unfound pick falls back to the frame rather than the system.
        Assert.Same(Alternate, Resolve(frame, System(Shallow, Alternate), out _, picks));
        Assert.Same(frame.Assemblies[0], Resolve(frame, System(Shallow), out _, picks));
    }

    [Fact]
    public void Without_a_door_frame_filler_the_system_filler_of_the_preferred_depth_is_used()
    {
        var deepJamb = new DoorFrame { LeftJambPocketDepth = FillerPocketDepth.Deep };

        Assert.Same(Deep, Resolve(deepJamb, System(Shallow, Deep), out var mismatch));
        Assert.False(mismatch);
        // With a default door frame, Shallow is expected even though Deep is listed first, so list
        // order does not decide the depth.
        Assert.Same(Shallow, Resolve(new DoorFrame(), System(Deep, Shallow), out _));
        Assert.Equal(0.5, FillerAssemblyResolver.SideliteGlassBite(Deep, isLeftSide: true));
        // A door frame assembly gives no daylight value, so its bite is expected to be null.
        Assert.Null(FillerAssemblyResolver.SideliteGlassBite(new DoorFrameAssembly(), isLeftSide: true));
    }

    [Fact]
    public void A_system_filler_of_the_other_depth_only_is_a_mismatch_and_no_system_gives_nothing()
    {
        // Deep has the unwanted depth and Alternate is a plain FramingSystemAssembly, so no filler
        // comes back and the result counts as a mismatch.
        Assert.Null(Resolve(new DoorFrame(), System(Deep, Alternate), out var mismatch));
        Assert.True(mismatch);
        // No system and an empty system both give null without a mismatch, so the flag means a
        // filler existed but only at the other depth.
        Assert.Null(Resolve(new DoorFrame(), null, out mismatch));
        Assert.False(mismatch);
        Assert.Null(Resolve(new DoorFrame(), System(), out mismatch));
        Assert.False(mismatch);
    }

    [Fact]
    public void A_door_jamb_is_left_of_the_entrance_before_its_start_panel_and_right_at_its_end_panel()
    {
        var entrance = new MetaEntrance { Command = new EntranceCommand { StartPanel = 2, EndPanel = 3 } };
        var subframeRight = new MetaVertical { VerticalNumber = 7 };
        entrance.SubframeJambRight = subframeRight;

        // The entrance spans panels 2 to 3. Vertical 1 lies before the start panel and is left;
        // vertical 3 sits at the end panel and is right. The entrance's own SubframeJambRight
        // counts as right by reference despite its number 7, and vertical 2 is neither side, so it
        // fails.
        Assert.True(DoorJambSideliteFiller.TryGetSide(new MetaVertical { VerticalNumber = 1 }, entrance, out var left) && left);
        Assert.True(DoorJambSideliteFiller.TryGetSide(new MetaVertical { VerticalNumber = 3 }, entrance, out left) && !left);
        Assert.True(DoorJambSideliteFiller.TryGetSide(subframeRight, entrance, out left) && !left);
        Assert.False(DoorJambSideliteFiller.TryGetSide(new MetaVertical { VerticalNumber = 2 }, entrance, out _));
    }

    [Fact]
    public void TryResolve_finds_the_sidelite_filler_of_a_door_jamb_only()
    {
        var entrance = new MetaEntrance { Command = new EntranceCommand { StartPanel = 2, EndPanel = 2 }, PanelNumber = 2 };
        var jamb = new MetaVertical { VerticalNumber = 1, Assembly = new DoorFrameAssembly(), Entrance = entrance };

        // Vertical 1 lies before start panel 2, so it is on the left, and System(Shallow) supplies
        // the filler for the default shallow pocket.
        Assert.True(DoorJambSideliteFiller.TryResolve(jamb, System(Shallow), [], false, out var filler, out var isLeft));
        Assert.Same(Shallow, filler);
        Assert.True(isLeft);
        // The same vertical without a door frame assembly is refused, so the assembly, not the
        // number, gates the lookup.
        Assert.False(DoorJambSideliteFiller.TryResolve(new MetaVertical { VerticalNumber = 1, Entrance = entrance }, System(Shallow), [], false, out _, out _));
    }
}
