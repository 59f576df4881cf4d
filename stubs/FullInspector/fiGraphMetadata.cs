// Stand-in for FullInspector: per-object inspector metadata, one child node per member path.
using System.Collections.Generic;

namespace FullInspector
{
	public class fiGraphMetadata
	{
		private readonly Dictionary<string, fiGraphMetadata> _children = new Dictionary<string, fiGraphMetadata>();

		public fiGraphMetadataChild Enter(string identifier)
		{
			fiGraphMetadata child;
			if (!_children.TryGetValue(identifier, out child))
			{
				child = new fiGraphMetadata();
				_children[identifier] = child;
			}
			return new fiGraphMetadataChild { Metadata = child };
		}
	}
}
