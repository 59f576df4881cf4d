/*
 * Describes a serializer: its identifying Guid, its type, and the attribute types that opt members
 * in or out.
 */
using System;

namespace FullInspector {
    public interface fiISerializerMetadata {
        Guid SerializerGuid { get; }
        Type SerializerType { get; }
        Type[] SerializationOptInAnnotationTypes { get; }
        Type[] SerializationOptOutAnnotationTypes { get; }
    }
}
