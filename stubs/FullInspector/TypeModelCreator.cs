// Stand-in for FullInspector: which assemblies the protobuf-net type model leaves out.
using System;
using System.Reflection;

namespace FullInspector.Serializers.ProtoBufNet
{
	public static class TypeModelCreator
	{
		/// <summary>
		/// Editor-only assemblies (UnityEditor*, *-Editor*) never run in the player, and dynamic
		/// assemblies cannot be compiled into a model, so their types are left out.
		/// </summary>
		public static bool IsInIgnoredAssembly(Type type)
		{
			Assembly assembly = type.Assembly;
			if (assembly.IsDynamic)
			{
				return true;
			}
			string name = assembly.GetName().Name;
			return name.StartsWith("UnityEditor", StringComparison.Ordinal) || name.Contains("-Editor");
		}
	}
}
