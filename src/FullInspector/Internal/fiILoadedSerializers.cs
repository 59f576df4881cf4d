using System;

namespace FullInspector.Internal {
    /// <summary>
    /// Container interface that provides information about the loaded serializers.
    /// </summary>
    public interface fiILoadedSerializers {
        /// <summary>
        /// The loaded default serializer provider.
        /// </summary>
        Type DefaultSerializerProvider { get; }
        /// <summary>
        /// An array of all of the leaded serializer providers.
        /// </summary>
        Type[] AllLoadedSerializerProviders { get; }
    }
}
