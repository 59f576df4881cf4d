/*
 * Filter that decides, separately for properties and methods, which inspected members matter.
 */
namespace FullInspector {
    public interface IInspectedMemberFilter {
        bool IsInterested(InspectedProperty property);
        bool IsInterested(InspectedMethod method);
    }
}
