/*
 * State of an object saved into string key and value lists and a list of Unity object references,
 * and restored from them.
 */
using System.Collections.Generic;

namespace FullInspector {
    public interface ISerializedObject {
        void RestoreState();
        void SaveState();

        List<UnityEngine.Object> SerializedObjectReferences { get; set; }
        List<string> SerializedStateKeys { get; set; }
        List<string> SerializedStateValues { get; set; }
    }
}
