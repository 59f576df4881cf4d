using System;
using System.Collections;

namespace FullSerializer.Internal {
    /// <summary>
    /// An adapter between reflection-accessing code and collection types.
    /// </summary>
    public interface fsIEnumerableSerializationAdapter {
        /// <summary>
        /// Reports whether this adapter handles collections of objectType.
        /// </summary>
        bool IsValid(Type objectType);

        IEnumerable Iterate(object collection);

        void Add(object collection, object item);

        Type GetElementType(Type objectType);
    }
}
