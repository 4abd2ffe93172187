/*
 * Exposes the name of an external reference.
 */
namespace devDept.Eyeshot
{
    internal interface IDataEx
    {
        string XRefName { get; }
    }
}
