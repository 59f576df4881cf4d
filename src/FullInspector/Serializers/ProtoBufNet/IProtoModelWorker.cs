using UnityEngine;
using FullInspector;
using FullInspector.Internal;
using ProtoBuf.Meta;

namespace FullInspector.Serializers.ProtoBufNet {
    /// <summary>
    /// A simple shuttle for us to render to the ProtoBuf RTTI model
    /// </summary>
    public interface IProtoModelWorker {
        /// <summary>
        /// Implementers receive the protobuf-net RuntimeTypeModel to register types on it.
        /// </summary>
        void Work(RuntimeTypeModel model);
    }
}
