/// <summary>
/// Defines a collection with a settable count, index and scale whose entries are read by index as
/// an element, value, child collection, offset or group.
/// </summary>
internal interface IScaledCollection
{
    int GetCount();
    void SetCount(int count);
    int GetIndex();
    void SetIndex(int index);
    double GetScale();
    void SetScale(double scale);
    Element GetEntity(int index);
    int GetValue(int index);
    IScaledCollection GetChild(int index);
    int GetOffset(int index);
    IIndexedGroup GetGroup(int index);
}
