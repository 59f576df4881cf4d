using UnityEngine;
using CelebrityFramework.Extensions;

namespace CelebrityFramework.NGUIExtensions.WebView
{
	/// <summary>
	/// Reads and sets the insets of the UniWebView on the same object (added when missing).
	/// </summary>
	public class WebViewViewer : MonoBehaviour
	{
		//################################################## PRIVATE FIELDS
		private UniWebView _webView;

		//################################################## PUBLIC METHODS
		public Anchors GetDisplayAnchors()
		{
			UniWebViewEdgeInsets insets = GetWebView().insets;

			Anchors anchors = new Anchors();
			anchors.topAnchor = insets.top;
			anchors.bottomAnchor = insets.bottom;
			anchors.leftAnchor = insets.left;
			anchors.rightAnchor = insets.right;
			return anchors;
		}

		public void SetWebViewInsets(Anchors anchors)
		{
			GetWebView().insets = new UniWebViewEdgeInsets(anchors.topAnchor, anchors.leftAnchor, anchors.bottomAnchor, anchors.rightAnchor);
		}

		//################################################## PRIVATE METHODS
		private UniWebView GetWebView()
		{
			if (_webView == null)
			{
				_webView = this.GetOrAddComponent<UniWebView>();
			}
			return _webView;
		}
	}
}
