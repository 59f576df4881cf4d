// Stand-in for FullInspector: the serializer types BaseBehavior is parameterized with.
namespace FullInspector
{
	public abstract class BaseSerializer
	{
	}

	public class FullSerializerSerializer : BaseSerializer
	{
	}
}
