/*
 * Maps Unity object references to integer storage ids and back during serialization.
 */
namespace FullInspector {
    public interface ISerializationOperator {
        UnityEngine.Object RetrieveObjectReference(int storageId);
        int StoreObjectReference(UnityEngine.Object obj);
    }
}
