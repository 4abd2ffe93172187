/*
 * Describes a mutable model store that holds lists of entities, blocks, layers and notes, locked
 * and enabled flags with setters, and display settings. Its Add overloads take single entities,
 * groups or components, and the bulk AddEntities takes an index and either two flags or a layer.
 */
using System.Collections.Generic;

internal interface IModelContainer
{
    List<Element> GetEntities();
    List<IIndexedGroup> GetBlocks();
    List<Layer> GetLayers();
    List<Note> GetNotes();
    bool IsLocked();
    void SetLocked(bool locked);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    void AddEntities(IEnumerable<Element> entities, int index, bool first, bool second);
    void AddEntities(IEnumerable<Element> entities, int index, Layer layer);
    DisplaySettings GetSettings();
    void Add(Element entity);
    void Add(IIndexedGroup group, bool flag);
    void Add(IIndexedGroup group, int index);
    void Add(Component component, bool flag);
    void Add(Component component, Layer layer);
}
