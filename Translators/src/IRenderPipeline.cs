/// <summary>
/// Generic renderable whose GetBuffer returns a typed jw over TItem and TData.
/// </summary>
internal interface IRenderPipeline<TItem, TData> : IRenderable, pm, System.IDisposable where TItem : jd<TData>, IRenderPipeline<TItem, TData>, IIndexedSlots where TData : ni
{
	jw<TItem, TData> GetBuffer();
}
