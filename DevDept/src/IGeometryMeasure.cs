/// <summary>
/// Runs geometry queries on Layer values: an angle from three of them, a measure from four, and an
/// intersection of three that returns a Layer and writes two parameters back by ref, with an
/// optional tolerance.
/// </summary>
internal interface IGeometryMeasure
{
    double GetAngle(Layer first, Layer second, Layer third);
    double Measure(Layer first, Layer second, Layer third, Layer fourth);
    Layer Intersect(Layer first, Layer second, Layer third, ref double firstParam, ref double secondParam);
    Layer Intersect(Layer first, Layer second, Layer third, ref double firstParam, ref double secondParam, double tolerance);
}
