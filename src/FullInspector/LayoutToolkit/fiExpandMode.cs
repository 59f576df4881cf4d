namespace FullInspector.LayoutToolkit
{
    /// <summary>
    /// Whether elements should attempt to fulfill their requested size or
    /// be resized to fit the requested size.
    /// </summary>
    public enum fiExpandMode
    {
        /// <summary>
        /// Attempt to fulfill the element's requested size.
        /// </summary>
        Expand,

        /// <summary>
        /// Fit the element into the exact provided space.
        /// </summary>
        Fixed
    }
}
