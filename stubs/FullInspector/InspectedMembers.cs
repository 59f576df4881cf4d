// Stand-in for FullInspector: the inspected field/property and method wrappers.
using System;
using System.Reflection;

namespace FullInspector
{
	public sealed class InspectedProperty
	{
		public readonly MemberInfo MemberInfo;

		public InspectedProperty(MemberInfo memberInfo)
		{
			MemberInfo = memberInfo;
		}

		public string Name
		{
			get { return MemberInfo.Name; }
		}

		public Type StorageType
		{
			get
			{
				FieldInfo fieldInfo = MemberInfo as FieldInfo;
				return fieldInfo != null ? fieldInfo.FieldType : ((PropertyInfo)MemberInfo).PropertyType;
			}
		}

		public object Read(object context)
		{
			FieldInfo fieldInfo = MemberInfo as FieldInfo;
			return fieldInfo != null ? fieldInfo.GetValue(context) : ((PropertyInfo)MemberInfo).GetValue(context, null);
		}

		public void Write(object context, object value)
		{
			FieldInfo fieldInfo = MemberInfo as FieldInfo;
			if (fieldInfo != null)
			{
				fieldInfo.SetValue(context, value);
			}
			else
			{
				((PropertyInfo)MemberInfo).SetValue(context, value, null);
			}
		}
	}

	public sealed class InspectedMethod
	{
		public readonly MethodInfo Method;

		public InspectedMethod(MethodInfo method)
		{
			Method = method;
		}

		public string DisplayName
		{
			get { return Method.Name; }
		}

		public void Invoke(object instance)
		{
			Method.Invoke(instance, null);
		}
	}
}
