/// <summary>
/// Mutable record of an index with its score and threshold, all set by the constructor.
/// </summary>
internal sealed class ScoredPoint
{
	public int Index;
	public double Score;
	public double Threshold;

	public ScoredPoint(int index, double score, double threshold)
	{
		Index = index;
		Score = score;
		Threshold = threshold;
	}
}
