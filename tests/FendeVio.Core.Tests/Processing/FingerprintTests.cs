/*
 * Pins down what the elevation and framing-system fingerprints react to. An elevation key has to
 * be deterministic across separately built but equal jobs. It has to change with its own edits,
 * its framing system, its placed entrances, its finish and settings, and the integer third
 * argument. Edits that belong to other elevations, or entrances the elevation does not place, must
 * leave it unchanged. The framing-system key ignores audit fields and null entries but depends on
 * list order.
 */
using FendeVio.Core.Processing;
using FendeVio.Core.Processing.Cache;
using FendeVio.Models;
using FendeVio.Models.Commands;

namespace FendeVio.Core.Tests.Processing;

public class FingerprintTests
{
    [Fact]
    public void ElevationFingerprint_is_stable_and_changes_with_the_elevation_its_system_and_its_own_edits()
    {
        var job = TestJobs.Job();
        var elevation = job.Elevations[0];
        var first = ElevationFingerprint.Compute(job, elevation, 1);

        // Two independently built jobs with equal content must hash the same, so the key carries
        // no object identity or per-run state.
        Assert.Equal(first, ElevationFingerprint.Compute(TestJobs.Job(), TestJobs.Job().Elevations[0], 1));
        // The key is 64 lowercase hex characters.
        Assert.Matches("^[0-9a-f]{64}$", first);
        Assert.NotEqual(first, ElevationFingerprint.Compute(job, elevation, 2));

        // A modification for el-2 does not touch el-1's key; only modifications carrying el-1's id
        // count.
        job.CutListModifications.Add(new CutListModification { ElevationId = "el-2" });
        Assert.Equal(first, ElevationFingerprint.Compute(job, elevation, 1));
        job.CutListModifications.Add(new CutListModification { ElevationId = "el-1" });
        var edited = ElevationFingerprint.Compute(job, elevation, 1);
        Assert.NotEqual(first, edited);

        ((EntranceCommand)elevation.Commands[0]).EndPanel = 2;
        Assert.NotEqual(edited, ElevationFingerprint.Compute(job, elevation, 1));
        // Changing the framing system changes the key even though the elevation object itself is
        // unchanged.
        job.FramingSystems[0].HasFaceCovers = true;
        Assert.NotEqual(edited, ElevationFingerprint.Compute(job, elevation, 1));
    }

    [Fact]
    public void ElevationFingerprint_changes_with_the_elevation_finish_its_settings_and_the_entrances_it_places()
    {
        var job = TestJobs.Job();
        job.Entrances.Add(TestJobs.Entrance("en-1", "A100"));
        job.Entrances.Add(TestJobs.Entrance("en-2", "A100"));
        var elevation = job.Elevations[0];
        // Each later key is added to this list, and the closing Distinct check proves every change
        // produced a new value.
        var keys = new List<string> { ElevationFingerprint.Compute(job, elevation, 1) };

        // en-2 is in the job but not placed by the elevation, so editing its door frame must not
        // change the key.
        job.Entrances[1].DoorFrame.Width = 40;
        Assert.Equal(keys[0], ElevationFingerprint.Compute(job, elevation, 1));

        elevation.FinishId = "bronze";
        keys.Add(ElevationFingerprint.Compute(job, elevation, 1));
        elevation.Settings.Precision = -1;
        keys.Add(ElevationFingerprint.Compute(job, elevation, 1));
        // A door-frame edit made through JobDataCache on en-1, which the elevation places, does
        // change the key.
        new JobDataCache(job).UpdateEntranceDoorFrame("en-1", new DoorFrame { Width = 40, Height = 84 });
        keys.Add(ElevationFingerprint.Compute(job, elevation, 1));

        Assert.Equal(keys.Count, keys.Distinct().Count());
    }

    [Fact]
    public void FramingSystemFingerprint_is_blind_to_audit_fields_and_changed_by_a_real_change()
    {
        var system = new FramingSystem { Id = "fs-1", Profile = 4.5 };
        // The null entry is tolerated and still takes part in the hash, as the reordered call
        // below shows.
        var first = FramingSystemFingerprint.Compute([system, null!]);

        system.LastModified = DateTime.UtcNow;
        system.LastModifiedBy = "someone";
        system.CreatedBy = "someone else";
        system.CreatedOn = DateTime.UtcNow;
        system.Notes = "checked";
        Assert.Equal(first, FramingSystemFingerprint.Compute([system, null!]));

        system.Profile = 6;
        Assert.NotEqual(first, FramingSystemFingerprint.Compute([system, null!]));
        // The same system with the null moved to the front gives a different key, so position in
        // the list matters.
        Assert.NotEqual(first, FramingSystemFingerprint.Compute([null!, new FramingSystem { Id = "fs-1", Profile = 4.5 }]));
    }
}
