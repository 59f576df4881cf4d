/*
 * Stores durations and delays set in the inspector. GameManager copies them onto every UITweener
 * on the same GameObject before playing it forward or in reverse.
 */
using UnityEngine;

public class TweenInfo : MonoBehaviour
{
	[SerializeField]
	private float				_tweenForwardDuration;
	[SerializeField]
	private float				_tweenReverseDuration;
	[SerializeField]
	private float				_tweenForwardDelay;
	[SerializeField]
	private float				_tweenReverseDelay;

	public float ForwardDuration
	{
		get { return _tweenForwardDuration; }
	}
	
	public float ReverseDuration
	{
		get { return _tweenReverseDuration; }
	}
	
	public float ForwardDelay
	{
		get { return _tweenForwardDelay; }
	}
	
	public float ReverseDelay
	{
		get { return _tweenReverseDelay; }
	}
}
