/*
 * Serialises an elevation's metadata to JSON with the shared settings, reads it back, and checks
 * that generating from the copy gives the same cuts and the same miscellaneous parts as generating
 * from the original.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using FendeVio.Core.Metadata;
using FendeVio.Models.Json;
using Newtonsoft.Json;
using static FendeVio.Core.Tests.SmallElevation;

namespace FendeVio.Core.Tests.Metadata;

public class ElevationMetadataJsonTests
{
    [Fact]
    public void Metadata_read_back_from_json_gives_the_same_part_lists()
    {
        var elevation = Build();
        elevation.AddDoorLeaves();
        elevation.Metadata.ElevationRegion = Rectangle(0, 0, 86, 96);
        // The region and an extra fragment with a LinearPath from y 96 to 100 add geometry that
        // has to survive the round trip.
        elevation.Metadata.Verticals[0].BackMemberFragments.Add(new MetaVerticalFragment { Path = new LinearPath([new Point3D(0, 96, 0), new Point3D(0, 100, 0)]) });

        var json = JsonConvert.SerializeObject(elevation.Metadata, JsonSettings.CreateJsonSettings());
        var copy = JsonConvert.DeserializeObject<ElevationMetadata>(json, JsonSettings.CreateJsonSettings())!;

        var (cuts, misc) = elevation.Generate();
        var (copyCuts, copyMisc) = elevation.Generate(copy);
        // Cuts are compared in order by key, length, quantity and assembly type.
        Assert.Equal(cuts.Select(c => (c.Key, c.Length, c.Quantity, c.AssemblyType)), copyCuts.Select(c => (c.Key, c.Length, c.Quantity, c.AssemblyType)));
        Assert.Equal(misc.Select(p => (p.PartNumber, p.Length, p.Quantity)), copyMisc.Select(p => (p.PartNumber, p.Length, p.Quantity)));
        // The copy still yields the cut labelled "v0#2".
        Assert.Contains(copyCuts, c => c.Label == "v0#2");
    }
}
