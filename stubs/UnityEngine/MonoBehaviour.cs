// Stand-in for Unity 4's UnityEngine: MonoBehaviour, coroutines and their yield instructions, Invoke.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken, _enabledLive, _started, _startQueued;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Engine.Pick(GetType(), methodName, value, out var args);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(m, this, args), methodName);
		}

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);
		// A repeat rate of 0 calls once.
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.Invokes.Add(new InvokeEntry { Target = this, Name = methodName, Due = Engine.TimeNow + time, Rate = repeatRate });
		public void CancelInvoke(string methodName)
		{
			foreach (var e in Engine.Invokes) if (ReferenceEquals(e.Target, this) && (methodName == null || e.Name == methodName)) e.Cancelled = true;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour Owner;
		internal IEnumerator Routine;
		internal string Name;
		internal bool Done;
		internal Wait Wait;
		internal int ReadyFrame;
		internal double ResumeAt;
		internal WWW Www;
		internal Coroutine Waiter;
		internal Coroutine() { }
	}

	internal enum Wait { Frame, Seconds, EndOfFrame, Www, Nested }

	internal sealed class InvokeEntry
	{
		public MonoBehaviour Target;
		public string Name;
		public double Due;
		public float Rate;
		public bool Cancelled;
	}
}
