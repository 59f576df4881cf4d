// Stand-in for FullInspector: reflection over the loaded assemblies.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace FullInspector.Internal
{
	public static class fiRuntimeReflectionUtility
	{
		/// <summary>
		/// Every closed UnityEngine.Object type (UnityEngine.Object itself and abstract bases such as
		/// Component included, since fields are often declared with them) of the loaded assemblies.
		/// </summary>
		public static List<Type> GetUnityObjectTypes()
		{
			List<Type> result = new List<Type>();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (Type type in GetTypes(assembly))
				{
					if (type != null && !type.ContainsGenericParameters && typeof(UnityEngine.Object).IsAssignableFrom(type))
					{
						result.Add(type);
					}
				}
			}
			return result;
		}

		private static Type[] GetTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return e.Types;
			}
		}
	}
}
