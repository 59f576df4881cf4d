using System.CodeDom.Compiler;
using UnityEngine;
using ProtoBuf.Meta;
using FullInspector.Internal;
using FullInspector;
using ProtoBuf.Serializers;

namespace FullInspector.Serializers.ProtoBufNet {
    /// <summary>
    /// Global settings for the ProtoBuf.NET serializer.
    /// </summary>
    public static class ProtoBufNetSettings {
        /// <summary>
        /// The name of the ProtoBuf precompiled serializer type in the precompiled DLL
        /// </summary>
        public const string PrecompiledSerializerTypeName = "ProtoBufNetPrecompiledSeriaizer";

        /// <summary>
        /// Whether the ProtoBufNet serializer should automatically recompile the DLL
        /// </summary>
        public const bool AutomaticDllRecompilation = true;
    }
}
