/*
 * Plain pair of two generically typed public fields used by the FullSerializer sample.
 */
using FullInspector;
using FullSerializer;

#pragma warning disable 1591

namespace FullInspector.Samples.FullSerializer {
    public struct GenericHolder<T1, T2> {
        public T1 Value1;
        public T2 Value2;
    }
}

#pragma warning restore 1591
