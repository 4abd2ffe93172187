internal sealed partial class BindingTable
{
    private delegate void Metadata(BindingTable table, CallbackContext context);

    /// <summary>
    /// Takes a target object and an argument array and returns an untyped result, which is the
    /// shape of a late-bound method call.
    /// </summary>
    private delegate object InvokeHandler(object target, object[] arguments);

    private struct FlagHolder
    {
        public bool IsEnabled;
    }
}
