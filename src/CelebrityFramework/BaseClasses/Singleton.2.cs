using UnityEngine;

namespace CelebrityFramework.BaseClasses
{
	/// <summary>
	/// The base class to be used for all singleton classes.
	/// </summary>
	/// <typeparam name="T">The class to be used as a singleton</typeparam>
	/// <remarks>
	/// Inherit from this class by adding the line
	/// 
	/// <code>
	/// public class ClassName : Singleton&lt;ClassName&gt;
	/// </code>
	/// 
	/// Inheritance of the parent does not carry over; i.e. in the above example, only ClassName is a singleton.
	/// </remarks>
	public class Singleton<T>
		: MonoBehaviour
	where T : MonoBehaviour
	{
		/// <summary>
		/// There is one static field per closed generic type, so each T keeps its own instance.
		/// </summary>
		private static T _instance;

		public static T Instance
		{
			get
			{
				// The lookup runs only while no instance is cached. Zero or several instances log
				// an error and return null, and the next access tries again.
				if (_instance == null)
				{
					T[] instances = (T[])FindObjectsOfType(typeof(T));

					switch (instances.Length)
					{
						case 0:
							Debug.LogError(string.Format(
								"The {0} singleton does not exist in the scene.",
								typeof(T).Name));
							break;
						case 1:
							_instance = instances[0];
							break;
						default:
							Debug.LogError(string.Format(
								"Multiple instances of a singleton are not allowed! {0} singleton has {1} instances.",
								typeof(T).Name, instances.Length));
							break;
					}
				}

				return _instance;
			}
		}

		/// <summary>
		/// Subclasses that declare their own Awake must call base.Awake to keep this object across
		/// scene loads.
		/// </summary>
		protected void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}
	}
}
