/*
 * Serializable pair of two generically typed values used by the BinaryFormatter sample.
 */
#pragma warning disable 1591
namespace FullInspector.Samples.BinaryFormatterSample {
    [System.Serializable]
    public struct GenericHolder<T1, T2> {
        public T1 Value1;
        public T2 Value2;
    }
}
#pragma warning restore 1591
