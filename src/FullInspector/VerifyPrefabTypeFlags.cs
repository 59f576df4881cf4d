/*
 * Prefab kind flags. None is 1 rather than 0, so every kind, None included, occupies its own bit
 * and can be tested with a mask.
 */
using System;

namespace FullInspector {
    [Flags]
    public enum VerifyPrefabTypeFlags {
        None = 1,
        Prefab = 2,
        ModelPrefab = 4,
        PrefabInstance = 8,
        ModelPrefabInstance = 16,
        MissingPrefabInstance = 32,
        DisconnectedPrefabInstance = 64,
        DisconnectedModelPrefabInstance = 128
    }
}
