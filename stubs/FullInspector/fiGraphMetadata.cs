// Stand-in for FullInspector: per-object inspector metadata, one child node per member path.
namespace FullInspector
{
	public class fiGraphMetadata
	{
	}
}
