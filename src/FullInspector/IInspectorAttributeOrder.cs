/*
 * Exposes a double sort key by which inspector attributes are ordered.
 */
namespace FullInspector {
    public interface IInspectorAttributeOrder {
        double Order { get; }
    }
}
