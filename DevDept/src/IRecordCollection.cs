/*
 * Keeps records by name under an owner: it adds and clears them, removes, renames or moves them by
 * name, and lists the items.
 */
using System.Collections.Generic;

internal interface IRecordCollection<T> where T : IRecordInfo
{
    void Add(T item);
    void Clear();
    void Remove(string name);
    void Rename(string oldName, string newName);
    void Move(string name, string target);
    IList<T> GetItems();
    Owner GetOwner();
}
