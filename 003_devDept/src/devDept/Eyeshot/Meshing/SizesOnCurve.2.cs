using System;
using System.Diagnostics;

namespace devDept.Eyeshot.Meshing
{
    /// <summary>
    /// Begining and ending size of mesh edges on a curve.
    /// </summary>
    public class SizesOnCurve
    {

        /// <summary>
        /// Hidden from the debugger because the StartSize and EndSize properties expose the same
        /// values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double start;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double end;

        /// <summary>
        /// Instanciates a new SizesOnCurve object.
        /// </summary>
        /// <param name="size">Size at the beginning and at the end of the curve.</param>
        public SizesOnCurve(double size)
        {
            // Only negative values are rejected: zero is accepted, and NaN also passes because any
            // comparison with NaN is false.
            if (size < 0.0)
                throw new ArgumentOutOfRangeException(nameof(size), "Size must be greater than zero.");
            // A single size gives a uniform spacing, with both ends set to the same value.
            start = end = size;
        }

        /// <summary>
        /// Instanciates a new SizesOnCurve object.
        /// </summary>
        /// <param name="startSize">Size at the beginning of the curve.</param>
        /// <param name="endSize">Size at the end of the curve.</param>
        public SizesOnCurve(double startSize, double endSize)
        {
            // Each end is checked on its own, so the exception names the first offending argument.
            if (startSize < 0.0)
                throw new ArgumentOutOfRangeException(nameof(startSize), "Size must be greater than zero.");
            if (endSize < 0.0)
                throw new ArgumentOutOfRangeException(nameof(endSize), "Size must be greater than zero.");
            start = startSize;
            end = endSize;
        }

        /// <summary>
        /// Size at the beginning of the curve.
        /// </summary>
        public double StartSize
        {
            get { return start; }
        }

        /// <summary>
        /// Size at the end of the curve.
        /// </summary>
        public double EndSize
        {
            get { return end; }
        }

        /// <summary>
        /// Returns a new swapped copy.
        /// </summary>
        public SizesOnCurve Swap()
        {
            // The values were already checked on construction, so this never throws. The readonly
            // fields leave the original unchanged.
            return new SizesOnCurve(EndSize, StartSize);
        }

    }
}
