/*
 * Worker handed a dictionary surrogate selector and a streaming context to act on.
 */
using System.Runtime.Serialization;
using FullInspector.Internal;
using FullSerializer;

namespace FullInspector.Serializers.Formatter {
    public interface IFormatterWorker {
        void Work(DictionarySurrogateSelector surrogates, StreamingContext context);
    }
}
