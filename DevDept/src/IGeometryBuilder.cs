/// <summary>
/// Builds geometry: it sets dimensions, creates points, connects vertices into patches and locates
/// an element's connection, and it has a separate Complete step.
/// </summary>
internal interface IGeometryBuilder
{
    void SetDimensions(int x, int y, int z);
    void Complete();
    Vertex CreatePoint(double x, double y);
    Patch Connect(Vertex vertex, Connection connection);
    Connection Locate(Element element);
}
