using System;
using System.Diagnostics;
using System.Collections.Concurrent;

namespace devDept.Eyeshot.Meshing
{
    /// <summary>
    /// Begining and ending size of mesh edges on a curve.
    /// Immutable, because both sizes are readonly and set only in the constructors, so an instance
    /// can be shared freely.
    /// </summary>
    public class SizesOnCurve
    {
        /// <summary>
        /// Hidden from the debugger because the StartSize and EndSize properties expose the same
        /// values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _startSize;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _endSize;

        /// <summary>
        /// Instanciates a new SizesOnCurve object.
        /// </summary>
        /// <param name="size">Size at the beginning and at the end of the curve.</param>
        public SizesOnCurve(double size)
        {
            // Only negative values are rejected: zero is accepted, and NaN also passes because any
            // comparison with NaN is false.
            if (size < 0.0) throw new ArgumentOutOfRangeException("size", "Must not be negative.");
            // A single size gives a uniform spacing, with both ends set to the same value.
            this._startSize = this._endSize = size;
        }

        /// <summary>
        /// Instanciates a new SizesOnCurve object.
        /// </summary>
        /// <param name="startSize">Size at the beginning of the curve.</param>
        /// <param name="endSize">Size at the end of the curve.</param>
        public SizesOnCurve(double startSize, double endSize)
        {
            // Each end is checked on its own, so the exception names the first offending argument.
            if (startSize < 0.0) throw new ArgumentOutOfRangeException("startSize", "Must not be negative.");
            if (endSize < 0.0) throw new ArgumentOutOfRangeException("endSize", "Must not be negative.");

            this._startSize = startSize;
            this._endSize = endSize;
        }

        /// <summary>
        /// Size at the beginning of the curve.
        /// </summary>
        public double StartSize
        {
            get { return _startSize; }
        }

        /// <summary>
        /// Size at the end of the curve.
        /// </summary>
        public double EndSize
        {
            get { return _endSize; }
        }

        /// <summary>
        /// Returns a new swapped copy.
        /// </summary>
        public SizesOnCurve Swap()
        {
            // Returns a new instance and leaves this one unchanged. The constructor checks cannot
            // throw here, since both sizes already passed them.
            return new SizesOnCurve(this.EndSize, this.StartSize);
        }
    }
}
