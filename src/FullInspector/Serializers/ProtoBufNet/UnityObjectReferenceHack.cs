using UnityEngine;
using FullInspector.Internal;

namespace FullInspector.Serializers.ProtoBufNet {
    /// <summary>
    /// Static field, so one operator is shared process-wide. It stays null until assigned.
    /// </summary>
    internal static class UnityObjectReferenceHack {
        /// <summary>
        /// This is the reference type converter which will be used to serialize a
        /// Unity reference
        /// </summary>
        public static ISerializationOperator ActiveOperator = null;
    }
}
