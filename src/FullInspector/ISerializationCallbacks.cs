/*
 * Hooks run just before serialization and right after deserialization of an object.
 */
namespace FullInspector {
    public interface ISerializationCallbacks {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}
