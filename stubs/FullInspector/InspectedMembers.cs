// Stand-in for FullInspector: the inspected field/property and method wrappers.
namespace FullInspector
{
	public sealed class InspectedProperty
	{
	}

	public sealed class InspectedMethod
	{
	}
}
