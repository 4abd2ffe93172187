/*
 * Pairs a serializable float bound with an integer index.
 */
using System;

namespace devDept.Eyeshot
{
    [Serializable]
    internal struct BoolUser
    {
        public float Bound;
        public int Index;
    }
}
