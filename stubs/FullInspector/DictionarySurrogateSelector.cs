// Stand-in for FullInspector: a surrogate selector for the formatter serializers, backed by a dictionary.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#pragma warning disable SYSLIB0050

namespace FullInspector.Serializers.Formatter
{
	public class DictionarySurrogateSelector : ISurrogateSelector
	{
		private readonly Dictionary<Type, ISerializationSurrogate> _surrogates = new Dictionary<Type, ISerializationSurrogate>();
		private ISurrogateSelector _next;

		public void ChainSelector(ISurrogateSelector selector)
		{
			_next = selector;
		}

		public ISurrogateSelector GetNextSelector()
		{
			return _next;
		}

		public ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
		{
			ISerializationSurrogate surrogate;
			if (_surrogates.TryGetValue(type, out surrogate))
			{
				selector = this;
				return surrogate;
			}
			if (_next != null)
			{
				return _next.GetSurrogate(type, context, out selector);
			}
			selector = null;
			return null;
		}
	}
}
