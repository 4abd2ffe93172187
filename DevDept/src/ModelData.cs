internal sealed class ModelData : IPayloadStore
{
    private ModelState state;

    /// <summary>
    /// Public fields with no checks; the class enforces no link between the arrays and the counts.
    /// </summary>
    public ushort Revision;
    public double OffsetX, OffsetY, OffsetZ;
    public Point3 Origin;
    public uint Capacity;
    public EntryRecord[] Entries;
    public uint EntryCount;
    public double[] Samples;
    public uint Stride;
    public uint[] Indices;
    public uint Length;
    public Layer2[] Layers;

    /// <summary>
    /// Get and set pass straight through to state, with no validation.
    /// </summary>
    public ModelState Load
    {
        get { return state; }
        set { state = value; }
    }
}
