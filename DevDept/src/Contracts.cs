/*
 * Declares the internal contracts used across the program: byte streams and cursors, codec and
 * decoder stages, document and model containers, geometry helpers, and small getters. Only
 * signatures appear, so behavior lives in implementers, and the visible links are inheritance and
 * return types. IFileArchive and IArchiveWriter gain Exists through IFileExistence, ILayerSet
 * gains Width, Height and Depth from ISizedItem, and IValueCursor joins ICursor with IDisposeHook.
 * IYieldSource hands out an ICursor, IHandleHolder an IPayloadStore, and IEntityFactory and
 * IBuilder turn an IModelDocument into an IDocument.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

internal interface IStreamReader
{
    void Reset();
    string Name();
    int ReadBlock(byte[] buffer, int count);
    int ReadAll(byte[] buffer);
}

/// <summary>
/// Extends IDisposable, so implementations can sit in a using block. Fetch returns its byte through
/// out and need not read the incoming value, while Store takes it by ref, so the caller must
/// initialize the variable first.
/// </summary>
internal interface IDataCursor : IDisposable
{
    int Position();
    void Fetch(int index, out byte value);
    void Store(int index, ref byte value);
    void Rewind();
    IDataCursor Clone();
}

internal interface IRecordSource
{
    int Count();
    byte[] Payload();
    long Offset();
}

/// <summary>
/// Initialize takes a direction flag and ConfigOptions in the same shape as IDecoder.Apply. Update
/// has a whole-array overload and an offset-and-count overload.
/// </summary>
internal interface ICodecStream
{
    string Label();
    void Initialize(bool forward, ConfigOptions options);
    int BlockSize();
    int Process(int length);
    int Estimate(int length);
    byte[] Update(byte[] input);
    byte[] Update(byte[] input, int offset, int count);
    int Merge(byte[] input, byte[] output, int offset);
    int Transform(byte[] input, int inputOffset, int count, byte[] output, int outputOffset);
    byte[] Finish();
    byte[] Pack(byte[] input);
    byte[] Window(byte[] input, int offset, int count);
    int Feed(byte[] output, int offset);
    int Combine(byte[] input, byte[] output, int offset);
    int CopyBlock(byte[] input, int inputOffset, int count, byte[] output, int outputOffset);
    void Flush();
}

internal interface IRandomTransform
{
    int Revision();
    int BlockSize();
    /// <summary>
    /// The random source comes in as an argument, so the caller chooses which RandomNumberGenerator
    /// each Transform call uses.
    /// </summary>
    int Transform(byte[] input, int inputOffset, int count, byte[] output, int outputOffset, RandomNumberGenerator random);
}

internal interface IDecoder
{
    string Description();
    void Apply(bool forward, ConfigOptions options);
    int BlockSize();
    bool IsReusable();
    int Decode(byte[] input, int inputOffset, byte[] output, int outputOffset);
    void Reset();
}

internal interface IHandleProvider
{
    Handle GetHandle();
}

internal interface IVectorSource
{
    devDept.Geometry.Vector3D GetNormal();
    devDept.Geometry.Vector3D GetTangent();
    devDept.Geometry.Vector3D GetBinormal();
    devDept.Geometry.Vector3D GetCenter();
}

/// <summary>
/// Loads and saves IModelDocument values, whereas IArchiveWriter has the same shape for IDocument.
/// </summary>
internal interface IFileArchive : IFileExistence
{
    IModelDocument Load(string path);
    void Save(IModelDocument document, string path);
    void Save(IModelDocument document, Stream stream);
}

internal interface ICursor
{
    bool IsReady();
    object Current();
    void Advance();
}

internal interface IResultProvider
{
    Result GetResult();
}

internal interface IGeometryBuilder
{
    void Initialize(int first, int second, int third);
    void Reset();
    zs CreatePoint(double x, double y);
    bcc Connect(zs point, atp target);
    atp Resolve(Node node);
}

internal interface ISectionBuilder
{
    IDocument Build(IList<Node> nodes, aww settings);
}

internal interface IEntityFactory
{
    IDocument Create(IModelDocument document);
    IDocument Create(IModelDocument document, abc options);
}

internal interface ICountable
{
    int Count();
}

/// <summary>
/// The where clause limits T0 to car or types derived from or implementing it. Items are removed
/// and renamed by string name rather than by reference.
/// </summary>
internal interface IItemCollection<T0> where T0 : car
{
    void Add(T0 item);
    void Clear();
    void Remove(string name);
    void Rename(string oldName, string newName);
    void Replace(string oldName, string newName);
    IList<T0> GetItems();
    buo GetOwner();
}

internal interface IYieldSource
{
    ICursor GetCursor();
}

internal interface IBuilder
{
    IDocument Build(IModelDocument document, Layer layer);
    IDocument Build(IModelDocument document, abc options, Layer layer);
}

internal interface IAsyncLoader
{
    void Load(IDocument document, IProgress<double> progress);
    void Load(IDocument document, int count, IProgress<double> progress);
}

internal interface ILayerSet : ISizedItem
{
    Node GetNode(int index);
    buw GetLayerOrNull(int index);
}

internal interface IArchiveWriter : IFileExistence
{
    IDocument Load(string path);
    void Save(IDocument document, string path);
    void Save(IDocument document, Stream stream);
}

internal interface IPayloadStore
{
    ModelState Load();
    void Store(ModelState state);
}

internal interface IListSink<T0> : bxd<T0>
{
    void Insert(T0 item);
    void Push(T0 item);
    void Clear();
    void AddRange(IEnumerable<T0> items);
}

internal interface ISizedItem
{
    int Width();
    int Height();
    int Depth();
}

/// <summary>
/// Both Project overloads take u and v by ref, so callers pass initialized variables whose values
/// the implementation may overwrite. The second overload adds an explicit tolerance.
/// </summary>
internal interface IPointMath
{
    double Area(Vertex2 first, Vertex2 second, Vertex2 third);
    double Volume(Vertex2 first, Vertex2 second, Vertex2 third, Vertex2 fourth);
    Vertex2 Project(Vertex2 point, Vertex2 start, Vertex2 end, ref double u, ref double v);
    Vertex2 Project(Vertex2 point, Vertex2 start, Vertex2 end, ref double u, ref double v, double tolerance);
}

internal interface IMeshSource
{
    Vertex2[] GetVertices();
    ICollection<alz> GetFaces();
    IEnumerable<ISizedItem> GetEdges();
}

internal interface IHandleHolder
{
    IPayloadStore GetSession();
}

internal interface IFileExistence
{
    bool Exists(string path);
}

internal interface IDocument
{
    ICollection<Node> GetNodes();
    IEnumerable<ajk> GetEntities();
    ICollection<ayq> GetLayers();
    ICollection<bry> GetBlocks();
    IList<Vertex2> GetPoints();
    asr GetHeader();
    void Clear();
    void SetLayerVisible(Layer layer, bool visible);
}

/// <summary>
/// Returns concrete List types where IDocument exposes ICollection, IEnumerable and IList, and adds
/// dirty and read-only flags with paired getters and setters.
/// </summary>
internal interface IModelDocument
{
    List<Node> GetNodes();
    List<ILayerSet> GetLayers();
    List<Vertex2> GetPoints();
    List<yh> GetFaces();
    bool GetIsDirty();
    void SetIsDirty(bool value);
    bool GetIsReadOnly();
    void SetIsReadOnly(bool value);
    void Insert(IEnumerable<Node> nodes, int index, bool first, bool second);
    void Insert(IEnumerable<Node> nodes, int index, Vertex2 point);
    asr GetHeader();
    void Add(Node node);
    void Add(ILayerSet layers, bool value);
    void Add(ILayerSet layers, int index);
    void Add(Entity2 entity, bool value);
    void Add(Entity2 entity, Vertex2 point);
}

/// <summary>
/// Current here hides ICursor.Current, which returns object, so an implementer must supply both,
/// usually one of them as an explicit interface member.
/// </summary>
internal interface IValueCursor<T0> : ICursor, IDisposeHook
{
    new T0 Current();
}

internal interface IDisposeHook
{
    void Release();
}

#pragma warning restore 1591
