// Stand-in for FullInspector: the inspector attributes the first commit uses.
using System;

namespace FullInspector
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
	public sealed class InspectorOrderAttribute : Attribute, IInspectorAttributeOrder
	{
		private readonly double _order;

		public InspectorOrderAttribute(double order)
		{
			_order = order;
		}

		public double Order
		{
			get { return _order; }
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct)]
	public sealed class InspectorCommentAttribute : Attribute
	{
		public readonly string Comment;

		public InspectorCommentAttribute(string comment)
		{
			Comment = comment;
		}
	}

	/// <summary>
	/// Hides the member's own editor so only its decorators (e.g. a comment) show.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class InspectorHidePrimaryAttribute : Attribute
	{
	}

	/// <summary>
	/// Shows a member that the inspector would otherwise skip (e.g. a private field).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
	public sealed class ShowInInspectorAttribute : Attribute
	{
	}
}
