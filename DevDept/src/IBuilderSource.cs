/// <summary>
/// Exposes the SequenceBuilder that an object supplies.
/// </summary>
internal interface IBuilderSource
{
    SequenceBuilder GetBuilder();
}
