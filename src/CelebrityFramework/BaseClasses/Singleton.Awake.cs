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
	public partial class Singleton<T>
	{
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
