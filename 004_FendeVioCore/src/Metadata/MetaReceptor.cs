using FendeVio.Models.Assemblies;

namespace FendeVio.Core.Metadata;

/// <summary>The head or sill receptor of an elevation.</summary>
public class MetaReceptor
{
    public FramingSystemAssembly? Assembly { get; set; }
}
