/*
 * Describes the read side of a loaded model: elements, meshes, blocks, materials, layers and
 * display settings, with Refresh and with SetOptions to apply load options.
 */
using System.Collections.Generic;

internal interface IModelDocument
{
    ICollection<Element> GetElements();
    IEnumerable<MeshElement> GetMeshes();
    ICollection<Block> GetBlocks();
    ICollection<Material> GetMaterials();
    IList<Layer> GetLayers();
    DisplaySettings GetDisplaySettings();
    void Refresh();
    void SetOptions(LoadOptions options, bool apply);
}
