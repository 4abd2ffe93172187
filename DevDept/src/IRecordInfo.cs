/*
 * Describes a record by its timestamp, owner, title and description.
 */
using System;

internal interface IRecordInfo
{
    DateTime GetTimestamp();
    Owner GetOwner();
    string GetTitle();
    string GetDescription();
}
