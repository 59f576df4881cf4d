/*
 * Holds one memory card: its pair ID, its face sprite, and the tweens that squash, rotate and move
 * it. GameManager drives it by squashing the card when it is picked, restoring it on a mismatch
 * and sending it to its target transform on a match, and OnTweenTransformFinished deactivates it.
 */
using UnityEngine;

public class GameItem : MonoBehaviour
{
	/// <summary>
	/// Two cards match when these IDs are equal; their sprites are never compared.
	/// </summary>
	[SerializeField]
	private int				_itemID;
	private bool			_isActive;
	private string			_originalSpriteName;
	
	[SerializeField]
	private TweenScale		_cardBG;
	
	[SerializeField]
	private Transform		_targetTransform;
	
	public int ItemID
	{
		get { return _itemID; }
	}
	
	public bool IsActive
	{
		get { return _isActive; }
	}
	
	/// <summary>
	/// The face sprite, kept from Awake so it survives ChangeCardBG putting the back on.
	/// </summary>
	public string OriginalSpriteName()
	{
		return _originalSpriteName;
	}
	
	private void Awake()
	{
		UISprite _currentSprite = GetComponent<UISprite>();
		// The face sprite is captured before anything swaps in the back sprite, so
		// ReturnBackCardBG can restore it.
		_originalSpriteName = _currentSprite.spriteName;
	}
	
	public void SetTargetTransform(Transform targetTransform)
	{
		_targetTransform = targetTransform;
	}
	
	public void SetItemActive()
	{
		_isActive = true;
	}
	
	public void SetItemUnActive()
	{
		_isActive = false;
	}
	
	public void PlayTweenScaleForward()
	{
		// Scale y goes from 1 to 0 over 0.5 s. Both ends are set in each direction, so playing in
		// reverse always returns y to 1, whatever values were left there before.
		_cardBG.from.y = 1;
		_cardBG.to.y = 0;
		
		_cardBG.duration = 0.5f;
		_cardBG.PlayForward();
	}
	
	public void PlayTweenScaleReverse()
	{
		_cardBG.from.y = 1;
		_cardBG.to.y = 0;
		
		_cardBG.duration = 0.5f;
		_cardBG.PlayReverse();
	}
	
	public void PlayTweenRotationForward()
	{
		TweenRotation _tweenRotation = GetComponent<TweenRotation>();
		
		_tweenRotation.duration = 0.5f;
		_tweenRotation.from.y = 0;
		_tweenRotation.to.y = 180;
		_tweenRotation.PlayForward();
	}
	
	public void PlayTweenRotationReverse()
	{
		TweenRotation _tweenRotation = GetComponent<TweenRotation>();
		
		_tweenRotation.duration = 0.5f;
		_tweenRotation.from.y = 0;
		_tweenRotation.to.y = 180;
		_tweenRotation.PlayReverse();
	}
	
	private void ChangeCardBG()
	{
		UISprite _currentSprite = GetComponent<UISprite>();
		_currentSprite.spriteName = "cardback";
	}
	
	private void ReturnBackCardBG()
	{
		UISprite _currentSprite = GetComponent<UISprite>();
		_currentSprite.spriteName = OriginalSpriteName();
	}
	
	public void PlayTweenTransform()
	{
		TweenTransform.Begin(gameObject, 0.5f, transform, _targetTransform);
	}
	
	private void OnTweenTransformFinished()
	{
		gameObject.SetActive(false);
	}
}
