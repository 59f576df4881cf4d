/*
 * Gives a web view full-screen anchors once the menu has finished hiding. It restores the anchors
 * it saved as soon as the menu starts showing. It listens to MenuHider events only while enabled.
 */
using UnityEngine;
using CelebrityFramework.NGUIExtensions.WebView;
using CelebrityFramework.Extensions;
using FullInspector;

public class MenuWebViewResizer : BaseBehavior {
	//################################################## ACCESSIBLE FIELDS WITH EDITOR
	
	//################################################## PRIVATE FIELDS
	[SerializeField]
	private WebViewViewer _webViewViewer;
	[SerializeField]
	private Anchors _fullScreen;
	/// <summary>
	/// Captured at each hide, just before the full-screen insets are applied. If the menu shows
	/// before any hide, it still holds its default value.
	/// </summary>
	private Anchors _defaultScreen;

	[SerializeField]
	private bool _resizeOnMenuHidden = true;

	//################################################## PROTECTED METHODS
	
	//################################################## PRIVATE MONOBEHAVIOUR METHODS
	private void OnEnable(){
		// MenuHider.Instance is read in OnEnable, so that singleton must be reachable when this
		// component is enabled.
		MenuHider.Instance.onFinishedHiding += OnMenuHiddenListener;
		MenuHider.Instance.onStartedShowing += OnMenuShownListener;
	}
	
	private void OnDisable(){
		MenuHider.Instance.onFinishedHiding -= OnMenuHiddenListener;
		MenuHider.Instance.onStartedShowing -= OnMenuShownListener;
	}
	
	private void Awake(){
		base.Awake();

		if(_webViewViewer == null) {
			// With no viewer assigned, a WebViewViewer on this object is used, and one is added if
			// missing.
			_webViewViewer = this.GetOrAddComponent<WebViewViewer>();
		}
	}

	//################################################## PRIVATE METHODS
	private void OnMenuHiddenListener() {
		if(!_resizeOnMenuHidden) return;
		
		_defaultScreen = _webViewViewer.GetDisplayAnchors();
		_webViewViewer.SetWebViewInsets(_fullScreen);
	}

	private void OnMenuShownListener() {
		if(!_resizeOnMenuHidden) return;

		_webViewViewer.SetWebViewInsets(_defaultScreen);
	}
}
