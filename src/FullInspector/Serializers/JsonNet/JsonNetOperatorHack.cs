using UnityEngine;
using Newtonsoft.Json;
using FullInspector.Internal;

namespace FullInspector.Serializers.JsonNet {
    /// <summary>
    /// Internal Json.NET converter shuttle. This should never be set from anything
    /// other than FullInspector.
    /// </summary>
    public static class JsonNetOperatorHack {
        /// <summary>
        /// Static field, so only one operator is active at a time for all Json.NET converters.
        /// </summary>
        public static ISerializationOperator ActivateOperator;
    }
}
