/*
 * Imports into a model document, optionally at an index, and reports progress as double values.
 */
using System;

internal interface IProgressLoader
{
    void Import(IModelDocument document, IProgress<double> progress);
    void Import(IModelDocument document, int index, IProgress<double> progress);
}
