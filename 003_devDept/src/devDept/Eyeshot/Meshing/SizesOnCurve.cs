using System;
using System.Diagnostics;
using System.Collections.Concurrent;

namespace devDept.Eyeshot.Meshing
{
    /// <summary>
    /// Immutable, because both sizes are readonly and set only in the constructors, so an instance
    /// can be shared freely.
    /// </summary>
    public class SizesOnCurve
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _startSize;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _endSize;

        public SizesOnCurve(double size)
        {
            // Zero is accepted; only values below zero are rejected.
            if (size < 0.0) throw new ArgumentOutOfRangeException("size", "Must not be negative.");
            this._startSize = this._endSize = size;
        }

        public SizesOnCurve(double startSize, double endSize)
        {
            if (startSize < 0.0) throw new ArgumentOutOfRangeException("startSize", "Must not be negative.");
            if (endSize < 0.0) throw new ArgumentOutOfRangeException("endSize", "Must not be negative.");

            this._startSize = startSize;
            this._endSize = endSize;
        }

        public double StartSize
        {
            get { return _startSize; }
        }

        public double EndSize
        {
            get { return _endSize; }
        }

        public SizesOnCurve Swap()
        {
            // Returns a new instance and leaves this one unchanged. The constructor checks cannot
            // throw here, since both sizes already passed them.
            return new SizesOnCurve(this.EndSize, this.StartSize);
        }
    }
}
