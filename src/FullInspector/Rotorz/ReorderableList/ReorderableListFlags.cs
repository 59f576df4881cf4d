using System;

namespace FullInspector.Rotorz.ReorderableList {
#pragma warning disable 1591
    /// <summary>
    /// Reorderable list behaviour/display flags.
    /// </summary>
    /// <remarks>
    /// <para>Combinations of flags are not validated and it is possible that two flags may have
    /// opposing or otherwise conflicting functionality when working with certain drawers.</para>
    /// </remarks>
    [Flags]
    public enum ReorderableListFlags {
        /// <summary>
        /// Bit flags that combine with |; for example, HideAddButton | HideRemoveButtons is 6. A
        /// new flag needs the next free bit, 256.
        /// </summary>
        DisableReordering    = 1,
        HideAddButton        = 2,
        HideRemoveButtons    = 4,
        DisableContextMenu   = 8,
        DisableDuplicateCommand = 16,
        DisableAutoFocus     = 32,
        ShowIndices          = 64,
        DisableClipping      = 128
    }
#pragma warning restore 1591
}
