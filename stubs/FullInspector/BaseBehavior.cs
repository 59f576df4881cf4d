// Stand-in for FullInspector: the base behaviours the app's components derive from.
using UnityEngine;

namespace FullInspector
{
	/// <summary>
	/// A MonoBehaviour whose inspector state is written by TSerializer. The engine stand-in copies the
	/// serialized fields itself, so Awake only runs the deserialization callback.
	/// </summary>
	public abstract class BaseBehavior<TSerializer> : MonoBehaviour where TSerializer : BaseSerializer
	{
		protected void Awake()
		{
			ISerializationCallbacks callbacks = this as ISerializationCallbacks;
			if (callbacks != null)
			{
				callbacks.OnAfterDeserialize();
			}
		}
	}

	public abstract class BaseBehavior : BaseBehavior<FullSerializerSerializer>
	{
	}
}
