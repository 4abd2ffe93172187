/// <summary>
/// Passes each unsigned value it receives unchanged to the wrapped ForwardTarget's HandleUnsigned.
/// </summary>
internal sealed class ForwardingAdapter : UnsignedHandlerBase
{
    public ForwardTarget Inner;

    public ForwardingAdapter(ForwardTarget target)
    {
        // Not null-checked here; a null target fails only when a value is forwarded.
        Inner = target;
    }

    public override void ForwardUnsigned(uint value)
    {
        Inner.HandleUnsigned(value);
    }
}
