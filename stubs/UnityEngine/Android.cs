// Stand-in for Unity 4's UnityEngine: AndroidJavaClass/AndroidJavaObject, a reflection bridge to the .NET types named like the Java classes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message, Exception inner = null) : base(message, inner) { }
	}

	// Every call is recorded in Host.DeviceLog as "Android <class>.<member>(<args>)".
	public class AndroidJavaObject : IDisposable
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
		static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
		readonly Type _type;
		readonly object _object;

		/// <summary>
		/// Unlike Unity, where AndroidJavaObject wraps a JNI reference to a Java object, this one
		/// holds a .NET type and instance, and its constructor is not public.
		/// </summary>
		internal AndroidJavaObject(Type type, object instance) { _type = type; _object = instance; }

		// The .NET type of the same full name in the loaded assemblies, or in the assemblies they reference.
		internal static Type Resolve(string className)
		{
			if (_types.TryGetValue(className, out var found)) return found;
			for (int pass = 0; pass < 2 && found == null; pass++)
			{
				var loaded = AppDomain.CurrentDomain.GetAssemblies();
				found = loaded.Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
				if (found != null || pass > 0) break;
				var names = new HashSet<string>(loaded.Select(a => a.GetName().Name));
				foreach (var r in loaded.SelectMany(a => a.GetReferencedAssemblies()).ToArray())
					if (names.Add(r.Name)) try { Assembly.Load(r); } catch (Exception) { }
			}
			return _types[className] = found ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
		}

		static object[] Unwrap(object[] args) => (args ?? new object[0]).Select(a => a is AndroidJavaObject j ? j._object : a).ToArray();
		static string Format(object[] values) => string.Join(", ", values.Select(a => a ?? "null"));
		static bool Fits(ParameterInfo[] ps, object[] values)
		{
			if (ps.Length != values.Length) return false;
			for (int i = 0; i < ps.Length; i++)
			{
				var t = ps[i].ParameterType;
				if (values[i] == null ? t.IsValueType : !t.IsInstanceOfType(values[i]) && !(t.IsPrimitive && values[i] is IConvertible)) return false;
			}
			return true;
		}
		static object[] Convert(ParameterInfo[] ps, object[] values) => values.Select((v, i) =>
			v == null || ps[i].ParameterType.IsInstanceOfType(v) ? v : System.Convert.ChangeType(v, ps[i].ParameterType)).ToArray();

		// Primitives and strings come back as they are, anything else wrapped as an AndroidJavaObject.
		static T Wrap<T>(object value)
		{
			if (value == null) return default(T);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(value as AndroidJavaObject ?? new AndroidJavaObject(value.GetType(), value));
			return value is T t ? t : (T)System.Convert.ChangeType(value, typeof(T));
		}

		object Invoke(bool isStatic, string methodName, object[] args)
		{
			var values = Unwrap(args);
			Host.Device("Android " + _type.FullName + "." + methodName + "(" + Format(values) + ")");
			var m = _type.GetMethods((isStatic ? BindingFlags.Static : BindingFlags.Instance) | Any)
				.FirstOrDefault(x => x.Name == methodName && Fits(x.GetParameters(), values))
				?? throw new AndroidJavaException("java.lang.NoSuchMethodError: " + _type.FullName + "." + methodName);
			try { return m.Invoke(isStatic ? null : _object, Convert(m.GetParameters(), values)); }
			catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException?.Message ?? e.Message, e.InnerException); }
		}

		public void Call(string methodName, params object[] args) => Invoke(false, methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Invoke(true, methodName, args));
		public T GetStatic<T>(string fieldName)
		{
			Host.Device("Android " + _type.FullName + "." + fieldName);
			var f = _type.GetField(fieldName, BindingFlags.Static | Any);
			var p = f == null ? _type.GetProperty(fieldName, BindingFlags.Static | Any) : null;
			if (f == null && p == null) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + _type.FullName + "." + fieldName);
			return Wrap<T>(f != null ? f.GetValue(null) : p.GetValue(null));
		}
		/// <summary>
		/// Dispose does nothing in this stub; in Unity it releases the JNI reference.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>
		/// Unity finds the class through JNI; this stub looks up a .NET type of that full name,
		/// caching it, and throws AndroidJavaException when none exists.
		/// </summary>
		public AndroidJavaClass(string className) : base(Resolve(className), null) { }
	}
}

namespace com.unity3d.player
{
	// Unity's Java player class: the activity handed to plug-ins.
	public class UnityPlayer
	{
		public static readonly object currentActivity = new UnityPlayerActivity();
	}

	public class UnityPlayerActivity
	{
		public override string ToString() => "com.unity3d.player.UnityPlayerActivity";
	}
}
