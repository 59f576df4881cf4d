/*
 * Severity levels for an inspector comment: none, info, warning or error.
 */
namespace FullInspector {
    public enum CommentType {
        None,
        Info,
        Warning,
        Error
    }
}
