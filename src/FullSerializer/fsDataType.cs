namespace FullSerializer {
    /// <summary>
    /// The kind of fsData this instance is.
    /// </summary>
    public enum fsDataType {
        /// <summary>
        /// A list of fsData.
        /// </summary>
        Array,

        /// <summary>
        /// A mapping from a string to an fsData.
        /// </summary>
        Object,

        /// <summary>
        /// A number.
        /// </summary>
        Number,

        /// <summary>
        /// A boolean value.
        /// </summary>
        Boolean,

        /// <summary>
        /// A string.
        /// </summary>
        String,

        /// <summary>
        /// The null value.
        /// </summary>
        Null,
    }
}
