/*
 * Extends FramingSystem with lazily resolved profile values for the left wall jamb, right wall
 * jamb and vertical. On first read, each getter fills its backing field from the matching assembly
 * with Order 0. If no such assembly exists, it uses the system's own Profile.
 */
using FendeVio.Models;
using FendeVio.Models.Assemblies;
using FendeVio.Models.Json;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Options;
using System;
using System.Linq;
using FendeVio.Core.Metadata;

namespace FendeVio.Core.Processing;
public class FramingSystemProcessingModel: FramingSystem
{
    private double _LeftWallJambProfile;
    public double LeftWallJambProfile
    {
        get
        {
            GetDefaultAssemblyProfile(ref _LeftWallJambProfile, AssemblyType.LeftWallJamb);
            return _LeftWallJambProfile;
        }
    }

    private double _RightWallJambProfile;
    public double RightWallJambProfile
    {
        get
        {
            GetDefaultAssemblyProfile(ref _RightWallJambProfile, AssemblyType.RightWallJamb);
            return _RightWallJambProfile;
        }
    }

    private double _VerticalProfile;
    public double VerticalProfile
    {
        get
        {
            GetDefaultAssemblyProfile(ref _VerticalProfile, AssemblyType.Vertical);
            return _VerticalProfile;
        }
    }

    private void GetDefaultAssemblyProfile(ref double currentValue, AssemblyType assemblyType)
    {
        // Zero serves as the "not yet resolved" marker, so a profile that resolves to 0 is looked
        // up again on every read.
        if (currentValue == 0)
        {
            // If several assemblies match, the first one in list order is used.
            var asm = Assemblies.FirstOrDefault(a => a.Type == assemblyType && a.Order == 0);
            if (asm != null)
                currentValue = asm.Profile;
            else
                currentValue = Profile;
        }
    }
}
