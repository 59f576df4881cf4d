/*
 * Contract for a transition played forward or backward on a target GameObject, with events for the
 * start and finish of each direction and a duration query. NavigationManager subscribes to all
 * four events.
 */
using UnityEngine;

namespace CelebrityFramework.Interfaces
{
	public delegate void StartForwardTransitionListener(GameObject current);
	public delegate void StartBackwardTransitionListener(GameObject current);

	public delegate void FinishedForwardTransitionListener(GameObject current);
	public delegate void FinishedBackwardTransitionListener(GameObject current);

	public interface ITransition
	{
		event StartForwardTransitionListener onStartForwardTransition;
		event FinishedForwardTransitionListener onFinishedForwardTransition;

		event StartBackwardTransitionListener onStartBackwardTransition;
		event FinishedBackwardTransitionListener onFinishedBackwardTransition;

		void PlayForwardTransition(GameObject target);
		void PlayBackwardTransition(GameObject target);

		float GetDuration();
	}
}
