/// <summary>
/// Contract exposing a single GetSource call that returns a jy.
/// </summary>
internal interface IProvider
{
	jy GetSource();
}
