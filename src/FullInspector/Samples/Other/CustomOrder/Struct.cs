/*
 * Order groups inside a struct: the comment entry is at order 0, then One at 1 comes before Two at
 * 2, whatever the declaration order.
 */
namespace FullInspector.Samples.Other.CustomOrder {
    public struct Struct {
        [InspectorHidePrimary]
        [ShowInInspector]
        [InspectorComment("Structs/classes also get their own order groups")]
        [InspectorOrder(0)]
        private int __inspectorComment;

        [InspectorOrder(2)]
        public int Two;
        [InspectorOrder(1)]
        public int One;
    }
}
