/*
 * Struct that wraps a single fiGraphMetadata reference.
 */
namespace FullInspector {
    public struct fiGraphMetadataChild {
        public fiGraphMetadata Metadata;
    }
}
