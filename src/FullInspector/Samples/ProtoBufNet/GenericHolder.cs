using FullInspector;
using ProtoBuf;

#pragma warning disable 1591

namespace FullInspector.Samples.ProtoBufNet {
    // ProtoBuf requires the [ProtoContract] to know what to serialize
    [ProtoContract]
    public struct GenericHolder<T1, T2> {
        /// <summary>
        /// Tags 1 and 2 identify the fields in the protobuf encoding, so keep them unchanged once
        /// data is stored.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public T1 Value1;
        [ProtoBuf.ProtoMember(2)]
        public T2 Value2;
    }
}

#pragma warning restore 1591
