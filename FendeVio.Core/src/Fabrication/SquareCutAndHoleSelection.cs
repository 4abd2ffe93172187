/*
 * Sorts fabrication programs into bars a simple writer may take and skip records for what it
 * leaves out. A program with a non-square end is skipped whole. Any other program becomes an
 * accepted bar, even when some of its steps are reported as skipped. Drill steps always go to
 * Holes, while slots and pockets go in only when their flag is set. SquareCutAndHoleFileWriter
 * passes its WritesSlots and WritesPockets as those flags.
 */
using System;
using System.Collections.Generic;

namespace FendeVio.Core.Fabrication;

/// <summary>
/// The features the simple measured writers may claim, and the ones they leave out.
/// </summary>
public static class SquareCutAndHoleSelection
{
    public const string MiterReason = "Left out because an end is a miter or bevel. This file only includes straight cuts.";
    public const string SlotReason = "Slot was not written. This file only includes drilled holes.";
    public const string PocketReason = "Pocket was not written. This file only includes drilled holes.";

    public static Selection Select(
        IReadOnlyList<FabricationProgram> programs,
        bool includeSlots = false,
        bool includePockets = false)
    {
        var bars = new List<AcceptedBar>();
        var skipped = new List<FabricationExportSkip>();

        // A null list yields an empty selection instead of throwing. The writer then sees zero
        // bars and returns without writing.
        if (programs is null)
        {
            return new Selection { Bars = bars, Skipped = skipped };
        }

        foreach (var program in programs)
        {
            // One non-square end skips the whole program with a single entry, and none of its
            // steps are examined.
            if (program.Start.Kind != FabricationEndKind.Square ||
                program.End.Kind != FabricationEndKind.Square)
            {
                skipped.Add(Skip(program, MiterReason));
                continue;
            }

            var holes = new List<DrillStep>();
            var slots = new List<SlotStep>();
            var pockets = new List<PocketStep>();
            foreach (var step in program.Steps)
            {
                switch (step)
                {
                    // Index and saw steps are neither kept nor reported.
                    case IndexFaceStep:
                    case SawStep:
                        break;
                    case DrillStep drill:
                        holes.Add(drill);
                        break;
                    // Each guarded case must precede its bare case, which then catches only the
                    // left-out slots or pockets. Each left-out step adds its own entry, so three
                    // slots give three records with the same part number and label.
                    case SlotStep slot when includeSlots:
                        slots.Add(slot);
                        break;
                    case SlotStep:
                        skipped.Add(Skip(program, SlotReason));
                        break;
                    case PocketStep pocket when includePockets:
                        pockets.Add(pocket);
                        break;
                    case PocketStep:
                        skipped.Add(Skip(program, PocketReason));
                        break;
                    // Any other step type is reported by its type name, and the bar is still
                    // accepted.
                    default:
                        skipped.Add(Skip(program, step.GetType().Name + " was not written. This file only includes drilled holes."));
                        break;
                }
            }

            // A bar is added even when all its lists are empty.
            bars.Add(new AcceptedBar { Program = program, Holes = holes, Slots = slots, Pockets = pockets });
        }

        return new Selection { Bars = bars, Skipped = skipped };
    }

    private static FabricationExportSkip Skip(FabricationProgram program, string reason) => new()
    {
        PartNumber = program.PartNumber,
        Label = program.Label,
        Reason = reason,
    };

    public sealed class Selection
    {
        public required IReadOnlyList<AcceptedBar> Bars { get; init; }
        public required IReadOnlyList<FabricationExportSkip> Skipped { get; init; }
    }

    public sealed class AcceptedBar
    {
        public required FabricationProgram Program { get; init; }
        public required IReadOnlyList<DrillStep> Holes { get; init; }
        /// <summary>
        /// These default to empty, though Select always sets them.
        /// </summary>
        public IReadOnlyList<SlotStep> Slots { get; init; } = Array.Empty<SlotStep>();
        public IReadOnlyList<PocketStep> Pockets { get; init; } = Array.Empty<PocketStep>();
    }
}
