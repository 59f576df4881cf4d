namespace FullSerializer {
    /// <summary>
    /// Determines default members to propagate.
    /// </summary>
    public enum fsMemberSerialization {
        /// <summary>
        /// You must explicitly opt into serialization by using the
        /// [fsProperty] attribute.
        /// </summary>
        OptIn,

        /// <summary>
        /// Make public fields and properties serializable by default.
        /// </summary>
        Default,
    }
}
