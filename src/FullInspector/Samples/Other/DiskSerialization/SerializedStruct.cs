/*
 * Value type with one bool and one int, used by the disk serialization sample.
 */
using UnityEngine;
using FullSerializer;

#pragma warning disable 1591

namespace FullInspector.Samples.Other.DiskSerialization {
    public struct SerializedStruct {
        public bool BoolValue;
        public int IntValue;
    }
}

#pragma warning restore 1591
