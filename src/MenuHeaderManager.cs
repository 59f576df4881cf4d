/*
 * Singleton header controller. In Start it adds a UISprite and a UIPlayTween to the label object
 * and plays the tween toward the configured start state. After that, the public methods swap or
 * tint the sprite or play the tween in either direction.
 */
using UnityEngine;
 
public class MenuHeaderManager
	: CelebrityFramework.BaseClasses.Singleton<MenuHeaderManager>
{
	/// <summary>
	/// Passed to UIPlayTween.Play as its forward flag, so true plays the tween forward, which here
	/// hides the label.
	/// </summary>
	private const bool HIDE = true;
	private const bool SHOW = false;

	public bool loadOnStart = true;

	[SerializeField]
	private GameObject _label;

	private UISprite _headerSprite;
	private UIPlayTween _labelTween;

	[SerializeField]
	private bool _startLabelHidden;
	[SerializeField]
	private bool _startBackgroundHidden;

	[SerializeField]
	private Buttons _buttons;

	protected MenuHeaderManager() { }

	public void SetLabel(string text)
	{
		// A null or empty text clears the sprite name and skips MakePixelPerfect.
		if (string.IsNullOrEmpty(text))
		{
			_headerSprite.spriteName = string.Empty;

			return;
		}

		_headerSprite.spriteName = text;
		_headerSprite.MakePixelPerfect();
	}

	public void SetLabel(Color color)
	{
		_headerSprite.color = color;
	}

	public void ShowHeaderBG()
	{
		
	}

	public void HideHeaderBG()
	{
		
	}

	public void ShowLabel()
	{
		_labelTween.Play(SHOW);
	}

	public void HideLabel()
	{
		_labelTween.Play(HIDE);
	}

	/// <summary>
	/// HideHeader and ShowHeader play the same label tween as HideLabel and ShowLabel.
	/// </summary>
	public void HideHeader()
	{
		_labelTween.Play(HIDE);
	}

	public void ShowHeader()
	{
		_labelTween.Play(SHOW);
	}

	private void Start()
	{
		// Every other method relies on the two components fetched below, so they need loadOnStart
		// left true.
		if (!loadOnStart)
		{
			return;
		}
		
		_headerSprite = NGUITools.AddMissingComponent<UISprite>(_label);
		_labelTween = NGUITools.AddMissingComponent<UIPlayTween>(_label);

		_labelTween.Play(_startLabelHidden);
	}

	[System.Serializable]
	private class Buttons
	{
		public UISprite home;
		public UISprite mirolia;
	}
}
